/*
 * Code and description of an accounting table, mapped from TabelaContabil.
 */
namespace Mivorio.Empresarial.Negocios.Contabilidade.Dtos
{
    public class TabelaContabilVinculoDto
    {
        public int CodigoTabelaContabil { get; set; }
        public string DescricaoTabelaContabil { get; set; }
    }
}
