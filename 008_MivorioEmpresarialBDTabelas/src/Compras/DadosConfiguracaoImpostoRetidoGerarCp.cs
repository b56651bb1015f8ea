/*
 * Maps rows of SEL_EMPRESAS_CONFIGURACAO_IMPOSTOS_RETIDOS_GERAR_CP, mostly pairing each CD_ code
 * column with its DS_ description column. No column is marked as primary key or uses SkipOnInsert.
 * Every String property starts as String.Empty, which differs from the settings classes, whose
 * strings start null.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Compras
{
    /// <summary>
    /// No property carries IsPrimaryKey, so LinqToDB has no key for this type, and any statement
    /// that must locate a single row by key has none to use.
    /// </summary>
    [TableAttribute(Name = "SEL_EMPRESAS_CONFIGURACAO_IMPOSTOS_RETIDOS_GERAR_CP")]
    public class DadosConfiguracaoImpostoRetidoGerarCp : TabelaBase
    {
        [ColumnAttribute(Name = "CD_EMPRESA")]
        public Int32 CodigoEmpresa { get; set; }

        /// <summary>
        /// The initializer only gives objects created in code an empty string instead of null. When
        /// a row is loaded, LinqToDB assigns the column value over it.
        /// </summary>
        [ColumnAttribute(Name = "DS_EMPRESA")]
        public String DescricaoEmpresa { get; set; } = String.Empty;

        [ColumnAttribute(Name = "CD_ENTIDADE")]
        public Int32 CodigoEntidade { get; set; }

        [ColumnAttribute(Name = "DS_ENTIDADE")]
        public String DescricaoEntidade { get; set; } = String.Empty;

        [ColumnAttribute(Name = "CD_CARTEIRA")]
        public Int32 CodigoCarteira { get; set; }

        [ColumnAttribute(Name = "DS_CARTEIRA")]
        public String DescricaoCarteira { get; set; } = String.Empty;

        [ColumnAttribute(Name = "CD_FORMA_PAGAMENTO")]
        public Int32 CodigoFormaPagamento { get; set; }

        [ColumnAttribute(Name = "DS_FORMA_PAGAMENTO")]
        public String DescricaoFormaPagamento { get; set; } = String.Empty;

        /// <summary>
        /// Some codes are nullable: the write-off account, account, withheld tax and variation
        /// codes. All the other Int32 columns are mapped without null.
        /// </summary>
        [ColumnAttribute(Name = "CD_CONTA_CONTABIL_BAIXA")]
        public Int32? CodigoContaContabilBaixa { get; set; }

        [ColumnAttribute(Name = "NR_TIPO_IMPOSTO_RETIDO")]
        public Int32 NumeroTipoImpostoRetido { get; set; }

        [ColumnAttribute(Name = "DS_TIPO_IMPOSTO_RETIDO")]
        public String DescricaoTipoImpostoRetido { get; set; } = String.Empty;

        /// <summary>
        /// CD_ID is an ordinary column here, not flagged as a key.
        /// </summary>
        [ColumnAttribute(Name = "CD_ID")]
        public Int32 CodigoId { get; set; }

        [ColumnAttribute(Name = "CD_ITEM")]
        public Int32 CodigoItem { get; set; }

        [ColumnAttribute(Name = "CD_CONTA")]
        public Int32? CodigoConta { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CONTABIL_BAIXA")]
        public String DescricaoContaContabilBaixa { get; set; } = String.Empty;

        /// <summary>
        /// The due day, date type and due-date calculation are bare integers, and this class gives
        /// them no range.
        /// </summary>
        [ColumnAttribute(Name = "NR_DIA_VENCIMENTO")]
        public Int32 NumeroDiaVencimento { get; set; }

        [ColumnAttribute(Name = "CD_IMPOSTO_RETIDO")]
        public Int32? CodigoImpostoRetido { get; set; }

        [ColumnAttribute(Name = "NR_VARIACAO_IMPOSTO_RETIDO")]
        public Int32? NumeroVariacaoImpostoRetido { get; set; }

        [ColumnAttribute(Name = "NR_TIPO_DATA")]
        public Int32 NumeroTipoData { get; set; }

        [ColumnAttribute(Name = "NR_CALCULO_VENCIMENTO")]
        public Int32 NumeroCalculoVencimento { get; set; }

        /// <summary>
        /// Both login fields default to String.Empty for objects built in code.
        /// </summary>
        [ColumnAttribute(Name = "DS_LOGIN")]
        public String DescricaoLogin { get; set; } = String.Empty;

        [ColumnAttribute(Name = "DS_LOGINAT")]
        public String DescricaoLoginat { get; set; } = String.Empty;
    }
}
