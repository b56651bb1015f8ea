using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Servicos.Interfaces
{
    /// <summary>
    /// Contract of <see cref="EmpresaServico"/>, handed out by the IoC kernel.
    /// </summary>
    public interface IEmpresaServico : IAutoInjecao
    {
        ServicoResposta<string> ObterNome(int codigoEmpresa);
    }
}
