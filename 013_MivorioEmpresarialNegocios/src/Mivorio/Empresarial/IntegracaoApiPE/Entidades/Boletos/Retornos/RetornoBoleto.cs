namespace Mivorio.Empresarial.IntegracaoApiPE.Entidades.Boletos.Retornos
{
    /// <summary>
    /// The payment gateway's reply to a slip (boleto) request: the slip's id and the link to it, which
    /// are recorded on the receivable installment.
    /// </summary>
    public class RetornoBoleto
    {
        public string IdBoleto { get; set; }
        public string LinkBoleto { get; set; }
    }
}
