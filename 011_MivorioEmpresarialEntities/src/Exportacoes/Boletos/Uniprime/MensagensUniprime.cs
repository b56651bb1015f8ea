/*
 * Declares a type-2 message line of the Uniprime remittance. It has four free-text fields of 80
 * columns each (2 to 81, 82 to 161, 162 to 241, 242 to 321), each right-padded with spaces, then a
 * blank span and the sequence number.
 */
using Valdator.FileGenerator;
using Valdator.FileGenerator.Attributes;
using Valdator.FileGenerator.Enums;

namespace Mivorio.Empresarial.Entities.Exportacoes.Boletos.Uniprime
{
    public class MensagensUniprime : LineContent
    {
        [NumericValue(1, 1, 2, PaddingOrientation.Left, '0')]
        public int TipoRegistro
        {
            get { return 2; }
        }
       
        [StringValue(2, 2, 82, PaddingOrientation.Right, ' ')]
        public string Mensagem1 { get; set; }
        
        [StringValue(3, 82, 162, PaddingOrientation.Right, ' ')]
        public string Menagem2 { get; set; }
        
        [StringValue(4, 162, 242, PaddingOrientation.Right, ' ')]
        public string Mensagem3 { get; set; }
        
        [StringValue(5, 242, 322, PaddingOrientation.Right, ' ')]
        public string Mensagem4 { get; set; }

        [StringValue(6, 322, 395, PaddingOrientation.Left, ' ')]
        public string Brancos { get; }

        /// <summary>
        /// Pads with '0', as the other records pad this field.
        /// </summary>
        [NumericValue(7, 395, 401, PaddingOrientation.Left, '0')]
        public int NumeroSequencialRegistro { get; set; }

        public MensagensUniprime() : base("", false, false)
        {
            
        }
    }
}
