/*
 * Extra text for an accounting entry: an integer origin code, plus installment, reference,
 * complement, entity and document, with every field except the origin code held as a string.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public sealed class InformacoesAdicionaisLancamentoCTB
    { 
        public int cdOrigem { get; set; }
        public string nrParcela { get; set; }
        public string dsReferente { get; set; }
        public string dsComplemento { get; set; }
        public string dsEntidade { get; set; }
        public string nrDocumento { get; set; } 
    }
}
