/*
 * Pairs a long fiscal entry key with a field code, a value held as text and an
 * accounting-integration flag.
 */
namespace Mivorio.Empresarial.Entities.Exportacoes.Tributario
{
    public class DadosLactoFisEntValorIss
    {
        public long ChaveLctoFisEnt { get; set; }
        public int CodigoCampo { get; set; }
        public string Valor { get; set; }
        public bool IntegrarContabilidade { get; set; }
    }
}
