/*
 * Maps TBL_STATUS rows as code and description pairs, keyed by CD_STATUS so entity updates and
 * deletes match on it.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Cadastro
{
    [Table(Name = "TBL_STATUS")]
    public class Status
    {
        [Column(Name = "CD_STATUS", IsPrimaryKey = true)]
        public int CodigoStatus { get; set; }

        [Column(Name = "DS_STATUS")]
        public string DescricaoStatus { get; set; }
    }
}
