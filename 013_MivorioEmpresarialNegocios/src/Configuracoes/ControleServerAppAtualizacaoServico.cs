/*
 * Requests that the app counted by "nserverapp" connections in the database close, by writing a
 * flag through PadroesRepositorio. The request is written only while such connections exist and
 * only until this instance has stored a true request.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Repositorio.ConfiguracoesBanco;
using Mivorio.Empresarial.Repositorio.Padroes;

namespace Mivorio.Empresarial.Negocios.Configuracoes
{
    public class ControleServerAppAtualizacaoServico
    {
        #region Atributos Somente Leitura

		private readonly IRepositorioBase _repositorioBase;

		#endregion

		#region Atributos

		/// <summary>
		/// Per-instance state that becomes true only after a true request is written. A call with
		/// false still writes but leaves this false, so later calls keep writing.
		/// </summary>
		private bool _solicitadoFechamento;

		#endregion

		#region Construtores

		public ControleServerAppAtualizacaoServico(IRepositorioBase repositorioBase)
		{
			_repositorioBase = repositorioBase;
		}

		#endregion

		#region Métodos Públicos

		public void SolicitarFechamentoApp()
        {
			if (VerificarExistenciaApp() && !_solicitadoFechamento)
				AtualizarSoliticacaoFechamento(true);
		}

		public bool VerificarExistenciaApp()
		{
			var repositorio = new ConfiguracaoBancoRepositorio(_repositorioBase);
			// Any positive count of connections registered under that program name counts as the
			// app existing.
			return repositorio.BuscarQuantidadeConexoesPrograma("nserverapp") > 0;
		}

		public void AtualizarSoliticacaoFechamento(bool fechar)
		{
			if (_solicitadoFechamento) return;
			new PadroesRepositorio(_repositorioBase).AtualizarSolicitacaoFechamentoApp(fechar);
			_solicitadoFechamento = fechar;
		}

		#endregion
    }
}
