/*
 * Person type for SIGA. The Descriptions hold uppercase tokens such as PESSOA_JURIDICA, and Nenhum
 * has empty text.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.Integracoes
{
    public enum ETipoPessoaSiga
    {
        [Description("")]
        Nenhum = 0,
        [Description("PESSOA_FISICA")]
        PessoaFisica = 1,
        [Description("PESSOA_JURIDICA")]
        PessoaJuridica = 2        
    }
}
