using System.Data.Linq.Mapping;


namespace Mivorio.Empresarial.Entities.Faturamento.Orcamento
{
    /// <summary>
    /// Maps one material line of a sales quote to TBL_ORCAMENTOS_ITENS. No column is marked as
    /// primary key. Lot and storeroom are non-nullable int here, so every row must hold a value for
    /// them. Only CD_CME may be null. Freight, insurance, other costs, the item discount and the
    /// share of the quote discount are stored per line as exact decimal amounts, separate from
    /// VL_TOTAL. Any total built from them has to be worked out by the caller.
    /// </summary>
    [Table(Name = "TBL_ORCAMENTOS_ITENS")]
    public class OrcamentoItem : IEntidadeBase
    {
        /// <summary>
        /// Código do orcamento
        /// </summary>
        [Column(Name = "CD_ORCAMENTO")]
        public int CodigoOrcamento { get; set; }

        /// <summary>
        /// Código do material
        /// </summary>
        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        /// <summary>       
        /// Descrição do Material
        /// </summary>
        [Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }

        /// <summary>        
        /// Código do item     
        /// </summary>
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        /// <summary>        
        /// Quantidade
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public decimal NumeroQuantidade { get; set; }

        /// <summary>
        /// Código do lote
        /// </summary>
        [Column(Name = "CD_LOTE")]
        public int CodigoLote { get; set; }

        /// <summary>
        /// Código do Almoxarifado        
        /// </summary>
        [Column(Name = "CD_ALMOXARIFADO")]
        public int CodigoAlmoxarifado { get; set; }

        /// <summary>
        /// Código do usuario que cadastrou o registro.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// Código do usuario que alterou o registro.
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// Data de cadastro do registro.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public System.DateTime DataCadastro { get; set; }

        /// <summary>
        /// Data da atualização do registro.
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public System.DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// Código do CME        
        /// </summary>
        [Column(Name = "CD_CME")]
        public int? CodigoCme { get; set; }

        /// <summary>
        /// Valor total do item        
        /// </summary>
        [Column(Name = "VL_TOTAL")]
        public decimal ValorTotal { get; set; }

        /// <summary>
        /// Valor de frete do item        
        /// </summary>
        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }

        /// <summary>
        /// Valor do seguro do item        
        /// </summary>
        [Column(Name = "VL_SEGURO")]
        public decimal ValorSeguro { get; set; }

        /// <summary>
        /// Valor de outras despesas item orçamento        
        /// </summary>
        [Column(Name = "VL_OUTRAS")]
        public decimal ValorOutros { get; set; }

        /// <summary>
        /// Valor de Desconto Item        
        /// </summary>
        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDescontoItem { get; set; }

        /// <summary>
        /// Valor de Desconto Rateado        
        /// </summary>
        [Column(Name = "VL_DESCONTO_RATEADO")]
        public decimal ValorDescontoRateado { get; set; }
    }
}
