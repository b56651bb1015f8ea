/*
 * Maps a status row of TBL_STATUS_ORDEM_SERVICO and reads only the row's key and whether that
 * status validates the credit limit.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento
{
    [Table(Name = "TBL_STATUS_ORDEM_SERVICO")]
    public class SituacaoFaturamento
    {
        [Column(Name = "CD_STATUS", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "X_VALIDA_LIMITE_CREDITO")]
        public bool ValidarLimiteCredito { get; set; }
    }
}
