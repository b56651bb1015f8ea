/*
 * Holds an NFS-e party's address; EntidadeNfse refers to it through its Endereco property and has
 * a CodigoEntidade field of the same name.
 */
namespace Mivorio.Empresarial.IntegracaoNfse.Entidades.Emissao
{
    /// <summary>
    /// Address of an NFS-e party, with its city's IBGE code.
    /// </summary>
    public class EnderecoNfse
    {
        public int CodigoEntidade { get; set; }
        public string Logradouro { get; set; }
        public string Numero { get; set; }
        public string Bairro { get; set; }
        public string Complemento { get; set; }
        public string DescricaoMunicipio { get; set; }
        /// <summary>
        /// An int, so an unset code reads 0 and leading zeros are not kept; CodigoPais is nullable
        /// instead.
        /// </summary>
        public int CodigoMunicipio { get; set; }
        public int? CodigoPais { get; set; }
        public string Uf { get; set; }
        public string Cep { get; set; }
        public string DescricaoEstado { get; set; }
    }
}
