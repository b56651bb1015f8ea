/*
 * Declares the closing line of a Uniprime remittance: record type 9, a blank span from column 2,
 * and the sequence number in the last six columns.
 */
using Valdator.FileGenerator;
using Valdator.FileGenerator.Attributes;
using Valdator.FileGenerator.Enums;

namespace Mivorio.Empresarial.Entities.Exportacoes.Boletos.Uniprime
{
    public class TrailerUniprime : LineContent
    {
        [NumericValue(1, 1, 2, PaddingOrientation.Left, ' ')]
        public int IdentificacaoRegistro { get; set; } = 9;

        [StringValue(2, 2, 395, PaddingOrientation.Left, ' ')]
        public string Brancos { get; }

        /// <summary>
        /// Defaults to 1; set it to the trailer's real line position.
        /// </summary>
        [NumericValue(3, 395, 401, PaddingOrientation.Left, '0')]
        public int NumeroSequencialRegistro { get; set; } = 1;

        public TrailerUniprime() : base("", false, false)
        {
            
        }
    }
}
