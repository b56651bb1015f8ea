/*
 * Data holder for one installment payment: entry and client codes, client name, installment
 * number, amount received, and monthly interest and penalty.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public  class BaixaTitulosPDV
    {
        public int cdLancamento { get; set; }
        public int cdCliente { get; set; }
        public string nomeCliente { get; set; }
        public int nrParcela { get; set; }
        public decimal vlRecebido { get; set; }
        public decimal vlJuroMensal { get; set; }
        public decimal vlMultaMensal { get; set; }
    }
}
