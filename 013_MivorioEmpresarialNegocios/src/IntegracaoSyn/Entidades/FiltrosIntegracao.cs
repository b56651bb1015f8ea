using System;

namespace Mivorio.Empresarial.IntegracaoSyn.Entidades
{
    /// <summary>
    /// Filter of one run of the Syn integration: company, branch, the emission window (one day per
    /// call of the screen), the document number range and series, and whether records already sent
    /// are sent again.
    /// </summary>
    public class FiltrosIntegracao
    {
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public DateTime DataEmissaoInicial { get; set; }
        /// <summary>Exclusive: records up to, not including, this moment.</summary>
        public DateTime DataEmissaoFinal { get; set; }
        /// <summary>Null or 0 leaves that end of the range open.</summary>
        public int? NumeroDocumentoInicial { get; set; }
        public int? NumeroDocumentoFinal { get; set; }
        /// <summary>Empty means every series.</summary>
        public string CodigoSerieNota { get; set; }
        public bool ReintegrarLancamentos { get; set; }
    }
}
