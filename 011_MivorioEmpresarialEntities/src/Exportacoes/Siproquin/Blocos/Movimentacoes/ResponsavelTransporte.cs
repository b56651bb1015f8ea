/*
 * Who transports the product in a Siproquim movement: the importer, the exporter, a national or
 * international third party, the acquirer or the supplier. The Description holds the one-letter
 * code written to the file, while the numeric value only identifies the member in code.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes
{
    public enum ResponsavelTransporte
    {
        [Description("I")]
        ProprioImportador = 1,
        [Description("E")]
        ProprioExportador = 2,
        [Description("T")]
        TerceirizadaNacional = 3,
        [Description("F")]
        FornecedorTerceirizadaInternacional = 4,
        [Description("Q")]
        AdquirenteTerceirizadaNacional = 5,
        [Description("A")]
        AdquirenteTerceirizadaInternacional = 6,
        [Description("A")]
        Adquirente = 7,
        [Description("F")]
        FornecedorNacional = 8
    }
}
