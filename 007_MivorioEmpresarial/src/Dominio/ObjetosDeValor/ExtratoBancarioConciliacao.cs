/*
 * Bank statement line kept entirely as strings, including the date and the amount, so any
 * conversion to DateTime or decimal is left to whoever reads it.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public class ExtratoBancarioConciliacao
    {
        public string IdentificacaoTransacao { get; set; }
        public string NumeroDocumento { get; set; }
        public string DataLancamento { get; set; }
        public string ValorExtrato { get; set; }
        public string NumeroAgencia { get; set; }
        public string TipoTransacao { get; set; }
        public string Observacao { get; set; }
    }
}
