/*
 * Maps TBL_FLEX_SALDOS_TRANSFERENCIAS rows linking two balances: CD_SALDO_TRANSFERENCIA is the
 * key, and origin and destination are non-nullable, so every row names both ends.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades.Flex
{
    [Table(Name = "TBL_FLEX_SALDOS_TRANSFERENCIAS")]
    public sealed class SaldoFlexTransferencia
    {
        #region Propriedades

        [Column(Name = "CD_SALDO_TRANSFERENCIA", IsPrimaryKey = true)]
        public int cdSaldoTransferencia { get; set; }

        [Column(Name = "CD_SALDO_ORIGEM")]
        public int cdSaldoOrigem { get; set; }

        [Column(Name = "CD_SALDO_DESTINO")]
        public int cdSaldoDestino { get; set; }

        #endregion Propriedades
    }
}
