/*
 * Picks the option list for an NFSe purpose. Credit and debit each list every member of their own
 * type enum. Any other purpose gets a list built only from the credit enum's NaoConfiguradoPadrao,
 * passed through ConverterEnum.
 */
using Mivorio.Empresarial.Utilitarios.Extensions;

namespace Mivorio.Empresarial.Utilitarios.Enums.Faturamento
{
    public static class ENFSeFinalidadeExtensions
    {
        public static List<CodigoDescricaoGenerico> ObterTiposFinalidades(this ENFSeFinalidade finalidadeNFSe)
         => finalidadeNFSe switch
         {
             ENFSeFinalidade.Credito => UtilitarioEnumerador.ObterTodos<ENFSeTipoFinalidadeCredito>(),
             ENFSeFinalidade.Debito => UtilitarioEnumerador.ObterTodos<ENFSeTipoFinalidadeDebito>(),
             _ => UtilitarioObjeto.ConverterParaLista(ENFSeTipoFinalidadeCredito.NaoConfiguradoPadrao).ConvertAll(x => UtilitarioEnumerador.ConverterEnum(x))
         };
    }
}
