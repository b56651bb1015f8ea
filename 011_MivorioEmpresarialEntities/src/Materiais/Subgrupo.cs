/*
 * Maps one subgroup row of TBL_MATERIAIS_SUBGRUPO for LINQ to SQL, keyed by CD_SUBGRUPO and tied
 * to a group by CD_GRUPO. Many columns are accounting links. These are cost centres and management
 * accounts for purchase or entry, sale or exit, and average-cost sale, along with those for the
 * withheld COFINS, CSLL, INSS, IRRF, ISS and PIS. The rest add ledger accounts, a tax grid, profit
 * and margin estimates, risk and ONU text, and two flags.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Materiais
{
    [Table(Name = "TBL_MATERIAIS_SUBGRUPO")]
    public class Subgrupo
    {
        /// <summary>
        /// CD_SUBGRUPO is the only key column, so LINQ to SQL matches updates and deletes to rows
        /// by this value alone.
        /// </summary>
        [Column(Name = "CD_SUBGRUPO", IsPrimaryKey = true)]
        public int CodigoSubgrupo { get; set; }

        /// <summary>
        /// All nine cost-centre codes are non-nullable ints. A subgroup row must therefore hold a
        /// number in each one to load, and there is no null to stand for an absent link.
        /// </summary>
        [Column(Name = "CD_CENTRO_CUSTO_COFINS_RETIDO")]
        public int CodigoCentroCustoCofinsRetido { get; set; }

        [Column(Name = "CD_CENTRO_CUSTO_COMPRA")]
        public int CodigoCentroCustoCompra { get; set; }

        [Column(Name = "CD_CENTRO_CUSTO_CSLL_RETIDO")]
        public int CodigoCentroCustoCsllRetido { get; set; }

        [Column(Name = "CD_CENTRO_CUSTO_INSS_RETIDO")]
        public int CodigoCentroCustoInssRetido { get; set; }

        [Column(Name = "CD_CENTRO_CUSTO_IRRF_RETIDO")]
        public int CodigoCentroCustoIrrfRetido { get; set; }

        [Column(Name = "CD_CENTRO_CUSTO_ISS_RETIDO")]
        public int CodigoCentroCustoIssRetido { get; set; }

        [Column(Name = "CD_CENTRO_CUSTO_PIS_RETIDO")]
        public int CodigoCentroCustoPisRetido { get; set; }

        [Column(Name = "CD_CENTRO_CUSTO_VENDA")]
        public int CodigoCentroCustoVenda { get; set; }

        [Column(Name = "CD_CENTRO_CUSTO_VENDA_CUSTO_MEDIO")]
        public int CodigoCentroCustoVendaCustoMedio { get; set; }

        /// <summary>
        /// The CME codes for DUF and FUF are the only nullable ints in this type. Each one is
        /// paired with its own description string, which is mapped separately and not derived from
        /// the code.
        /// </summary>
        [Column(Name = "CD_CME_DUF")]
        public int? CodigoCmeDuf { get; set; }

        [Column(Name = "DS_CME_DUF")]
        public string DescricaoCmeDuf { get; set; }

        [Column(Name = "CD_CME_FUF")]
        public int? CodigoCmeFuf { get; set; }

        [Column(Name = "DS_CME_FUF")]
        public string DescricaoCmeFuf { get; set; }

        /// <summary>
        /// The three ledger account codes are non-nullable ints, so a new object that never sets
        /// them writes 0 on insert.
        /// </summary>
        [Column(Name = "CD_CONTA_CONTABIL_DEBITO")]
        public int CodigoContaContabilDebito { get; set; }

        [Column(Name = "CD_CONTA_CTB")]
        public int CodigoContaCtb { get; set; }

        [Column(Name = "CD_CONTA_CTB_APRAZO")]
        public int CodigoContaCtbAprazo { get; set; }

        /// <summary>
        /// Like the cost centres, all nine management-account codes are non-nullable ints, so every
        /// row must carry a value in each.
        /// </summary>
        [Column(Name = "CD_CONTA_GERENCIAL_COFINS_RETIDO")]
        public int CodigoContaGerencialCofinsRetido { get; set; }

        [Column(Name = "CD_CONTA_GERENCIAL_CSLL_RETIDO")]
        public int CodigoContaGerencialCsllRetido { get; set; }

        [Column(Name = "CD_CONTA_GERENCIAL_ENTRADA")]
        public int CodigoContaGerencialEntrada { get; set; }

        [Column(Name = "CD_CONTA_GERENCIAL_INSS_RETIDO")]
        public int CodigoContaGerencialInssRetido { get; set; }

        [Column(Name = "CD_CONTA_GERENCIAL_IRRF_RETIDO")]
        public int CodigoContaGerencialIrrfRetido { get; set; }

        [Column(Name = "CD_CONTA_GERENCIAL_ISS_RETIDO")]
        public int CodigoContaGerencialIssRetido { get; set; }

        [Column(Name = "CD_CONTA_GERENCIAL_PIS_RETIDO")]
        public int CodigoContaGerencialPisRetido { get; set; }

        [Column(Name = "CD_CONTA_GERENCIAL_SAIDA")]
        public int CodigoContaGerencialSaida { get; set; }

        [Column(Name = "CD_CONTA_GERENCIAL_VENDA_CUSTO_MEDIO")]
        public int CodigoContaGerencialVendaCustoMedio { get; set; }

        [Column(Name = "CD_GRADE_TRIBUTARIA")]
        public int CodigoGradeTributaria { get; set; }

        [Column(Name = "CD_GRUPO")]
        public int CodigoGrupo { get; set; }

        [Column(Name = "CD_SUBGRUPO_ECOMMERCE")]
        public int CodigoSubgrupoEcommerce { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }

        [Column(Name = "DS_CLASSIFICACAO")]
        public string Classificacao { get; set; }

        [Column(Name = "DS_GRUPO_EMBARQUE")]
        public string GrupoEmbarque { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacoes { get; set; }

        [Column(Name = "DS_SUBGRUPO")]
        public string Descricao { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        /// <summary>
        /// NR_CLASSE_RISCO and NR_ONU are mapped to strings despite their NR prefix, so their
        /// values pass through as text without numeric conversion.
        /// </summary>
        [Column(Name = "NR_CLASSE_RISCO")]
        public string ClasseRisco { get; set; }

        /// <summary>
        /// The profit estimates and the minimum margin are non-nullable decimals, so fractional
        /// values keep exact digits, and an unset property writes 0.
        /// </summary>
        [Column(Name = "NR_LUCRO_ESTIMADO")]
        public decimal LucroEstimado { get; set; }

        [Column(Name = "NR_LUCRO_MINIMO_ESTIMADO")]
        public decimal LucroMinimoEstimado { get; set; }

        [Column(Name = "NR_ONU")]
        public string NumeroOnu { get; set; }

        [Column(Name = "VL_MARGEM_MINIMA")]
        public decimal ValorMargemMinima { get; set; }

        /// <summary>
        /// Both flags are non-nullable bool, so each subgroup row must hold a value for them; a new
        /// object defaults both to false.
        /// </summary>
        [Column(Name = "X_ATIVO")]
        public bool Ativo { get; set; }

        [Column(Name = "X_VALIDA_FLEX")]
        public bool ValidarFlex { get; set; }
    }
}
