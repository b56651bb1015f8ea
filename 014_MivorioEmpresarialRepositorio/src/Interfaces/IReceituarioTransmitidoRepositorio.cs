/*
 * Declares ReceituarioTransmitido reads shaped like the agrotoxico transmission ones: one by
 * codigoLancamento and long codigoTransmissao, or a list for a company and branch limited to given
 * codigoLancamento values.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.BD.Tabelas.Filiais;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface IReceituarioTransmitidoRepositorio : IAbstractRepositorio,IAutoInjecao
    {
        ReceituarioTransmitido ObterReceituario(int codigoLancamento, long codigoTransmissao);
        List<ReceituarioTransmitido> ObterReceituariosTransmitidos(int codigoEmpresa, int codigoFilial, List<int> listaCodigoLancamento);
    }
}
