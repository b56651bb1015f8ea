/*
 * Reads and writes purchase-configuration group permissions, plus the purchase configuration
 * itself, through one context passed in at construction. Lookups chain Where filters that must all
 * hold, on linked configuration, company and branch, and sometimes group or record code. Deletion
 * reuses the by-code lookup to load the record first.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Compras;
using System.Linq;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Repositorio.Compras
{
	public class BuscarCompraConfiguracaoServico
	{
		/// <summary>
		/// Every method goes through this context; the class keeps no other state.
		/// </summary>
		private readonly BancoContextoBase _contexto;

		public BuscarCompraConfiguracaoServico(BancoContextoBase contexto)
		{
			_contexto = contexto;
		}

		/// <summary>
		/// Deletes by code: the entity is fetched with BuscarPermissaoGrupoById and that result is
		/// handed to the context.
		/// </summary>
		public void DeletarRegistroById(int codigo)
		{
			_contexto.Deletar<ConfiguracaoCompraPermissaoGrupo>(BuscarPermissaoGrupoById(codigo));
		}

		public void AtualizarPermissaoGrupo(ConfiguracaoCompraPermissaoGrupo permissaoGrupo)
		{
			_contexto.Atualizar<ConfiguracaoCompraPermissaoGrupo>(permissaoGrupo);
		}

		public void InserirNovaPermissaoGrupo(ConfiguracaoCompraPermissaoGrupo permissaoGrupo)
		{
			_contexto.Inserir<ConfiguracaoCompraPermissaoGrupo>(permissaoGrupo);
		}

		/// <summary>
		/// If several rows match, FirstOrDefault takes one with no order set; the default value
		/// comes back when none match.
		/// </summary>
		public ConfiguracaoCompraPermissaoGrupo BuscarPermissaoGrupo(int codigoConfiguracaoVinculada, int codigoGrupo, int codigoEmpresa, int codigoFilial)
		{
			return _contexto.ConfiguracoesComprasPermissoesGrupos
				.Where(detalhamento => detalhamento.CodigoComprasConfiguracao == codigoConfiguracaoVinculada)
				.Where(detalhamento => detalhamento.CodigoGrupo == codigoGrupo)
				.Where(detalhamento => detalhamento.CodigoEmpresa == codigoEmpresa)
				.Where(detalhamento => detalhamento.CodigoFilial == codigoFilial)
				.FirstOrDefault();
		}

		public ConfiguracaoCompraPermissaoGrupo BuscarPermissaoGrupoById(int codigo)
		{
			return _contexto.ConfiguracoesComprasPermissoesGrupos
				.Where(detalhamento => detalhamento.Codigo == codigo)
				.FirstOrDefault();
		}

		/// <summary>
		/// Orders by Codigo descending and takes the first, so for codes 3, 7 and 5 the row with 7
		/// is returned; group is not filtered.
		/// </summary>
		public ConfiguracaoCompraPermissaoGrupo BuscarUltimaPermissaoGrupo(int codigoConfiguracaoVinculada, int codigoEmpresa, int codigoFilial)
		{
			return _contexto.ConfiguracoesComprasPermissoesGrupos
				.Where(permissaoGrupo => permissaoGrupo.CodigoComprasConfiguracao == codigoConfiguracaoVinculada)
				.Where(permissaoGrupo => permissaoGrupo.CodigoEmpresa == codigoEmpresa)
				.Where(permissaoGrupo => permissaoGrupo.CodigoFilial == codigoFilial)
				.OrderByDescending(permissaoGrupo => permissaoGrupo.Codigo)
				.FirstOrDefault();
		}

		/// <summary>
		/// Runs the query at once and yields an empty list, not a default, when nothing matches.
		/// </summary>
		public List<ConfiguracaoCompraPermissaoGrupo> BuscarListaPermissaoGrupo(int codigoConfiguracao, int codigoEmpresa, int codigoFilial)
		{
			return _contexto.ConfiguracoesComprasPermissoesGrupos
				.Where(detalhamento => detalhamento.CodigoComprasConfiguracao == codigoConfiguracao)
				.Where(detalhamento => detalhamento.CodigoEmpresa == codigoEmpresa)
				.Where(detalhamento => detalhamento.CodigoFilial == codigoFilial)
				.ToList();
		}

		public ConfiguracaoCompra BuscarConfiguracaoCompra(int codigoEmpresa, int codigoFilial)
		{
			return _contexto.ConfiguracoesCompras
				.Where(configuracao => configuracao.CodigoEmpresa == codigoEmpresa)
				.Where(configuracao => configuracao.CodigoFilial == codigoFilial)
				.FirstOrDefault();
		}
	}
}
