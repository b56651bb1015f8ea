/*
 * Maps a payable title to TBL_FINANCEIRO_TITULOS_APAGAR through LINQ to SQL attributes. It exposes
 * the title through ITitulo, IEntidadeBase, ILancamentoBase and IMovimentacao, so shared code can
 * handle it alongside receivable titles. It holds data only. Its installments (TituloPagarParcela)
 * and settlements (TituloPagarBaixa) point back to Codigo through their own CodigoLancamento
 * values. No Association attribute enforces or loads that relation.
 */
using Mivorio.Empresarial.Entities.Faturamento;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    [Table(Name = "TBL_FINANCEIRO_TITULOS_APAGAR")]
    public class TituloPagar : ITitulo, IEntidadeBase, ILancamentoBase, IMovimentacao
    {
        [Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        /// <summary>
        /// The shared property name CodigoEntidade is mapped here to the supplier column, while
        /// TituloReceber maps the same name to its client column. Code working through the
        /// interfaces therefore gets whichever party the concrete type stores.
        /// </summary>
        [Column(Name = "CD_FORNECEDOR")]
        public int CodigoEntidade { get; set; }
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }
        [Column(Name = "CD_CONTA_CREDITO")]
        public int CodigoContaCredito { get; set; }
        [Column(Name = "DS_REFERENTE")]
        public string Referente { get; set; }
        [Column(Name = "NR_DOCUMENTO")]
        public string NumeroDocumento { get; set; }
        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }
        [Column(Name = "CD_MOEDA")]
        public int? CodigoMoeda { get; set; }
        /// <summary>
        /// CodigoOutrasNotas reads and writes the CD_NOTA_EMITIDA column despite the different
        /// name.
        /// </summary>
        [Column(Name = "CD_NOTA_EMITIDA")]
        public int? CodigoOutrasNotas { get; set; }
        [Column(Name = "CD_ENTRADA_COMPRA")]
        public int? CodigoEntrada { get; set; }
        [Column(Name = "CD_ORIGEM_DADOS")]
        public int CodigoOrigemDados { get; set; }
        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }
        [Column(Name = "DT_LANCAMENTO")]
        public DateTime DataLancamento { get; set; }
        /// <summary>
        /// TituloReceber exposes the same NR_PARCELAS column under the name QuantidadeParcelas.
        /// Here the column is read into a non-nullable int.
        /// </summary>
        [Column(Name = "NR_PARCELAS")]
        public int NumeroParcelas { get; set; }
        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }
        [Column(Name = "VL_TITULO")]
        public decimal Valor { get; set; }
        [Column(Name = "DS_ESPECIE")]
        public string Especie { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
