/*
 * Row shape for SPED Fiscal 0450 export data from other notes: branch, company, emission date,
 * message code and text, plus the long key.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    public class ViewExportaSpedFiscalOutrasNotas0450
    {
        public int CodigoFilial { get; set; }
        public int CodigoEmpresa { get; set; }
        public DateTime? DataEmissao { get; set; }
        public int CodigoMensagem { get; set; }
        public string DescricaoMensagem { get; set; }
        public int CodigoSintegra { get; set; }
        public int CodigoFilialMivorio { get; set; }
        public long CodigoChaveMivorioTributario { get; set; }
        public int CodigoNota { get; set; }
    }
}
