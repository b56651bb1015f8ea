/*
 * Declares a Cidade lookup that needs both a city name and a uf string.
 */
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface ICidadeRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        Cidade ObterPorNomeUf(string nomeCidade, string uf);
    }
}
