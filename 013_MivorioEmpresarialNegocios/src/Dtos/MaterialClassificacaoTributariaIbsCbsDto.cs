/*
 * Links a material and its NCM number to an IBS/CBS tax classification, with the classification's
 * id, description, CST and code, an optional end date, rule and default flags, and switches for
 * calculating municipal IBS, state IBS and CBS.
 */
using System;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class MaterialClassificacaoTributariaIbsCbsDto
    {
        public long? Id { get; set; }
        public int? IdClassificacaoTributariaIbsCbs { get; set; }
        public string DescricaoClassificacaoTributariaIbsCbs { get; set; }
        public string CodigoCstClassificacaoTributariaIbsCbs { get; set; }
        public string CodigoClassificacaoTributariaIbsCbs { get; set; }
        public int IdMaterial { get; set; }
        public string DescricaoMaterial { get; set; }
        public string NumeroNcm { get; set; }
        public DateTime? DataFim { get; set; }
        public bool IsRegraProduto { get; set; }
        public bool IsPadrao { get; set; }
        public bool IsCalcularIbsMunicipal { get; set; }
        public bool IsCalcularIbsEstadual { get; set; }
        public bool IsCalcularCbs { get; set; }
    }
}
