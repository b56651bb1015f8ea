/*
 * NaoConfigurado at 0 is the default; values 1 to 8 name seven NFSe variants and BancoDados.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum ModuloImportacaoNfse
    {
        NaoConfigurado = 0,
        NFSePaulistanaNFTS = 1,
        NFSeMaringá = 2,
        NFSeRioDeJaneiro = 3,
        NFSeBeloHorizonte = 4,
        NFSeNacional = 5,
        NFSeIPM = 6,
        NFSeChapeco = 7,
        BancoDados = 8
    }
}
