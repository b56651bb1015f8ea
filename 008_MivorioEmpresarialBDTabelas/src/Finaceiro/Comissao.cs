/*
 * Maps rows of TBL_COMISSAO, where each row ties a sale or grouped entry, a seller and a customer
 * to a received amount, a commission percentage and a commission value. The properties are plain
 * auto-properties: the class does not compute ValorComissao from PercentualComissao and
 * ValorRecebimento, so callers must keep the three consistent.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Finaceiro
{
    [Table(Name = "TBL_COMISSAO")]

    public class Comissao
    {
        /// <summary>
        /// Primary key without IsIdentity, so inserts write the Codigo value the caller sets.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// CodigoVenda and CodigoLancamento are both nullable, so a row may point at a sale, at a
        /// grouped entry, or at neither.
        /// </summary>
        [Column(Name = "CD_VENDA")]
        public int? CodigoVenda { get; set; }

        [Column(Name = "CD_LANCAMENTO_AGRUPADO")]
        public int? CodigoLancamento { get; set; }

        [Column(Name = "CD_VENDEDOR")]
        public int CodigoVendedor { get; set; }

        [Column(Name = "PR_COMISSAO")]
        public decimal PercentualComissao { get; set; }

        [Column(Name = "VL_RECEBIMENTO")]
        public decimal ValorRecebimento { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int CodigoCliente { get; set; }

        [Column(Name = "DT_LANCAMENTO")]
        public DateTime DataLancamento { get; set; }

        [Column(Name = "DT_BAIXA")]
        public DateTime DataBaixa { get; set; }
        
        [Column(Name = "DT_VENCIMENTO")]
        public DateTime DataVencimento { get; set; }
        
        [Column(Name = "NR_PARCELA")]
        public int NumeroParcela { get; set; }
        
        [Column(Name = "NR_DOCUMENTO")]
        public string NumeroDocumento { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

        [Column(Name = "VL_COMISSAO")]
        public decimal ValorComissao { get; set; }

        /// <summary>
        /// CLIENTE and VENDEDOR are text columns next to the numeric CodigoCliente and
        /// CodigoVendedor; nothing here keeps the names and codes in step.
        /// </summary>
        [Column(Name = "CLIENTE")]
        public string Cliente { get; set; }

        [Column(Name = "VENDEDOR")]
        public string Vendedor { get; set; }

    }
}
