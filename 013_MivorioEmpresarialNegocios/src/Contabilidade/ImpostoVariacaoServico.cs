/*
 * Resolves the tax-variation record for a supplier, carteira and payment-form combination in two
 * steps. The company repository first finds the retained-tax configuration, and its
 * CodigoImpostoRetido then keys the lookup in the accounting repository.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Contabilidade.Complementares;
using Mivorio.Empresarial.Repositorio.Contabilidade;
using Mivorio.Empresarial.Repositorio.Empresa;

namespace Mivorio.Empresarial.Negocios.Contabilidade
{
	public class ImpostoVariacaoServico
	{
		#region [ DECLARAÇÕES ]

		private readonly ContabilidadeRepositorio _impostoVariacaoRepositorio;
		private readonly EmpresaRepositorio _empresaRepositorio;

		#endregion
		#region [ CONSTRUTORES ]

		/// <summary>
		/// Both repositories are built over the same IRepositorioBase instance that is passed in.
		/// </summary>
		public ImpostoVariacaoServico(IRepositorioBase _repositorioBase)
		{
			_impostoVariacaoRepositorio = new ContabilidadeRepositorio(_repositorioBase);
			_empresaRepositorio = new EmpresaRepositorio(_repositorioBase);
		}
		#endregion

		#region [ MÉTODOS ]

		public ImpostoVariacao ObterImpostoVariacao(int codigoFornecedor, int codigoCarteira, int codigoFormaPagamento)
		{
			var configuracoesImposto = _empresaRepositorio.ObterConfiguracoesImpostoRetido(codigoFornecedor, codigoCarteira, codigoFormaPagamento);
			// Without a configuration there is no retained-tax code to look up, so null is
			// returned and the accounting repository is not queried.
			if (configuracoesImposto == null)
				return null;
			else 
				return _impostoVariacaoRepositorio.ObterImpostoVariacao(configuracoesImposto.CodigoImpostoRetido);

        }

		#endregion
	}
}
