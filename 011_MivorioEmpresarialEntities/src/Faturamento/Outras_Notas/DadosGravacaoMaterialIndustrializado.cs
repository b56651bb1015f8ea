namespace Mivorio.Empresarial.Entities.Faturamento.Outras_Notas
{
    /// <summary>
    /// Guarda os dados do material industrializado da Nota.
    /// </summary>
    public class DadosGravacaoMaterialIndustrializado
    {
        /// <summary>
        /// Material produced by the industrialization process.
        /// </summary>
        public int CodigoMaterial { get; set; }
        /// <summary>
        /// Note entry that recorded this material.
        /// </summary>
        public int CodigoLancamento { get; set; }
    }
}
