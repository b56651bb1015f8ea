using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Ecommerce;
using System;
using System.Text;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Utilitarios;

namespace Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base
{
    /// <summary>
    /// Classe base para o serviço de pedido
    /// </summary>
    public abstract class ServicoPedidoBase : ServicoBase
    {
        /// <summary>
        /// Construtor padrão
        /// </summary>
        /// <param name="repositorioBase"></param>
        /// <param name="configuracaoFilial"></param>
        /// <param name="codigoUsuario"></param>
        public ServicoPedidoBase(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario)
            : base(repositorioBase, configuracaoFilial, codigoUsuario, TipoServicoEcommerce.Pedido)
        { }

        /// <summary>
        /// Construtor padrão com empresa e filial
        /// </summary>
        /// <param name="repositorioBase"></param>
        /// <param name="codigoEmpresa"></param>
        /// <param name="codigoFilial"></param>
        /// <param name="codigoUsuario"></param>
        public ServicoPedidoBase(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario)
            : base(repositorioBase, codigoEmpresa, codigoFilial, codigoUsuario, TipoServicoEcommerce.Pedido)
        { }

        /// <summary>
        /// Retorna o sql para definir a entidade como cliente
        /// </summary>
        /// <param name="codigoEntidade"></param>
        /// <returns></returns>
        protected string RetornarSqlDefinirEntidadeCliente(int codigoEntidade)
        {
            // Marks an existing entity as a client, used when the order's customer was found but
            // not yet flagged.
            return new StringBuilder()
                .AppendLine("UPDATE TBL_ENTIDADES ")
                .AppendLine("   SET X_CLIENTE = 1 ")
                .AppendLine($"WHERE CD_ENTIDADE = {codigoEntidade}")
                .ToString();
        }

        /// <summary>
        /// Retorna o sql para pesquisar o código da cidade
        /// </summary>
        /// <returns></returns>
        protected string RetornarSqlPesquisaCodigoCidade(string nomeCidade)
        {
            var query = new StringBuilder();
            query.AppendLine("SELECT CD_CIDADE");
            query.AppendLine("FROM TBL_ENDERECO_CIDADES ");
            // The name is compared after UtilitarioTexto.RemoverAcentos and upper-casing, so
            // DS_CIDADE must be stored in that same form to match.
            query.AppendLine("WHERE DS_CIDADE = '" + UtilitarioTexto.RemoverAcentos(nomeCidade).ToUpper().Replace("'", "''") + "'");

            return query.ToString();
        }

        /// <summary>
        /// Retorna o sql para pesquisar os dados do cliente
        /// </summary>
        /// <returns></returns>
        protected string RetornarSqlPesquisaDadosCliente(Mivorio.Ecommerce.Cliente cliente)
        {
            var query = new StringBuilder();
            query.AppendLine("SELECT CD_ENTIDADE as CodigoCliente, ");
            query.AppendLine("       X_CLIENTE as DefinidoCliente ");
            query.AppendLine("FROM TBL_ENTIDADES");
            // CNPJ wins when it is non-empty, otherwise CPF is used. If both are null, the
            // comparison is against ''.
            query.AppendLine("WHERE NR_CPFCNPJ_SEM_FORMATO = '" + (!string.IsNullOrEmpty(cliente.NumeroCNPJ) ? cliente.NumeroCNPJ : cliente.NumeroCPF)?.Replace("'", "''") + "'");
            
            return query.ToString();
        }

        /// <summary>
        /// Retorna a forma de pagamento
        /// </summary>
        protected Mivorio.Empresarial.Entities.FormaPagamento RetornarFormaPagamentoPorCodigoEcommerce(int codigoFormaPagamento)
        {
          // The e-commerce payment code is matched against CD_FORMA_PAGAMENTO_ECOMMERCE.
          return _repositorio.BuscarPorQueryGerador<Mivorio.Empresarial.Entities.FormaPagamento>($"CD_FORMA_PAGAMENTO_ECOMMERCE = {codigoFormaPagamento}");
        }

        /// <summary>
        /// Retorna o sql para pesquisa dos códigos já integrados
        /// </summary>
        /// <returns></returns>
        protected string BuscarSqlCodigosIntegradosEmpresarial()
        {
            // DISTINCT returns each e-commerce order code once, even if it appears on several
            // rows.
            return new StringBuilder()
                .AppendLine("SELECT DISTINCT CD_PEDIDO_ECOMMERCE As CodigoPedidoEcommerce")
                .AppendLine("FROM TBL_PEDIDOS_ECOMMERCE")
                .ToString();
        }
    }
}
