/*
 * Plain data holder for a supplier's registration: Cnpj, InscricaoMunicipal, address, number,
 * complement, bairro, CEP and e-mail. Every property starts as null.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada
{
    public class NfseImportacaoFornecedor
    {
        #region Propriedades

        public string Bairro { get; set; }
        public string Cep { get; set; }
        public string Cnpj { get; set; }
        public string Complemento { get; set; }
        public string Email { get; set; }
        public string Endereco { get; set; }
        public string EnderecoNumero { get; set; }
        public string InscricaoMunicipal { get; set; }
        #endregion Propriedades
    }
}
