/*
 * Serves as the entry point of the LojaIntegrada integrator. The constructor hands the supplied
 * key list to VerificarChaves, which stores the API and application keys in fields. Each
 * operations property then passes those two keys to a handler for one area, such as categories,
 * products, orders or payment methods. Validation runs in the constructor, so the keys are set
 * before any handler can be built. Handlers can be replaced through the setters, while HTML code
 * operations are not supported.
 */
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
        
        /// <summary>
        /// Holds the Chave of the first key with type ChaveApi; it is not null once the constructor
        /// returns, and it is the first argument to each default handler.
        /// </summary>
        private string _chaveApi;

        /// <summary>
        /// Holds the Chave of the first key with type ChaveAplicacao; it is the second argument to
        /// each default handler.
        /// </summary>
        private string _chaveAplicacao;

        private IOperacoesCategoria _operacoesCategoria;
        private IOperacoesMarca _operacoesMarca;
        private IOperacoesGrade _operacoesGrade;
        private IOperacoesProduto _operacoesProduto;
        private IOperacoesSeo _operacoesSEO;
        private IOperacoesGrupo _operacoesGrupo;
        private IOperacoesBanco _operacoesBanco;
        private IOperacoesPedido _operacoesPedido;
        private IOperacoesCliente _operacoesCliente;
        private IOperacoesHistoricoPedido _operacoesHistoricoPedido;
        private IOperacoesSituacaoPedido _operacoesSituacaoPedido;
        private IOperacoesFormaEnvio _operacoesFormaEnvio;
        private IOperacoesFormaPagamento _operacoesFormaPagamento;

        public IOperacoesCategoria OperacoesCategoria
        {
            // Until a handler is assigned, each access builds a new one from the keys stored by the
            // constructor, so no handler instance is shared between callers; an assigned handler is
            // returned as is. The other handler properties below follow the same pattern.
            get => _operacoesCategoria ?? new OperacoesCategoria(_chaveApi, _chaveAplicacao);
            // Assigning null here brings back the build-on-each-access behavior, because the
            // getter falls back whenever the field is null.
            set => _operacoesCategoria = value;
        }

        public IOperacoesMarca OperacoesMarca 
        {
            get => _operacoesMarca ?? new OperacoesMarca(_chaveApi, _chaveAplicacao);
            set => _operacoesMarca = value;
        }

        public IOperacoesGrade OperacoesGrade
        {
            get => _operacoesGrade ?? new OperacoesGrade(_chaveApi, _chaveAplicacao);
            set => _operacoesGrade = value;
        }

        public IOperacoesProduto OperacoesProduto
        {
            get => _operacoesProduto ?? new OperacoesProduto(_chaveApi, _chaveAplicacao);
            set => _operacoesProduto = value;
        }

        public IOperacoesSeo OperacoesSEO
        {
            get => _operacoesSEO ?? new OperacoesSeo(_chaveApi, _chaveAplicacao);
            set => _operacoesSEO = value;
        }

        public IOperacoesGrupo OperacoesGrupo
        {
            get => _operacoesGrupo ?? new OperacoesGrupo(_chaveApi, _chaveAplicacao);
            set => _operacoesGrupo = value;
        }

        public IOperacoesBanco OperacoesBanco
        {
            get => _operacoesBanco ?? new OperacoesBanco(_chaveApi, _chaveAplicacao);
            set => _operacoesBanco = value;
        }

        public IOperacoesPedido OperacoesPedido
        {
            get => _operacoesPedido ?? new OperacoesPedido(_chaveApi, _chaveAplicacao);
            set => _operacoesPedido = value;
        }

        public IOperacoesCodigoHtml OperacoesCodigoHtml
        {
            // Both accessors throw NotSupportedException and no field backs this property, so
            // callers must not use HTML code operations through this integrator.
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public IOperacoesCliente OperacoesCliente
        {
            get => _operacoesCliente ?? new OperacoesCliente(_chaveApi, _chaveAplicacao);
            set => _operacoesCliente = value;
        }

        public IOperacoesHistoricoPedido OperacoesHistoricoPedido
        {
            // The default handler for order history is an OperacoesHistoricoSituacaoPedido built
            // from the same two keys.
            get => _operacoesHistoricoPedido ?? new OperacoesHistoricoSituacaoPedido(_chaveApi, _chaveAplicacao);
            set => _operacoesHistoricoPedido = value;
        }

        public IOperacoesSituacaoPedido OperacoesSituacaoPedido
        {
            get => _operacoesSituacaoPedido ?? new OperacoesSituacaoPedido(_chaveApi, _chaveAplicacao);
            set => _operacoesSituacaoPedido = value;
        }

        public IOperacoesFormaEnvio OperacoesFormaEnvio
        {
            get => _operacoesFormaEnvio ?? new OperacoesFormaEnvio(_chaveApi, _chaveAplicacao);
            set => _operacoesFormaEnvio = value;
        }

        public IOperacoesFormaPagamento OperacoesFormaPagamento
        {
            get => _operacoesFormaPagamento ?? new OperacoesFormaPagamento(_chaveApi, _chaveAplicacao);
            set => _operacoesFormaPagamento = value;
        }

        #endregion

        #region ********************* METODOS ************

        #region VerificarChaves
        /// <summary>
        /// Reads one key per type with List.Find, which returns the first match, so later keys of
        /// the same type are ignored. For example, a list holding only ChaveApi and ChaveAplicacao
        /// entries leaves chaveNota null and throws ExcecaoEcommerce with Erro.FaltaChavesDaApi,
        /// and an empty list throws the same. A null list fails at the first Find with
        /// NullReferenceException.
        /// </summary>
        private void VerificarChaves(List<ChaveApi> chaves)
        {
            // The null-conditional gives null when no key of this type exists, and the check below
            // turns that null into the exception.
            _chaveApi = chaves.Find(x => x.Tipo == TipoChave.ChaveApi)?.Chave;
            _chaveAplicacao = chaves.Find(x => x.Tipo == TipoChave.ChaveAplicacao)?.Chave;
            // The ChaveApiNota key must be present for validation to pass, alongside the other
            // two.
            var chaveNota = chaves.Find(x => x.Tipo == TipoChave.ChaveApiNota)?.Chave;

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
            // Runs before anything else, so the key fields are filled before any getter can build
            // a handler; if it throws, the exception leaves the constructor and no instance is
            // created.
            VerificarChaves(chaves);
        }
        #endregion
    }
}
