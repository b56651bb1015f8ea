/*
 * Maps one row of TBL_CONFIGURACOES_PEDIDOS: an order settings record tied to a branch and company
 * code, holding stock checks, CSV item import, the billing unit-price method, tax processing, and
 * credentials and switches for external e-commerce and mobile integrations. The class is a plain
 * linq2db entity with no logic, so every rule about these values lives in the code that reads
 * them. CD_CONFIGURACAO is its only primary key column, so entity-based updates and deletes match
 * on that column alone.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos
{
    [Table(Name = "TBL_CONFIGURACOES_PEDIDOS")]
    public class ConfiguracaoPedido
    {
        [Column(Name = "CD_CONFIGURACAO", IsPrimaryKey = true)]
        public int CodigoConfiguracao { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FRETE")]
        public int CodigoFrete { get; set; }

        /// <summary>
        /// Nullable, so a configuration with no currency stores NULL rather than 0.
        /// </summary>
        [Column(Name = "CD_MOEDA")]
        public int? CodigoMoeda { get; set; }

        [Column(Name = "X_VALIDA_ESTOQUE_QUANTIDADE_PEDIDO_ANTERIOR")]
        public bool ValidaEstoqueQuantidadePedidoAnterior { get; set; }

        [Column(Name = "X_IMPORTAR_ITENS_CSV")]
        public bool ImportarItensArquivoCsv { get; set; }

        [Column(Name = "X_VALIDA_ESTOQUE")]
        public bool ValidaEstoque { get; set; }

        /// <summary>
        /// This and the next three string columns are stored exactly as set; the mapping applies no
        /// transformation to keys, user or password values.
        /// </summary>
        [Column(Name = "DS_CHAVE_API")]
        public string DescricaoChaveApi { get; set; }

        [Column(Name = "DS_CHAVE_APLICACAO")]
        public string DescricaoChaveAplicacao { get; set; }

        [Column(Name = "DS_USUARIO_PLUGTO")]
        public string DescricaoUsuarioPluggTo { get; set; }

        [Column(Name = "DS_SENHA_PLUGTO")]
        public string DescricaoSenhaPluggTo { get; set; }

        /// <summary>
        /// Nullable: NULL means no intermediary entity is configured.
        /// </summary>
        [Column(Name = "CD_ENTIDADE_INTERMEDIADORA")]
        public int? CodigoEntidadeIntermediadora { get; set; }

        /// <summary>
        /// Stored as a raw int; the mapping itself gives no meaning to the numbers.
        /// </summary>
        [Column(Name = "NR_METODO_VALOR_UNITARIO_FATURAMENTO")]
        public int MetodoValorUnitarioFaturamento { get; set; }

        [Column(Name = "X_PROCESSAR_IMPOSTOS_PEDIDOS_APIEMPRESARIAL_SERVERAPP")]
        public bool IsProcessarImpostosPedidosApiEmpresarialServerApp { get; set; }

        [Column(Name = "X_AMBIENTE_MOBILE")]
        public bool AmbienteMobile { get; set; }

        /// <summary>
        /// Carries the X_ flag prefix but is mapped as int, so unlike the boolean flags it can hold
        /// more than two states.
        /// </summary>
        [Column(Name = "X_INTEGRACAO_AUTOMATIZADA")]
        public int IntegracaoAutomatizada { get; set; }

        /// <summary>
        /// The property name differs from the column name; SQL always uses
        /// DT_INTEGRACAO_AUTOMATIZADA_MOBILE. Nullable, so NULL when no time is set.
        /// </summary>
        [Column(Name = "DT_INTEGRACAO_AUTOMATIZADA_MOBILE")]
        public DateTime? HoraIntegracaoAutomatizadaMercos { get; set; }

        [Column(Name = "X_INTEGRAR_CODIGO_INTELIGENTE_MATERIAL")]
        public bool IntegrarProdutoCodigoInteligente { get; set; }
        
        [Column(Name = "DS_MOBILE_CHAVE_APLICACAO")]
        public string MobileChaveAplicacao { get; set; }

        [Column(Name = "DS_MOBILE_CHAVE_EMPRESA")]
        public string MobileChaveEmpresa { get; set; }

        [Column(Name = "X_INTEGRAR_GRADE_TRIBUTARIA")]
        public bool IntegrarGradeTributaria { get; set; }

        /// <summary>
        /// This and the following X_INTEGRAR, X_IMPORTAR and X_EXPORTAR columns are independent
        /// booleans, each mapped on its own with none derived from another.
        /// </summary>
        [Column(Name = "X_INTEGRAR_PRODUTOS_MERCOS")]
        public bool IntegrarProdutosMercos { get; set; }

        [Column(Name = "X_INTEGRAR_PROMOCOES_MERCOS")]
        public bool IntegrarPromocoesMercos { get; set; }

        [Column(Name = "X_IMPORTAR_CLIENTES_MERCOS")]
        public bool ImportarClientesMercos { get; set; }

        [Column(Name = "X_EXPORTAR_CLIENTES_MERCOS")]
        public bool ExportarClientesMercos { get; set; }

        [Column(Name = "X_INTEGRAR_FINANCEIRO_MERCOS")]
        public bool IntegrarFinanceiroMercos { get; set; }

        [Column(Name = "X_INTEGRAR_ESTOQUE_MERCOS")]
        public bool IntegrarEstoqueMercos { get; set; }

        [Column(Name = "X_INTEGRAR_PEDIDOS_MERCOS")]
        public bool IntegrarPedidosMercos { get; set; }

        [Column(Name = "X_INTEGRAR_NOTASFISCAIS_MERCOS")]
        public bool IntegrarNotasFiscaisMercos { get; set; }
    }
}
