/*
 * MDFe issuer kind, valued one or two to match the Description prefix. Zero names no member.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.MDFe
{
    public enum ETipoEmitente
    {
        [Description("1 - Prestador de serviço de transporte")]
        PrestadorDeServico = 1,
        [Description("2 - Não prestador de serviço de transporte")]
        NaoPrestadorDeServico = 2
    }
}
