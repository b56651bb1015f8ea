/*
 * Pairs one status code with its reason text for RetornoIteracaoCTeDTo.Mensagens.
 */
namespace Mivorio.Empresarial.Negocios.Unimake.Cte
{
    public sealed class MotivoStatusDto
    {
        public int CStat { get; set; }
        public string XMotivo { get; set; }
    }
}
