using System.ComponentModel;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes
{
    /// <summary>
    /// Siproquim pede que ao menos 1 seja atribuido mas para entradas é NULL
    /// </summary>
    public enum ResponsavelArmazenamento
    {
        /// <summary>
        /// A blank Description is written when no storage party applies, as on entries.
        /// </summary>
        [Description(" ")]
        Nenhum = 0,
        [Description("I")]
        ProprioImportador = 1,
        [Description("E")]
        ProprioExportador = 2,
        [Description("T")]
        TerceirizadaNacional = 3,
        [Description("A")]
        Adquirente = 4,
        [Description("F")]
        Fornecedor = 5,
        [Description("N")]
        ArmazenagemExterna = 6,
        [Description("S")]
        ArmazenagemInterna = 7
    }
}
