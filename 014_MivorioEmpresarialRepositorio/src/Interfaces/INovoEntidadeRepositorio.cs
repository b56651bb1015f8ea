/*
 * Declares a read of Entidade records for a cpfCnpjSemFormatacao string, returned as a list so
 * more than one record can come back.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface INovoEntidadeRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        List<Entidade> ObterRegistrosPorCpfCnpjSemFormatacao(string cpfCnpjSemFormatacao);
    }
}
