/*
 * Looks up the tax grade for one item of a billing launch. The constructor loads the launch for
 * the given origin and code, then that launch's entity city, and keeps both in fields for every
 * later lookup. BuscarGradeTributariaItem builds a WHERE clause from the launch's company and
 * branch, the city's UF, the material's grade and the entity classification, then hands it to the
 * material repository.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Repositorio.Cadastros;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Materiais;
using System;
using System.Text;

namespace Mivorio.Empresarial.Negocios.Faturamento
{
    public class GradeTributariaServico
    {
        private readonly MaterialRepositorio _materialRepositorio;
        private readonly ILancamento _lancamento;
        private readonly IRepositorioBase _repositorioBase;
        private Cidade _endereco;

        public GradeTributariaServico(IRepositorioBase repositorioBase, OrigemPagamento origem, int codigoLancamento)
        {
            _repositorioBase = repositorioBase;
            _materialRepositorio = new MaterialRepositorio(_repositorioBase);

            var faturamentoRepositorio = new FaturamentoRepositorio(_repositorioBase);

            _lancamento = faturamentoRepositorio.ObterLancamento(origem, codigoLancamento) as ILancamento;

            // Must run after _lancamento is set, because it reads the launch's entity code.
            BuscarInformacoesEntidade();
        }

        public DadosGradeTributariaItem BuscarGradeTributariaItem(int codigoMaterial)
        {
            // The classification comes from the launch's entity, not from the material.
            var codigoClassificacao = _materialRepositorio.BuscarCodigoClassificacao(_lancamento.CodigoEntidade);

            return _materialRepositorio.BuscarGradeTributaria(RetornarFiltroGradeTributaria(codigoMaterial, codigoClassificacao).ToString(), codigoClassificacao);
        }

        private StringBuilder RetornarFiltroGradeTributaria(int codigoMaterial, int codigoClassificacao)
        {
            StringBuilder filtro = new StringBuilder();

            filtro.AppendLine(string.Format("WHERE (TBL_GRADE_TRIBUTARIA_ITENS.CD_EMPRESA = {0})", _lancamento.CodigoEmpresa));
            filtro.AppendLine(string.Format("  AND (TBL_GRADE_TRIBUTARIA_ITENS.CD_FILIAL = {0})", _lancamento.CodigoFilial));
            // Single quotes in the UF are doubled so the value stays inside the SQL string
            // literal.
            filtro.AppendLine("  AND DS_UF = '" + _endereco.UF?.Replace("'", "''") + "'");

            // The grade filter is added only when the material has a grade; otherwise any grade
            // matches.
            if (_materialRepositorio.BuscarMaterial(codigoMaterial).CodigoGradeTributaria.HasValue)
            {
                filtro.AppendLine(string.Format("  AND CD_GRADE = {0}", _materialRepositorio.BuscarMaterial(codigoMaterial).CodigoGradeTributaria));
            }

            // A classification of 0 becomes IS NULL; for example, 5 gives "CD_CLASSIFICACAO  = 5".
            filtro.AppendLine("  AND CD_CLASSIFICACAO " + (codigoClassificacao == 0 ? "IS NULL" : " = " + codigoClassificacao));

            return filtro;
        }

        private void BuscarInformacoesEntidade()
        {
            var entidadeRepositorio = new EntidadeRepositorio(_repositorioBase);

            var entidade = entidadeRepositorio.ObterEntidade(_lancamento.CodigoEntidade);

            // If there is no entity or it has no city, city code 0 is passed.
            _endereco = entidadeRepositorio.ObterCidade(entidade?.CodigoCidade ?? 0);
        }
    }
}
