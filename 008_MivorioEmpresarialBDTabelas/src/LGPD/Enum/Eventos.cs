/*
 * Lists the data events, each with a Portuguese display text in its Description attribute.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.BD.Tabelas.LGPD.Enum
{
    public enum Eventos
    {
        [Description("Exclusão de Dados")]
        Excluir,
        [Description("Anonimização de Dados")]
        Anonimizar,
        [Description("Regovação de conscentimento")]
        Revogacao
    }
}
