using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Servicos.Interfaces
{
    /// <summary>
    /// Contract of <see cref="AtividadeFederalServico"/>, handed out by the IoC kernel.
    /// </summary>
    public interface IAtividadeFederalServico : IAutoInjecao
    {
        ServicoResposta<AtividadeFederal> ObterPorId(int codigo);
    }
}
