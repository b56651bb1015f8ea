/*
 * Reads, updates and inserts NotaTecnicaLida records through IRepositorioBase, selecting by the
 * technical-note id. The class does not choose between update and insert; the caller decides which
 * one to call.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.ConfiguracoesEmpresa;

namespace Mivorio.Empresarial.Repositorio.ConfiguracoesEmpresa.NotaTecnica
{
    public class ConfiguracaoNotaTecnica
    {
        private readonly IRepositorioBase _respositorioBase;

        public ConfiguracaoNotaTecnica(IRepositorioBase repositorioBase)
        {
            _respositorioBase = repositorioBase;
        }

        public NotaTecnicaLida OberEntidade(int codigoNota)
        {
            // Passes a condition, not a full query. For example, codigoNota 42 gives
            // CD_ID_NOTA_TECNICA = 42.
            return _respositorioBase.BuscarPorQueryGerador<NotaTecnicaLida>($"CD_ID_NOTA_TECNICA = {codigoNota}");
        }
        public void AtualizarNotaTecnicaLida(NotaTecnicaLida notaTecnicaLida)
        {
            _respositorioBase.Atualizar(notaTecnicaLida);
        }

        public void InserirNotaTecnicaLida(NotaTecnicaLida notaTecnicaLida)
        {
            // Inserts through InserirGerador, while updates go through Atualizar.
            _respositorioBase.InserirGerador(notaTecnicaLida);
        }
    }
}
