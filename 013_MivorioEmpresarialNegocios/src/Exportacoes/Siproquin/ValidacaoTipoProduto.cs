/*
 * Sorts the materials produced for an entry into fabrication, transformation and production lists,
 * once, in the constructor. InserirTipoOrdemProducao then writes, for every material of a given
 * list, the flag text that matches that list, choosing the text by which of the three list objects
 * it received.
 */
using System;
using System.Collections.Generic;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin;
using Mivorio.Empresarial.Repositorio.Exportacoes.Siproquin;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Siproquin
{
    public class ValidacaoTipoProduto
    {
        private readonly SiproquinRepositorio _siproquin;
        public readonly List<int> listaFabricacao;
        public readonly List<int> listaProducao;
        public readonly List<int> listaTransformacao;

        public ValidacaoTipoProduto(int codigoEntrada)
        {
            _siproquin = new SiproquinRepositorio();

            listaFabricacao = new List<int>();
            listaProducao = new List<int>();
            listaTransformacao = new List<int>();
            ValidarProduto(BuscarProdutosProduzidos(codigoEntrada));
        }

        public List<ProdutoProduzido> BuscarProdutosProduzidos(int codigo)
        {
            var produtoProduzidos = _siproquin.ObterListaProdutosProduzidos(codigo);
            return produtoProduzidos;
        }

        public void ValidarProduto(List<ProdutoProduzido> produtoProduzidos)
        {
            foreach (var item in produtoProduzidos)
            {
                // && binds tighter than ||, so this holds when TipoProduzido is 1, TipoConsumido
                // is 0 and Transformacao is 0 or 1. Examples with
                // produced/consumed/transformation: 1/0/1 goes to fabrication, 1/1/1 to
                // transformation, 1/1/0 and 0/0/0 to production, and 1/0/2 also to production.
                if (item.TipoProduzido == 1 && item.TipoConsumido == 0 && item.Transformacao == 0 || item.TipoProduzido == 1 && item.TipoConsumido == 0
                    && item.Transformacao == 1)
                {
                    listaFabricacao.Add(item.CodigoMaterial);
                }
                else if (item.Transformacao == 1 && item.TipoConsumido == 1 && item.TipoProduzido == 1)
                {
                    listaTransformacao.Add(item.CodigoMaterial);
                }
                else
                {
                    listaProducao.Add(item.CodigoMaterial);
                }
            }
        }

        public void InserirTipoOrdemProducao(int codigo, List<int> produtos)
        {
            try
            {
                string tipoOrdemProducaoTransformacao = "";
                // Matching is by reference, so callers must pass one of the three public lists
                // itself; an equal copy matches none of the branches and keeps the initial text.
                if (produtos == listaProducao)
                {
                    tipoOrdemProducaoTransformacao = " X_TRANSFORMACAO = 0, X_FABRICACAO = 0, X_PRODUCAO = 1";
                }
                else if (produtos == listaFabricacao)
                {
                    tipoOrdemProducaoTransformacao = " X_TRANSFORMACAO = 0, X_PRODUCAO = 0, X_FABRICACAO = 1";
                }
                else if (produtos == listaTransformacao)
                {
                    tipoOrdemProducaoTransformacao = " X_PRODUCAO = 0, X_FABRICACAO = 0, X_TRANSFORMACAO = 1 ";
                }

                foreach (var item in produtos)
                {
                    _siproquin.AlterarTipoOrdemProducao(tipoOrdemProducaoTransformacao, codigo, item);
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }
    }
}
