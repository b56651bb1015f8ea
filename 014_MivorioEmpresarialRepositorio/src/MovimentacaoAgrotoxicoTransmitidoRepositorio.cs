/*
 * Reads records of movements that have already been transmitted, either one record by launch and
 * transmission code or a batch of records for a company and branch.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Filiais;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio
{
    public class MovimentacaoAgrotoxicoTransmitidoRepositorio : AbstractRepositorio<MovimentacaoAgrotoxicoTransmitido>, IMovimentacaoAgrotoxicoTransmitidoRepositorio, IAutoInjecao
    {
        #region Construtor

        public MovimentacaoAgrotoxicoTransmitidoRepositorio(BancoContexto contexto) : base(contexto) { }

        #endregion

        #region Métodos

        /// <summary>
        /// Returns the first record matching both the launch and transmission codes, or null when
        /// no record has that pair.
        /// </summary>
        public MovimentacaoAgrotoxicoTransmitido ObterMovimentacao(int codigoLancamento, long codigoTransmissao)
        {
            return Tabela.FirstOrDefault(x => x.CodigoLancamento == codigoLancamento && x.CodigoTransmissao == codigoTransmissao);
        }

        /// <summary>
        /// Returns only records for the given company and branch whose launch code is in
        /// listaCodigoLancamento. An empty list yields an empty result.
        /// </summary>
        public List<MovimentacaoAgrotoxicoTransmitido> ObterMovimentacoes(int codigoEmpresa, int codigoFilial, List<int> listaCodigoLancamento)
        {
            return Tabela
                .Where(x =>
                    x.CodigoEmpresa == codigoEmpresa &&
                    x.CodigoFilial == codigoFilial &&
                    listaCodigoLancamento.Contains(x.CodigoLancamento))
                .ToList();
        }

        #endregion
    }
}
