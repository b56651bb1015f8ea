/*
 * Supplies a grouped billing filter with the CodigoFilial, CodigoEmpresa and CodigoUsuarioLogado
 * values, a message-box prompt that returns the user's choice, and two data-access contexts.
 */
using Mivorio.Empresarial.DBO;
using System.Windows.Forms;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.FaturamentoAgrupado.NotaVenda.Interface
{
    public interface IDadosFiltrosFaturamentoAgrupado 
    {
        int CodigoFilial { get; set; }
        int CodigoEmpresa { get; set; }
        int CodigoUsuarioLogado { get; set; }
        DialogResult MensagemBox(string mensagem, string tituloBox, MessageBoxIcon tipoMensagem, MessageBoxButtons tipoBotoes);

        /// <summary>
        /// Both contexts are read-write, so the implementer sets them.
        /// </summary>
        IRepositorioBase ContextoRepositorio { get; set; }
        BancoContextoBase ContextoLinq { get; set; }
    }
}
