/*
 * Picks a storage code for a delivery address on a note's lancamento from its import declaration,
 * movement type and CNPJs, and tells whether the note's item is controlled. The constructor stores
 * the lancamento, branch, company and note type, then at once queries the branch entity and the
 * item information, so the two public readonly fields are fixed at construction and repository
 * errors surface from the constructor. The other methods query SiproquinRepositorio with the same
 * lancamento, branch and company.
 */
using System;
using System.Collections.Generic;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Enum;
using Mivorio.Empresarial.Repositorio.Exportacoes.Siproquin;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Siproquin
{
    public class ValidacaoArmazenamento
    {
        private readonly SiproquinRepositorio _siproquin;
        private readonly int _codigoLancamento;
        private readonly int _codigoFilial;
        private readonly int _codigoEmpresa;
        public readonly int codigoEntidadeFilial;
        public readonly TipoNota tipo;
        public readonly ItemLancamento itemLancamento;

        public ValidacaoArmazenamento(int codigoLancamento, int codigoFilial, int codigoEmpresa, TipoNota tipoNota)
        {
            _siproquin = new SiproquinRepositorio();
            _codigoLancamento = codigoLancamento;
            _codigoFilial = codigoFilial;
            _codigoEmpresa = codigoEmpresa;

            // tipo is assigned before VerificarProdutoControlado runs, because that call passes
            // tipo to the repository.
            tipo = tipoNota;
            codigoEntidadeFilial = BuscarEntidadeFilial();
            itemLancamento = VerificarProdutoControlado();
        }

        /// <summary>
        /// filtro goes to the repository unchanged as condition text, e.g. "NR_MOVIMENTACAO = 9"
        /// from AlterarArmazenamento; true when at least one item matches.
        /// </summary>
        public bool ValidarExisteTipoMovimentacaoInformada(string filtro)
        {
            return _siproquin.ObterQuantidadeItensMovimentacao(_codigoLancamento, _codigoFilial, _codigoEmpresa, filtro, tipo) > 0;
        }

        public int BuscarEntidadeFilial()
        {
            return _siproquin.BuscarEntidadeFilial(_codigoEmpresa, _codigoFilial);
        }

        public IEnumerable<string> BuscarCNPJEntidadeAdquirente()
        {
            return _siproquin.BuscarCNPJAdquirente(_codigoLancamento, _codigoFilial, _codigoEmpresa);
        }

        public bool VerificarExisteDeclaracaoImportacao()
        {
            return _siproquin.BuscarQuantidadeDeclaracaoImportacao(_codigoLancamento, _codigoFilial, _codigoEmpresa) > 0;
        }

        public int BuscarTipoOperacao()
        {
            return _siproquin.BuscarTipoOperacao(_codigoLancamento, _codigoFilial, _codigoEmpresa);
        }

        public ItemLancamento VerificarProdutoControlado()
        {
            try
            {
                return _siproquin.ObterInformacoesItemLancamentoNota(_codigoLancamento, _codigoFilial, _codigoEmpresa, tipo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Looks up by lancamento and the chosen address item only, without branch or company.
        /// </summary>
        public string BuscarCNPJEntidadeEnderecoEntrega(string itemSelecionado)
        {
            return _siproquin.BuscarCNPJEnderecoEntrega(_codigoLancamento, itemSelecionado);
        }

        public bool VerificarExisteEnderecosEntregaVinculadosEntidade(int codigoEntidade)
        {
            return _siproquin.BuscarQuantidadeEnderecosEntrega(codigoEntidade) > 0;
        }

        public void InserirEnderecoEntrega(int ItemArmazenamento, string ItemEndereco, TipoNota tipoNota, int codigoLancamento)
        {
            try
            {
                _siproquin.AlterarEnderecoEntrega(ItemArmazenamento, ItemEndereco, tipoNota, codigoLancamento);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Code 4 is written only when the lancamento has an import declaration, has an item with
        /// movement 9, and the delivery address CNPJ is among the acquirer CNPJs; otherwise code 3.
        /// The conditions run left to right and stop at the first false one, so the later queries
        /// are skipped.
        /// </summary>
        public void AlterarArmazenamento(string ItemSelecionado)
        {
            if (VerificarExisteDeclaracaoImportacao() && ValidarExisteTipoMovimentacaoInformada("NR_MOVIMENTACAO = 9") && (BuscarCNPJEntidadeAdquirente().Contains(BuscarCNPJEntidadeEnderecoEntrega(ItemSelecionado))))
            {
                InserirEnderecoEntrega(4, ItemSelecionado, tipo, _codigoLancamento);
            }
            else
            {
                InserirEnderecoEntrega(3, ItemSelecionado, tipo, _codigoLancamento);
            }
        }

        /// <summary>
        /// True only when item information was found and its CodigoControlado is 1; a null item
        /// gives false.
        /// </summary>
        public bool VerificarItemControlado()
        {
            return (itemLancamento == null || itemLancamento.CodigoControlado != 1) ? false : true;
        }
    }
}
