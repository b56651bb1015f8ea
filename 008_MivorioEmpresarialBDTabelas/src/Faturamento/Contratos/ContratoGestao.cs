/*
 * Maps five database tables for management contracts to classes that LinqToDB reads and writes.
 * ContratoGestao is the contract header. The other four classes carry their own contract code
 * column, and rows are joined back to a contract through it: billed service notes, fixed values,
 * variable values and contracted services. Only ContratoGestao and ServicoContratado declare a
 * primary key.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Contratos
{
    [Table("TBL_CONTRATOS_GESTAO")]
    public class ContratoGestao
    {
        /// <summary>
        /// Because this is the class's only key, LinqToDB matches rows on CD_CONTRATO when it
        /// updates or deletes by entity.
        /// </summary>
        [Column("CD_CONTRATO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        /// <summary>
        /// Company and branch are nullable, so a contract row can exist without either of them, and
        /// readers must handle null.
        /// </summary>
        [Column("CD_EMPRESA")]
        public int? CodigoEmpresa { get; set; }
        [Column("CD_FILIAL")]
        public int? CodigoFilial { get; set; }
        [Column("VL_CONTRATO")]
        public decimal ValorContrato { get; set; }
        [Column("CD_SERVICO")]
        public int CodigoServico { get; set; }
        /// <summary>
        /// The end date is nullable here, but the fixed and variable value tables below use
        /// non-nullable start and end dates.
        /// </summary>
        [Column("DT_FIM")]
        public DateTime? DataFim { get; set; }
    }

    [Table("TBL_CONTRATOS_GESTAO_NOTAS_SERVICOS_FATURADOS")]
    public class ContratoNotaServicoFaturado 
    {
        [Column("CD_ID")]
        public int Codigo { get; set; }
        [Column("CD_CONTRATO")]
        public int CodigoContrato { get; set; }
        [Column("CD_LANCAMENTO_FATURAMENTO")]
        public int CodigoLancamento { get; set; }
        /// <summary>
        /// Year and month are stored as text, so sorting is textual: "10" sorts before "9" unless
        /// the values are zero-padded.
        /// </summary>
        [Column("DS_ANO")]
        public string Ano { get; set; }
        [Column("DS_MES")]
        public string Mes { get; set; }
        /// <summary>
        /// This uses the same column name, CD_VALOR_FIXO, that ContratoValorFixo.Codigo maps to. It
        /// is nullable here, while ValorVariavel is not.
        /// </summary>
        [Column("CD_VALOR_FIXO")]
        public int? ValorFixo { get; set; }
        [Column("DS_ORIGEM")]
        public string Origem { get; set; }
        [Column("CD_VALOR_VARIAVEL")]
        public int ValorVariavel { get; set; }
    }

    [Table("TBL_CONTRATOS_GESTAO_VALORES_FIXOS")]
    public class ContratoValorFixo
    {
        [Column("CD_VALOR_FIXO")]
        public int Codigo { get; set; }
        [Column("CD_CONTRATO")]
        public int CodigoContrato { get; set; }
        [Column("CD_SERVICO")]
        public int CodigoServico { get; set; }
        [Column("NR_QUANTIDADE")]
        public int Quantidade { get; set; }
        [Column("DT_INICIO")]
        public DateTime DataInicio { get; set; }
        [Column("DT_FIM")]
        public DateTime DataFim { get; set; }
        [Column("VL_VALOR")]
        public decimal Valor { get; set; }
    }

    [Table("TBL_CONTRATOS_GESTAO_VALORES_VARIAVEIS")]
    public class ContratoValorVariavel
    {
        [Column("CD_VALOR_VARIAVEL")]
        public int Codigo { get; set; }
        /// <summary>
        /// The property name matches the other classes, but the column is CD_CONTRATO_VINCULADO, so
        /// hand-written SQL must use that column name.
        /// </summary>
        [Column("CD_CONTRATO_VINCULADO")]
        public int CodigoContrato { get; set; }
        [Column("CD_SERVICO")]
        public int CodigoServico { get; set; }
        [Column("NR_QUANTIDADE")]
        public int Quantidade { get; set; }
        [Column("DT_INICIO")]
        public DateTime DataInicio { get; set; }
        [Column("DT_FIM")]
        public DateTime DataFim { get; set; }
        /// <summary>
        /// The column is VL_UNITARIO, while ContratoValorFixo.Valor maps VL_VALOR, even though both
        /// properties are named Valor.
        /// </summary>
        [Column("VL_UNITARIO")]
        public decimal Valor { get; set; }
    }

    [Table("TBL_SERVICO_CONTRATO")]
    public class ServicoContratado
    {
        [Column("CD_CODIGO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column("CD_CONTRATO")]
        public int CodigoContrato { get; set; }
        [Column("CD_SERVICO")]
        public int CodigoServico { get; set; }
        [Column("CD_VENDEDOR")]
        public int CodigoVendedor { get; set; }
        [Column("VL_QUANTIDADE")]
        public decimal ValorQuantidade { get; set; }
        [Column("VL_SERVICO")]
        public decimal ValorServico { get; set; }
        [Column("VL_SALDO")]
        public decimal ValorSaldo { get; set; }
        [Column("DS_OBSERVACOES")]
        public string DescricaoObservacao { get; set; }
        [Column("DT_LANCAMENTO")]
        public DateTime DataLancamento { get; set; }
        [Column("DT_INICIO")]
        public DateTime? DataInicio { get; set; }
        [Column("DT_FIM")]
        public DateTime? DataFim { get; set; }

        /// <summary>
        /// This property has no Column attribute, and LinqToDB by default maps only attributed
        /// members of a Table class. It is therefore never read from or written to
        /// TBL_SERVICO_CONTRATO and stays null unless code sets it.
        /// </summary>
        public string DescricaoServico { get; set; }

    }

}
