/*
 * Maps the installments of a purchase entry to TBL_COMPRAS_NOTAFISCAL_ENTRADA_PARCELAS and exposes
 * them through IPagamentoParcela and IEntidadeBase. Besides the due date and amounts, each row
 * stores the boleto acceptance date, the barcode and the typed line.
 */
using System;
using System.Data.Linq.Mapping;
using Mivorio.Mapper.Anotacoes.Base;

namespace Mivorio.Empresarial.Entities.Faturamento.NotaCompra
{
    [Table(Name = "TBL_COMPRAS_NOTAFISCAL_ENTRADA_PARCELAS")]
    public class PagamentoCompraParcela : IPagamentoParcela, IEntidadeBase
    {
        /// <summary>
        /// LINQ to SQL treats CD_ENTRADA as the key of this class, and CD_ID below is mapped as an
        /// ordinary column.
        /// </summary>
        [Column(Name = "CD_ENTRADA", IsPrimaryKey = true)]
        public int CodigoLancamento { get; set; }

        [Column(Name = "NR_PARCELA")]
        public int NumeroParcela { get; set; }

        [Column(Name = "DT_VENCIMENTO")]
        public DateTime DataVencimento { get; set; }

        [Column(Name = "VL_PARCELA")]
        public decimal Valor { get; set; }

        [Column(Name = "CD_ID")]
        public int Codigo { get; set; }

        [Column(Name = "VL_PARCELA_MOEDA")]
        public decimal ValorMoeda { get; set; }

        /// <summary>
        /// Nullable, so an installment may have no boleto acceptance date.
        /// </summary>
        [Column(Name = "DT_ACEITE_BOLETO")]
        public DateTime? DataAceiteBoleto { get; set; }

        [Column(Name = "DS_CODIGO_BARRA")]
        public string DescricaoCodigoBarra { get; set; }

        [Column(Name = "DS_LINHA_DIGITAVEL")]
        public string DescricaoLinhaDigitavel { get; set; }

        /// <summary>
        /// The Mivorio mapper skips this property, and LINQ to SQL does not store it because it has
        /// no Column attribute, so it lives only in memory. The two properties below work the same
        /// way.
        /// </summary>
        [Campo(Ignorar = true)]
        public int CodigoPagamento { get; set; }

        [Campo(Ignorar = true)]
        public int? CodigoCarteira { get; set; }

        [Campo(Ignorar = true)]
        public decimal ValorJurosCompostos { get; set; }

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
