/*
 * Carries one invoice item line: its keys, material and CME codes with descriptions, the quantity
 * and the part already invoiced, the apportioned discount and an identification code. It has no
 * mapping attributes.
 */
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento
{
    public class DadosNotaItens
    {
        public int Codigo { get; set; }

        public int CodigoItem { get; set; }

        public int CodigoLancamento { get; set; }

        public int CodigoMaterial { get; set; }

        public string DescricaoMaterial { get; set; }

        public int CodigoCme { get; set; }

        public string DescricaoCme { get; set; }

        /// <summary>
        /// Quantities are decimal, so fractional amounts are kept.
        /// </summary>
        public decimal Quantidade { get; set; }

        public decimal QuantidadeFaturada { get; set; }

        public decimal DescontoRateado { get; set; }

        public string CodigoIdentificacao { get; set; }
    }
}
