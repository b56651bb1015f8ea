/*
 * Serves as the data-access layer for materials. It reads materials, natures, catalog lists, API
 * integration rows, ICMS-ST rows, lots and images through one shared BancoContextoBase, and passes
 * inserts, updates and deletes straight to that context. Most reads are LINQ queries that run at
 * once through FirstOrDefault or ToList; BuscarMateraisIntegradosInativos instead returns a query
 * that is not yet run. The price-table search builds a SQL text from a filter object and runs it
 * with ExecutarComando. Several queries test filial membership by wrapping a semicolon-separated
 * list, and the default lot is resolved by three lookups tried in a fixed order of precedence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.BD.Tabelas.Estoque;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.BD.Tabelas.Estoque.TabelaPreco;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile;
using Mivorio.Empresarial.Entities.Estoque.Cadastros;
using MaterialClassificacao = Mivorio.Empresarial.BD.Tabelas.MaterialClassificacao;
using MaterialEcommerceImagem = Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros.MaterialEcommerceImagem;

namespace Mivorio.Empresarial.Repositorio.Estoque.Cadastros
{
    /// <summary>
    /// Holds no state other than the context, so every method works on whatever connection or
    /// transaction that context carries when it is called.
    /// </summary>
    public class BuscaMaterialServico
    {
        /// <summary>
        /// Shared by every method in the class. All reads, raw SQL and writes go through this one
        /// instance, which is passed in by the caller and never replaced.
        /// </summary>
        private readonly BancoContextoBase _contexto;

        public BuscaMaterialServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        /// <summary>
        /// Matches on the primary code only, with no active or service check, and returns null when
        /// no row has that code.
        /// </summary>
        public Material BuscarMaterial(long codigoMaterial)
        {
            return _contexto.Materiais.Where(material => material.Codigo == codigoMaterial).FirstOrDefault();
        }

        /// <summary>
        /// The two LoadWith calls have LinqToDB fill the NaturezaDUF and NaturezaFUF associations
        /// in the same query, so the returned material already has both natures loaded.
        /// </summary>
        public Material BuscarMaterialComNaturezas(long codigoMaterial)
        {
            return _contexto.BuscarTodosRegistros<Material>()
                .LoadWith(m => m.NaturezaDUF).LoadWith(m => m.NaturezaFUF)
                .Where(m => m.Codigo == codigoMaterial)
                .FirstOrDefault();
        }

        public Material BuscarProduto(long codigoProduto)
        {
            // Narrower than BuscarMaterial: the row must also be active and not flagged as a
            // service, otherwise the result is null even when the code exists.
            return _contexto.Materiais.Where(material => material.Codigo == codigoProduto && !material.Servico && material.Ativo).FirstOrDefault();
        }

        /// <summary>
        /// Materials flagged for web orders that apply to this filial. A null filial list counts as
        /// all filiais, and otherwise the filial number is compared against each stored entry.
        /// </summary>
        public List<Material> BuscarTodosMateriaisIntegracaoMercos(int codigoFilial)
        {
            // Spaces are removed and the list is wrapped in semicolons so a whole entry must
            // match. For example, stored "1; 3;12" becomes ";1;3;12;", which contains ";12;" for
            // filial 12 but not ";2;" for filial 2, even though the text "12" contains a 2.
            return _contexto.Materiais.Where(material => material.IntegracaoPedidoWeb)
                                      .Where(material => material.CodigoFilialMaterial == null || (";" + material.CodigoFilialMaterial.Replace(" ", "") + ";").Contains(string.Format(";{0};", codigoFilial)))
                                      .ToList();
        }

        /// <summary>
        /// Picks materials that are no longer flagged for web orders but changed after their last
        /// integration date and belong to the filial by the same semicolon test. The IQueryable is
        /// returned without being run, so callers can add filters before it reaches the database.
        /// </summary>
        public IQueryable<Material> BuscarMateraisIntegradosInativos(int codigoFilial)
        {
            // The inner join drops materials that have no integration row. A material with several
            // integration rows can appear once per matching row.
            return (from material in _contexto.Materiais
                    join integracao in _contexto.MateriaisIntegracoesApi on material.Codigo equals integracao.CodigoMaterial
                    where !material.IntegracaoPedidoWeb
                            && material.DataAtualizacao > integracao.DataIntegracao
                            && (material.CodigoFilialMaterial == null || (";" + material.CodigoFilialMaterial.Replace(" ", "") + ";").Contains(string.Format(";{0};", codigoFilial)))
                    select material);
        }

        public List<Material> BuscarMateriais()
        {
            // Codes of zero or below are left out. The catalog lists below for subgroups, brands,
            // groups, classifications and types use the same Codigo > 0 rule.
            return _contexto.Materiais.Where(material => material.Codigo > 0).ToList();
        }

        public NaturezaMaterial BuscarNaturezaMaterial(int codigoIdServico)
        {
            // Finds the nature of a service note line by following its CodigoCme to
            // NaturezasMateriais. The result is null when the line or its nature is missing.
            return (from servicosNotaSaida in _contexto.NotasSaidaServico
                    join natureza in _contexto.NaturezasMateriais on servicosNotaSaida.CodigoCme equals natureza.Codigo
                    where servicosNotaSaida.CodigoId == codigoIdServico
                    select natureza)
                    .FirstOrDefault();
        }

        public NaturezaMaterial BuscarNatureza(int codigoNatureza)
        {
            // Plain lookup by nature code. The Cme table is read by ObterNatureza further down
            // instead.
            return _contexto.NaturezasMateriais.Where(natureza => natureza.Codigo == codigoNatureza).FirstOrDefault();
        }

        public List<Material> BuscarMateriaisContidos(int[] codigos)
        {
            // The array is turned into an IN condition on the material code, so the list holds
            // only the codes that exist, in no set order.
            return _contexto.Materiais.Where(material => codigos.Contains(material.Codigo)).ToList();
        }

        public List<Material> BuscarMateriais(string filtro)
        {
            // Only active materials are kept. The filter text is compared exactly against the code
            // as text, the identification code as text, or the barcode, so "123" matches a
            // material with code 123 but not one with code 1234.
            return _contexto.Materiais.Where(material => material.Ativo &&
                                                         (material.Codigo.ToString().Equals(filtro)
                                                         || material.CodigoIdentificacao.ToString().Equals(filtro)
                                                         || material.CodigoCodigoBarra.Equals(filtro)))
                .ToList();
        }

        public List<MaterialSubgrupo> BuscarMateriaisSubgrupos()
        {
            // Subgroups with positive codes only, loaded in full into memory.
            return _contexto.MateriaisSubgrupos.Where(materialSubGrupo => materialSubGrupo.Codigo > 0).ToList();
        }

        public List<MaterialMarca> BuscarMateriaisMarcas()
        {
            return _contexto.MaterialMarcas.Where(materialMarca => materialMarca.Codigo > 0).ToList();
        }

        public MaterialKardexCusto BuscarMaterialKardexCusto(int codigoLancamento, int codigoMaterial)
        {
            // All rows for the launch and material pair are loaded into memory, and Take(1) keeps
            // the first one. SingleOrDefault then sees at most one element, so it returns that row
            // or null and never throws for having several.
            return _contexto.MaterialKardexCusto
                    .Where(materialkardexCusto =>materialkardexCusto.CodigoLancamento == codigoLancamento && materialkardexCusto.CodigoMaterial == codigoMaterial)                   
                    .ToList()
                    .Take(1)
                    .SingleOrDefault();
        }

        public List<Grupo> BuscarMateriaisGrupos()
        {
            // Groups with positive codes only.
            return _contexto.GruposMateriais.Where(materialGrupo => materialGrupo.Codigo > 0).ToList();
        }

        public List<MaterialClassificacao> BuscarMateriaisClassificacoes()
        {
            return _contexto.MaterialClassificacoes.Where(materialClassificacao => materialClassificacao.Codigo > 0).ToList();
        }

        public List<MaterialTipo> BuscarMateriaisTipos()
        {
            return _contexto.MaterialTipos.Where(materialTipo => materialTipo.Codigo > 0).ToList();
        }

        public List<Categoria> BuscarMaterialCategoriaId(int codigoMaterial)
        {
            // Links a material to its categories through MateriaisCategorias and keeps only active
            // categories. A material with no active category gives an empty list.
            return (from categorias in _contexto.MateriaisCategorias
                    join categoria in _contexto.Categorias on categorias.CodigoCategoria equals categoria.CodigoCategoria
                    where categorias.CodigoMaterial == codigoMaterial
                        && categoria.Ativo
                    select categoria)
                    .ToList();
        }

        public MaterialIntegracaoApi BuscarMaterialIntegracaoApiCodigoMaterial(int codigoMaterial, int codigoEmpresa, int codigoFilial)
        {
            // Integration row for the material, empresa and filial triple. When several rows share
            // the triple, only the first is returned; BuscarMateriaisIntegracaoApiCodigoMaterial
            // returns them all.
            return _contexto.MateriaisIntegracoesApi.Where(materialIntegracao => materialIntegracao.CodigoMaterial == codigoMaterial
                                                                                 && materialIntegracao.CodigoEmpresa == codigoEmpresa
                                                                                 && materialIntegracao.CodigoFilial == codigoFilial)
                                                                                .FirstOrDefault();
        }
        
        public MaterialIntegracaoApi BuscarMaterialIntegracaoApiId(long idMaterial)
        {
            // Looks up an integration row by its own identifier, not by the material code.
            return _contexto.MateriaisIntegracoesApi.Where(materialIntegracao => materialIntegracao.CoigoId == idMaterial)
                                                    .FirstOrDefault();
        }

        public MaterialIntegracaoApi BuscarMaterialIntegracaoApiCodigoMaterialApi(int codigoMaterialMercos, int codigoEmpresa, int codigoFilial)
        {
            // Reverse lookup: finds the local integration row from the code stored on the API
            // side, scoped to empresa and filial.
            return _contexto.MateriaisIntegracoesApi.Where(materialIntegracao => materialIntegracao.CodigoMaterialApi == codigoMaterialMercos
                                                                                 && materialIntegracao.CodigoEmpresa == codigoEmpresa
                                                                                 && materialIntegracao.CodigoFilial == codigoFilial)
                                                    .FirstOrDefault();
        }

        public List<MaterialIntegracaoApi> BuscarMateriaisIntegracaoApiCodigoMaterial(int codigoMaterial, int codigoEmpresa, int codigoFilial)
        {
            // Same filter as BuscarMaterialIntegracaoApiCodigoMaterial but keeps every matching
            // row.
            return _contexto.MateriaisIntegracoesApi.Where(materialIntegracao => materialIntegracao.CodigoMaterial == codigoMaterial
                                                                                 && materialIntegracao.CodigoEmpresa == codigoEmpresa
                                                                                 && materialIntegracao.CodigoFilial == codigoFilial)
                                                                                .ToList();
        }

        public List<DadosMateriaiIntegradoMercosExcluido> BuscarTodosMateriaisEmpresarialExcluirMercos(int codigoEmpresa, int codigoFilial)
        {
            // Like BuscarMateraisIntegradosInativos, this selects materials no longer flagged for
            // web orders and changed after integration. Here scope comes from the integration
            // row's empresa and filial, not from the material's filial list, and each joined pair
            // is mapped through PopularBuscarTodosMateriaisEmpresarialExcluirMercos.
            return (from integracao in _contexto.MateriaisIntegracoesApi
                    join material in _contexto.Materiais on integracao.CodigoMaterial equals material.Codigo
                    where !material.IntegracaoPedidoWeb && material.DataAtualizacao > integracao.DataIntegracao 
                                                        && integracao.CodigoEmpresa == codigoEmpresa 
                                                        && integracao.CodigoFilial == codigoFilial
            select PopularBuscarTodosMateriaisEmpresarialExcluirMercos(integracao, material)).ToList();
        }

        public MaterialIntegracaoApi BuscarMaterialIntegracaoApiFilial(int codigoMaterial, int codigoEmpresa, int codigoFilial)
        {
            // Same triple filter and first-match result as
            // BuscarMaterialIntegracaoApiCodigoMaterial.
            return _contexto.MateriaisIntegracoesApi.Where(materialIntegracao => materialIntegracao.CodigoMaterial == codigoMaterial
                                                                                 && materialIntegracao.CodigoEmpresa == codigoEmpresa
                                                                                 && materialIntegracao.CodigoFilial == codigoFilial)
                                                    .FirstOrDefault();
        }

        public MaterialIcmsStIntegracaoApi BuscarMaterialIcmsStIntegracaoApi(string estado, string codigoNcm, int codigoFilial, string descricaoClassificacao)
        {
            // An ICMS-ST row is identified by filial, state, NCM and classification text together.
            // All four must match exactly, and the first such row or null is returned.
            return _contexto.MateriaisIcmsStIntegracoesApi.Where(materialIntegracao => materialIntegracao.CodigoFilial == codigoFilial)
                                                          .Where(materialIntegracao => materialIntegracao.DescricaoEstado == estado)
                                                          .Where(materialIntegracao => materialIntegracao.CodigoNcm == codigoNcm)
                                                          .Where(materialIntegracao => materialIntegracao.DescricaoClassificacao == descricaoClassificacao)
                                                          .FirstOrDefault();
        }

        public DadosEmpresaFiliais BuscarDadosEmpresaFiliais(int codigoFilial)
        {
            // First data row for the filial, or null.
            return _contexto.DadosEmpresaFiliais.Where(dadosEmpresa => dadosEmpresa.CodigoFilial == codigoFilial).FirstOrDefault();
        }

        public DadosMaterialCmeEmpresa BuscarDadosMateriaisCmeEmpresa(int codigoMaterial, int codigoEmpresa)
        {
            // Per-empresa data for one material, or null when that pair has no row.
            return _contexto.DadosMaterialCmeEmpresa.Where(dadosMaterialEmpresa => dadosMaterialEmpresa.CodigoMaterial == codigoMaterial
                                                                                   && dadosMaterialEmpresa.CodigoEmpresa == codigoEmpresa)
                                                    .FirstOrDefault();
        }

        public DadosMaterialSubgrupo BuscarDadosMaterialSubgrupo(int codigoSubgrupo)
        {
            // Subgroup data keyed by subgroup code, or null.
            return _contexto.DadosMaterialSubgrupo.Where(dadosMaterial => dadosMaterial.CodigoSubgrupo == codigoSubgrupo)
                                                  .FirstOrDefault();
        }

        public DadosMaterial BuscarDadosMateriais(int codigoMaterial)
        {
            // Material data keyed by the numeric material code.
            return _contexto.DadosMaterial.Where(dadosMaterial => dadosMaterial.CodigoMaterial == codigoMaterial)
                                          .FirstOrDefault();
        }

        public DadosMaterial BuscarDadosMateriaisPorIdentificador(string codigoMaterial)
        {
            // Same source as BuscarDadosMateriais, but matched on the identification code text.
            return _contexto.DadosMaterial.Where(dadosMaterial => dadosMaterial.CodigoIdentificacao == codigoMaterial)
                                          .FirstOrDefault();
        }       

        public DadosMaterial BuscarDadosMateriaisSimuladorVenda(int codigoMaterial, int codigoFilial)
        {
            // The number is tried both as the material code and as the barcode text. Unlike the
            // other filial filters, an empty filial list also counts as all filiais. Among several
            // matches, the first one returned by the database is taken.
            return _contexto.DadosMaterial.Where(dadosMaterial => dadosMaterial.CodigoMaterial == codigoMaterial || dadosMaterial.CodigoCodbarra == codigoMaterial.ToString())
                                          .Where(dadosMaterial => dadosMaterial.CodigoFilialMaterial == null || dadosMaterial.CodigoFilialMaterial == "" || (";" + dadosMaterial.CodigoFilialMaterial.Replace(" ", "") + ";").Contains(string.Format(";{0};", codigoFilial)))
                                          .FirstOrDefault();
        }        

        public void InserirMaterialIntegracaoApi(MaterialIntegracaoApi entidade)
        {
            // Writes go straight to the context with no checks here. Duplicate or missing keys are
            // left to the context and the database.
            _contexto.Inserir(entidade);
        }

        public void InserirMaterialIcmsStIntegracaoApi(MaterialIcmsStIntegracaoApi entidade) 
        {
            _contexto.Inserir(entidade);
        }

        public void AtualizarMaterialIntegracaoApi(MaterialIntegracaoApi entidade)
        {
            // Updates the row identified by the entity's key with its current values.
            _contexto.Atualizar(entidade);
        }

        public void AtualizarMaterial(Material entidade)
        {
            _contexto.Atualizar(entidade);
        }

        public void DeletarMaterialIcmsStIntegracaoApi(MaterialIcmsStIntegracaoApi entidade)
        {
            // Removes the given ICMS-ST row through the context.
            _contexto.Deletar(entidade);
        }

        public void ExcluirMaterialIntegracaoApi(MaterialIntegracaoApi material)
        {
            // Removes one integration row. The material itself is not touched.
            _contexto.Deletar(material);
        }

        public List<MaterialIntegracaoApi> BuscarTodosMaterialIntegracaoApi()
        {
            // The identity Select adds nothing to the query, and the whole integration table is
            // loaded into memory.
            return _contexto.MateriaisIntegracoesApi.Select(materialIntegracao => materialIntegracao).ToList();
        }

        public MaterialEcommerceImagem BuscarMaterialEcommerceImagemId(int codigoImagem)
        {
            // Looks up one image by its image code, or null.
            return _contexto.MateriaisEcommerceImagens.Where(materialEcommerceImagem => materialEcommerceImagem.CodigoImagem == codigoImagem)
                                                      .FirstOrDefault();
        }
        
        public List<MaterialIcmsStIntegracaoApi> BuscarListaMaterialIcmsStIntegracaoApi(int codigoFilial)
        {
            // All ICMS-ST rows of one filial, regardless of state or NCM.
            return _contexto.MateriaisIcmsStIntegracoesApi.Where(materialIntegracao => materialIntegracao.CodigoFilial == codigoFilial)
                                                          .ToList();
        }

        public void InserirMaterialEstoqueLote(MaterialEstoqueLote estoqueLote)
        {
            _contexto.Inserir(estoqueLote);
        }

        public bool ExisteMaterialEstoqueLote(int codigoLote, int codigoMaterial)
        {
            // Any() turns the query into an existence check, so no row data is loaded to answer
            // it.
            return _contexto.BuscarTodosRegistros<MaterialEstoqueLote>(x => x.CodigoLote == codigoLote && x.CodigoMaterial == codigoMaterial).Any();
        }
     
        public Lote BuscarUltimoLoteGerado()
        {
            // The lot with the highest code is taken as the last one created. The result is null
            // when there are no lots.
            return _contexto.Lotes.OrderByDescending(lote => lote.CodigoLote).FirstOrDefault();
        }

        public void AtualizarMaterialEcommmerceImagem(MaterialEcommerceImagem entidade)
        {
            _contexto.Atualizar(entidade);
        }

        public List<DadosTabelaPrecoMaterial> BuscarTabelaPrecoMateriais(FiltrosMaterialTabelaPreco filtros)
        {
            // The SQL built below is run as a raw command, and its column aliases name the fields
            // returned for each row.
            return _contexto.ExecutarComando<DadosTabelaPrecoMaterial>(RetornaSqlBuscarTabelaPrecoMateriais(filtros)).ToList();
        }

        public List<MaterialSubGrupoDescontoQuantidade> BuscarSubgrupoDescontoPorQuantidade(int codigoSubgrupo)
        {
            // Quantity discount rows of one subgroup, which may be empty.
            return _contexto.MaterialSubGrupoDescontoQuantidades.Where(subgrupo => subgrupo.CodigoSubGrupo == codigoSubgrupo).ToList();
        }

        public MaterialUnidade BuscarUnidade(int codigoUnidade) 
        {
            // Unit of measure by code, or null.
            return _contexto.MateriaisUnidades.Where(unidade => unidade.Codigo == codigoUnidade).FirstOrDefault();
        }

        /// <summary>
        /// Returns a lot code, with 0 meaning no default lot. A lot set for the material in the
        /// filial wins over one set for the material's subgroup. For example, no material lot and a
        /// subgroup lot of 7 gives 7.
        /// </summary>
        public int OterCodigoLotePadrao(int codigoProduto, int codigoEmpresa, int codigoFilial)
        {
            // A zero product code ends early, before any query runs.
            if (codigoProduto == 0)
                return 0;            

            // This runs before the material is checked, so an unknown product still costs one
            // query before the method returns 0.
            var lotePadraoFilial = ObterLotePadraoFilialMaterial(codigoProduto, codigoEmpresa, codigoFilial);
            var material = BuscarMaterial(codigoProduto);
            // The material is needed to find its subgroup, so without it the subgroup lookup
            // cannot be made.
            if (material == null)
                return 0;
            var lotePadraoSubgrupo = ObterLotePadraoFilialSubGrupo(material.CodigoSubGrupo, codigoEmpresa, codigoFilial);

            // When the lookup is null, the lifted comparison null > 0 is false, so a missing row
            // and a row with lot 0 are both skipped.
            if (lotePadraoFilial?.CodigoLote > 0)
                return lotePadraoFilial.CodigoLote;
            
            if (lotePadraoSubgrupo?.CodigoLote > 0)
                return lotePadraoSubgrupo.CodigoLote;

            return 0;
        }

        public LotePadraoFilialMaterial ObterLotePadraoFilialMaterial(int codigoProduto, int codigoEmpresa, int codigoFilial)
        {
            // The join with Materiais keeps only lot rows whose material exists, and the filters
            // select one empresa, filial and product. The first match is returned.
            return (from material in _contexto.Materiais
                    join lotePadraoFilial in _contexto.LotePadraoFilialMateriais on material.Codigo equals lotePadraoFilial.CodigoMaterial
                    where lotePadraoFilial.CodigoEmpresa == codigoEmpresa
                    where lotePadraoFilial.CodigoFilial == codigoFilial
                    where material.Codigo == codigoProduto
                    select lotePadraoFilial)
                    .FirstOrDefault();
        }

         public LotePadraoFilialSubgrupo ObterLotePadraoFilialSubGrupo(int codigoSubGrupo, int codigoEmpresa, int codigoFilial)
        {
            // Default lot for a subgroup in one empresa and filial, or null when none is set.
            return _contexto.LotesPadraoFilialSubgrupos.Where(lote => lote.CodigoSubgrupo == codigoSubGrupo)
                                                       .Where(lote => lote.CodigoEmpresa == codigoEmpresa)
                                                       .Where(lote => lote.CodigoFilial == codigoFilial)
                                                       .FirstOrDefault();
        }

        public Material ObterMaterial(string codigoBarras)
        {
            // Exact barcode match. When several materials share a barcode, the first one returned
            // is used.
            return _contexto.Materiais.Where(material => material.CodigoCodigoBarra == codigoBarras).FirstOrDefault();
        }

       #region Métodos Privados

        /// <summary>
        /// Builds the price-table SELECT as text. Each filter that is set adds an AND condition,
        /// and the note filters also add joins and a CodigoItem column. The column aliases must
        /// keep matching what BuscarTabelaPrecoMateriais maps into DadosTabelaPrecoMaterial.
        /// </summary>
        private string RetornaSqlBuscarTabelaPrecoMateriais(FiltrosMaterialTabelaPreco filtros)
        {
            var sql = new System.Text.StringBuilder();
            
            // DISTINCT collapses identical rows that the joins below can produce for the same
            // material.
            sql.AppendLine("SELECT DISTINCT TBL_MATERIAIS.CD_IDENTIFICACAO AS CodigoIdentificacao,");
            sql.AppendLine("                TBL_MATERIAIS.CD_INTELIGENTE AS CodigoInteligente,");
            sql.AppendLine("                TBL_MATERIAIS.CD_CODBARRA AS CodigoBarra,");
            sql.AppendLine("                TBL_MATERIAIS.CD_MATERIAL AS CodigoMaterial,");
            sql.AppendLine("                TBL_MATERIAIS.DS_MATERIAL AS DescricaoMaterial,");
            sql.AppendLine("                TBL_MATERIAIS_UNIDADE.DS_ABREVIATURA AS DescricaoUnidadeMedida,");
            sql.AppendLine("                TBL_MATERIAIS.VL_VENDA AS ValorVenda,");
            // A material with no stock row for the filial gets an average cost of 0 instead of
            // NULL.
            sql.AppendLine("                ISNULL(TBL_MATERIAIS_ESTOQUE.VL_CUSTO_MEDIO, 0) AS ValorCustoMedio,");
            sql.AppendLine("                TBL_MATERIAIS.AL_IPI AS AliquotaIpi,");
            sql.AppendLine("                TBL_MATERIAIS.NR_MARGEM_SITUACAO_TRIBUTARIA AS MargemSituacaoTributaria,");
            sql.AppendLine("                TBL_MATERIAIS.NR_LUCRO_ESTIMADO AS LucroEstimado,");
            sql.AppendLine("                TBL_MATERIAIS.NR_LUCRO_MINIMO_ESTIMADO AS LucroMinimoEstimado,");
            sql.AppendLine("                TBL_MATERIAIS.CD_NCM AS CodigoNcm,");

            sql.AppendLine("                TBL_MATERIAIS_GRUPO.CD_GRUPO AS CodigoGrupo,");
            sql.AppendLine("                TBL_MATERIAIS_GRUPO.DS_GRUPO AS DescricaoGrupo,");

            sql.AppendLine("                TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO AS CodigoSubGrupo,");
            sql.AppendLine("                TBL_MATERIAIS_SUBGRUPO.DS_SUBGRUPO AS DescricaoSubGrupo,");

            sql.AppendLine("                TBL_MATERIAIS_MARCA.CD_MARCA AS CodigoMarca,");
            sql.AppendLine("                TBL_MATERIAIS_MARCA.DS_MARCA AS DescricaoMarca,");

            sql.AppendLine("                TBL_MATERIAIS_CLASSIFICACAO.CD_CLASSIFICACAO AS CodigoClassificacao,");
            sql.AppendLine("                TBL_MATERIAIS_CLASSIFICACAO.DS_CLASSIFICACAO AS DescricaoClassificacao,");

            sql.AppendLine("                TBL_MATERIAIS_TIPOS.CD_TIPO AS CodigoTipo,");
            sql.AppendLine("                TBL_MATERIAIS_TIPOS.DS_TIPO AS DescricaoTipo,");

            sql.AppendLine("                TBL_MATERIAIS.VL_MINIMO_VENDA AS ValorMinimo,");
            // ValorCalculado starts as the same sale price as ValorVenda, so both columns hold the
            // same value in the result.
            sql.AppendLine("                TBL_MATERIAIS.VL_VENDA AS ValorCalculado,");

            sql.AppendLine("                TBL_MATERIAIS.CD_FORNECEDOR AS CodigoFornecedor,");

            // Every row comes back marked as selected. This line has no trailing comma, so each
            // branch below starts with Append(",") before adding its own columns.
            sql.AppendLine("                1 AS Selecionado");

            // The branches are exclusive: an entry note wins over other notes, and with neither
            // set CodigoItem is NULL. Origem is written as a quoted literal with single quotes
            // doubled, so O'Neil becomes 'O''Neil'.
            if (filtros.CodigoNotaFiscal > 0)
            {
                sql.Append(",");
                sql.AppendLine("                TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ITEM AS CodigoItem,");
                sql.AppendLine("                '"+ Convert.ToString(filtros.Origem)?.Replace("'", "''") +"' AS Origem");
            }
            else if (filtros.CodigoOutrasNotas > 0)
            {
                sql.Append(",");
                sql.AppendLine("                TBL_NOTAS_EMITIDAS_ITENS.CD_ITEM AS CodigoItem,");
                sql.AppendLine("                '"+ Convert.ToString(filtros.Origem)?.Replace("'", "''") +"' AS Origem");
            }
            else
            {
                sql.Append(",");
                sql.AppendLine("                null AS CodigoItem,");
                sql.AppendLine("                '"+ Convert.ToString(filtros.Origem)?.Replace("'", "''") +"' AS Origem");
            }
            sql.AppendLine("FROM TBL_MATERIAIS");
            
            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_ESTOQUE ON TBL_MATERIAIS.CD_MATERIAL = TBL_MATERIAIS_ESTOQUE.CD_MATERIAL");
            // The filial condition sits in the ON clause, so materials without stock in that
            // filial still appear, with the zero cost from ISNULL.
            sql.AppendLine($"AND TBL_MATERIAIS_ESTOQUE.CD_FILIAL = {filtros.CodigoFilial}");
            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_UNIDADE ON TBL_MATERIAIS.CD_UNIDADE = TBL_MATERIAIS_UNIDADE.CD_UNIDADE");

            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_SUBGRUPO ON TBL_MATERIAIS.CD_SUBGRUPO = TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO");

            // The group is reached through the subgroup, not through the material, so a material
            // without a subgroup gets NULL group columns.
            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_GRUPO ON TBL_MATERIAIS_SUBGRUPO.CD_GRUPO = TBL_MATERIAIS_GRUPO.CD_GRUPO");
            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_MARCA ON TBL_MATERIAIS.CD_MARCA = TBL_MATERIAIS_MARCA.CD_MARCA");

            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_CLASSIFICACAO ON TBL_MATERIAIS.CD_CLASSIFICACAO = TBL_MATERIAIS_CLASSIFICACAO.CD_CLASSIFICACAO");
            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_TIPOS ON TBL_MATERIAIS.CD_TIPO = TBL_MATERIAIS_TIPOS.CD_TIPO");

            sql.AppendLine("LEFT JOIN TBL_ENTIDADES ON TBL_MATERIAIS.CD_FORNECEDOR = TBL_ENTIDADES.CD_ENTIDADE");

            // These inner joins keep only materials that appear as items of an entry note. The
            // matching WHERE conditions further down narrow them to one note.
            if (filtros.CodigoNotaFiscal > 0)
            {
                sql.AppendLine("INNER JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS ON TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
                sql.AppendLine("INNER JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA ON TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA");
            }

            // CD_OPERACAO = 1 sits in the ON clause of the document-type join, so it only limits
            // which document types attach and removes no rows by itself.
            if (filtros.CodigoOutrasNotas > 0)
            {
                sql.AppendLine("LEFT JOIN dbo.TBL_NOTAS_EMITIDAS_ITENS ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
                sql.AppendLine("LEFT JOIN dbo.TBL_NOTAS_EMITIDAS ON TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA");
                sql.AppendLine("LEFT JOIN dbo.TBL_TIPO_DOCUMENTOS ON TBL_NOTAS_EMITIDAS.CD_TIPODOCUMENTO = TBL_TIPO_DOCUMENTOS.CD_TIPODOCUMENTO");
                sql.AppendLine("AND TBL_TIPO_DOCUMENTOS.CD_OPERACAO = 1");
            }

            // An always-present base condition that leaves out non-positive codes and lets every
            // later filter start with AND.
            sql.AppendLine("WHERE TBL_MATERIAIS.CD_MATERIAL > 0");

            if ((filtros.CodigosProdutos != null) && filtros.CodigosProdutos.Count > 0)
            {
                // The code list is joined with commas into an IN list. For example, 3, 5 and 8
                // give IN (3,5,8). A null or empty list adds no condition.
                var codigosProdutos = string.Join(",", filtros.CodigosProdutos.Select(x => x.ToString()));
                sql.AppendLine("  AND TBL_MATERIAIS.CD_MATERIAL IN (" + codigosProdutos + ")");
            }

            if ((filtros.CodigosSubGrupos != null) && filtros.CodigosSubGrupos.Count > 0)
            {
                var codigosSubGrupos = string.Join(",", filtros.CodigosSubGrupos.Select(x => x.ToString()));
                sql.AppendLine("  AND TBL_MATERIAIS.CD_SUBGRUPO IN (" + codigosSubGrupos + ")");
            }

            if ((filtros.CodigosGrupos != null) && filtros.CodigosGrupos.Count > 0)
            {
                var codigosGrupos = string.Join(",", filtros.CodigosGrupos.Select(x => x.ToString()));
                // Filters on the joined group table. When this filter is active, materials whose
                // subgroup has no group are left out, since their group column is NULL.
                sql.AppendLine("  AND TBL_MATERIAIS_GRUPO.CD_GRUPO IN (" + codigosGrupos + ")");
            }

            if ((filtros.CodigosMarcas != null) && filtros.CodigosMarcas.Count > 0)
            {
                var codigosMarcas = string.Join(",", filtros.CodigosMarcas.Select(x => x.ToString()));
                sql.AppendLine("  AND TBL_MATERIAIS.CD_MARCA IN (" + codigosMarcas + ")");
            }

            if ((filtros.CodigosClassificacoes != null) && filtros.CodigosClassificacoes.Count > 0)
            {
                var codigosClassificacoes = string.Join(",", filtros.CodigosClassificacoes.Select(x => x.ToString()));
                sql.AppendLine("  AND TBL_MATERIAIS.CD_CLASSIFICACAO IN (" + codigosClassificacoes + ")");
            }

            if ((filtros.CodigosTipos != null) && filtros.CodigosTipos.Count > 0)
            {
                var codigosTipos = string.Join(",", filtros.CodigosTipos.Select(x => x.ToString()));
                sql.AppendLine("  AND TBL_MATERIAIS.CD_TIPO IN (" + codigosTipos + ")");
            }

            if ((filtros.CodigosFornecedoresPrincipais != null) && filtros.CodigosFornecedoresPrincipais.Count > 0)
            {
                var codigosFornecedoresPrincipais = string.Join(",", filtros.CodigosFornecedoresPrincipais.Select(x => x.ToString()));
                sql.AppendLine("  AND TBL_MATERIAIS.CD_FORNECEDOR IN (" + codigosFornecedoresPrincipais + ")");
            }


            // Exact NCM match with single quotes doubled. A null or empty NCM adds no condition.
            if (!string.IsNullOrEmpty(filtros.CodigoNcm))
            {
                sql.AppendLine("  AND TBL_MATERIAIS.CD_NCM = '" + filtros.CodigoNcm.Replace("'", "''") + "'");
            }

            // The range is applied only when both bounds are positive, and it is inclusive: 10 and
            // 50 give BETWEEN 10 AND 50. A single bound on its own is ignored.
            if (filtros.CodigoProdutoInicial != null && filtros.CodigoProdutoInicial > 0)
            {
                if (filtros.CodigoProdutoFinal != null && filtros.CodigoProdutoFinal > 0)
                {
                    sql.AppendLine($"  AND TBL_MATERIAIS.CD_MATERIAL BETWEEN {filtros.CodigoProdutoInicial} AND {filtros.CodigoProdutoFinal}");

                }
            }

            // Narrows the inner-joined entry notes to one note of the given empresa and filial.
            if (filtros.CodigoNotaFiscal > 0)
            {
                sql.AppendLine($"  AND (TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA = {filtros.CodigoNotaFiscal})");
                sql.AppendLine($"  AND TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_EMPRESA = {filtros.CodigoEmpresa}");
                sql.AppendLine($"  AND TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FILIAL = {filtros.CodigoFilial}");
            }

            // These WHERE tests on left-joined columns drop rows that have no matching note. When
            // both note codes are set, both sets of joins and conditions apply, while CodigoItem
            // still comes from the entry note.
            if (filtros.CodigoOutrasNotas > 0)
            {
                sql.AppendLine($"  AND (TBL_NOTAS_EMITIDAS.CD_NOTA = {filtros.CodigoOutrasNotas})");
                sql.AppendLine($"  AND TBL_NOTAS_EMITIDAS.CD_EMPRESA = {filtros.CodigoEmpresa}");
                sql.AppendLine($"  AND TBL_NOTAS_EMITIDAS.CD_FILIAL = {filtros.CodigoFilial}");
            }          

            return sql.ToString();
        }

        #endregion

        /// <summary>
        /// Reads the Cmes table by CodigoCme. This is a separate source from BuscarNatureza, which
        /// reads NaturezasMateriais.
        /// </summary>
        public Cme ObterNatureza(int codigoNatureza)
        {
            return _contexto.Cmes.Where(cme => cme.CodigoCme == codigoNatureza).FirstOrDefault();
        }

        /// <summary>
        /// Combines an integration row, a material and an optional e-commerce image into one
        /// record. With no image record, the image fields are null and ImagemPrincipal is true. The
        /// stored image bytes are decoded as UTF-8 text, and a null byte array stays null.
        /// </summary>
        private DadosMaterialImagemIntegracaoMercos PopularDadosMaterialImagemIntegracaoMercos(MaterialIntegracaoApi materialIntegracaoApi, Material material, MaterialEcommerceImagem materialEcommerceImagem)
        {
            return new DadosMaterialImagemIntegracaoMercos()
            {
                CodigoMaterial = materialIntegracaoApi.CodigoMaterial,
                CodigoMaterialMercos = Convert.ToInt32(materialIntegracaoApi.CodigoMaterialApi),
                CodigoImagem = materialEcommerceImagem?.CodigoImagem,
                ImagemBase64 = material.ImagemBase64 == null ? null : System.Text.Encoding.UTF8.GetString(material.ImagemBase64),
                UrlImagem = materialEcommerceImagem?.DescricaoUrlImagem,
                ImagemPrincipal = materialEcommerceImagem == null || materialEcommerceImagem.Principal,
                DataAtualizacaoMaterial = material.DataAtualizacao,
                DataAtualizacaoImagem = materialEcommerceImagem?.DataAtualizacao,
                DataIntegracaoMercos = materialEcommerceImagem?.DataIntegracaoMercosMobile
            };
        }

        /// <summary>
        /// Copies the given values into an ICMS-ST record. CodigoMaterial is always 0 here, so the
        /// record is not tied to any material.
        /// </summary>
        private DadosIcmsStMercosMobile PopularDadosIcmsStMercosMobile(string codigoNcm, int? codigoNaturezaEstoque, int codigoGrade, string classificacao, string uf, decimal margemTributaria, decimal aliquotaIcms, decimal aliquotaIcmsSubstituicao, DateTime dtAtualizacaoMaterial, DateTime dtAtualizacaoGrade, DateTime dtAtualizacaoGradeItem)
        {
            return new DadosIcmsStMercosMobile()
            {
                CodigoMaterial = 0,
                CodigoNcm = codigoNcm,
                CodigoNaturezaEstoque = codigoNaturezaEstoque,
                CodigoGradeTributaria = codigoGrade,
                DescricaoClassificacao = classificacao,               
                DescricaoEstado = uf,
                ValorMva = margemTributaria,
                AliquotaIcms = aliquotaIcms,
                AliquotaIcmsSt = aliquotaIcmsSubstituicao,
                DataAtualizacaoMaterial = dtAtualizacaoMaterial,
                DataAtualizacaoGrade = dtAtualizacaoGrade,
                DataAtualizacaoGradeItem = dtAtualizacaoGradeItem
            };
        }

        /// <summary>
        /// Used by BuscarTodosMateriaisEmpresarialExcluirMercos. It copies the integration row's
        /// keys, state and date, and takes only the description from the material, as NomeProduto.
        /// </summary>
        private DadosMateriaiIntegradoMercosExcluido PopularBuscarTodosMateriaisEmpresarialExcluirMercos(MaterialIntegracaoApi integracao, Material material)
        {
            return new DadosMateriaiIntegradoMercosExcluido()
            {
                CodigoIntegracao = integracao.CoigoId,
                CodigoEmpresa = integracao.CodigoEmpresa,
                CodigoFilial = integracao.CodigoFilial,
                CodigoMaterial = integracao.CodigoMaterial,
                CodigoMaterialApi = integracao.CodigoMaterialApi,
                CodigoCategoria = integracao.CodigoCategoria,
                Ativo = integracao.Ativo,
                DataIntegracao = integracao.DataIntegracao,
                NomeProduto = material.Descricao,
            };

        }
    }
}
