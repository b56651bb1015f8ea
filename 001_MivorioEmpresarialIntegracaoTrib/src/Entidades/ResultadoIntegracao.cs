/*
 * A run summary: an overall success flag plus counts of items to integrate and items that
 * succeeded.
 */
namespace Mivorio.Empresarial.IntegracaoTributario.Entidades
{
    public class ResultadoIntegracao
    {
        public bool SucessoTotal { get; set; }

        public int TotalAIntegrar { get; set; }

        public int TotalSucesso { get; set; }
    }
}
