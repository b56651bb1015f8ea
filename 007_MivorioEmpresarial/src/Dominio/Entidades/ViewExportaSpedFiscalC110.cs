/*
 * Row shape for SPED Fiscal C110 export data, pairing a note and operation with a message code and
 * text; the key field is long, the rest int.
 */
namespace Mivorio.Empresarial.Dominio.Entidades
{
    public class ViewExportaSpedFiscalC110
    {
        public int CodigoNota { get; set; }
        public int CodigoStatus { get; set; }
        public string DescricaoMensagem { get; set; }
        public int CodigoMensagem { get; set; }
        public int CodigoSintegra { get; set; }
        public long CodigoChaveMivorioTributario { get; set; }
        public int CodigoOperacao { get; set; }
        public int CodigoFilialMivorio { get; set; }
    }
}
