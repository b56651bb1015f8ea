/*
 * Maps one item line of TBL_COMPRAS_SOLICITACAO_ITENS through LinqToDB attributes, with the
 * TabelaBase audit columns. CodigoSolicitacao uses the same CD_SOLICITACAO column that is the
 * primary key of SolicitacaoCompra. Unlike the other mapped classes here, none of its columns is
 * flagged as primary key.
 */
using System;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [LinqToDB.Mapping.Table(Name = "TBL_COMPRAS_SOLICITACAO_ITENS")]
    public class SolicitacaoCompraItens : TabelaBase
    {
        [LinqToDB.Mapping.Column(Name = "CD_SOLICITACAO")]
        public int CodigoSolicitacao { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }
        [LinqToDB.Mapping.Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }
        [LinqToDB.Mapping.Column(Name = "DS_UNIDADE")]
        public string DescricaoUnidade { get; set; }
        /// <summary>
        /// The quantities are decimal, so a fractional amount such as 0.1 is held exactly, which a
        /// double could not do.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "NR_QUANTIDADE")]
        public decimal NumeroQuantidade { get; set; }
        /// <summary>
        /// Codigo maps CD_ID, not CD_ITEM; CodigoItem is the separate CD_ITEM column.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_ID")]
        public int Codigo { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_ALMOXARIFADO")]
        public int? CodigoAlmoxarifado { get; set; }
        [LinqToDB.Mapping.Column(Name = "NR_QUANTIDADE_VENDIDA")]
        public decimal NumeroQuantidadeVendida { get; set; }
        [LinqToDB.Mapping.Column(Name = "NR_QUANTIDADE_ENVIADA")]
        public decimal NumeroQuantidadeEnviada { get; set; }
        [LinqToDB.Mapping.Column(Name = "DT_ENVIO")]
        public DateTime? DataEnvio { get; set; }
        [LinqToDB.Mapping.Column(Name = "DS_OBS")]
        public string Observacoes { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_CENTRO_CUSTO")]
        public int? CodigoCentroCusto { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_CONTA_GERENCIAL")]
        public int? CodigoContaGerencial { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_GEROU_COTACAO")]
        public bool GerouCotacao { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_LOTE")]
        public int? CodigoLote { get; set; }
        /// <summary>
        /// CodigoOrigemServico reads and writes the CD_ORDEM_SERVICO column named in its attribute.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_ORDEM_SERVICO")]
        public int? CodigoOrigemServico { get; set; }
    }
}
