using Mivorio.Ecommerce.Integradores.LojaIntegrada.Operacoes;
using System;
using System.Collections.Generic;
using Mivorio.Ecommerce.Entidades.EstruturaBase;
using Mivorio.Ecommerce.Excecoes;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada
{
    public class LojaIntegrada : IIntegradorApi
    {
        #region ********************* PROPRIEDADES ************
        
        private string _chaveApi;

        private string _chaveAplicacao;

        public IOperacoesCategoria OperacoesCategoria
        {
            // Each access builds a new handler from the keys stored by the constructor, so no
            // handler instance is shared between callers. The other handler getters below follow
            // the same pattern.
            get => new OperacoesCategoria(_chaveApi, _chaveAplicacao);
            set => OperacoesCategoria = value;
        }

        public IOperacoesMarca OperacoesMarca 
        {
            get => new OperacoesMarca(_chaveApi, _chaveAplicacao);
            set => OperacoesMarca = value;
        }

        public IOperacoesGrade OperacoesGrade
        {
            get => new OperacoesGrade(_chaveApi, _chaveAplicacao);
            set => OperacoesGrade = value;
        }

        public IOperacoesProduto OperacoesProduto
        {
            get => new OperacoesProduto(_chaveApi, _chaveAplicacao);
            set => OperacoesProduto = value;
        }

        public IOperacoesSeo OperacoesSEO
        {
            get => new OperacoesSeo(_chaveApi, _chaveAplicacao);
            set => OperacoesSEO = value;
        }

        public IOperacoesGrupo OperacoesGrupo
        {
            get =>  new OperacoesGrupo(_chaveApi, _chaveAplicacao);
            set => OperacoesGrupo = value;
        }

        public IOperacoesBanco OperacoesBanco
        {
            get => new OperacoesBanco(_chaveApi, _chaveAplicacao);
            set => OperacoesBanco = value;
        }

        public IOperacoesPedido OperacoesPedido
        {
            get => new OperacoesPedido(_chaveApi, _chaveAplicacao);
            set => OperacoesPedido = value;
        }

        public IOperacoesCodigoHtml OperacoesCodigoHtml
        {
            // This platform has no HTML-code handler, so both reading and assigning it throw.
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public IOperacoesCliente OperacoesCliente
        {
            get => new OperacoesCliente(_chaveApi, _chaveAplicacao);
            set => OperacoesCliente = value;
        }

        public IOperacoesHistoricoPedido OperacoesHistoricoPedido
        {
            // The order-history contract is served by the class that handles the history of order
            // status.
            get => new OperacoesHistoricoSituacaoPedido(_chaveApi, _chaveAplicacao);
            set => OperacoesHistoricoPedido = value;
        }

        public IOperacoesSituacaoPedido OperacoesSituacaoPedido
        {
            get => new OperacoesSituacaoPedido(_chaveApi, _chaveAplicacao);
            set => OperacoesSituacaoPedido = value;
        }

        public IOperacoesFormaEnvio OperacoesFormaEnvio
        {
            get => new OperacoesFormaEnvio(_chaveApi, _chaveAplicacao);
            set => OperacoesFormaEnvio = value;
        }

        public IOperacoesFormaPagamento OperacoesFormaPagamento
        {
            get => new OperacoesFormaPagamento(_chaveApi, _chaveAplicacao);
            set => OperacoesFormaPagamento = value;
        }

        #endregion

        #region ********************* METODOS ************

        #region VerificarChaves
        /// <summary>
        /// Find returns the first key of each type, so when a type is registered twice, later
        /// entries are ignored. An empty list leaves every key null and ends in the exception
        /// below.
        /// </summary>
        private void VerificarChaves(List<ChaveApi> chaves)
        {
            _chaveApi = chaves.Find(x => x.Tipo == TipoChave.ChaveApi)?.Chave;
            _chaveAplicacao = chaves.Find(x => x.Tipo == TipoChave.ChaveAplicacao)?.Chave;
            // The invoice key is required for the check but is not stored, because no handler here
            // receives it.
            var chaveNota = chaves.Find(x => x.Tipo == TipoChave.ChaveApiNota)?.Chave;

            // All three keys must be present. Only the API and application keys are passed on to
            // the handlers.
            if ( _chaveApi == null || chaveNota == null || _chaveAplicacao == null)
            {
                throw new ExcecaoEcommerce(Erro.FaltaChavesDaApi, "Faltam chaves de segurança cadastradas na api");
            }
        } 
        #endregion

        #endregion

        #region Constructor
        public LojaIntegrada(List<ChaveApi> chaves)
        {
            // This runs before any handler can be created, so the getters never run without both
            // stored keys being non-null.
            VerificarChaves(chaves);
        }
        #endregion
    }
}
