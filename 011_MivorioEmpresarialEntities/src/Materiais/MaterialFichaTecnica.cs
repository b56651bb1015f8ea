/*
 * Maps one entry of TBL_MATERIAIS_FICHA_TECNICA as an updatable LINQ to SQL entity keyed by CD_ID.
 * Each entry links a material (CD_MATERIAL) to another material (CD_MATERIAL_FICHA_TECNICA) with a
 * quantity, a cost, a loss percentage and several production and invoice flags.
 * DadosMaterialFichaTecnica repeats every column here with the same names and types, so the two
 * mappings stay aligned only when they are changed together.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Materiais
{
    [Table(Name = "TBL_MATERIAIS_FICHA_TECNICA")]
    public class MaterialFichaTecnica
    {
        /// <summary>
        /// CD_ID is the only column marked as key. It is what LINQ to SQL uses to match this object
        /// to its row on update and delete.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "CD_MATERIAL_FICHA_TECNICA")]
        public int CodigoMaterialFichaTecnica { get; set; }       

        [Column(Name = "CD_TIPO_CUSTO")]
        public int CodigoTipoCusto { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// Quantity and cost are decimals, so fractional amounts such as 0.125 keep their exact
        /// digits rather than picking up binary rounding.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public decimal NumeroQuantidade { get; set; }

        [Column(Name = "VL_CUSTO")]
        public decimal ValorCusto { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "X_PRODUTO_NF")]
        public bool ProdutoNf { get; set; }

        [Column(Name = "X_USADO_PRODUCAO")]
        public bool UsadoProducao { get; set; }

        [Column(Name = "X_GERAR_ORDEM_PRODUCAO")]
        public bool GerarOrdemProducao { get; set; }

        /// <summary>
        /// These three codes are nullable, so they may be left null on insert and LINQ to SQL then
        /// writes NULL. The int columns that are not nullable always send a number, which is 0 when
        /// the property is never set.
        /// </summary>
        [Column(Name = "CD_TABELA")]
        public int? CodigoTabela { get; set; }

        [Column(Name = "DS_REGRA_TABELA")]
        public string DescricaoRegraTabela { get; set; }

        [Column(Name = "CD_ALMOXARIFADO")]
        public int? CodigoAlmoxarifado { get; set; }

        [Column(Name = "CD_SETOR")]
        public int? CodigoSetor { get; set; }

        [Column(Name = "DS_P")]
        public string DescricaoP { get; set; }

        [Column(Name = "DS_N")]
        public string DescricaoN { get; set; }

        [Column(Name = "DS_Q")]
        public string DescricaoQ { get; set; }

        [Column(Name = "DS_TIPO")]
        public string DescricaoTipo { get; set; }

        [Column(Name = "DS_POSICAO")]
        public string DescricaoPosicao { get; set; }

        [Column(Name = "DS_OBS")]
        public string DescricaoObs { get; set; }

        [Column(Name = "X_GERAR_ITEM_NFE")]
        public bool GerarItemNfe { get; set; }

        /// <summary>
        /// The loss percentage is a non-nullable decimal; a new object that never sets it writes 0.
        /// </summary>
        [Column(Name = "PR_PERDA")]
        public decimal PercentualPerda { get; set; }

        [Column(Name = "X_VALOR_CUSTO_COMO_VALOR_UNITARIO")]
        public bool ValorCustoComoValorUnitario { get; set; }

        [Column(Name = "X_GERAR_ORDEM_CASCATA")]
        public bool GerarOrdemCascata { get; set; }
    }
}
