/*
 * Maps rows of TBL_ORDEM_PRODUCAO_CUSTO_AGREGADO to a LinqToDB entity with lowercase-prefixed
 * property names, and it holds the debit and credit account codes as strings.
 */
using LinqToDB;
using LinqToDB.Data;
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD;
using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Industria
{
    [Table(Name = "TBL_ORDEM_PRODUCAO_CUSTO_AGREGADO")]
    public class OrdemProducaoCustosAgregados
    {
        /// <summary>
        /// This key has no identity or skip flag, so an insert sends whatever value the caller set,
        /// or 0 if none was set.
        /// </summary>
        [Column("CD_CUSTO", IsPrimaryKey = true)]
        public int cdCusto { get; set; }
        [Column("DS_CUSTO")]
        public string dsCusto { get; set; }
        [Column("DS_OBS")]
        public string dsObs { get; set; }
        [Column("CD_CONTA_CONTABIL_DEBITO")]
        public string cdContaContabilDebito { get; set; }
        [Column("CD_CONTA_CONTABIL_CREDITO")]
        public string cdContaContabilCredito { get; set; }
    }
}
