using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    /// <summary>
    /// Fields that identify an invoice: type number, issuer CPF/CNPJ, total, ICMS and substituted
    /// ICMS values, issue date, key and client code.
    /// </summary>
    public class ChaveDadosAdicionalNF
    {
        public int NrTipoNfe { get; set; }
        public string NrCPFCNPJEmitente { get; set; }
        public decimal VlTotal { get; set; }
        public decimal VlIcms { get; set; }
        public decimal VlIcmsSubst { get; set; }
        public DateTime DtEmissao { get; set; }
        public string NrChaveNfe { get; set; }
        public int cdCliente { get; set; }
    }
}
