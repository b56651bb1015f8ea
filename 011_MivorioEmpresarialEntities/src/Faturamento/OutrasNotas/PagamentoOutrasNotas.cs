using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Mapper;
using Mivorio.Mapper.Anotacoes;
using Mivorio.Mapper.Anotacoes.Base;
using System;

namespace Mivorio.Empresarial.Entities.Faturamento.OutrasNotas
{
    /// <summary>
    /// Classe que guarda os dados dos pagamentos de uma nota.
    /// </summary>
    [Table(Name = "TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO")]
    public class PagamentoOutrasNotas : IPagamentoFiscal
    {
        /// <summary>
        /// Codigo da Parcela
        /// </summary>
        [Column(Name = "CD_PAGAMENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Codigo do Lancamento da Nota.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        /// <summary>
        /// Codigo do Tipo 
        /// </summary>
        [Column(Name = "NR_TIPO_PAGAMENTO")]
        public TipoPagamento TipoPagamento { get; set; }

        /// <summary>
        /// Codigo da Forma de Pagamento.
        /// </summary>
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        /// <summary>
        /// Codigo da Carteira.
        /// </summary>
        [Column(Name = "CD_CARTEIRA")]
        public int? CodigoCarteira { get; set; }

        /// <summary>
        ///  4 primeiros caracteres é referente a 1 parcela e os 3 do final são os dias que tem de intervalo entre parcelas.
        /// </summary>
        [Column(Name = "DS_INTERVALO_VENCIMENTO")]
        public string IntervaloVencimento { get; set; }

        /// <summary>
        /// Valor a pagar.
        /// </summary>
        [Column(Name = "VL_VALOR")]
        public decimal Valor { get; set; }

        /// <summary>
        /// Codigo da Moeda Estrangeira
        /// </summary>
        [Column(Name = "CD_MOEDA")]
        public int? CodigoMoeda { get; set; }

        /// <summary>
        /// Vvalor do lançamento na Moeda Estrangeira
        /// </summary>
        [Column(Name = "VL_VALOR_MOEDA")]
        public decimal ValorMoeda { get; set; }
        
        /// <summary>
        /// Lista de Pagamentos.
        /// </summary>
        public List<IPagamentoParcela> Parcelas { get; set; }

        /// <summary>
        /// Codigo do Usuario que cadastrou.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// codigo do usuario que atualizou.
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// Data do Cadastro
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        /// <summary>
        /// Data da Atualização.
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// Define se foi utilizada forma de pagamento do cabeçalho da nota fiscal de produto.
        /// </summary>
        [Column(Name = "X_UTILIZOU_FORMA_PAGAMENTO_CABECALHO")]
        public bool UtilizouFormaPagamentoCabecalho { get; set; }

        /// <summary>
        /// Tax entry code this payment belongs to. It is a non-nullable int, so a payment with no
        /// tax entry is stored as 0 rather than null.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO_TRIBUTARIO")]
        public int CodigoLancamentoTributario { get; set; }

        /// <summary>
        /// Valor total do juro acrescentado no parcelamento apenas para exibição.
        /// </summary>
        [Campo(Ignorar = true)]
        public decimal ValorTotalJurosCompostos { get; set; }

        /// <summary>
        /// Change given back on this payment. It is marked to be ignored by the mapper, so it is
        /// never stored and lives only while the object is in memory.
        /// </summary>
        [Campo(Ignorar = true)]
        public decimal ValorTroco { get; set; }
        /// <summary>
        /// Marks the payment as a credit transaction. It is ignored by the mapper like ValorTroco,
        /// so it is lost once the record is reloaded from the table.
        /// </summary>
        [Campo(Ignorar = true)]
        public bool TransacaoCredito { get; set; }

        /// <summary>
        /// Adds an instalment, converting it first to PagamentoParcelaOutrasNotas. The list then
        /// only holds this concrete type whatever implementation the caller passes in.
        /// </summary>
        public void AdicionarParcela(IPagamentoParcela parcela)
        {
            // The list is created lazily, so Parcelas stays null until the first instalment is
            // added. Readers must handle null as well as an empty list.
            if (Parcelas == null)
                Parcelas = new List<PagamentoParcelaOutrasNotas>().Cast<IPagamentoParcela>().ToList();

            // The mapper copies the values into a new PagamentoParcelaOutrasNotas instead of
            // storing the caller's object. Later changes to the argument do not reach the stored
            // instalment.
            Parcelas.Add(Mapeador.Mapear<PagamentoParcelaOutrasNotas, object>(parcela, null));
        }

        
    }
}
