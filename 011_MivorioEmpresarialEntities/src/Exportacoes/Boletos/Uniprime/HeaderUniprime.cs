/*
 * Declares the header line of a Uniprime remittance as fixed-width fields laid out by column
 * attributes from column 1 to 401. Most values are constants returned by getters. The caller sets
 * only the service literal (which has a default), the company code and name, the recording date
 * and the remittance sequence number.
 */
using System;
using Valdator.FileGenerator;
using Valdator.FileGenerator.Attributes;
using Valdator.FileGenerator.Enums;

namespace Mivorio.Empresarial.Entities.Exportacoes.Boletos.Uniprime
{
    public class HeaderUniprime : LineContent
    {
        [NumericValue(1, 1, 2, PaddingOrientation.Left, '0')]
        public int IdentificacaoRegistro
        {
            // Record type 0 marks the header; detail lines use 1.
            get { return 0; }
        }

        [NumericValue(2, 2, 3, PaddingOrientation.Left, '0')]
        public int IdentificacaoArquivoRemessa
        {
            get { return 1; }
        }

        [StringValue(3, 3, 10, PaddingOrientation.Left, ' ')]
        public string LiteralRemessa
        {
            get { return "REMESSA"; }
        }

        [NumericValue(4, 10, 12, PaddingOrientation.Left, '0')]
        public int CodigoServico
        {
            get { return 1; }
        }

        [StringValue(5, 12, 27, PaddingOrientation.Right, ' ')]
        public string LiteralServico { get; set; } = "COBRANCA";

        [NumericValue(6, 27, 47, PaddingOrientation.Left, '0')]
        public int CodigoEmpresa { get; set; }

        [StringValue(7, 47, 77, PaddingOrientation.Right, ' ')]
        public string NomeEmpresa { get; set; }

        [NumericValue(8, 77, 80, PaddingOrientation.Left, '0')]
        public int NumeroBancoCamaraCompensação
        {
            get { return 84; }
        }

        [StringValue(9, 80, 95, PaddingOrientation.Right, ' ')]
        public string NomeBancoExtenso
        {
            get { return "UNIPRIME"; }
        }

        /// <summary>
        /// Six-digit date in columns 95 to 100, for example 5 March 2024 is written as "050324".
        /// </summary>
        [DateTimeValue(10, 95, 101, PaddingOrientation.Left, "ddMMyy")]
        public DateTime DataGravacaoArquivo { get; set; }
        
        [StringValue(11, 101, 109, PaddingOrientation.Left, ' ')]
        public string Brancos { get; }

        [StringValue(12, 109, 111, PaddingOrientation.Left, ' ')]
        public string IdentificacaoSistema
        {
            get { return "MX"; }
        }

        [NumericValue(13, 111, 118, PaddingOrientation.Left, '0')]
        public int NumeroSequencialRemessa { get; set; }

        [StringValue(14, 118, 395, PaddingOrientation.Left, ' ')]
        public string Brancos2 { get; }
        
        [NumericValue(15, 395, 401, PaddingOrientation.Left, '0')]
        public int NumeroSequencialRegistro
        {
            // Fixed at 1, so the header always claims the first record position.
            get { return 1; }
        }

        public HeaderUniprime() : base("", false, false)
        {
            
        }
    }
}
