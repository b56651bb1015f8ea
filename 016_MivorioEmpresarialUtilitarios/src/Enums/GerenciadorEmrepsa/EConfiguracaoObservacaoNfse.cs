/*
 * Chooses which texts fill the NFS-e notes. Values are implicit, and both texts is zero.
 */
namespace Mivorio.Empresarial.Utilitarios.Enums.GerenciadorEmrepsa
{
    public enum EConfiguracaoObservacaoNfse
    {
        DescricaoEObservacoes,
        ApenasDescricao,
        ApenasObservacoes
    }
}
