/*
 * Holds fuel-related fields of an NF-e product as unparsed strings: ANP product and operation
 * codes, biofuel share, origin and UF. The retained, previously retained, deferred and mono ICMS
 * each have a value field and a percentage field, which are kept as separate strings with no link
 * between them.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFe.Produtos
{
    public class nMonofasico
    {
        public string PercentualBioCombustivel { get; set; }
        public string CodigoOperacaoProducaoANP { get; set; }
        public string DescricaoMaterialANP { get; set; }
        public string CodigoOrigemCombustivel { get; set; }
        public string ValorIcmsSujeitoRetencao { get; set; }
        public string PercentualIcmsSujeitoRetencao { get; set; }
        public string ValorIcmsRetidoAnteriormente { get; set; }
        public string PercentualIcmsRetidoAnteriormente { get; set; }
        public string ValorIcmsDiferido { get; set; }
        public string PercentualIcmsDiferido { get; set; }
        public string ValorIcmsMono { get; set; }
        public string PercentualIcmsMono { get; set; }
        public string DescricaoUFOrigem { get; set; }
        public string CodigoProdutoANP { get; set; }
    }
}
