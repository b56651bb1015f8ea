namespace Mivorio.Ecommerce
{
    public class Endereco
    {
        public string Bairro { get; set; }
        public string Caminho { get; set; }
        /// <summary>
        /// Held as text, so a postal code with a leading zero keeps it.
        /// </summary>
        public string CEP { get; set; }
        public int CodigoExterno { get; set; }
        /// <summary>
        /// Links the address to its customer through the customer's CodigoExterno.
        /// </summary>
        public int CodigoExternoCliente { get; set; }
        public string Complemento { get; set; }
        public string Estado { get; set; }
        public string Nome { get; set; }
        public string NomeCidade { get; set; }
        public string Numero { get; set; }
        public string Pais { get; set; }
        public bool Principal { get; set; }
        public string Referencia { get; set; }
        public string Rua { get; set; }
    }
}
