/*
 * Records that a technical note was read. It inserts a row when none exists for the note's code
 * and updates the row when it exists but is not marked as read. A row already marked as read is
 * left untouched.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.ConfiguracoesEmpresa;
using Mivorio.Empresarial.Repositorio.ConfiguracoesEmpresa.NotaTecnica;

namespace Mivorio.Empresarial.Negocios.Configuracoes
{
    public class ConfiguracaoNotaTecnicaServico
    {
        #region Atributos Somente Leitura

        private readonly ConfiguracaoNotaTecnica _configuracaoNotaTecnica;

        #endregion Atributos Somente Leitura

        #region Construtores

        public ConfiguracaoNotaTecnicaServico(IRepositorioBase repositorioBase)
        {
            _configuracaoNotaTecnica = new ConfiguracaoNotaTecnica(repositorioBase);
        }

        #endregion Construtores

        #region Métodos Públicos

        public void Inserir(NotaTecnicaLida notaTecnicaLida)
        {
            // The lookup by CodigoNotaTecnica decides the branch, so repeated calls for a note
            // already marked as read do nothing.
            var notaTecnica = _configuracaoNotaTecnica.OberEntidade(notaTecnicaLida.CodigoNotaTecnica);
            if (notaTecnica == null)
                _configuracaoNotaTecnica.InserirNotaTecnicaLida(notaTecnicaLida);
            else if (!notaTecnica.LeuNotaTecnica)
                _configuracaoNotaTecnica.AtualizarNotaTecnicaLida(notaTecnicaLida);
        }

        #endregion Métodos Públicos
    }
}
