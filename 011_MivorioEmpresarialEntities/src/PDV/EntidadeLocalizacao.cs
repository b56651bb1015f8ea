/*
 * A plain property bag with no mapping attributes, so none of its seven properties is tied to a
 * column, and each holds whatever callers assign.
 */
namespace Mivorio.Empresarial.Entities.PDV
{
    public class EntidadeLocalizacao
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public string Endereco { get; set; }
        public string Bairro { get; set; }
        public string Uf { get; set; }
        public string CpfCnpj { get; set; }
        public bool EhEstrangeiro { get; set; }
    }
}
