/*
 * Maps one row of TBL_FINANCEIRO_TITULOS_ARECEBER, keyed by Codigo (CD_LANCAMENTO), with the
 * TabelaBase audit columns. Besides its scalar columns, it declares a LinqToDB association to
 * TituloReceberParcela rows. TituloReceberBaixa maps a CD_LANCAMENTO column of its own, the same
 * column name as this key, with no association declared between the two classes.
 */
using System;
using System.Collections.Generic;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [LinqToDB.Mapping.Table(Name = "TBL_FINANCEIRO_TITULOS_ARECEBER")]
    public class TituloReceber : TabelaBase
    {
        [LinqToDB.Mapping.Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_PAGAMENTO")]
        public int? CodigoPagamento { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_CONHECIMENTO")]
        public int? CodigoConhecimento { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        /// <summary>
        /// LINQ queries use the property name CodigoEntidade, while the SQL uses CD_CLIENTE; the
        /// same holds for CodigoOutrasNotas and CD_NOTA_EMITIDA.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_CLIENTE")]
        public int CodigoEntidade { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_HISTORICO")]
        public int? CodigoHistorico { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_CONVENIO")]
        public int? CodigoConvenio { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_FUNCIONARIO")]
        public int? CodigoFuncionario { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_VENDEDOR")]
        public int? CodigoVendedor { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_NOTA_FATURAMENTO")]
        public int? CodigoNotaFaturamento { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_NOTA_EMITIDA")]
        public int? CodigoOutrasNotas { get; set; }
        [LinqToDB.Mapping.Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }
        /// <summary>
        /// DataLancamento is non-nullable, so a new object carries DateTime.MinValue until it is
        /// set, while DataEmissao and DataCompetencia may stay null.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "DT_LANCAMENTO")]
        public DateTime DataLancamento { get; set; }
        /// <summary>
        /// QuantidadeParcelas is a stored count; this class never compares it with the number of
        /// entries in TitulosReceberParcelas.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "NR_PARCELAS")]
        public int QuantidadeParcelas { get; set; }
        [LinqToDB.Mapping.Column(Name = "DS_OBS")]
        public string Observacao { get; set; }
        [LinqToDB.Mapping.Column(Name = "DS_REFERENTE")]
        public string Referente { get; set; }
        [LinqToDB.Mapping.Column(Name = "NR_DOCUMENTO")]
        public string NumeroDocumento { get; set; }
        [LinqToDB.Mapping.Column(Name = "VL_TITULO")]
        public decimal Valor { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_MOEDA")]
        public int? CodigoMoeda { get; set; }
        /// <summary>
        /// NumeroNFSe is a long?, so it can hold values past the int limit of 2,147,483,647, such
        /// as 3,000,000,000, or null.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "NR_NUMERO_NFSE")]
        public long? NumeroNFSe { get; set; }
        [LinqToDB.Mapping.Column(Name = "VL_TITULO_MOEDA")]
        public decimal ValorMoeda { get; set; }
        [LinqToDB.Mapping.Column(Name = "VL_COTACAO")]
        public decimal ValorCotacao { get; set; }
        [LinqToDB.Mapping.Column(Name = "DS_ESPECIE")]
        public string DescricaoEspecie { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_MOVIMENTA_LIMITE_CREDITO")]
        public bool MovimentaLimiteCredito { get; set; }
        [LinqToDB.Mapping.Column(Name = "DT_COMPETENCIA")]
        public DateTime? DataCompetencia { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_PDV")]
        public int CodigoPdv { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_BOLETO_AGRUPADO")]
        public bool EhBoletoAgrupado { get; set; }
        /// <summary>
        /// Not a column: it joins Codigo to the other class's CodigoTituloReceber. LinqToDB fills
        /// it only when a query loads the association, for example with LoadWith. It has no
        /// initializer, so otherwise it is null, not an empty list.
        /// </summary>
        [LinqToDB.Mapping.Association(ThisKey = "Codigo", OtherKey = "CodigoTituloReceber")]
        public List<TituloReceberParcela> TitulosReceberParcelas { get; set; }

    }
}
