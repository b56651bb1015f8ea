/*
 * Suggestion entry for a category, made up of a category id, a subject and a note.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public class CategoriaSugestoes
    {
        public string CategoriaId { get; set; }
        public string Assunto { get; set; }
        public string Observacao { get; set; }
    }
}
