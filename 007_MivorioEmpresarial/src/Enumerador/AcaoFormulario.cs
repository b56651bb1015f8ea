/*
 * Numbers four form actions from 1, leaving 0 without a name.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum AcaoFormulario
    {
        Novo = 1,
        Gravar = 2,
        Alterar = 3,
        Localizar = 4
    }
}
