using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.Ordem_de_Servico
{
    /// <summary>
    /// Maps one raw material used on a service order to TBL_ORDEM_SERVICO_MATERIA_PRIMA, with CD_ID
    /// as the key LINQ to SQL uses to track and update a row. CD_ORDEM and CD_ITEM link the row to
    /// its order and item, and nothing in this class checks that they exist. The lot, conversion
    /// unit, storeroom, linked material and item, promotion name and promotion dates are nullable,
    /// so rows without them load as null. Every other value-typed column must never be null in the
    /// table. Both the plain and the converted quantity and unit price are stored, so a change to
    /// one is not reflected in the other unless the caller updates both.
    /// </summary>
    [Table(Name = "TBL_ORDEM_SERVICO_MATERIA_PRIMA")]
    public class OrdemServicoMateriaPrima : IEntidadeBase
    {
        /// <summary>
        /// Código identificador do registro.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Código da Ordem de Serviço      
        /// </summary>
        [Column(Name = "CD_ORDEM")]
        public int CodigoOrdem { get; set; }

        /// <summary>
        /// Código do item          
        /// </summary>
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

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
        public DateTime DataCadastro { get; set; }

        /// <summary>
        /// Data da atualização do registro.
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// Código do Material      
        /// </summary>
        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        /// <summary>
        /// Descrição do Material       
        /// </summary>
        [Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }

        /// <summary>
        /// Descrição da Unidade       
        /// </summary>
        [Column(Name = "DS_UNIDADE")]
        public string DescricaoUnidade { get; set; }

        /// <summary>
        /// Quantidade     
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public decimal NumeroQuantidade { get; set; }

        /// <summary>
        /// Valor Unitário     
        /// </summary>
        [Column(Name = "VL_UNITARIO")]
        public decimal ValorUnitario { get; set; }

        /// <summary>
        /// Valor Total      
        /// </summary>
        [Column(Name = "VL_TOTAL")]
        public decimal ValorTotal { get; set; }

        /// <summary>
        /// Código do lote.
        /// </summary>
        [Column(Name = "CD_LOTE")]
        public int? CodigoLote { get; set; }

        /// <summary>
        /// Observação    
        /// </summary>
        [Column(Name = "DS_OBS")]
        public string DescricaoObservacao { get; set; }

        /// <summary>
        /// Código da Unidade de Conversão
        /// </summary>
        [Column(Name = "CD_UNIDADE_CONVERSAO")]
        public int? CodigoUnidadeConversao { get; set; }

        /// <summary>
        /// Quantidade Convertida
        /// </summary>
        [Column(Name = "NR_QUANTIDADE_CONVERTIDA")]
        public decimal NumeroQuantidadeConvertida { get; set; }

        /// <summary>
        /// Valor Unitário Convertido
        /// </summary>
        [Column(Name = "VL_UNITARIO_CONVERTIDO")]
        public decimal ValorUnitarioConvertido { get; set; }

        /// <summary>
        /// Observação Interna
        /// </summary>
        [Column(Name = "DS_OBS_INTERNA")]
        public string DescricaoObservacaoInterna { get; set; }

        /// <summary>
        /// Código das Saídas:Almoxarifado        
        /// </summary>
        [Column(Name = "CD_ALMOXARIFADO")]
        public int? CodigoAlmoxarifado { get; set; }

        /// <summary>
        /// Se o item e uma promo.
        /// </summary>
        [Column(Name = "X_PROMOCAO")]
        public bool Promocao { get; set; }

        /// <summary>
        /// Codigo do item que e produto do pacote.
        /// </summary>
        [Column(Name = "CD_MATERIAL_VINCULADO")]
        public int? CodigoMaterialVinculado { get; set; }

        /// <summary>
        /// Codigo do item do pedido.
        /// </summary>
        [Column(Name = "CD_ITEM_VINCULADO")]
        public int? CodigoItemVinculado { get; set; }

        /// <summary>
        /// Codigo do item da Promoçõa.
        /// </summary>
        [Column(Name = "CD_NOME_PROMOCAO")]
        public int? CodigoNomePromocao { get; set; }

        /// <summary>
        /// Data inicio da promo.
        /// </summary>
        [Column(Name = "DT_INICIO_PROMOCAO")]
        public DateTime? DataInicioPromocao { get; set; }

        /// <summary>
        /// Data fim da promo.
        /// </summary>
        [Column(Name = "DT_FIM_PROMOCAO")]
        public DateTime? DataFimPromocao { get; set; }
    }
}
