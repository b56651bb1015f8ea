/*
 * Represents one item of an imported NFS-e and keeps its unit value mirrored into the withheld-tax
 * data. Setting ValorUnitario copies it to DadosRetidos, and assigning DadosRetidos copies the
 * current ValorUnitario into it. The mirror matters because NfseImportacaoRetidos derives its
 * default base from its own ValorUnitario.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseFaturamento
{
    public class NfseImportacaoItem
    {
        private double _valorUnitario;
        private NfseImportacaoRetidos _dadosRetidos;
        public int Codigo { get; set; }
        public int Item { get; set; }
        public int CodigoCliente { get; set; }
        public string CodigoServicoSistema { get; set; }
        public string Observacao { get; set; }
        public string CodigoServicoArquivo { get; set; }
        public string DataEmissaoItem { get; set; }
        public string ChaveNfse { get; set; }
        public double ValorUnitario
        {
            get { return _valorUnitario; }
            // Setting 250 here makes DadosRetidos.ValorUnitario 250 too; writing
            // DadosRetidos.ValorUnitario directly does not change this property.
            set
            {
                _valorUnitario = value;
                if (DadosRetidos != null)
                {
                    DadosRetidos.ValorUnitario = value;
                }
            }
        }
        public NfseImportacaoRetidos DadosRetidos
        {
            get { return _dadosRetidos; }
            set
            {
                _dadosRetidos = value;
                if (_dadosRetidos != null)
                {
                    _dadosRetidos.ValorUnitario = ValorUnitario;
                }
            }
        }
        
        public NfseImportacaoItemIbsCbs DadosIbsCbs { get; set; }
        
        /// <summary>
        /// DadosRetidos is assigned through its setter while the unit value is still 0, so its own
        /// ValorUnitario also starts at 0.
        /// </summary>
        public NfseImportacaoItem()
        {
            DadosIbsCbs = new NfseImportacaoItemIbsCbs();
            DadosRetidos = new NfseImportacaoRetidos();
        }
    }
}
