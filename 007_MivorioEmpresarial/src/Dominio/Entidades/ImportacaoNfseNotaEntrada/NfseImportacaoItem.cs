/*
 * One service line of an imported NFS-e, with codes, observation, emission date as text, key, unit
 * value and the withheld-tax and IBS/CBS objects. ValorUnitario and DadosRetidos are kept in step
 * through their setters so the tax object sees the item's unit value.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada
{
    public class NfseImportacaoItem
    {
        private double _valorUnitario;
        private NfseImportacaoRetidos _dadosRetidos;
        public int Codigo { get; set; }
        public int Item { get; set; }
        public int CodigoFornecedor { get; set; }
        public string CodigoServicoSistema { get; set; }
        public string Observacao { get; set; }
        public string CodigoServicoArquivo { get; set; }
        public string DataEmissaoItem { get; set; }
        public string ChaveNfse { get; set; }
        public int CodigoCme { get; set; }
        /// <summary>
        /// Setting the value also copies it into DadosRetidos, whose base is ValorUnitario minus
        /// ValorDeducoes: 1000 with deductions of 200 gives a base of 800.
        /// </summary>
        public double ValorUnitario {
            
            get => _valorUnitario;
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
            get => _dadosRetidos;
            // A new tax object receives the current unit value, so either setter may run first;
            // null is stored without copying.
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

        public NfseImportacaoItem()
        {
            DadosIbsCbs = new NfseImportacaoItemIbsCbs();
            DadosRetidos = new NfseImportacaoRetidos();
        }
    }
}
