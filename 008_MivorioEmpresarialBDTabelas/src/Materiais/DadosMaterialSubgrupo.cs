/*
 * Maps the SEL_MATERIAIS_SUBGRUPO source through LinqToDB onto one subgroup record that inherits
 * from TabelaBase. The record holds the subgroup and group codes, audit users and dates,
 * accounting and cost-center links, transport data and two flags. Nullable int columns let a link
 * be absent, while the decimal, bool and DateTime columns are non-nullable. The closing region
 * adds descriptions and login names, which start as empty strings on a new instance.
 */
using System;
using System.ComponentModel.DataAnnotations;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Materiais
{
    /// <summary>
    /// None of the columns declared in this class sets IsPrimaryKey.
    /// </summary>
    [Table(Name = "SEL_MATERIAIS_SUBGRUPO")]
    public class DadosMaterialSubgrupo : TabelaBase
    {
        /// <summary>
        /// DS_SUBGRUPO and DS_GRUPO, the descriptions for these two codes, come later in the
        /// Propriedades region.
        /// </summary>
        [Column(Name = "CD_SUBGRUPO")]
        public int CodigoSubgrupo { get; set; }
        [Column(Name = "CD_GRUPO")]
        public int CodigoGrupo { get; set; }
        /// <summary>
        /// These user codes pair with the login names DS_LOGIN and DS_LOGINAT mapped at the end of
        /// the class.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario{ get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }
        /// <summary>
        /// This date and DataAtualizacao are non-nullable DateTime values, so a new instance holds
        /// DateTime.MinValue until a value is assigned.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }    
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        [Column(Name = "DS_OBS")]
        public string DescricaoObs { get; set; }
        /// <summary>
        /// Each nullable CME code pairs with a description column of the same suffix, DS_CME_DUF or
        /// DS_CME_FUF, both mapped just below.
        /// </summary>
        [Column(Name = "CD_CME_DUF")]
        public int? CodigoCmeDuf { get; set; }
        [Column(Name = "CD_CME_FUF")]
        public int? CodigoCmeFuf { get; set; }
        [Column(Name = "DS_CME_DUF")]
        public string DescricaoCmeDuf { get; set; }
        [Column(Name = "DS_CME_FUF")]
        public string DescricaoCmeFuf { get; set; }
        /// <summary>
        /// NR_ONU and NR_CLASSE_RISCO are mapped as strings despite the NR prefix, so their text is
        /// kept exactly as stored.
        /// </summary>
        [Column(Name = "NR_ONU")]
        public string NumeroOnu { get; set; }
        [Column(Name = "NR_CLASSE_RISCO")]
        public string NumeroClasseRisco { get; set; }
        [Column(Name = "DS_GRUPO_EMBARQUE")]
        public string DescricaoGrupoEmbarque { get; set; }
        [Column(Name = "CD_CONTA_CTB")]
        public int? CodigoContaCtb { get; set; }
        /// <summary>
        /// This value and the two estimated-profit numbers are non-nullable decimals, so a new
        /// instance reads them as 0.
        /// </summary>
        [Column(Name = "VL_MARGEM_MINIMA")]
        public decimal ValorMargemMinima { get; set; }
        [Column(Name = "CD_CONTA_GERENCIAL_SAIDA")]
        public int? CodigoContaGerencialSaida { get; set; }
        [Column(Name = "CD_CONTA_GERENCIAL_ENTRADA")]
        public int? CodigoContaGerencialEntrada { get; set; }
        [Column(Name = "CD_CONTA_CTB_APRAZO")]
        public int? CodigoContaCtbAprazo { get; set; }
        [Column(Name = "NR_LUCRO_ESTIMADO")]
        public decimal NumeroLucroEstimado { get; set; }
        [Column(Name = "NR_LUCRO_MINIMO_ESTIMADO")]
        public decimal NumeroLucroMinimoEstimado { get; set; }
        [Column(Name = "CD_CENTRO_CUSTO_VENDA")]
        public int? CodigoCentroCustoVenda { get; set; }
        [Column(Name = "CD_CENTRO_CUSTO_COMPRA")]
        public int? CodigoCentroCustoCompra { get; set; }
        /// <summary>
        /// The tax grid code is nullable and pairs with its description column DS_GRADE_TRIBUTARIA.
        /// </summary>
        [Column(Name = "CD_GRADE_TRIBUTARIA")]
        public int? CodigoGradeTributaria { get; set; }
        [Column(Name = "DS_GRADE_TRIBUTARIA")]
        public string DescricaoGradeTributaria { get; set; }
        /// <summary>
        /// Six retained-tax pairs follow, each with a gerencial account code and a cost-center code
        /// for PIS, COFINS, IRRF, INSS, CSLL and ISS; any of the twelve codes can be null.
        /// </summary>
        [Column(Name = "CD_CONTA_GERENCIAL_PIS_RETIDO")]
        public int? CodigoContaGerencialPisRetido { get; set; }
        [Column(Name = "CD_CONTA_GERENCIAL_COFINS_RETIDO")]
        public int? CodigoContaGerencialCofinsRetido { get; set; }
        [Column(Name = "CD_CONTA_GERENCIAL_IRRF_RETIDO")]
        public int? CodigoContaGerencialIrrfRetido { get; set; }
        [Column(Name = "CD_CONTA_GERENCIAL_INSS_RETIDO")]
        public int? CodigoContaGerencialInssRetido { get; set; }
        [Column(Name = "CD_CONTA_GERENCIAL_CSLL_RETIDO")]
        public int? CodigoContaGerencialCsllRetido { get; set; }
        [Column(Name = "CD_CONTA_GERENCIAL_ISS_RETIDO")]
        public int? CodigoContaGerencialIssRetido { get; set; }
        [Column(Name = "CD_CENTRO_CUSTO_PIS_RETIDO")]
        public int? CodigoCentroCustoPisRetido { get; set; }
        [Column(Name = "CD_CENTRO_CUSTO_COFINS_RETIDO")]
        public int? CodigoCentroCustoCofinsRetido { get; set; }
        [Column(Name = "CD_CENTRO_CUSTO_IRRF_RETIDO")]
        public int? CodigoCentroCustoIrrfRetido { get; set; }
        [Column(Name = "CD_CENTRO_CUSTO_INSS_RETIDO")]
        public int? CodigoCentroCustoInssRetido { get; set; }
        [Column(Name = "CD_CENTRO_CUSTO_CSLL_RETIDO")]
        public int? CodigoCentroCustoCsllRetido { get; set; }
        [Column(Name = "CD_CENTRO_CUSTO_ISS_RETIDO")]
        public int? CodigoCentroCustoIssRetido { get; set; }
        /// <summary>
        /// X_ATIVO is read as a bool here, and its text form is mapped separately into
        /// BoolAtivoExtenso at the end.
        /// </summary>
        [Column(Name = "X_ATIVO")]
        public bool BoolAtivo { get; set; }
        [Column(Name = "DS_CLASSIFICACAO")]
        public string DescricaoClassificacao { get; set; }
        [Column(Name = "CD_CENTRO_CUSTO_VENDA_CUSTO_MEDIO")]
        public int? CodigoCentroCustoVendaCustoMedio { get; set; }
        [Column(Name = "CD_CONTA_GERENCIAL_VENDA_CUSTO_MEDIO")]
        public int? CodigoContaGerencialVendaCustoMedio { get; set; }
        [Column(Name = "CD_CONTA_CONTABIL_DEBITO")]
        public int? CodigoContaContabilDebito { get; set; }
        /// <summary>
        /// This flag is non-nullable, so a new instance holds false until it is set.
        /// </summary>
        [Column(Name = "X_VALIDA_FLEX")]
        public bool BoolValidaFlex { get; set; }

        #region [ Propriedades ]

        /// <summary>
        /// Unlike the string columns above, these start as string.Empty, so an instance that was
        /// not filled from the source reads an empty string instead of null.
        /// </summary>
        [Column(Name = "DS_SUBGRUPO")]
        public string DescricaoSubgrupo { get; set; } = string.Empty;
        [Column(Name = "DS_GRUPO")]
        public string DescricaoGrupo { get; set; } = string.Empty;
        [Column(Name = "DS_LOGIN")]
        public string DescricaoLogin { get; set; } = string.Empty;
        [Column(Name = "DS_LOGINAT")]
        public string DescricaoLoginat { get; set; } = string.Empty;
        /// <summary>
        /// Despite the Bool prefix this property is a string mapped from X_ATIVO_EXTENSO, separate
        /// from the bool BoolAtivo.
        /// </summary>
        [Column(Name = "X_ATIVO_EXTENSO")]
        public string BoolAtivoExtenso { get; set; } = string.Empty;   
        #endregion

    }
}
