namespace Mivorio.Empresarial.Entities.Faturamento.Enumeradores
{
    public enum TipoPagamento
    {
        AVista = 0,
        APrazo = 1,
        Outros = 2,
        Cartao = 3,
        Todos = 4
    }
}
