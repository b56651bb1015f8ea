/*
 * Contract for an integration: a full run over an optional date range, a run for one record of any
 * type, and an audit.
 */
using Mivorio.Empresarial.IntegracaoTributario.Entidades;
using System;
namespace Mivorio.Empresarial.IntegracaoTributario
{
    public interface IIntegracao
    {
        ResultadoIntegracao ExecutarIntegracaoCompleta(DateTime? dataInicial = default, DateTime? dataFinal = default);
        bool ExecutarIntegracaoIndividual<tipo>(tipo RegistroIntegrar);
        bool ExecutarAuditoria();
    }
}
