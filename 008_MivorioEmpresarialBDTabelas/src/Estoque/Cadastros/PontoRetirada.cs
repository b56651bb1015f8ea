/*
 * Maps TBL_PONTO_RETIRADA rows, each carrying CD_EMPRESA and CD_FILIAL codes. The row is keyed by
 * CD_LANCAMENTO, which this class never writes.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Enumeradores;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros
{
    [Table(Name = "TBL_PONTO_RETIRADA")]
    public class PontoRetirada : TabelaBase
    {
        /// <summary>
        /// Skipped on both insert and update, so setting CodigoLancamento in code only identifies
        /// which row an update targets and never changes the stored key.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true, IsIdentity = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public int CodigoLancamento { get; set; }

        [Column(Name = "DS_DESCRICAO")]
        public string Descricao { get; set; }

        /// <summary>
        /// Stored through the ENaoSim enumeration rather than bool, so the column values follow
        /// that enum's members.
        /// </summary>
        [Column(Name = "X_TRANSFERENCIA_AUTOMATICA")]
        public ENaoSim BoolTransferenciaAutomatica { get; set; }

        [Column(Name = "CD_FILIAL_ORIGEM_TRANSFERENCIA")]
        public string CodigoFilialOrigemTransferencia { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
    }
}
