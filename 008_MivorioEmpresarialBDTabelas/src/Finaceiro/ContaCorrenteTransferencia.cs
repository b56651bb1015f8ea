/*
 * Maps rows of TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS through LinqToDB Column attributes and
 * adds DataAnnotations metadata on the same properties. Display gives labels, and Required marks
 * fields for validators, but LinqToDB reads neither when building SQL. The class also inherits
 * whatever TabelaBase declares.
 */
using LinqToDB.Mapping;
using System;
using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.BD.Tabelas.Finaceiro
{
    [Table(Name = "TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS")]
    public class ContaCorrenteTransferencia : TabelaBase
    {
        /// <summary>
        /// SkipOnInsert keeps the key out of inserts, so the database must supply it.
        /// </summary>
        [Column(Name = "CD_TRANSFERENCIA", IsPrimaryKey = true, SkipOnInsert = true)]
        public Int32 Codigo { get; set; }

        /// <summary>
        /// Required never fails on a non-nullable Int32, since 0 still counts as a value, so
        /// marking these code fields does not reject unset ones.
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        [Display(Name = "Código Empresa")]
        [Required]
        public Int32 CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        [Display(Name = "Código Filial")]
        [Required]
        public Int32 CodigoFilial { get; set; }

        [Column(Name = "CD_CONTA_CORRENTE_SAIDA")]
        [Display(Name = "Código Conta Corrente Saida")]
        [Required]
        public Int32 CodigoContaCorrenteSaida { get; set; }
        
        [Column(Name = "CD_CONTA_CORRENTE_ENTRADA")]
        [Display(Name = "Código Conta Corretne Entrada")]
        [Required]
        public Int32 CodigoContaCorrenteEntrada { get; set; }

        [Column(Name = "CD_HISTORICO")]
        [Display(Name = "Código Histórico")]
        [Required]
        public Int32 CodigoHistorico { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        [Display(Name = "Código Entidade")]
        [Required]
        public Int32 CodigoEntidade { get; set; }
        
        [Column(Name = "DT_TRANSFERENCIA")]
        [Display(Name = "Data Transferência")]
        [Required]
        public DateTime DataTransferencia { get; set; }

        /// <summary>
        /// This field is nullable and not Required, so a transfer can be stored with no cash
        /// register and the column written as NULL.
        /// </summary>
        [Column(Name = "CD_CAIXA")]
        [Display(Name = "Código Caixa")]
        public Int32? CodigoCaixa { get; set; }

        [Column(Name = "VL_TRANSFERENCIA")]
        [Display(Name = "Valor Transferencia")]
        [Required]
        public decimal ValorTransferencia { get; set; }

        [Column(Name = "CD_OPERACAO")]
        [Display(Name = "Código Operacao")]
        [Required]
        public Int32 CodigoOperacao { get; set; }

        /// <summary>
        /// The currency code may be NULL, but ValorMoeda beside it is a non-nullable decimal and so
        /// always carries a number, 0 when unset.
        /// </summary>
        [Column(Name = "CD_MOEDA")]
        [Display(Name = "Código Moeda")]
        public Int32? CodigoMoeda { get; set; }

        [Column(Name = "VL_MOEDA")]
        [Display(Name = "Valor Moeda")]
        public decimal ValorMoeda { get; set; }

        [Column(Name = "DS_OBS")]
        [Display(Name = "Observação")]
        public string Observacao { get; set; }

        [Column(Name = "DS_REFERENTE")]
        [Display(Name = "Referente")]
        public string Referente { get; set; }

        /// <summary>
        /// This is a string, so Required fails validation here when it is null, empty or only
        /// whitespace, since empty strings are not allowed by default.
        /// </summary>
        [Column(Name = "NR_DOCUMENTO")]
        [Display(Name = "Número Documento")]
        [Required]
        public string NumeroDocumento { get; set; }

        [Column(Name = "NR_CHEQUE")]
        [Display(Name = "Número do Cheque")]
        public string NumeroCheque { get; set; }

        /// <summary>
        /// The Column name, not the property name, fixes the SQL column, so renaming TabelaContabil
        /// leaves queries on CD_TABELA_CONTABIL unchanged.
        /// </summary>
        [Column(Name = "CD_TABELA_CONTABIL")]
        [Display(Name = "Tabela Contábil")]
        [Required]
        public Int32 TabelaContabil { get; set; }
    }
}
