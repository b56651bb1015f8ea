/*
 * Declares a parameterless Obter returning a single ConfiguracoesPersonalizacao object rather than
 * a list.
 */
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface IConfiguracaoPersonalizacaoRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        ConfiguracoesPersonalizacao Obter();
    }
}
