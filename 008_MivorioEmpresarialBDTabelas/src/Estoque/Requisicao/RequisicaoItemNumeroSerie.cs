using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Requisicao
{
    /// <summary>
    /// <para>Representa a tabela TBL_REQUISICAO_ITENS_NUMEROS_SERIE</para>
    /// </summary>
    [Table(Name = "TBL_REQUISICAO_ITENS_NUMEROS_SERIE")]
    public class RequisicaoItemNumeroSerie : TabelaBase
    {
        #region Properties

        /// <summary>
        /// <para>Indica que o campo CD_REQUISICAO é PrimaryKey.</para>
        /// </summary>
        [Column(Name = "CD_REQUISICAO", IsPrimaryKey = true)]
        public int CodigoRequisicao { get; set; }

        /// <summary>
        /// <para>Indica que o campo CD_ITEM é PrimaryKey.</para>
        /// </summary>
        [Column(Name = "CD_ITEM", IsPrimaryKey = true)]
        public int CodigoItem { get; set; }

        /// <summary>
        /// <para>Indica que o campo CD_ITEM_ORDEM é PrimaryKey.</para>
        /// </summary>
        [Column(Name = "CD_ITEM_ORDEM", IsPrimaryKey = true)]
        public int CodigoItemOrdem { get; set; }

        /// <summary>
        /// <para>Indica que o campo CD_ID é Identity.</para>
        /// </summary>
        [Column(Name = "CD_ID", IsIdentity = true)]
        public int CodigoId { get; set; }

        /// <summary>
        /// Material, unit and note columns accept NULL, so a row can carry only the serial number
        /// and the requisition key.
        /// </summary>
        [Column(Name = "CD_MATERIAL", CanBeNull = true)]
        public int? CodigoMaterial { get; set; }

        [Column(Name = "DS_MATERIAL", CanBeNull = true)]
        public string DescricaoMaterial { get; set; }

        [Column(Name = "DS_UNIDADE", CanBeNull = true)]
        public string DescricaoUnidade { get; set; }

        [Column(Name = "DS_OBS", CanBeNull = true)]
        public string DescricaoObs { get; set; }

        /// <summary>
        /// Non-nullable decimal: a row read or built without a value holds 0 rather than null.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE_REQUISICAO", CanBeNull = false)]
        public decimal NumeroQuantidadeRequisicao { get; set; }

        /// <summary>
        /// Non-nullable flag stored with every serial row; false is the default for a new instance.
        /// </summary>
        [Column(Name = "X_ENTRADA", CanBeNull = false)]
        public bool BoolEntrada { get; set; }

        /// <summary>
        /// Starts as an empty string, so an unset serial number is written as empty text rather
        /// than NULL.
        /// </summary>
        [Column(Name = "DS_NR_SERIE")]
        public string NumeroDsSerie { get; set; } = string.Empty;
        #endregion
    }
}
