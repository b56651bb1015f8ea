using System;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;

namespace Mivorio.TEF.Entidades.Base
{
    /// <summary>
    /// A card/Pix transaction as handed to the TEF client and to the card-processor integrations:
    /// the launch it pays, the amount, how it is paid and the processor's NSUs.
    /// </summary>
    public class DadosTransacao
    {
        public int CodigoLancamento { get; set; }
        public DateTime Data { get; set; }
        public string NomeUsuario { get; set; }
        public decimal Valor { get; set; }
        public bool PagamentoAVista { get; set; }
        public int QuantidadeParcelas { get; set; }
        public bool TransacaoCredito { get; set; }
        public bool TransacaoPix { get; set; }
        public string Nsu { get; set; }
        public string NsuHost { get; set; }
        public TipoFinanciamentoTEF TipoFinanciamentoTef { get; set; }
        public ETipoPagamentoTEF TipoPagamento { get; set; }
        public ETipoPagamentoTefNfe TipoPagamentoNfe { get; set; }
    }
}
