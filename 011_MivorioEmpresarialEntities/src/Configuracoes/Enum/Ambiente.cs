/*
 * Declares three parallel environment enums, for general use, PAF and NFS-e. Each one uses 0 for
 * not configured, 1 for production and 2 for homologation, so a value can be cast from one to
 * another. Only EAmbiente carries Description attributes.
 */
using System;
using System.ComponentModel;

namespace Mivorio.Empresarial.Entities.Configuracoes.Enum
{
    public enum EAmbiente
    {
        /// <summary>
        /// Valor 0
        /// </summary>
        [Description("")]
        NaoConfigurado = 0,
        /// <summary>
        /// Valor 1
        /// </summary>
        [Description("Produção")]
        Producao = 1,
        /// <summary>
        /// Valor 2
        /// </summary>
        [Description("Homologação")]
        Homologacao = 2
    }
    public enum AmbientePAF
    {
        NaoConfigurado = 0,
        Producao = 1,
        Homologacao = 2
    }
    public enum AmbienteNfse
    {
        NaoConfigurado = 0,
        Producao = 1,
        Homologacao = 2
    }
}
