using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Servicos.Interfaces
{
    /// <summary>
    /// Contract of <see cref="ClassificacaoTributariaIbsCbsServico"/>, handed out by the IoC kernel.
    /// </summary>
    public interface IClassificacaoTributariaIbsCbsServico : IAutoInjecao
    {
        ServicoResposta<ClassificacaoTributariaCstIbCb> ObterPorId(int idClassificacaoTributariaIbsCbs);
    }
}
