/*
 * Maps each row of TBL_FINANCEIRO_BOLETOS_CONVENIOS to one object through LinqToDB attributes, so
 * queries and inserts on the table read and write these properties by column name. Every property
 * is a plain auto-property with no logic, so whatever a caller assigns is what gets written.
 * Nullable columns are modelled as int?; the others use non-nullable types.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Finaceiro
{
    using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;

    [Table(Name = "TBL_FINANCEIRO_BOLETOS_CONVENIOS")]
    public class BoletoConvenio
    {
        #region Propriedades

        /// <summary>
        /// Primary key with no IsIdentity or SkipOnInsert flag, so an insert sends whatever Codigo
        /// holds, and the value must be set before saving.
        /// </summary>
        [Column(Name = "CD_CONVENIO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_CONTA_CORRENTE")]
        public int CodigoContaCorrente { get; set; }

        [Column(Name = "DS_CONVENIO")]
        public string Descricao { get; set; }

        [Column(Name = "CD_BANCO_CORRESPONDENTE")]
        public int CodigoBancoCorrespondente { get; set; }

        /// <summary>
        /// Enum-typed column; LinqToDB converts between the enum and the value stored in the
        /// column.
        /// </summary>
        [Column(Name = "NR_DATA_BAIXA_TITULO_ARQUIVO_RETORNO")]
        public TipoDataBaixaTituloRetorno TipoDataBaixaTituloRetorno { get; set; }

        /// <summary>
        /// Nullable, unlike CodigoContaCorrente, so a covenant can have no discount account; null
        /// is written as a database NULL.
        /// </summary>
        [Column(Name = "CD_CONTA_CORRENTE_DESCONTO")]
        public int? CodigoContaCorrenteDesconto { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "CD_COMANDO_BAIXA")]
        public int CodigoComandoBaixa { get; set; }

        [Column(Name = "CD_COMANDO_ALTERACAO_VENCIMENTO")]
        public int CodigoComandoAlteracaoVencimento { get; set; }

        [Column(Name = "X_LANCAR_TARIFA_EM_DESCONTO_BAIXA_CR")]
        public bool LancarTarifaDescontoBaixaContasReceber { get; set; }

        [Column(Name = "NR_REMESSA")]
        public int UltimaRemessa { get; set; }

        /// <summary>
        /// Held as int even though its X_ prefix matches the bool flags around it, so any integer
        /// the column stores comes through unchanged.
        /// </summary>
        [Column(Name = "X_MOSTRAR_VALOR_MULTA")]
        public int MostrarValorMulta { get; set; }

        [Column(Name = "NR_DIAS_COBRAR_MULTA_APOS_VENCIMENTO")]
        public int NumeroDiasCobrarMultaAposVencimento { get; set; }

        [Column(Name = "DS_INSTRUCOES")]
        public string Instrucoes { get; set; }

        [Column(Name = "X_BOLETO_MUNDIPAGG")]
        public bool BoletoMundiPagg { get; set; }

        [Column(Name = "X_BANCO_EMITE_BOLETO")]
        public bool BoolBancoEmiteBoleto { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }

        /// <summary>
        /// NossoNumeroIni, NumeroVersaoLayout and NumeroTipoBoleto are strings despite their NR_
        /// columns, so leading zeros and non-digit text survive the round trip.
        /// </summary>
        [Column(Name = "NR_NOSSO_NUMERO_INI")]
        public string NossoNumeroIni { get; set; }

        [Column(Name = "NR_VERSAO_LAYOUT")]
        public string NumeroVersaoLayout { get; set; }

        [Column(Name = "DS_CAMINHO_REMESSA")]
        public string DescricaoCaminhoRemessa { get; set; }
        
        [Column(Name = "DS_PREFIXO_ARQUIVO_REMESSA")]
        public string PrefixoArquivoRemessa { get; set; }

        [Column(Name = "NR_TIPO_BOLETO")]
        public string NumeroTipoBoleto { get; set; }

        #endregion Propriedades
    }
}
