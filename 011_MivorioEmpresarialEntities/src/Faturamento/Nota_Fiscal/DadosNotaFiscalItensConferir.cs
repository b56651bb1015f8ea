/*
 * Holds one line of an invoice item check: the expected and checked quantities, plus a difference
 * that is stored here rather than computed.
 */
namespace Mivorio.Empresarial.Entities.Faturamento.Nota_Fiscal
{
    public class DadosNotaFiscalItensConferir
    {
        public int Codigo { get; set; }
        public int CodigoItem { get; set; }
        public int CodigoMaterial { get; set; }
        public string CodigoBarras { get; set; }
        public string Material { get; set; }
        public decimal Quantidade { get; set; }
        public decimal QuantidadeConferida { get; set; }
        public decimal QuantidadeDiferenca { get; set; }
        /// <summary>
        /// String-typed, as is NovoItem, so these markers are text values rather than booleans.
        /// </summary>
        public string ExcluirItem { get; set; }
        public string NovoItem { get; set; }
    }
}
