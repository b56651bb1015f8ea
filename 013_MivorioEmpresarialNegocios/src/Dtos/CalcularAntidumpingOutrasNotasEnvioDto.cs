/*
 * Carries company, branch, import declaration and other-invoice codes as input for an antidumping
 * calculation.
 */
namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class CalcularAntidumpingOutrasNotasEnvioDto
    {
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoDeclaracaoImportacao { get; set; }
        public int CodigoOutrasNotas { get; set; }
    }
}
