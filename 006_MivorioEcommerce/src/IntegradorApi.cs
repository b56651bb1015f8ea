/*
 * Presents one facade over a platform-specific integrator. The constructor picks the concrete
 * implementation from the integrator type and hands it the API keys. Each Operacoes property then
 * forwards its get and set directly to that instance. Callers can use the operation groups for
 * categories, products, orders, customers and the rest without knowing which platform serves them.
 * This class keeps no operation state itself.
 */
using Mivorio.Ecommerce.Entidades;
using System.Collections.Generic;
using Mivorio.Ecommerce.Entidades.EstruturaBase;
using Mivorio.Ecommerce.Enumeradores;
using Mivorio.Ecommerce.Integradores.LojaIntegrada;

namespace Mivorio.Ecommerce
{
    public class IntegradorApi : IIntegradorApi
    {
        /// <summary>
        /// Every property delegates to this inner integrator. It is assigned only in the
        /// constructor and cannot be replaced afterwards.
        /// </summary>
        private readonly IIntegradorApi integrador;

        /// <summary>
        /// Reading returns the inner integrator's current group, and writing replaces the group on
        /// that inner object. The other properties below follow the same pattern.
        /// </summary>
        public IOperacoesCategoria OperacoesCategoria
        {
            get { return integrador.OperacoesCategoria; }
            set { integrador.OperacoesCategoria = value; }
        }

        public IOperacoesMarca OperacoesMarca
        {
            get { return integrador.OperacoesMarca; }
            set { integrador.OperacoesMarca = value; }
        }

        public IOperacoesGrade OperacoesGrade
        {
            get { return integrador.OperacoesGrade; }
            set { integrador.OperacoesGrade = value; }
        }

        public IOperacoesProduto OperacoesProduto
        {
            get { return integrador.OperacoesProduto; }
            set { integrador.OperacoesProduto = value; }
        }

        public IOperacoesSeo OperacoesSEO
        {
            get { return integrador.OperacoesSEO; }
            set { integrador.OperacoesSEO = value; }
        }

        public IOperacoesGrupo OperacoesGrupo
        {
            get { return integrador.OperacoesGrupo; }
            set { integrador.OperacoesGrupo = value; }
        }

        public IOperacoesBanco OperacoesBanco
        {
            get { return integrador.OperacoesBanco; }
            set { integrador.OperacoesBanco = value; }
        }

        public IOperacoesPedido OperacoesPedido
        {
            get { return integrador.OperacoesPedido; }
            set { integrador.OperacoesPedido = value; }
        }

        public IOperacoesCodigoHtml OperacoesCodigoHtml
        {
            get { return integrador.OperacoesCodigoHtml; }
            set { integrador.OperacoesCodigoHtml = value; }
        }

        public IOperacoesCliente OperacoesCliente
        {
            get { return integrador.OperacoesCliente; }
            set { integrador.OperacoesCliente = value; }
        }

        public IOperacoesHistoricoPedido OperacoesHistoricoPedido
        {
            get { return integrador.OperacoesHistoricoPedido; }
            set { integrador.OperacoesHistoricoPedido = value; }
        }

        public IOperacoesSituacaoPedido OperacoesSituacaoPedido
        {
            get { return integrador.OperacoesSituacaoPedido; }
            set { integrador.OperacoesSituacaoPedido = value; }
        }

        public IOperacoesFormaEnvio OperacoesFormaEnvio
        {
            get { return integrador.OperacoesFormaEnvio; }
            set { integrador.OperacoesFormaEnvio = value; }
        }

        public IOperacoesFormaPagamento OperacoesFormaPagamento
        {
            get { return integrador.OperacoesFormaPagamento; }
            set { integrador.OperacoesFormaPagamento = value; }
        }

        /// <summary>
        /// Chooses the implementation once and passes the keys list straight to its constructor.
        /// </summary>
        public IntegradorApi(TipoIntegrador tipoIntegrador, List<ChaveApi> chaves)
        {
            // Only LojaIntegrada is matched. Any other TipoIntegrador value leaves integrador
            // null, and any later property access then throws NullReferenceException.
            if (tipoIntegrador == TipoIntegrador.LojaIntegrada)
            {
                integrador = new LojaIntegrada(chaves);
            }

        }
    }
}
