/*
 * Maps rows of TBL_MATERIAIS_FICHA_TECNICA onto MateriaisFichaTecnica through LinqToDB attributes.
 * Each property binds by the Name in its Column attribute, so LINQ queries use the property names
 * while the SQL uses the column names; changing a Name breaks the binding. The class only holds
 * data: codes for item, material, cost type and users, quantity and cost values, flags and
 * optional references.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Materiais
{
    [Table(Name = "TBL_MATERIAIS_FICHA_TECNICA")]
    public class MateriaisFichaTecnica
    {
        /// <summary>
        /// Primary key without IsIdentity, so LinqToDB includes CD_ID in inserts: Codigo is sent
        /// exactly as set, and as 0 when left unassigned.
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

        [Column(Name = "NR_QUANTIDADE")]
        public decimal NumeroQuantidade  { get; set; }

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
        /// The int? properties here and below map columns that may hold NULL; a null CodigoTabela,
        /// CodigoAlmoxarifado or CodigoSetor is written as NULL rather than 0.
        /// </summary>
        [Column(Name = "CD_TABELA")]
        public int? CodigoTabela { get; set; }

        [Column(Name = "DS_REGRA_TABELA")]
        public string DescricaoRegraTabela { get; set; }

        [Column(Name = "CD_ALMOXARIFADO")]
        public int? CodigoAlmoxarifado { get; set; }

        [Column(Name = "CD_SETOR")]
        public int? CodigoSetor { get; set; }

        /// <summary>
        /// DS_P, DS_N and DS_Q map to plain strings; being reference types they may be null, which
        /// is stored as NULL.
        /// </summary>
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

        [Column(Name = "PR_PERDA")]
        public decimal PercentualPerda { get; set; }

        [Column(Name = "X_VALOR_CUSTO_COMO_VALOR_UNITARIO")]
        public bool ValorCustoComoValorUnitario { get; set; }

        [Column(Name = "X_GERAR_ORDEM_CASCATA")]
        public bool GerarOrdemCascata { get; set; }
    }
}
