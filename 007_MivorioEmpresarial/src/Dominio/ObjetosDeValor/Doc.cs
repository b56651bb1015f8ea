/*
 * Document descriptor with category, client, file, title, note and an MD5 key. Each Doc creates an
 * empty Atributos, so Atributo is non-null unless a caller sets it to null.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public class Doc
    {
        public string CodigoCategoria { get; set; }
        public string CodigoCliente { get; set; }
        public string CodigoArquivo { get; set; }
        public string Titulo { get; set; }
        public string Observacao { get; set; }
        public string ChaveMD5 { get; set; }
        public Atributos Atributo { get; set; } = new Atributos();
    }
}
