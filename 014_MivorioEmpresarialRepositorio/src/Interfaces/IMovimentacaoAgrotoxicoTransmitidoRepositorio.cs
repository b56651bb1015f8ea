/*
 * Declares MovimentacaoAgrotoxicoTransmitido reads: one by codigoLancamento plus a long
 * codigoTransmissao, or a list for a company and branch restricted to a given list of
 * codigoLancamento values.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.BD.Tabelas.Filiais;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface IMovimentacaoAgrotoxicoTransmitidoRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        MovimentacaoAgrotoxicoTransmitido ObterMovimentacao(int codigoLancamento, long codigoTransmissao);
        List<MovimentacaoAgrotoxicoTransmitido> ObterMovimentacoes(int codigoEmpresa, int codigoFilial, List<int> listaCodigoLancamento);
    }
}
