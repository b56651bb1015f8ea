/*
 * Looks up the tax grid row that applies to a material within one billing entry and turns it into
 * a DadosGradeTributariaItem. The constructor loads the entry once. Buscar then resolves the
 * material's grid code into _codigoGradeTributaria before running the remaining steps, so these
 * calls must happen in that order on the same instance. RetornarFiltrosGradeItem builds a LinqKit
 * predicate over grid rows from the entry's kind, the transaction count and a system setting.
 * PopularBuscarDados copies a chosen row, its state and its natures into the result.
 */
using System.Linq;
using LinqKit;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Tabelas = Mivorio.Empresarial.BD.Tabelas;

namespace Mivorio.Empresarial.Negocios.Faturamento
{
    public partial class BuscaGradeTributariaServico
    {
        private readonly BancoContextoBase _contexto;
        /// <summary>
        /// Read by PopularBuscarDados, where null becomes 0.
        /// </summary>
        private int? _codigoClassificacao;
        /// <summary>
        /// Set by BuscarDadosMaterial through ValidarDadosMaterialSubGrupo, and holds either the
        /// material's own grid code or its subgroup's.
        /// </summary>
        private int? _codigoGradeTributaria;
        /// <summary>
        /// Only the value 1 changes filtering, because it requires grid rows to have a
        /// simple-shipment nature.
        /// </summary>
        private readonly int? _numeroTransacoes;
        private string _ufCliente;
        private readonly ILancamentoImpostosCompleto _lancamento;

        public BuscaGradeTributariaServico(BancoContextoBase contexto, OrigemPagamento origem, int codigoLancamento, int? numeroTransacoes = null)
        {
            _contexto = contexto;
            // The entry is fetched once here, and its concrete type (OutrasNotasEmitidas,
            // NotaCompra or another) drives VerificarNotaEntrada and the document-type filter.
            _lancamento = new FaturamentoServicoBusca(contexto).ObterLancamento(origem, codigoLancamento);
            _numeroTransacoes = numeroTransacoes;
        }

        public DadosGradeTributariaItem Buscar(int codigoMaterial)
        {
            // Must run first because it fills _codigoGradeTributaria, and it throws if the
            // material or its subgroup is not found.
            BuscarDadosMaterial(codigoMaterial);
            BuscarDadosEntidade();

            return BuscarDados();
        }

        public DadosGradeTributariaItem BuscarNaturezaMaterial(int codigoNatureza, int codigoMaterial)
        {
            // Cross joins the nature with the material, so if either code has no row the query is
            // empty and null is returned; otherwise the nature code is paired with the material's
            // in-state ICMS rate.
            var resultado = from naturezas in _contexto.NaturezasMateriais
                            from materiais in _contexto.Materiais.Where(x => x.Codigo == codigoMaterial)
                            where naturezas.Codigo == codigoNatureza
                            select new DadosGradeTributariaItem
                            {
                                CodigoCmeSaida = naturezas.Codigo,
                                AliquotaIcms = materiais.AliquotaIcmsDentroUf
                            };

            return resultado?.FirstOrDefault();
        }

        private void ValidarDadosMaterialSubGrupo(Tabelas.Material material, Tabelas.MaterialSubgrupo subgrupo)
        {
            // The material's own grid wins: material null and subgroup 7 gives 7, material 3 and
            // subgroup 7 gives 3, and both null leaves null.
            _codigoGradeTributaria = material.CodigoGradeTributaria ?? subgrupo.CodigoGradeTributaria;
        }

        private void BuscarDadosMaterial(int codigoMaterial)
        {
            // First throws InvalidOperationException when the material does not exist or when its
            // subgroup code matches no subgroup row.
            var dados = (from produto in _contexto.Materiais
                         from grupo in _contexto.MateriaisSubgrupos.Where(x => x.Codigo == produto.CodigoSubGrupo)
                         where produto.Codigo == codigoMaterial
                         select new { produto, grupo }).First();

            ValidarDadosMaterialSubGrupo(dados.produto, dados.grupo);
        }

        private bool VerificarNotaEntrada()
        {
            // For other issued notes, the document type's NotaCompra flag decides, and an unknown
            // type code gives false.
            if (_lancamento is Tabelas.OutrasNotasEmitidas)
            {
                return _contexto.TiposDocumento
                    ?.FirstOrDefault(x => x.Codigo == (_lancamento as Tabelas.OutrasNotasEmitidas).CodigoTipoDocumento)
                    ?.NotaCompra ?? false;
            }

            // Any other entry counts as incoming only when it is a purchase note.
            return _lancamento is Tabelas.NotaCompra;
        }

        private ExpressionStarter<Tabelas.GradeTributariaItem> RetornarFiltrosGradeItem()
        {
            // Each And below extends this same starter, and every path ends by adding a
            // CodigoTipoDocumento clause, so the predicate is never left empty.
            var predicate = PredicateBuilder.New<Tabelas.GradeTributariaItem>();

            if (_numeroTransacoes == 1)
            {
                predicate.And(x => x.CodigoNaturezaSimplesRemessa > 0);
            }

            if (VerificarNotaEntrada())
            {
                predicate.And(x => x.CodigoNaturezaEntrada > 0);
            }

            // First throws if the system defaults table has no row.
            var utilizaNaturezaGrade = _contexto.ConfiguracoesPadroesSistema.First().ValidarNaturezaSaidaGradeTributaria;

            if (utilizaNaturezaGrade)
            {
                predicate.And(x => x.CodigoNaturezaSaida > 0);
            }

            // Rows with a null CodigoTipoDocumento are generic, while rows tied to a type apply
            // only to other issued notes whose document type enables the grid. For example, type 5
            // with UtilizaGradeTributaria true matches rows for 5 or null; otherwise only null
            // rows match.
            if (_lancamento is Tabelas.OutrasNotasEmitidas)
            {
                if ((_lancamento as Tabelas.OutrasNotasEmitidas).CodigoTipoDocumento != null)
                {
                    var retornoTabelaTiposDocumento = _contexto.TiposDocumento.FirstOrDefault(x => x.Codigo == _lancamento.CodigoTipoDocumento);

                    if (retornoTabelaTiposDocumento.UtilizaGradeTributaria)
                    {
                        predicate.And(x => x.CodigoTipoDocumento == _lancamento.CodigoTipoDocumento || x.CodigoTipoDocumento == null);
                    }
                    else
                    {
                        predicate.And(x => x.CodigoTipoDocumento == null);
                    }
                }
                else
                {
                    predicate.And(x => x.CodigoTipoDocumento == null);
                }
            }
            else
            {
                predicate.And(x => x.CodigoTipoDocumento == null);
            }

            return predicate;
        }

        private DadosGradeTributariaItem PopularBuscarDados(Tabelas.GradeTributariaItem gradeTributariaItem, Tabelas.Estado estado, Tabelas.NaturezaMaterial naturezaSimplesRemessa,
            Tabelas.NaturezaMaterial naturezaEntrada, Tabelas.NaturezaMaterial naturezaSaida)
        {
            // The nature arguments may be null, which leaves their descriptions null, but estado
            // is dereferenced and must be present.
            return new DadosGradeTributariaItem
            {
                CodigoGrade = gradeTributariaItem.CodigoGrade,
                CodigoEstado = gradeTributariaItem.CodigoEstado,
                CodigoClassificacaoEntidade = _codigoClassificacao ?? 0,
                DescricaoUf = estado.Uf,
                Observacoes = gradeTributariaItem.Observacoes,
                CodigoSimplesRemessa = gradeTributariaItem.CodigoNaturezaSimplesRemessa,
                DescricaoSimplesRemessa = naturezaSimplesRemessa?.Descricao,
                DescricaoCmeEntrada = naturezaEntrada?.Descricao,
                CodigoCmeEntrada = gradeTributariaItem.CodigoNaturezaEntrada,
                AliquotaIcms = gradeTributariaItem.AliquotaIcms,
                CodigoCmeSaida = gradeTributariaItem.CodigoNaturezaSaida,
                DescricaoCmeSaida = naturezaSaida?.Descricao,
                AliquotaIcmsSubstituto = gradeTributariaItem.AliquotaIcmsSubstituicao,
                AliquotaIcmsMargemLucro = gradeTributariaItem.AliquotaIcmsMargemLucro,
                PercentualReducaoIcms = gradeTributariaItem.PercentualReducaoIcms,
                PercentualReducaoIcmsSt = gradeTributariaItem.PercentualReducaoIcmsSubstituicao,
                MargemSituacaoTributaria = gradeTributariaItem.MargemTributaria,
                MargemSituacaoTributariaAjustavel = gradeTributariaItem.MargemTributariaAjustavel,
                MargemLucro = gradeTributariaItem.MargemLucro,
                ValorPauta = gradeTributariaItem.ValorPauta,
                AliquotaPis = gradeTributariaItem.AliquotaPis,
                AliquotaCofins = gradeTributariaItem.AliquotaCofins
            };
        }
    }
}
