/*
 * Maps TBL_MATERIAIS_ALMOXARIFADO_TRANSFERENCIAS for LinqToDB. Each row is a transfer header with
 * company, branch, status, date, observation, edit-lock fields and an optional production-order
 * link.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Transferencia
{
    [Table(Name = "TBL_MATERIAIS_ALMOXARIFADO_TRANSFERENCIAS")]
    public class TransferenciaMaterialAlmoxarifado : TabelaBase
    {
        /// <summary>
        /// CD_TRANSFERENCIA is a key without SkipOnInsert, so inserts write the caller's value.
        /// </summary>
        [Column(Name = "CD_TRANSFERENCIA", IsPrimaryKey = true)]
        public int CodigoTransferencia { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_STATUS")]
        public int CodigoStatus { get; set; }

        [Column(Name = "DT_TRANSFERENCIA")]
        public DateTime DataTransferencia { get; set; }

        [Column(Name = "DS_OBS")]
        public string DS_OBS { get; set; }

        /// <summary>
        /// This property has the column's own name. It is int?, so NULL and 0 are distinct values.
        /// </summary>
        [Column(Name = "NR_REGISTRO_BLOQUEADO_EDICAO")]
        public int? NR_REGISTRO_BLOQUEADO_EDICAO { get; set; }

        /// <summary>
        /// The user column is nullable, so a null here stores NULL in CD_USUARIO_EDITANDO_REGISTRO.
        /// </summary>
        [Column(Name = "CD_USUARIO_EDITANDO_REGISTRO")]
        public int? CodigoUsuarioEditandoRegistro { get; set; }

        [Column(Name = "CD_ORDEM_PRODUCAO_TRANSFERENCIA")]
        public int? CodigoOrdemProducaoTransferida { get; set; }
    }
}
