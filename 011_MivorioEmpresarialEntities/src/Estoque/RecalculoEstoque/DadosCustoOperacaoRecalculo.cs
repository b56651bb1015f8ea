/*
 * Carries the per-item data of a stock recalculation: the CodigoLancamento, item, CodigoCme,
 * branch and material identifiers, a set of rule strings for tax bases and values, and decimal
 * rates, freight, discount and markup figures. It has no Table or Column attributes, so LINQ to
 * SQL does not map it to a table and the code that builds it must fill it.
 */
namespace Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque
{
    public class DadosCustoOperacaoRecalculo
    {
        public int CodigoLancamento { get; set; }
        public int CodigoItem { get; set; }
        public int CodigoCme { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoMaterial { get; set; }
        /// <summary>
        /// MargemStCNAE and every Regra property are strings, and nothing here parses or checks
        /// their content.
        /// </summary>
        public string MargemStCNAE { get; set; }
        public string RegraValorCofinsRetido { get; set; }
        public string RegraValorPisRetido { get; set; }
        public string RegraReceitaPisCofins { get; set; }
        public string RegraBasePis { get; set; }
        public string RegraValorPis { get; set; }
        public string RegraBaseCofins { get; set; }
        public string RegraValorCofins { get; set; }
        public string RegraBaseIpi { get; set; }
        public string RegraValorIpi { get; set; }
        public string RegraBaseIcms { get; set; }
        public string RegraBaseIcmsSt { get; set; }
        public string RegraValorIcms { get; set; }
        public string RegraValorIcmsSt { get; set; }
        /// <summary>
        /// Every decimal member defaults to 0 when unset, so a missing rate or freight value looks
        /// the same as a real zero.
        /// </summary>
        public decimal ValorPauta { get; set; }
        public decimal AliquotaPisDaconEntrada { get; set; }
        public decimal AliquotaCofinsDaconEntrada { get; set; }
        public decimal AliquotaPisDaconSaida { get; set; }
        public decimal AliquotaCofinsDaconSaida { get; set; }
        public decimal IcmsTotalNf { get; set; }
        public decimal PorcentagemII { get; set; }
        public string RegraValorCreditoIcmsSt { get; set; }
        public string RegraBaseCreditoIcmsSt { get; set; }
        public string RegraCustoOperacao { get; set; }
        public decimal ValorDescontoRateado { get; set; }
        public decimal ValorFreteNf { get; set; }
        public decimal ValorFreteAp { get; set; }
        public decimal ValorOutros { get; set; }
        public decimal PorcentagemCustoAlocadoMarkup { get; set; }
        public decimal PorcentagemDespesaAlocadaMarkup { get; set; }
        public decimal ValorUnitarioConvertido { get; set; }
    }
}
