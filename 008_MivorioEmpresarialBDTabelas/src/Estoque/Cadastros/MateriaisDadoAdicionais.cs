/*
 * Maps rows of TBL_MATERIAIS_DADOS_ADICIONAIS, keyed by material code, through LinqToDB
 * attributes, and holds no logic of its own. Each property is bound to the column named in its
 * Column attribute, not to its own name. CodigoMaterial is the only primary key, so entity updates
 * and deletes find the row by it, while CD_ID is a separate identity column filled by the
 * database. The columns cover sales limits, ANP and tax values, groups of fourteen numbered
 * description, weight, quantity and note slots, and six text fields that start empty. Whether a
 * column can receive NULL from this class follows from the property type.
 */
using System;
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Tabelas;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros
{
    /// <summary>
    /// The table name and every column name are given explicitly, so renaming a property leaves the
    /// SQL unchanged, while changing a Name value retargets the column.
    /// </summary>
    [Table(Name = "TBL_MATERIAIS_DADOS_ADICIONAIS")]
    public class MateriaisDadoAdicionais : TabelaBase
    {
        /// <summary>
        /// This key is neither identity nor skipped on insert, so the caller must set it before
        /// inserting. It is also the only column an entity-based update or delete filters on.
        /// </summary>
        [Column(Name = "CD_MATERIAL", IsPrimaryKey = true)]        
        public int CodigoMaterial { get; set; }

        /// <summary>
        /// Non-nullable decimal, so an instance where this is never set holds 0 and writes 0, never
        /// NULL. The same holds for every plain decimal, int and bool property below.
        /// </summary>
        [Column(Name = "NR_LIMITE_VENDA_PJ")]        
        public decimal NumeroLimiteVendaPj { get; set; }

        [Column(Name = "NR_LIMITE_VENDA_PF")]        
        public decimal NumeroLimiteVendaPf { get; set; }

        /// <summary>
        /// The identity column is not the primary key. LinqToDB leaves identity columns out of
        /// inserts, and since it is not a key it plays no part in locating a row for update.
        /// </summary>
        [Column(Name = "CD_ID", IsIdentity = true)]    
        public int CodigoId { get; set; }

        [Column(Name = "VL_MARGEM_MINIMA")]        
        public decimal ValorMargemMinima { get; set; }

        /// <summary>
        /// Nullable int, so an unset value is written as NULL. Compare NumeroMassaAnp below, a
        /// plain decimal that writes 0 instead.
        /// </summary>
        [Column(Name = "CD_MATERIAL_INFORMANTE_ANP")]        
        public int? CodigoMaterialInformanteAnp { get; set; }

        [Column(Name = "DS_MATERIAL_SEF_ANP")]        
        public string DescricaoMaterialSefAnp { get; set; }

        [Column(Name = "CD_MATERIAL_ANP")]        
        public string CodigoMaterialAnp { get; set; }

        [Column(Name = "NR_MASSA_ANP")]        
        public decimal NumeroMassaAnp { get; set; }

        /// <summary>
        /// Mapped as string despite the NR_ prefix, so values are stored and compared as text.
        /// </summary>
        [Column(Name = "NR_UNIDADE_ANP")]        
        public string NumeroUnidadeAnp { get; set; }

        [Column(Name = "DS_OBS")]        
        public string DescricaoObs { get; set; }

        /// <summary>
        /// Plain bool flags: a new instance writes false for both unless they are set.
        /// </summary>
        [Column(Name = "X_USA_MODELO_PEDIDO_WEB")]        
        public bool BoolUsaModeloPedidoWeb { get; set; }

        [Column(Name = "X_USA_COMANDO_PEDIDO_WEB")]        
        public bool BoolUsaComandoPedidoWeb { get; set; }

        /// <summary>
        /// These limits are separate columns from NumeroLimiteVendaPj and NumeroLimiteVendaPf
        /// above. Setting one pair does not fill the other.
        /// </summary>
        [Column(Name = "NR_LIMITE_VENDA_PJ_SEM_LICENCA")]        
        public decimal NumeroLimiteVendaPjSemLicenca { get; set; }

        [Column(Name = "NR_LIMITE_VENDA_PF_SEM_LICENCA")]        
        public decimal NumeroLimiteVendaPfSemLicenca { get; set; }

        /// <summary>
        /// Plain strings with no initializer start as null, and an unset one is written as NULL.
        /// </summary>
        [Column(Name = "DS_MODELO")]        
        public string DescricaoModelo { get; set; }

        [Column(Name = "DS_MOTOR")]        
        public string DescricaoMotor { get; set; }

        [Column(Name = "DS_CACAMBA")]        
        public string DescricaoCacamba { get; set; }

        /// <summary>
        /// First of fourteen description slots, suffixed UM through QUATORZE. The weight, quantity,
        /// weight-note and quantity-note groups below use the same fourteen suffixes.
        /// </summary>
        [Column(Name = "DS_DESCRICAO_UM")]
        public string DescricaoDescricaoUm { get; set; }

        [Column(Name = "DS_DESCRICAO_DOIS")]
        public string DescricaoDescricaoDois { get; set; }

        [Column(Name = "DS_DESCRICAO_TRES")]
        public string DescricaoDescricaoTres { get; set; }

        [Column(Name = "DS_DESCRICAO_QUATRO")]
        public string DescricaoDescricaoQuatro { get; set; }

        [Column(Name = "DS_DESCRICAO_CINCO")]
        public string DescricaoDescricaoCinco { get; set; }

        [Column(Name = "DS_DESCRICAO_SEIS")]
        public string DescricaoDescricaoSeis { get; set; }

        [Column(Name = "DS_DESCRICAO_SETE")]
        public string DescricaoDescricaoSete { get; set; }

        [Column(Name = "DS_DESCRICAO_OITO")]
        public string DescricaoDescricaoOito { get; set; }

        [Column(Name = "DS_DESCRICAO_NOVE")]
        public string DescricaoDescricaoNove { get; set; }

        [Column(Name = "DS_DESCRICAO_DEZ")]
        public string DescricaoDescricaoDez { get; set; }

        [Column(Name = "DS_DESCRICAO_ONZE")]
        public string DescricaoDescricaoOnze { get; set; }

        [Column(Name = "DS_DESCRICAO_DOZE")]
        public string DescricaoDescricaoDoze { get; set; }

        [Column(Name = "DS_DESCRICAO_TREZE")]
        public string DescricaoDescricaoTreze { get; set; }

        [Column(Name = "DS_DESCRICAO_QUATORZE")]        
        public string DescricaoDescricaoQuatorze { get; set; }

        /// <summary>
        /// Fourteen non-nullable weight slots. Any slot left unset is written as 0, so a stored 0
        /// cannot be told apart from an unset slot.
        /// </summary>
        [Column(Name = "NR_PESO_UM")]
        public decimal NumeroPesoUm { get; set; }

        [Column(Name = "NR_PESO_DOIS")]
        public decimal NumeroPesoDois { get; set; }

        [Column(Name = "NR_PESO_TRES")]
        public decimal NumeroPesoTres { get; set; }

        [Column(Name = "NR_PESO_QUATRO")]
        public decimal NumeroPesoQuatro { get; set; }

        [Column(Name = "NR_PESO_CINCO")]
        public decimal NumeroPesoCinco { get; set; }

        [Column(Name = "NR_PESO_SEIS")]
        public decimal NumeroPesoSeis { get; set; }

        [Column(Name = "NR_PESO_SETE")]
        public decimal NumeroPesoSete { get; set; }

        [Column(Name = "NR_PESO_OITO")]
        public decimal NumeroPesoOito { get; set; }

        [Column(Name = "NR_PESO_NOVE")]
        public decimal NumeroPesoNove { get; set; }

        [Column(Name = "NR_PESO_DEZ")]
        public decimal NumeroPesoDez { get; set; }

        [Column(Name = "NR_PESO_ONZE")]
        public decimal NumeroPesoOnze { get; set; }

        [Column(Name = "NR_PESO_DOZE")]
        public decimal NumeroPesoDoze { get; set; }

        [Column(Name = "NR_PESO_TREZE")]
        public decimal NumeroPesoTreze { get; set; }

        [Column(Name = "NR_PESO_QUATORZE")]
        public decimal NumeroPesoQuatorze { get; set; }

        /// <summary>
        /// Fourteen quantity slots, non-nullable like the weights, with the same rule that unset
        /// means 0.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE_UM")]
        public decimal NumeroQuantidadeUm { get; set; }

        [Column(Name = "NR_QUANTIDADE_DOIS")]
        public decimal NumeroQuantidadeDois { get; set; }

        [Column(Name = "NR_QUANTIDADE_TRES")]
        public decimal NumeroQuantidadeTres { get; set; }

        [Column(Name = "NR_QUANTIDADE_QUATRO")]
        public decimal NumeroQuantidadeQuatro { get; set; }

        [Column(Name = "NR_QUANTIDADE_CINCO")]
        public decimal NumeroQuantidadeCinco { get; set; }

        [Column(Name = "NR_QUANTIDADE_SEIS")]
        public decimal NumeroQuantidadeSeis { get; set; }

        [Column(Name = "NR_QUANTIDADE_SETE")]
        public decimal NumeroQuantidadeSete { get; set; }

        [Column(Name = "NR_QUANTIDADE_OITO")]
        public decimal NumeroQuantidadeOito { get; set; }

        [Column(Name = "NR_QUANTIDADE_NOVE")]
        public decimal NumeroQuantidadeNove { get; set; }

        [Column(Name = "NR_QUANTIDADE_DEZ")]
        public decimal NumeroQuantidadeDez { get; set; }

        [Column(Name = "NR_QUANTIDADE_ONZE")]
        public decimal NumeroQuantidadeOnze { get; set; }

        [Column(Name = "NR_QUANTIDADE_DOZE")]
        public decimal NumeroQuantidadeDoze { get; set; }

        [Column(Name = "NR_QUANTIDADE_TREZE")]
        public decimal NumeroQuantidadeTreze { get; set; }

        [Column(Name = "NR_QUANTIDADE_QUATORZE")]        
        public decimal NumeroQuantidadeQuatorze { get; set; }

        /// <summary>
        /// DataValidade can be NULL, but NumeroDiasValidade below is a plain int and writes 0 when
        /// unset. The two columns are set independently.
        /// </summary>
        [Column(Name = "DT_VALIDADE")]
        public DateTime? DataValidade { get; set; }

        [Column(Name = "NR_DIAS_VALIDADE")]        
        public int NumeroDiasValidade { get; set; }

        /// <summary>
        /// Fourteen note strings matching the weight slots by suffix. All start null.
        /// </summary>
        [Column(Name = "DS_OBS_PESO_UM")]        
        public string DescricaoObsPesoUm { get; set; }

        [Column(Name = "DS_OBS_PESO_DOIS")]        
        public string DescricaoObsPesoDois { get; set; }

        [Column(Name = "DS_OBS_PESO_TRES")]        
        public string DescricaoObsPesoTres { get; set; }

        [Column(Name = "DS_OBS_PESO_QUATRO")]        
        public string DescricaoObsPesoQuatro { get; set; }

        [Column(Name = "DS_OBS_PESO_CINCO")]        
        public string DescricaoObsPesoCinco { get; set; }

        [Column(Name = "DS_OBS_PESO_SEIS")]        
        public string DescricaoObsPesoSeis { get; set; }

        [Column(Name = "DS_OBS_PESO_SETE")]        
        public string DescricaoObsPesoSete { get; set; }

        [Column(Name = "DS_OBS_PESO_OITO")]        
        public string DescricaoObsPesoOito { get; set; }

        [Column(Name = "DS_OBS_PESO_NOVE")]        
        public string DescricaoObsPesoNove { get; set; }

        [Column(Name = "DS_OBS_PESO_DEZ")]        
        public string DescricaoObsPesoDez { get; set; }

        [Column(Name = "DS_OBS_PESO_ONZE")]        
        public string DescricaoObsPesoOnze { get; set; }

        [Column(Name = "DS_OBS_PESO_DOZE")]        
        public string DescricaoObsPesoDoze { get; set; }

        [Column(Name = "DS_OBS_PESO_TREZE")]        
        public string DescricaoObsPesoTreze { get; set; }

        [Column(Name = "DS_OBS_PESO_QUATORZE")]        
        public string DescricaoObsPesoQuatorze { get; set; }

        /// <summary>
        /// Fourteen note strings matching the quantity slots by suffix. All start null.
        /// </summary>
        [Column(Name = "DS_OBS_QTDE_UM")]        
        public string DescricaoObsQtdeUm { get; set; }

        [Column(Name = "DS_OBS_QTDE_DOIS")]        
        public string DescricaoObsQtdeDois { get; set; }

        [Column(Name = "DS_OBS_QTDE_TRES")]        
        public string DescricaoObsQtdeTres { get; set; }

        [Column(Name = "DS_OBS_QTDE_QUATRO")]        
        public string DescricaoObsQtdeQuatro { get; set; }

        [Column(Name = "DS_OBS_QTDE_CINCO")]        
        public string DescricaoObsQtdeCinco { get; set; }

        [Column(Name = "DS_OBS_QTDE_SEIS")]        
        public string DescricaoObsQtdeSeis { get; set; }

        [Column(Name = "DS_OBS_QTDE_SETE")]        
        public string DescricaoObsQtdeSete { get; set; }

        [Column(Name = "DS_OBS_QTDE_OITO")]        
        public string DescricaoObsQtdeOito { get; set; }

        [Column(Name = "DS_OBS_QTDE_NOVE")]        
        public string DescricaoObsQtdeNove { get; set; }

        [Column(Name = "DS_OBS_QTDE_DEZ")]        
        public string DescricaoObsQtdeDez { get; set; }

        [Column(Name = "DS_OBS_QTDE_ONZE")]        
        public string DescricaoObsQtdeOnze { get; set; }

        [Column(Name = "DS_OBS_QTDE_DOZE")]        
        public string DescricaoObsQtdeDoze { get; set; }

        [Column(Name = "DS_OBS_QTDE_TREZE")]        
        public string DescricaoObsQtdeTreze { get; set; }

        [Column(Name = "DS_OBS_QTDE_QUATORZE")]
        public string DescricaoObsQtdeQuatorze { get; set; }

        /// <summary>
        /// Plain decimal, so it writes 0 when unset, unlike the nullable decimals that follow.
        /// </summary>
        [Column(Name = "VL_CONVERSAO_UNIDADE_ISIMP")]        
        public decimal ValorConversaoUnidadeIsimp { get; set; }

        [Column(Name = "DS_MATERIAL_ANP")]        
        public string DescricaoMaterialAnp { get; set; }

        /// <summary>
        /// From here on most numeric columns are nullable, so NULL read from the database stays
        /// NULL and an unset value is written as NULL rather than 0.
        /// </summary>
        [Column(Name = "PR_GLP_DERIVADO_PETROLEO")]        
        public decimal? PorcentagemGlpDerivadoPetroleo { get; set; }

        /// <summary>
        /// The property names here do not repeat the column names word for word. LINQ queries must
        /// use the property names as written, while raw SQL uses the Name values.
        /// </summary>
        [Column(Name = "PR_GAS_NATURAL_NACIONAL")]        
        public decimal? AliquotaPrGasNaturnacional { get; set; }

        [Column(Name = "PR_GAS_NATURAL_IMPORTADO")]        
        public decimal? AliquotaPrGasNaturimportado { get; set; }

        [Column(Name = "VL_PARTIDA")]        
        public decimal? ValorPartida { get; set; }

        [Column(Name = "CD_OPERACAO_PRODUCAO_ANP")]        
        public int? CodigoOperacaoProducaoAnp { get; set; }

        [Column(Name = "PR_BIOCOMBUSTIVEL")]        
        public decimal? PorcentagemBiocombustivel { get; set; }

        /// <summary>
        /// The only plain bool in this block, so it writes false when unset while its neighbours
        /// write NULL.
        /// </summary>
        [Column(Name = "X_INDICADOR_IMPORTACAO")]        
        public bool BoolIndicadorImportacao { get; set; }

        [Column(Name = "NR_UF_ORIGEM")]        
        public int? NumeroUfOrigem { get; set; }

        [Column(Name = "PR_ORIGINARIO_UF")]        
        public decimal? PorcentagemOriginarioUf { get; set; }

        [Column(Name = "VL_ICMS_RETIDO_ANTERIORMENTE")]        
        public decimal? ValorIcmsRetidoAnteriormente { get; set; }

        [Column(Name = "VL_ICMS_SUJEITO_RETENCAO")]        
        public decimal? ValorIcmsSujeitoRetencao { get; set; }

        [Column(Name = "CD_ORIGEM_COMBUSTIVEL")]        
        public int? CodigoOrigemCombustivel { get; set; }

        [Column(Name = "VL_ICMS_PROPRIO")]        
        public decimal? ValorIcmsProprio { get; set; }

        [Column(Name = "VL_ICMS_DIFERIDO")]        
        public decimal? ValorIcmsDiferido { get; set; }

        [Column(Name = "PR_DIESEL_A")]        
        public decimal? PorcentagemDieselA { get; set; }

        /// <summary>
        /// Property names follow the column spelling exactly, so searching the database and the
        /// code finds the same token.
        /// </summary>
        [Column(Name = "VL_TANSFERENCIA_MONO_DIV")]        
        public decimal? ValorTansferenciaMonoDiv { get; set; }

        [Column(Name = "VL_TANSFERENCIA_MONO_MULT")]        
        public decimal? ValorTansferenciaMonoMult { get; set; }

        [Column(Name = "PR_DIFERIMENTO")]        
        public decimal? PorcentagemDiferimento { get; set; }

        /// <summary>
        /// These six strings start as String.Empty rather than null, so a new instance writes an
        /// empty string for them unless they are set.
        /// </summary>
        [Column(Name = "NR_ABA")]        
        public string NumeroAba { get; set; } = String.Empty;

        [Column(Name = "NR_COSTURA")]        
        public string NumeroCostura { get; set; } = String.Empty;

        [Column(Name = "NR_FOLHA")]        
        public string NumeroFolha { get; set; } = String.Empty;

        [Column(Name = "NR_FAIXA")]        
        public string NumeroFaixa { get; set; } = String.Empty;

        [Column(Name = "NR_SANFONA")]        
        public string NumeroSanfona { get; set; } = String.Empty;

        [Column(Name = "NR_ZIPER")]        
        public string NumeroZiper { get; set; } = String.Empty;
    }
}
