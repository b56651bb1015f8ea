/*
 * Per-item input for a ressarcimento calculation: item, product, lancamento, client and client tax
 * codes as ints, a decimal quantity, client and emitter UF text, a rule string and the emission
 * date.
 */
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.Faturamento
{
    public class CalculoRessarcimentoItensNota
    {
        public int CodigoItem { get; set; }
        public int CodigoProduto { get; set; }
        public int CodigoLancamento { get; set; }
        public decimal QuantidadeItem { get; set; }
        public int CodigoCliente { get; set; }
        public int CodigoTributacaoCliente { get; set; }
        public string DescricaoUFCliente { get; set; }
        public string RegraRessarcimentoNatureza { get; set; }
        public DateTime DataEmissaoNota { get; set; }
        public string DescricaoUFEmissor { get; set; }
    }
}
