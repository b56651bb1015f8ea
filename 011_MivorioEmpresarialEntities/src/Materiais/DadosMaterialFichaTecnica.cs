/*
 * Maps rows of SEL_MATERIAIS_FICHA_TECNICA for LINQ to SQL reads of a technical-sheet entry
 * together with readable description columns. The first block of properties repeats every column
 * of MaterialFichaTecnica, which maps TBL_MATERIAIS_FICHA_TECNICA, using the same names and the
 * same CLR types. The remaining properties carry logins, material names, an abbreviation, a unit,
 * a table description, a unit code and a sale value. Because the shared block has identical names
 * and types, a change to one mapping leaves the two aligned only if the other is changed the same
 * way.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Materiais
{
    [Table(Name = "SEL_MATERIAIS_FICHA_TECNICA")]
    public class DadosMaterialFichaTecnica
    {
        /// <summary>
        /// CD_ID is the only key column, so LINQ to SQL tracks identity per entry: two rows with
        /// the same CD_ID read through one DataContext resolve to the same object.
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
        /// CD_TABELA, CD_ALMOXARIFADO and CD_SETOR are the only nullable codes in this type. Every
        /// other int column must hold a value, because LINQ to SQL cannot load a NULL into a
        /// non-nullable int.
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
        /// The loss percentage is held as a decimal, so a value such as 2.5 keeps its exact digits;
        /// nothing in this type limits its range.
        /// </summary>
        [Column(Name = "PR_PERDA")]
        public decimal PercentualPerda { get; set; }

        [Column(Name = "X_VALOR_CUSTO_COMO_VALOR_UNITARIO")]
        public bool ValorCustoComoValorUnitario { get; set; }

        [Column(Name = "X_GERAR_ORDEM_CASCATA")]
        public bool GerarOrdemCascata { get; set; }

        /// <summary>
        /// From here on, the columns have no counterpart in MaterialFichaTecnica and exist only on
        /// this read type.
        /// </summary>
        [Column(Name = "DS_LOGIN")]
        public string DescricaoLogin { get; set; }

        [Column(Name = "DS_LOGINAT")]
        public string DescricaoLoginAt { get; set; }

        [Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }

        [Column(Name = "DS_MATERIAL_FICHA_TECNICA")]
        public string DescricaoMaterialFichaTecnica { get; set; }

        [Column(Name = "DS_MATERIAL_FICHA_TECNICA_NOME")]
        public string DescricaoMaterialFichaTecnicaNome { get; set; }

        [Column(Name = "DS_ABREVIATURA_FICHA_TECNICA")]
        public string DescricaoAbreviaturaFichaTecnica { get; set; }

        [Column(Name = "DS_UNIDADE")]
        public string DescricaoUnidade { get; set; }

        [Column(Name = "DS_TABELA")]
        public string DescricaoTabela { get; set; }

        /// <summary>
        /// Unlike the nullable codes above, this unit code is a plain int, so the source must yield
        /// a value for every row or loading fails.
        /// </summary>
        [Column(Name = "CD_UNIDADE_MATERIAL_FICHA_TECNICA")]
        public int CodigoUnidadeMaterialFichaTecnica { get; set; }

        /// <summary>
        /// The sale value is a decimal, matching the other money columns, so no binary rounding is
        /// added when it is read.
        /// </summary>
        [Column(Name = "VL_VENDA_FICHA_TECNICA")]
        public decimal ValorVendaFichaTecnica { get; set; }
    }
}
