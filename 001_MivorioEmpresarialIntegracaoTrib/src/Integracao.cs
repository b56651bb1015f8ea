/*
 * Holds an Empresa and a TipoIntegracao as public fields, with no behavior.
 */
namespace Mivorio.Empresarial.IntegracaoTributario
{
    public class Integracao
    {
        public Empresa Empresa;
        public TipoIntegracao TipoIntegracao;
    }
}
