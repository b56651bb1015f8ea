/*
 * Declares one detail line of a fixed-width Uniprime remittance. Each property carries an
 * attribute giving its field order, start and end column, padding side and pad character. The
 * ranges chain from column 1 to 401, and each field ends where the next begins. Read-only
 * properties supply constants or blank spans, while the caller sets the settable ones for each
 * bill. Nothing in the class formats text; it only declares values and their layout.
 */
using System;
using Valdator.FileGenerator;
using Valdator.FileGenerator.Attributes;
using Valdator.FileGenerator.Enums;

namespace Mivorio.Empresarial.Entities.Exportacoes.Boletos.Uniprime
{
    public class DetalhesUniprime : LineContent
    {
        [NumericValue(1, 1, 2, PaddingOrientation.Left, ' ')]
        public int IdentificacaoRegistro
        {
            // Record type 1 marks a detail line; the header uses 0, the message record 2 and the
            // trailer 9.
            get { return 1; }
        }

        /// <summary>
        /// Has no setter and no initializer, so it is always null and columns 2 to 20 carry no
        /// caller data; the other Brancos properties and the int Zeros properties, which are always
        /// 0, work the same way.
        /// </summary>
        [StringValue(2, 2, 21, PaddingOrientation.Left, ' ')]
        public string Brancos1 { get; }

        /// <summary>
        /// Left padding with '0' fills zeros before the value.
        /// </summary>
        [StringValue(3, 21, 38, PaddingOrientation.Left, '0')]
        public string IdentificacaoEmpresaBeneficiariaBanco { get; set; }

        /// <summary>
        /// Right-padded with spaces, so a value must fit in the 25 columns from 38 to 62.
        /// </summary>
        [StringValue(4, 38, 63, PaddingOrientation.Right, ' ')]
        public string NumeroControleParticipante { get; set; }

        [NumericValue(5, 63, 66, PaddingOrientation.Left, '0')]
        public int CodigoBancoCamaraCompensacao
        {
            // Fixed at 84, the same value the header writes in NumeroBancoCamaraCompensação.
            get { return 84; }
        }

        [NumericValue(6, 66, 67, PaddingOrientation.Left, '0')]
        public int CampoMulta { get; set; }

        /// <summary>
        /// Only four columns (67 to 70) for the fine percentage. It uses the same decimal arguments
        /// as the money fields below.
        /// </summary>
        [DecimalValue(7, 67, 71, PaddingOrientation.Left, '0', 2, true, true, ',')]
        public decimal PercentualMulta { get; set; }
        
        [StringValue(8, 71, 82, PaddingOrientation.Left, '0')]
        public string IdentificacaoTituloBanco { get; set; }
        
        [StringValue(9, 82, 83, PaddingOrientation.Left, ' ')]
        public string DigitoAutoReferenciaNumeroBancario { get; set; }

        [StringValue(10, 83, 93, PaddingOrientation.Left, ' ')]
        public string Brancos2 { get; }
        
        [NumericValue(11, 93, 94, PaddingOrientation.Left, '0')]
        public int CondicaoImpressaoPapeletaCobranca { get; set; }

        [StringValue(12, 94, 109, PaddingOrientation.Left, ' ')]
        public string Brancos3 { get; }

        [NumericValue(13, 109, 111, PaddingOrientation.Left, '0')]
        public int IdentificacaoOcorrencia { get; set; } = 1;
        
        [StringValue(14, 111, 121, PaddingOrientation.Right, ' ')]
        public string NumeroDocumento { get; set; }
        
        [DateTimeValue(15, 121, 127, PaddingOrientation.Left, "ddMMyy")]
        public DateTime DataVencimentoTitulo { get; set; }

        [DecimalValue(16, 127, 140, PaddingOrientation.Left, '0', 2, true, true, ',')]
        public decimal ValorTitulo { get; set; }

        [StringValue(17, 140, 148, PaddingOrientation.Left, ' ')]
        public string Brancos4 { get; }

        /// <summary>
        /// EspecieTitulo defaults to 1, and Aceite below is always "N"; the '0' pad on Aceite never
        /// shows because the value fills its single column.
        /// </summary>
        [NumericValue(18, 148, 150, PaddingOrientation.Left, '0')]
        public int EspecieTitulo { get; set; } = 1;

        [StringValue(19, 150, 151, PaddingOrientation.Left, '0')]
        public string Aceite { get; } = "N";

        [DateTimeValue(20, 151, 157, PaddingOrientation.Left, "ddMMyy")]
        public DateTime DataEmissaoTitulo { get; set; }
        
        [NumericValue(21, 157, 161, PaddingOrientation.Left, '0')]
        public int Zeros { get; }
        
        [DecimalValue(22, 161, 174, PaddingOrientation.Left, '0', 2, true, true, ',')]
        public decimal ValorMoraDiaAtraso { get; set; }
        
        [DateTimeValue(23, 174, 180, PaddingOrientation.Left, "ddMMyy")]
        public DateTime DataLimiteConcessaoDesconto { get; set; }
        
        [DecimalValue(24, 180, 193, PaddingOrientation.Left, '0', 2, true, true, ',')]
        public decimal ValorDesconto { get; set; }
        
        /// <summary>
        /// Columns 193 to 205, zeros: the generator writes only the values it is given.
        /// </summary>
        [NumericValue(25, 193, 206, PaddingOrientation.Left, '0')]
        public int Zeros2 { get; }

        [DecimalValue(25, 206, 219, PaddingOrientation.Left, '0', 2, true, true, ',')]
        public decimal ValorAbatimento { get; set; }
        
        [NumericValue(26, 219, 221, PaddingOrientation.Left, '0')]
        public int TipoInscricaoPagador { get; set; }
        
        [StringValue(27, 221, 235, PaddingOrientation.Left, '0')]
        public string NumeroInscricaoPagador { get; set; }
        
        [StringValue(28, 235, 275, PaddingOrientation.Right, ' ')]
        public string NomePagador { get; set; }

        [StringValue(29, 275, 315, PaddingOrientation.Right, ' ')]
        public string EnderecoPagador { get; set; }

        [StringValue(30, 315, 327, PaddingOrientation.Left, ' ')]
        public string Brancos5 { get; }

        [StringValue(31, 327, 335, PaddingOrientation.Left, '0')]
        public string CepPagador { get; set; }

        [StringValue(32, 335, 355, PaddingOrientation.Right, ' ')]
        public string BairroPagador { get; set; }

        [StringValue(33, 355, 393, PaddingOrientation.Right, ' ')]
        public string CidadePagador { get; set; }

        [StringValue(34, 393, 395, PaddingOrientation.Left, ' ')]
        public string UfPagador { get; set; }

        [NumericValue(35, 395, 401, PaddingOrientation.Left, '0')]
        public int NumeroSequencialRegistro { get; set; }

        public DetalhesUniprime() : base("", false, false)
        {
            
        }
    }
}
