using System.ComponentModel;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes
{
    /// <summary>
    /// Description gives the export, import or account-and-order letter.
    /// </summary>
    public enum OperacaoMovimentacao
    {
        [Description("E")]
        Exportacao = 1,
        [Description("I")]
        Importacao = 2,
        [Description("C")]
        ContaEOrdem = 3
    }
}
