/*
 * Maps one row of TBL_COMPRAS_SOLICITACAO through LinqToDB attributes, with Codigo
 * (CD_SOLICITACAO) as primary key and the TabelaBase audit columns. SolicitacaoCompraItens rows
 * carry the same CD_SOLICITACAO column. No association property links the two classes, so queries
 * that need both must join them explicitly.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [LinqToDB.Mapping.Table(Name = "TBL_COMPRAS_SOLICITACAO")]
    public class SolicitacaoCompra : TabelaBase
    {
        [LinqToDB.Mapping.Column(Name = "CD_SOLICITACAO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_STATUS")]
        public int CodigoStatus { get; set; }
        [LinqToDB.Mapping.Column(Name = "DS_SOLICITANTE")]
        public string DescricaoSolicitante { get; set; }
        [LinqToDB.Mapping.Column(Name = "DS_OBS")]
        public string Observacoes { get; set; }
        /// <summary>
        /// Nullable members such as DataFinalizacao, CodigoFilialDestino and CodigoFilialOrigem can
        /// carry null to the database. Non-nullable ints such as CodigoStatus and
        /// CodigoDepartamento start at 0 on a new object and are always written as a number.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "DT_FINALIZACAO")]
        public DateTime? DataFinalizacao { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_FILIAL_DESTINO")]
        public int? CodigoFilialDestino { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_FILIAL_ORIGEM")]
        public int? CodigoFilialOrigem { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_CONFERIDO")]
        public bool Conferido { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_ORCAMENTO")]
        public int? CodigoOrcamento { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_ORIGEM_DADOS")]
        public int CodigoOrigemDados { get; set; }
        /// <summary>
        /// NumeroRegistroBloqueioEdicao and CodigoUsuarioEditandoRegistro are only stored values
        /// here; nothing in this class sets or checks them.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "NR_REGISTRO_BLOQUEADO_EDICAO")]
        public int? NumeroRegistroBloqueioEdicao { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_USUARIO_EDITANDO_REGISTRO")]
        public int? CodigoUsuarioEditandoRegistro { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_LANCAMENTO_ORIGEM")]
        public int? CodigoLancamentoOrigem { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_OBRA")]
        public int? CodigoObra { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_DEPARTAMENTO")]
        public int CodigoDepartamento { get; set; }
    }
}
