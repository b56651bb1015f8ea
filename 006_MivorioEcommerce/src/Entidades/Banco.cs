/*
 * Plain data holder for a bank record: paths, external and bank codes, and name.
 */
namespace Mivorio.Ecommerce.Entidades
{
    public class Banco
    {
        public string Caminho { get; set; }

        public string CaminhoImagem { get; set; }

        public int CodigoExterno { get; set; }

        public int CodigoBanco { get; set; }

        public string Nome { get; set; }
    }
}
