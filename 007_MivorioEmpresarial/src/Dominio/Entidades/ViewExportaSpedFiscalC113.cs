/*
 * Row shape for SPED Fiscal C113 export data, linking a note to a referenced document through a
 * billing group and a purchase group of fields.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    public class ViewExportaSpedFiscalC113
    {
        public int CodigoNota { get; set; }
        public int CodigoOperacao { get; set; }
        public int CodigoEntidade { get; set; }
        public int CodigoModelo { get; set; }
        public string NumeroSerieDanfe { get; set; }
        /// <summary>
        /// Nullable dates and numbers mean a referenced document may lack them; the non-nullable
        /// int codes default to 0 when unset.
        /// </summary>
        public DateTime? DataEmissao { get; set; }
        public decimal? NumeroDocumento { get; set; }
        public int CodigoTipoDevolucao { get; set; }
        public int? CodigoNotaFaturamentoImportada { get; set; }
        /// <summary>
        /// Types differ between groups: billing keeps the document number as decimal? and the
        /// series as string, while purchase keeps the series as decimal? and the document number as
        /// string.
        /// </summary>
        public decimal? NumeroDocumentoFaturamento { get; set; }
        public string NumeroSerieFaturamento { get; set; }
        public int? CodigoNotaEntradaImportada { get; set; }
        public DateTime? DataEmissaoFaturamento { get; set; }
        public DateTime? DataEmissaoCompra { get; set; }
        public decimal? NumeroSerieCompra { get; set; }
        public string NumeroSubSerieCompra { get; set; }
        public string NumeroDocumentoCompra { get; set; }
        public int CodigoModeloCompra { get; set; }
        public int CodigoModeloFaturamento { get; set; }
        public int CodigoFilialMivorio { get; set; }
        public long CodigoChaveMivorioTributario { get; set; }
        public long CodigoChaveMivorioTributarioFaturamento { get; set; }
        public long CodigoChaveMivorioTributarioEntrada { get; set; }
        public int CodigoStatus { get; set; }
        public int? CodigoLancamentoDevolucao { get; set; }
        /// <summary>
        /// Unlike the other tax keys, which are non-nullable long, the return key is int?.
        /// </summary>
        public int? CodigoChaveMivorioTributarioDevolucao { get; set; }
    }
}
