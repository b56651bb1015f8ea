/*
 * Flat inventory-integration row in which every field is a plain property, so one instance carries
 * company, branch, material, brand, unit, group and subgroup data side by side.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    /// <summary>
    /// Stock position of one material per company and branch, with both the local and the Mivorio
    /// codes.
    /// </summary>
    public class IntegracaoTributarioInventario
    {
        public int CodigoUsuario { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoEmpresaMivorio { get; set; }
        public string DescricaoEmpresa { get; set; }
        public string CNPJEmpresa { get; set; }
        public string IEEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoFilialMivorio { get; set; }
        public string DescricaoFilial { get; set; }
        public string CNPJFilial { get; set; }
        public string IEFilial { get; set; }
        public int CodigoMaterial { get; set; }
        public string CodigoReferencia { get; set; }
        public string DescricaoMaterial { get; set; }
        public int CodigoMarca { get; set; }
        public string DescricaoMarca { get; set; }
        public string DescricaoUnidade { get; set; }
        public int CodigoGrupo { get; set; }
        public string DescricaoGrupo { get; set; }
        public int CodigoSubGrupo { get; set; }
        public string DescricaoSubGrupo { get; set; }
        public int IndicadorPropriedade { get; set; }
        public decimal EstoqueAtual { get; set; }
        public decimal ValorCustoMedio { get; set; }
        /// <summary>
        /// EstoquePosicao and ValorCustoMedioPosicao sit next to the current stock and average
        /// cost, so a single row can carry two stock figures for the same material.
        /// </summary>
        public decimal EstoquePosicao { get; set; }
        public decimal ValorCustoMedioPosicao { get; set; }
        /// <summary>
        /// These are the only nullable fields in the class, so either code may be absent from a
        /// row.
        /// </summary>
        public int? CodigoContaContabil { get; set; }
        public int? CodigoPessoalParticipacao { get; set; }
    }
}
