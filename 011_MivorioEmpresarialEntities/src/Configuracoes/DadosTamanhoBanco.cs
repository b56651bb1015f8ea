/*
 * Carries the database size and version as plain strings, so any unit or format is set by whoever
 * fills them.
 */
namespace Mivorio.Empresarial.Entities.Configuracoes
{
    public class DadosTamanhoBanco
    {
        public string TamanhoBanco { get; set; }

        public string Versao { get; set; }
    }
}
