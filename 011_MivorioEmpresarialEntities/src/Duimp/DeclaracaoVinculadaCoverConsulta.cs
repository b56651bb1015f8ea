/*
 * Describes two declarations, a vinculada one and an original one, each with a string number and
 * version, plus the original's item number and one nested Item. DataRegistro is kept as text, so
 * no date format is enforced here.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class DeclaracaoVinculadaCoverConsulta
    {
        public string Tipo { get; set; }
        public string NumeroDeclaracaoVinculada { get; set; }
        public string VersaoDeclaracaoVinculada { get; set; }
        public string DataRegistro { get; set; }
        public string NumeroDeclaracaoOriginal { get; set; }
        public string VersaoDeclaracaoOriginal { get; set; }
        public int NumeroItemDeclaracaoOriginal { get; set; }
        public ItemDeclaracaoVinculadaCover Item { get; set; }
    }
}
