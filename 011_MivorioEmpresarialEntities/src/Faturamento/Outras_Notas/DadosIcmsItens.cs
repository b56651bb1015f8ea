namespace Mivorio.Empresarial.Entities.Faturamento.Outras_Notas
{
    /// <summary>
    /// Classe de Objeto de ICMS Itens.
    /// </summary>
    public class DadosIcmsItens
    {
        /// <summary>
        /// Valor do ICMS.
        /// </summary>
        public decimal ValorTotal { get; set; }

        /// <summary>
        /// Valor do FCP
        /// </summary>
        public decimal ValorTotalFcp { get; set; }
    }
}
