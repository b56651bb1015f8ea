/*
 * Maps one row of TBL_FINANCEIRO_EXTRATO_BANCARIO onto an object through LINQ to SQL attributes,
 * with CD_EXTRATO_BANCARIO as the key the DataContext uses to track identity and to target updates
 * and deletes. Members hold no logic; Nullable<T> members accept NULL, and the plain int, bool,
 * DateTime and decimal members require a value in every row read.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    /// <summary>
    /// No column sets UpdateCheck, so by default an update compares each mapped column's original
    /// value and raises ChangeConflictException if the row changed since it was read.
    /// </summary>
    [Table(Name = "TBL_FINANCEIRO_EXTRATO_BANCARIO")]
    public class FinanceiroExtratoBancario
    {
        /// <summary>
        /// Not marked IsDbGenerated, so an insert writes whatever this property holds; a new object
        /// left unset is inserted with key 0.
        /// </summary>
        [Column(Name = "CD_EXTRATO_BANCARIO", IsPrimaryKey = true)]
        public int cdExtratoBancario { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int cdEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int cdFilial { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }
        [Column(Name = "CD_CONTA_CORRENTE")]
        public Nullable<Int32> cdContaCorrente { get; set; }
        [Column(Name = "DT_LANCAMENTO")]
        public Nullable<DateTime> dtLancamento { get; set; }
        [Column(Name = "NR_SEQUENCIA")]
        public string nrSequencia { get; set; }
        [Column(Name = "NR_DOCUMENTO")]
        public string nrDocumento { get; set; }
        [Column(Name = "NR_IDENTIFICADOR")]
        public string nrIdentificador { get; set; }
        [Column(Name = "DS_BANCARIA")]
        public string dsBancaria { get; set; }
        [Column(Name = "X_LANCAMENTO_CONCILIADO")]
        public bool xLancamentoConciliado { get; set; }
        [Column(Name = "VL_LANCAMENTO")]
        public Decimal vlLancamento { get; set; }
        [Column(Name = "DS_NATUREZA_OPERACAO")]
        public string dsNaturezaOperacao { get; set; }
        [Column(Name = "X_IMPORTADO")]
        public bool xImportado { get; set; }
        [Column(Name = "DS_OBS")]
        public string dsObs { get; set; }
    }
}
