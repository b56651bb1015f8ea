/*
 * Maps rows of TBL_CUSTOS_DESDOBRADOS through LinqToDB, one property per column, with no
 * associations or logic. Each row ties a value and a percentage to a lancamento, an item, a
 * company and a cost centre. Nullable codes hold optional links to other records.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table("TBL_CUSTOS_DESDOBRADOS")]
    public class CustosDesdobrados : TabelaBase
    {
        /// <summary>
        /// Key column omitted from INSERT statements, so the database has to supply its value.
        /// Updates and deletes still find the row by it.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "CD_ORIGEM")]
        public int CodigoOrigem { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "DS_NOME_FORMULARIO")]
        public string NomeFormulario { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_CENTRO_CUSTO")]
        public int CodigoCentroCusto { get; set; }

        [Column(Name = "DT_LANCAMENTO")]
        public DateTime DataLancamento { get; set; }

        /// <summary>
        /// Stored as a string rather than a date, so the mapping enforces no date format for this
        /// value.
        /// </summary>
        [Column(Name = "DT_COMPETENCIA")]
        public string DataCompetencia { get; set; }

        [Column(Name = "NR_PERCENTUAL")]
        public decimal NumeroPercentual { get; set; }

        [Column(Name = "VL_CUSTO")]
        public decimal ValorCusto { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        /// <summary>
        /// Non-nullable, unlike DataEmissao and DataVencimento, so every insert writes a payment
        /// date. If it is never assigned, that date is DateTime.MinValue.
        /// </summary>
        [Column(Name = "DT_PAGAMENTO")]
        public DateTime DataPagamento { get; set; }

        /// <summary>
        /// From here on, most codes are nullable ints. Null is written as SQL NULL rather than 0,
        /// so an absent link stays distinguishable from code 0.
        /// </summary>
        [Column(Name = "CD_CONTA_GERENCIAL")]
        public int? CodigoContaGerencial { get; set; }

        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }

        [Column(Name = "DT_VENCIMENTO")]
        public DateTime? DataVencimento { get; set; }

        [Column(Name = "CD_CONTA_CORRENTE")]
        public int? CodigoContaCorrente { get; set; }

        [Column(Name = "NR_PARCELAS")]
        public int? NumeroParcelas { get; set; }

        [Column(Name = "NR_PARCELA")]
        public int? NumeroParcela { get; set; }

        [Column(Name = "CD_ITEM_PARCELA")]
        public int? CodigoItemParcela { get; set; }

        [Column(Name = "DS_OBS")]
        public string DescricaoObservacao { get; set; }

        [Column(Name = "CD_ITEM_NF")]
        public int? CodigoItemNotaFiscal { get; set; }

        [Column(Name = "CD_VEICULO")]
        public int? CodigoVeiculo { get; set; }

        [Column(Name = "CD_OBRA")]
        public int? CodigoObra { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int? CodigoEntidade { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int? CodigoFilial { get; set; }

        /// <summary>
        /// Two non-nullable flags, which are false on a new instance until assigned.
        /// </summary>
        [Column(Name = "X_OPERACAO")]
        public bool Operacao { get; set; }

        [Column(Name = "X_SERVICO")]
        public bool Servico { get; set; }
    }
}
