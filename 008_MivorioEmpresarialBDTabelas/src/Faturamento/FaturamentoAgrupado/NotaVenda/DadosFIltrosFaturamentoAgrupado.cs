/*
 * Carries the filter values and data-access handles for grouped sales-invoice billing behind
 * IDadosFiltrosFaturamentoAgrupado. It also offers a message-box helper. DataInicio and DataFim
 * are plain strings, so parsing them and checking their format is left to whoever reads them.
 */
using Mivorio.Empresarial.BD.Tabelas.Faturamento.FaturamentoAgrupado.NotaVenda.Interface;
using System.Windows.Forms;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.FaturamentoAgrupado.NotaVenda;

public class DadosFiltrosFaturamentoAgrupado : IDadosFiltrosFaturamentoAgrupado
{
    public int CodigoFilial { get; set; }
    public int CodigoEmpresa { get; set; }
    public int CodigoUsuarioLogado { get; set; }
    public int CodigoCliente { get; set; }
    public int CodigoVendedor { get; set; }
    public string TipoData { get; set; }
    public string DataInicio { get; set; }
    public string DataFim { get; set; }
    public BancoContextoBase ContextoLinq { get; set; }
    public Mivorio.Empresarial.DBO.IRepositorioBase ContextoRepositorio { get; set; }
    /// <summary>
    /// Swaps the last two arguments to match MessageBox.Show's (text, caption, buttons, icon) order
    /// and returns the button the user clicked.
    /// </summary>
    public DialogResult MensagemBox(string mensagem, string tituloBox, MessageBoxIcon tipoMensagem, MessageBoxButtons tipoBotoes) => MessageBox.Show(mensagem, tituloBox, tipoBotoes, tipoMensagem);
}
