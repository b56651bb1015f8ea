/*
 * Row of SEL_ACC_CADPROD: a product with its supplier, group, family and sub-family, each given as
 * a code plus a description, along with barcode, packaging, unit and status.
 */
using Mivorio.Empresarial.Repository.Resources.Attributes;

namespace Mivorio.Empresarial.Entities.RALSAREX.Integracao
{
    [Table("SEL_ACC_CADPROD")]
    public class Produto
    {
        [Field("codigoFornecedor")]
        public string FornecedorCodigo { get; set; }

        [Field("descricaoFornecedor")]
        public string FornecedorDescricao { get; set; }

        /// <summary>
        /// Only the product code is an int; the supplier, group, family and sub-family codes are
        /// strings.
        /// </summary>
        [Field("codigoProduto")]
        public int ProdutoCodigo { get; set; }

        [Field("descricaoProduto")]
        public string ProdutoDescricao { get; set; }

        [Field("codigoGrupo")]
        public string GrupoCodigo { get; set; }

        [Field("descricaoGrupo")]
        public string GrupoDescricao { get; set; }

        [Field("codigoFamilia")]
        public string FamiliaCodigo { get; set; }

        [Field("descricaoFamilia")]
        public string FamiliaDescricao { get; set; }

        [Field("codigoSubFamilia")]
        public string SubFamiliaCodigo { get; set; }

        [Field("descricaoSubFamilia")]
        public string SubFamiliaDescricao { get; set; }

        /// <summary>
        /// TipoCodigoBarra goes with CodigoBarra, and both are kept as raw text.
        /// </summary>
        [Field("tipoCodigoBarra")]
        public string TipoCodigoBarra { get; set; }

        [Field("codigoBarra")]
        public string CodigoBarra { get; set; }

        [Field("tipoEmbalagem")]
        public string TipoEmbalagem { get; set; }

        [Field("unidadeProduto")]
        public string ProdutoUnidade { get; set; }

        /// <summary>
        /// The packaging volume is a decimal, so fractional volumes are kept.
        /// </summary>
        [Field("volumeEmbalagem")]
        public decimal EmbalagemVolume { get; set; }

        [Field("statusProduto")]
        public string ProdutoStatus { get; set; }

        /// <summary>
        /// The registration date is text, as it is in Cliente.
        /// </summary>
        [Field("dataCadastro")]
        public string DataCadastro { get; set; }
    }
}
