/*
 * Maps TBL_ORDEM_PRODUCAO rows for LinqToDB. The class holds data only and inherits from
 * TabelaBase. It covers an order's status, client, order and delivery data, and its links to
 * budget, service order, project and a main or previous order. Nullable properties mark columns
 * that may stay empty.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_ORDEM_PRODUCAO")]
    public class OrdemProducao : TabelaBase
    {
        /// <summary>
        /// No property in this mapping is marked as primary key. CD_ENTRADA is therefore written on
        /// insert like any other column, and the caller supplies its value.
        /// </summary>
        [Column(Name = "CD_ENTRADA")]
        public int Codigo { get; set; }

        [Column(Name = "CD_STATUS")]
        public int Status { get; set; }

        [Column(Name = "CD_CLIENTE")]
        public int CodigoCliente { get; set; }

        [Column(Name = "CD_PEDIDO")]
        public int CodigoPedido { get; set; }

        [Column(Name = "DT_ENTREGA")]
        public DateTime? DataEntrega { get; set; }

        [Column(Name = "DT_ENTRADA")]
        public DateTime DataEntrada { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

        [Column(Name = "VL_ORDEM_PRODUCAO")]
        public decimal ValorOrdem { get; set; }

        [Column(Name = "DS_COMENTARIOS")]
        public string Comentarios { get; set; }

        [Column(Name = "CD_TRANSPORTADOR")]
        public int CodigoTransportador { get; set; }

        [Column(Name = "DT_FINALIZACAO")]
        public DateTime? DataFinalizacao { get; set; }

        [Column(Name = "CD_ORCAMENTO")]
        public int? CodigoOrcamento { get; set; }

        [Column(Name = "CD_ORDEM_SERVICO")]
        public int? CodigoOrdemServico { get; set; }

        [Column(Name = "CD_OBRA")]
        public int? CodigoObra { get; set; }

        [Column(Name = "CD_ORIGEM_DADOS")]
        public int? CodigoOrigemDados { get; set; }

        /// <summary>
        /// NumeroRegistroBloqueadoEdicao and UsuarioEditandoRegistro are nullable, so a row that
        /// has not been given them keeps NULL in both.
        /// </summary>
        [Column(Name = "NR_REGISTRO_BLOQUEADO_EDICAO")]
        public int? NumeroRegistroBloqueadoEdicao { get; set; }

        [Column(Name = "CD_USUARIO_EDITANDO_REGISTRO")]
        public int? UsuarioEditandoRegistro { get; set; }

        [Column(Name = "CD_LANCAMENTO_ORIGEM")]
        public int? LancamentoOrigem { get; set; }

        [Column(Name = "DT_HORA_LCTO")]
        public DateTime? DataHoraLancamento { get; set; }

        /// <summary>
        /// Parcial and ReprocessamentoMaterial are non-nullable bools, so an unset flag is stored
        /// as false.
        /// </summary>
        [Column(Name = "X_PARCIAL")]
        public bool Parcial { get; set; }

        [Column(Name = "CD_ORDEM_ANTERIOR")]
        public int? OrdemAnterior { get; set; }

        [Column(Name = "X_REPROCESSAMENTO_MATERIAL")]
        public bool ReprocessamentoMaterial { get; set; }

        /// <summary>
        /// CodigoFilial is required, but CodigoEmpresa is nullable, so a row can name a branch
        /// without a company code.
        /// </summary>
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int? CodigoEmpresa { get; set; }

        /// <summary>
        /// CD_ENTRADA_PRINCIPAL holds an int that refers to another order, and it is left NULL when
        /// there is none.
        /// </summary>
        [Column(Name = "CD_ENTRADA_PRINCIPAL")]
        public int? CodigoOrdemPrincipal { get; set; }

    }
}
