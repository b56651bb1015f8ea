/*
 * Carrier kind for MDFe. Values one to three match the numbered Descriptions and their acronyms.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.MDFe
{
    public enum ETipoTransportador
    {
        /// <summary>
        /// Desconhecido is zero, the default, and its Description has no code prefix.
        /// </summary>
        [Description("Desconhecido")]
        Desconhecido = 0,
        [Description("1 - Empresa de Transporte Rodoviário de Cargas (ETC)")]
        EmpresaDeTransporteDeCargas = 1,
        [Description("2 - Transportador Autônomo de Cargas (TAC)")]
        TransporteAutonomoDeCargas = 2,
        [Description("3 - Cooperativa de Transporte Rodoviário de Cargas (CTC)")]
        CooperativaDeTransporteDeCargas = 3
    }
}
