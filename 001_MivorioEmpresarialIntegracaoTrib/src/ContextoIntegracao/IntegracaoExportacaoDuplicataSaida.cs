/*
 * An integration type whose full run does no export work of its own: it only calls the base
 * class's RetirarIntegracaoFila and then reports success.
 */
using System;
using Mivorio.Empresarial.IntegracaoTributario.Entidades;

namespace Mivorio.Empresarial.IntegracaoTributario.ContextoIntegracao
{
    public sealed class IntegracaoExportacaoDuplicataSaida : IntegracaoModel, IIntegracao
    {
        public IntegracaoExportacaoDuplicataSaida(int codigoEmpresa, int codigoFilial, int codigoUsuario, string codigoSessao,
            TipoIntegracao tipoIntegracao, int? codigoConexao = null) : base(codigoEmpresa, codigoFilial, codigoUsuario, codigoSessao,
            tipoIntegracao, codigoConexao)
        {

        }

        public ResultadoIntegracao ExecutarIntegracaoCompleta(DateTime? dataInicial = null, DateTime? dataFinal = null)
        {
            // The date arguments are never read, and TotalAIntegrar and TotalSucesso in the
            // returned result stay at their default of zero.
            RetirarIntegracaoFila();
            return new ResultadoIntegracao { SucessoTotal = true };
        }
    }
}
