/*
 * Declares the department table entity and a plain result shape for department balances.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Cadastro
{
    /// <summary>
    /// Has no Table attribute, so it is not mapped to a table by attributes. It only holds the
    /// values a query assigns and computes none of them, ValorDisponivel included.
    /// </summary>
    public class DadosDepartamentoSaldo
    {
        public int CodigoDepartamento { get; set; }

        public string DescricaoDepartamento { get; set; }

        public decimal ValorSaldoDepartamento { get; set; }

        public decimal ValorGastoOrdemCompra { get; set; }

        public decimal ValorDisponivel { get; set; }
    }

    [Table("TBL_DEPARTAMENTOS")]
    public class Departamento : TabelaBase
    {
        #region Propriedades

        [Column("CD_DEPARTAMENTO", IsPrimaryKey = true, SkipOnInsert = true)]
        public int CodigoDepartamento { get; set; }

        [Column("DS_DEPARTAMENTO")]
        public string DescricaoDepartamento { get; set; }
        #endregion
    }
}
