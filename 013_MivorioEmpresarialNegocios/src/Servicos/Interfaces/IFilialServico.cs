using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Servicos.Interfaces
{
    /// <summary>
    /// Contract of <see cref="FilialServico"/>, handed out by the IoC kernel.
    /// </summary>
    public interface IFilialServico : IAutoInjecao
    {
        ServicoResposta<BD.Tabelas.Filial> Obter(int codigoFilial);

        ServicoResposta<string> ObterNome(int codigoFilial);
    }
}
