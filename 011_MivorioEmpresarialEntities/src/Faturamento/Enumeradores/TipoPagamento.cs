namespace Mivorio.Empresarial.Entities.Faturamento.Enumeradores
{
    public enum TipoPagamento
    {
        AVista = 0,
        APrazo = 1,
        Outros = 2,
        Cartao = 3,
        Todos = 4,
        // Names of the payment-type filter (CD_TIPO_PAGAMENTO 0 money, 1 cheques, 2 agreements).
        Dinheiro = AVista,
        Cheques = APrazo,
        Prazo = APrazo,
        CartaoCreditoEDebito = Cartao,
        CartaoCreditoDebito = Cartao,
        Convenios = 5,
        // Names of the payment services: cash and bank-slip instalments.
        Avista = AVista,
        BoletoBancario = APrazo,
        // Payments of several methods (the PluggTo order import).
        MultiplasFormas = 6
    }
}
