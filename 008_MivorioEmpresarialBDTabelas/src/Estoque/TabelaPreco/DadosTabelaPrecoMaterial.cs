/*
 * Holds one material's row for price-table work: identifiers, descriptions, sale value, average
 * cost, tax figures, estimated profits and grouping codes. No LinqToDB attributes are applied, so
 * the class is filled by projection or by hand, not through a table mapping.
 */
namespace Mivorio.Empresarial.BD.Tabelas.Estoque.TabelaPreco
{
    /// <summary>
    /// Without Table or Column attributes, no property here is bound to a named column.
    /// </summary>
    public class DadosTabelaPrecoMaterial
    {
        #region Propriedades da Classe TblMaterialTabelaPrecoND
        public string CodigoIdentificacao { get; set; }
        public string CodigoInteligente { get; set; }
        public string CodigoBarra { get; set; }
        public int CodigoMaterial { get; set; }
        public string DescricaoMaterial { get; set; }
        public string DescricaoUnidadeMedida { get; set; }
        public decimal ValorVenda { get; set; }
        public decimal ValorCustoMedio { get; set; }
        public decimal AliquotaIpi { get; set; }
        public decimal MargemSituacaoTributaria { get; set; }
        public decimal LucroEstimado { get; set; }
        public decimal LucroMinimoEstimado { get; set; }
        /// <summary>
        /// Selecionado defaults to false and is a plain in-memory flag.
        /// </summary>
        public bool Selecionado { get; set; }
        public string CodigoNcm { get; set; }
        public int CodigoGrupo { get; set; }
        public string DescricaoGrupo { get; set; }
        public string DescricaoSubGrupo { get; set; }
        public int CodigoSubGrupo { get; set; }
        /// <summary>
        /// Marca, fornecedor, classificação and tipo codes are int? and may be null, while grupo
        /// and subgrupo codes are plain ints that default to 0.
        /// </summary>
        public int? CodigoMarca { get; set; }
        public int? CodigoFornecedor { get; set; }
        public string DescricaoMarca { get; set; }
        public int? CodigoClassificacao { get; set; }
        public string DescricaoClassificacao { get; set; }
        public int? CodigoTipo { get; set; }
        public string DescricaoTipo { get; set; }
        /// <summary>
        /// ValorCalculado has no mapping or computation here. It holds whatever value the caller
        /// assigns.
        /// </summary>
        public decimal ValorCalculado { get; set; }
        public int CodigoItem { get; set; }
        public string Origem { get; set; }
        #endregion
    }
}
