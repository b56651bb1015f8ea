/*
 * Reads stock data through one shared database context: materials at or below a minimum level, a
 * single stock row looked up by material code or barcode, and stock lots with a positive balance.
 * Methods returning lists run their query at once. Methods returning IQueryable hand back a query
 * that has not run yet, so callers can filter it further before it reaches the database. The three
 * Kardex lot queries share one pattern: join ledger rows to lots, filter by expiry and location,
 * group by lot, keep groups with entries greater than exits, then sort.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Estoque;
using Mivorio.Empresarial.BD.Tabelas.Faturamento;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using Mivorio.Empresarial.DBO;
using LinqToDB;
using Mivorio.Empresarial.Repositorio.Financeiro;
using System.Data.Entity;

namespace Mivorio.Empresarial.Repositorio.Estoque
{
    using Empresa = Mivorio.Empresarial.BD.Tabelas.Empresa;
    public class BuscaEstoqueServico

    {
        /// <summary>
        /// Every query and insert in this class goes through this context; it is set once in the
        /// constructor.
        /// </summary>
        private readonly BancoContextoBase _contexto;

        public BuscaEstoqueServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        /// <summary>
        /// No company or branch filter is applied here, so rows from every location come back.
        /// Materials whose minimum is zero or negative are left out, because the minimum must be
        /// greater than zero.
        /// </summary>
        public List<MaterialEstoque> ObterMateriaisAbaixoEstoqueMinimo()
        {
            return _contexto
              .MateriaisEstoque
              .Join(_contexto.Materiais,
              materialEstoque => materialEstoque.CodigoMaterial,
              material => material.Codigo,
              (materialEstoque, material) => new { materialEstoque, material })
              .Where(e => e.material.EstoqueMinimo > 0)
              .Where(e => e.materialEstoque.NumeroEstoqueDisponivel <= e.material.EstoqueMinimo)
              .Select(h => h.materialEstoque).ToList();
        }

        /// <summary>
        /// Retorna somente um registro de estoque de acordomCodigo do material.
        /// </summary>
        public MaterialEstoque ObterEstoqueMaterial(int codigoMaterial, int codigoEmpresa, int codigoFilial)
        {
            // The code is also compared as text against the barcode, so 123 matches either
            // material 123 or a barcode of "123". Returns null when nothing matches. When several
            // rows match, no ordering decides which one is returned.
            return _contexto
                .MateriaisEstoque
              .Join(_contexto.Materiais,
              materialEstoque => materialEstoque.CodigoMaterial,
              material => material.Codigo,
              (materialEstoque, material) => new { materialEstoque, material })
              .Where(e => e.materialEstoque.CodigoMaterial == codigoMaterial || e.material.CodigoCodigoBarra == codigoMaterial.ToString())
              .Where(e => e.materialEstoque.CodigoEmpresa == codigoEmpresa)
              .Where(e => e.materialEstoque.CodigoFilial == codigoFilial)
              .Select(h => h.materialEstoque).FirstOrDefault();
        }

        /// <summary>
        /// Only minimum rules whose validity window contains the current moment count; both ends
        /// are inclusive. Company and branch are checked on the stock row, while the rule row is
        /// matched to it only by material code.
        /// </summary>
        public List<MaterialEstoqueMinimoFilial> ObterMateriaisAbaixoEstoqueMinimoFilial(int codigoEmpresa, int codigoFilial)
        {
            return _contexto
                .MateriaisEstoqueMinimoFilial
              .Join(_contexto.MateriaisEstoque,
              materialFilial => materialFilial.CodigoMaterial,
              materialEstoque => materialEstoque.CodigoMaterial,
              (materialFilial, materialEstoque) => new { materialFilial, materialEstoque })
              .Where(e => DateTime.Now >= e.materialFilial.DataInicio)
              .Where(e => DateTime.Now <= e.materialFilial.DataFim)
              .Where(e => e.materialEstoque.CodigoEmpresa == codigoEmpresa)
              .Where(e => e.materialEstoque.CodigoFilial == codigoFilial)
              .Where(e => e.materialEstoque.NumeroEstoqueDisponivel <= e.materialFilial.NumeroEstoqueMinimo)
              .Select(h => h.materialFilial).ToList();
        }

        /// <summary>
        /// Hands the label row to the context's Inserir method.
        /// </summary>
        public void InserirTmpMateriaisEtiquetas(TmpMateriaisEtiquetas etiqueta)
        {
            _contexto.Inserir(etiqueta);
        }

        /// <summary>
        /// Builds one label per call with quantity 1, marked for printing, copying the description,
        /// code and sale price from the material.
        /// </summary>
        private TmpMateriaisEtiquetas PopularItemMateriaisEtiquetas(Material material, string numeroSerie, int codigoUsuario)
        {
            return new TmpMateriaisEtiquetas
            {
                DescricaoMaterial = material.Descricao,
                CodigoMaterial = material.Codigo,
                ValorVenda = material.ValorVenda,
                NumeroSerie = numeroSerie,
                CodigoUsuario = codigoUsuario,
                NumeroQuantidade = 1,
                Imprimir = true
            };
        }

        /// <summary>
        /// Company and branch are filtered on the joined lot, not on the stock-lot row itself.
        /// </summary>
        public IQueryable<MaterialEstoqueLote> ObterEstoqueProdutoLotes(int codigoProduto, int codigoEmpresa, int codigoFilial)
        {
            var lotes = _contexto.MateriaisEstoqueLotes
                .Join(_contexto.Lotes,
                    estoqueLote => estoqueLote.CodigoLote,
                    lote => lote.CodigoLote,
                    (estoqueLote, lote) => new { estoqueLote, lote })
                .Where(h => h.estoqueLote.CodigoMaterial == codigoProduto)
                .Where(h => h.lote.CodigoEmpresa == codigoEmpresa)
                .Where(h => h.lote.CodigoFilial == codigoFilial)
                .Select(h => h.estoqueLote);
            return lotes;
        }

        /// <summary>
        /// For the expiry test, a lot with no expiry date always passes. With ValidarDataVencimento
        /// set, the date must be now or later. Otherwise the date is compared with itself, so any
        /// dated lot passes. A group survives only if total entries minus total exits is positive;
        /// for example, entries 10 and 5 with exits 12 give 3 and the lot is kept.
        /// </summary>
        public IQueryable<IGrouping<int, MaterialKardexEstoqueLote>> ObterEstoqueLotesKardex(int codigoProduto, int codigoEmpresa,
            int codigoFilial)
        {
            var lotes = _contexto.MateriaisKardexEstoqueLotes
                .Join(_contexto.Lotes,
                    estoqueLoteKardex => estoqueLoteKardex.CodigoLote,
                    lotes => lotes.CodigoLote,
                    (estoqueLoteKardex, lotes) => new { estoqueLoteKardex, lotes })
                .Where(h => h.lotes.DataVencimento == null || h.lotes.DataVencimento >= (h.lotes.ValidarDataVencimento? DateTime.Now : h.lotes.DataVencimento))
                .Where(h => h.estoqueLoteKardex.CodigoMaterial == codigoProduto)
                .Where(h => h.estoqueLoteKardex.CodigoEmpresa == codigoEmpresa)
                .Where(h => h.estoqueLoteKardex.CodigoFilial == codigoFilial)
                .OrderBy(h => h.lotes.CodigoLote)
                .GroupBy(h => h.estoqueLoteKardex.CodigoLote,
                    h => h.estoqueLoteKardex).Where(grupo => grupo.Sum(x => x.NumeroEntrada) - grupo.Sum(x => x.NumeroSaida) > 0);

            return lotes;
        }
        
        /// <summary>
        /// Falls back to the non-pharmaceutical branch when the company code matches no record.
        /// </summary>
        public IQueryable<IGrouping<int, MaterialKardexEstoqueLote>> ObterEstoqueLotesKardexDataVencimento(int codigoProduto, int codigoEmpresa,
            int codigoFilial)
        {
            var empresa = _contexto.BuscarTodosRegistros<Empresa>(x => x.Codigo == codigoEmpresa).FirstOrDefault();
            
            // Only companies whose line of business is pharmaceutical take the second branch,
            // which uses the tax-suspension expiry date instead of the normal expiry date.
            if(!(empresa != null && empresa.RamoAtividade == Entities.Empresa.Enum.RamoAtividade.Farmaceutico))
            {
                // Lots without an expiry date are dropped here. The last OrderBy looks up each
                // lot's expiry date by its key, so groups come back with the soonest-expiring lot
                // first.
                var lotes = _contexto.MateriaisKardexEstoqueLotes
                .Join(_contexto.Lotes,
                    estoqueLoteKardex => estoqueLoteKardex.CodigoLote,
                    lotes => lotes.CodigoLote,
                    (estoqueLoteKardex, lotes) => new { estoqueLoteKardex, lotes })
                .Where(h => h.lotes.DataVencimento >= (h.lotes.ValidarDataVencimento ? DateTime.Now : h.lotes.DataVencimento))
                .Where(h => h.lotes.DataVencimento != null)
                .Where(h => h.estoqueLoteKardex.CodigoMaterial == codigoProduto)
                .Where(h => h.estoqueLoteKardex.CodigoEmpresa == codigoEmpresa)
                .Where(h => h.estoqueLoteKardex.CodigoFilial == codigoFilial)
                .OrderBy(h => h.lotes.DataVencimento)
                .GroupBy(h => h.estoqueLoteKardex.CodigoLote,
                    h => h.estoqueLoteKardex).Where(grupo => grupo.Sum(x => x.NumeroEntrada) - grupo.Sum(x => x.NumeroSaida) > 0)
                .OrderBy(grupo => _contexto.Lotes.Where(l => l.CodigoLote == grupo.Key).Select(l => l.DataVencimento).FirstOrDefault());

                return lotes;
            }
            else
            {
                // Same pipeline as the other branch, but every test and the final sort use
                // DataVencimentoSuspensaoTributos, and lots where that date is null are excluded.
                var lotes = _contexto.MateriaisKardexEstoqueLotes
                .Join(_contexto.Lotes,
                    estoqueLoteKardex => estoqueLoteKardex.CodigoLote,
                    lotes => lotes.CodigoLote,
                    (estoqueLoteKardex, lotes) => new { estoqueLoteKardex, lotes })
                .Where(h => h.lotes.DataVencimentoSuspensaoTributos >= (h.lotes.ValidarDataVencimento ? DateTime.Now : h.lotes.DataVencimentoSuspensaoTributos))
                .Where(h => h.lotes.DataVencimentoSuspensaoTributos != null)
                .Where(h => h.estoqueLoteKardex.CodigoMaterial == codigoProduto)
                .Where(h => h.estoqueLoteKardex.CodigoEmpresa == codigoEmpresa)
                .Where(h => h.estoqueLoteKardex.CodigoFilial == codigoFilial)
                .OrderBy(h => h.lotes.DataVencimentoSuspensaoTributos)
                .GroupBy(h => h.estoqueLoteKardex.CodigoLote,
                    h => h.estoqueLoteKardex).Where(grupo => grupo.Sum(x => x.NumeroEntrada) - grupo.Sum(x => x.NumeroSaida) > 0)
                .OrderBy(grupo => _contexto.Lotes.Where(l => l.CodigoLote == grupo.Key).Select(l => l.DataVencimentoSuspensaoTributos).FirstOrDefault());

                return lotes;
            }
            
        }

        /// <summary>
        /// Uses the same expiry rule as ObterEstoqueLotesKardex, so undated lots still pass. It
        /// also requires an entry date, and the groups are sorted by the lot's entry date, oldest
        /// first.
        /// </summary>
        public IQueryable<IGrouping<int, MaterialKardexEstoqueLote>> ObterEstoqueLotesKardexDataEntrada(int codigoProduto, int codigoEmpresa,
            int codigoFilial)
        {
            var lotes = _contexto.MateriaisKardexEstoqueLotes
                .Join(_contexto.Lotes,
                    estoqueLoteKardex => estoqueLoteKardex.CodigoLote,
                    lotes => lotes.CodigoLote,
                    (estoqueLoteKardex, lotes) => new { estoqueLoteKardex, lotes })
                .Where(h => h.lotes.DataVencimento == null || h.lotes.DataVencimento >= (h.lotes.ValidarDataVencimento ? DateTime.Now : h.lotes.DataVencimento))
                .Where(h => h.lotes.DataEntrada != null)
                .Where(h => h.estoqueLoteKardex.CodigoMaterial == codigoProduto)
                .Where(h => h.estoqueLoteKardex.CodigoEmpresa == codigoEmpresa)
                .Where(h => h.estoqueLoteKardex.CodigoFilial == codigoFilial)
                .OrderBy(h => h.lotes.DataEntrada)
                .GroupBy(h => h.estoqueLoteKardex.CodigoLote,
                    h => h.estoqueLoteKardex).Where(grupo => grupo.Sum(x => x.NumeroEntrada) - grupo.Sum(x => x.NumeroSaida) > 0)
                .OrderBy(grupo => _contexto.Lotes.Where(l => l.CodigoLote == grupo.Key).Select(l => l.DataEntrada).FirstOrDefault());

            return lotes;
        }

        /// <summary>
        /// Returns a query rather than a single lot, so the caller decides whether to take the
        /// first result or test for none.
        /// </summary>
        public IQueryable<Lote> BuscarLote(int codigoLote)
        {
            return _contexto.Lotes.Where(lote => lote.CodigoLote == codigoLote);
        }
        
        /// <summary>
        /// Because codigoLotes is itself a query, the membership test is composed into the same
        /// deferred lot query instead of being run separately first.
        /// </summary>
        public IQueryable<Lote> BuscarLotes(IQueryable<int> codigoLotes)
        {
            return _contexto.Lotes.Where(lotes => codigoLotes.Contains(lotes.CodigoLote));
        }

        /// <summary>
        /// Uses the same filter as BuscarLote and returns the same deferred query.
        /// </summary>
        public IQueryable<Lote> ObterLote(int codigoLote)
        {
            return _contexto.Lotes
                .Where(lote => lote.CodigoLote == codigoLote);
        }
    }
}
