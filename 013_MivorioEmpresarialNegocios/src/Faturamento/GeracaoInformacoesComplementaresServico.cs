/*
 * Generates complementary tax records for one fiscal note. The origin string given at construction
 * chooses which note table is read and which complementary table is written. The note is loaded
 * with its items and its entity's city and state. For each item, the matching complementary
 * registrations are looked up by nature, material and state, with a fallback to registrations that
 * have no material. Each registration yields one inserted row with computed base and complementary
 * values. A shared counter numbers the rows across all items of the note.
 */
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.NotaFiscal;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Faturamento
{
    public class GeracaoInformacoesComplementaresServico
    {
        /// <summary>
        /// Serves both the queries and the inserts, so reads and writes go through the same
        /// context.
        /// </summary>
        private readonly BancoContextoBase _contexto;
        /// <summary>
        /// Set once in the constructor. It is compared with "NFV", "NFO" and "NFE", both here and
        /// again when choosing the entity to insert.
        /// </summary>
        private string _origem; 
        public GeracaoInformacoesComplementaresServico(BancoContextoBase contexto, string origem)
        {
            _contexto = contexto;
            _origem = origem;
        }

        /// <summary>
        /// For any origin other than the three known codes, it returns false without reading or
        /// writing anything.
        /// </summary>
        public bool GerarComplementarPelaNaturezaAutomatico(int codigoNota)
        {
            switch (_origem)
            {
                case "NFV":
                    return GerarComplementarNotaFiscalVenda(codigoNota);
                case "NFO":
                    return GerarComplementarNotaFiscalOutras(codigoNota);
                case "NFE":
                    return GerarComplementarNotaFiscalCompra(codigoNota);
                default:
                    return false;                            
            }

        }

        /// <summary>
        /// Returns false if the note does not exist or if any item has no registrations. Rows
        /// already inserted for earlier items are not undone by this method. The counter starts at
        /// 1 and is passed by ref. For example, item A with two registrations gets rows 1 and 2,
        /// and item B with one registration gets row 3.
        /// </summary>
        private bool GerarComplementarNotaFiscalVenda(int codigoNota)
        {
            
            var notaFiscal = BuscarNotaFiscalVenda(codigoNota).FirstOrDefault();
            if (notaFiscal == null)
            {
                return false;
            }

            // The state code comes through the entity's city. This works only because
            // BuscarNotaFiscalVenda eager-loads that chain.
            var estadoNota = notaFiscal.Entidade.Cidades.Estados.Codigo;
            var indice = 1;

            foreach (var item in notaFiscal.NotasFiscaisItens)
            {
                var registrosComplementares = ObterCadastroComplementar(item.CodigoCme, item.CodigoMaterial, estadoNota).ToList();

                if (!registrosComplementares.Any())
                {
                    return false;
                }

                InserirNotaFiscalVendaComplementar(ref indice, item.CodigoMaterial, item.ValorBaseIcms, codigoNota, registrosComplementares);
            }

            return true;
        }

        /// <summary>
        /// Same flow as the sales case, but over OutrasNotasItens. Those items identify the
        /// material through CodigoProduto.
        /// </summary>
        private bool GerarComplementarNotaFiscalOutras(int codigoNota)
        {

            var notaFiscal = BuscarNotaFiscalOutras(codigoNota).FirstOrDefault();
            if (notaFiscal == null)
            {
                return false;
            }

            var estadoNota = notaFiscal.Entidade.Cidades.Estados.Codigo;
            var indice = 1;

            foreach (var item in notaFiscal.OutrasNotasItens)
            {
                var registrosComplementares = ObterCadastroComplementar(item.CodigoCme, item.CodigoProduto, estadoNota).ToList();

                if (!registrosComplementares.Any())
                {
                    return false;
                }

                InserirNotaFiscalVendaComplementar(ref indice, item.CodigoProduto, item.ValorBaseIcms, codigoNota, registrosComplementares);
            }
            return true;
        }

        /// <summary>
        /// Same flow over NotasComprasItens. The insert step reaches the purchase entity through
        /// its default branch.
        /// </summary>
        private bool GerarComplementarNotaFiscalCompra(int codigoNota)
        {

            var notaFiscal = BuscarNotaFiscalCompra(codigoNota).FirstOrDefault();
            if (notaFiscal == null)
            {
                return false;
            }

            var estadoNota = notaFiscal.Entidade.Cidades.Estados.Codigo;
            var indice = 1;

            foreach (var item in notaFiscal.NotasComprasItens)
            {
                var registrosComplementares = ObterCadastroComplementar(item.CodigoCme, item.CodigoMaterial, estadoNota).ToList();

                if (!registrosComplementares.Any())
                {
                    return false;
                }

                InserirNotaFiscalVendaComplementar(ref indice, item.CodigoMaterial, item.ValorBaseIcms, codigoNota, registrosComplementares);
            }
            return true;
        }

        /// <summary>
        /// For each registration it derives two amounts and inserts one row of the entity that
        /// matches the origin. The post-increment gives the row the current counter value and
        /// advances the caller's counter for the next row.
        /// </summary>
        private void InserirNotaFiscalVendaComplementar(ref int indice, int codigoMaterial, decimal valorBaseIcms, int codigoNota, List<CadastroComplementare> registrosComplementares)
        {

            foreach (var registro in registrosComplementares)
            {
                // Both percentages are divided by 100 as decimals. For example, an ICMS base of
                // 1000 with ValorBaseCalculo 80 gives a base of 800. With PorcentagemAliquota 12,
                // the complementary value is 800 × 0.12 = 96.
                var valorBaseCalculado = valorBaseIcms * (registro.ValorBaseCalculo / 100);
                var valorComplementar = valorBaseCalculado * (registro.PorcentagemAliquota / 100);

                switch (_origem)
                {
                    case "NFV":
                        _contexto.Inserir(GerarComplementoNotaFiscalVenda(indice++, codigoNota, valorComplementar, valorBaseCalculado, codigoMaterial, registro));
                        break;
                    case "NFO":
                        _contexto.Inserir(GerarComplementoNotaFiscalOutras(indice++, codigoNota, valorComplementar, valorBaseCalculado, codigoMaterial, registro));
                        break;
                    // Reached with "NFE", because the dispatcher rejects other unknown origins
                    // before any insert.
                    default:
                        _contexto.Inserir(GerarComplementoNotaFiscalCompra(indice++, codigoNota, valorComplementar, valorBaseCalculado, codigoMaterial, registro));
                        break;
                }    
            }
        }

        /// <summary>
        /// Builds the sales row. The registration supplies the operation code and description, the
        /// rate and the user, and that user is stamped as both creator and updater. A material-less
        /// fallback registration takes the item's material; otherwise the registration's own
        /// material wins. Each DateTime.Now is read separately, so the two timestamps can differ by
        /// a tick.
        /// </summary>
        private NotaFaturamentoComplementares GerarComplementoNotaFiscalVenda(int indice, int codigoNota, decimal valorComplementar, decimal valorBaseCalculado, int codigoMaterial, CadastroComplementare complemento)
        {
            var registroComplementar = new NotaFaturamentoComplementares()
            {
                CodigoLancamento = codigoNota,
                CodigoItem = indice,
                CodigoOperacao = complemento.OperacaoFiscal.CodigoOperacaoFiscal,
                CodigoUsuario = complemento.CodigoUsuario,
                CodigoUsuarioAt = complemento.CodigoUsuario,
                DataCadastro = DateTime.Now,
                DataAtualizacao = DateTime.Now,
                AliquotaComplementar = complemento.PorcentagemAliquota,
                ValorComplementar = valorComplementar,
                ValorBaseComplementar = valorBaseCalculado,
                CodigoMaterial = complemento.CodigoMaterial == null ? codigoMaterial : complemento.CodigoMaterial.Value,
                DescricaoDescricaoComplementar = complemento.OperacaoFiscal.DescricaoOperacaoFiscal
            };

            return registroComplementar;
        }

        /// <summary>
        /// Same mapping as the sales builder. Here the note code is stored in CodigoNota and the
        /// updater in CodigoUsuarioAtualizou.
        /// </summary>
        private NotaEmitidaComplementare GerarComplementoNotaFiscalOutras(int indice, int codigoNota, decimal valorComplementar, decimal valorBaseCalculado, int codigoMaterial, CadastroComplementare complemento)
        {
            var registroComplementar = new NotaEmitidaComplementare()
            {
                CodigoNota = codigoNota,
                CodigoItem = indice,
                CodigoOperacao = complemento.OperacaoFiscal.CodigoOperacaoFiscal,
                CodigoUsuario = complemento.CodigoUsuario,
                CodigoUsuarioAtualizou = complemento.CodigoUsuario,
                DataCadastro = DateTime.Now,
                DataAtualizacao = DateTime.Now,
                AliquotaComplementar = complemento.PorcentagemAliquota,
                ValorComplementar = valorComplementar,
                ValorBaseComplementar = valorBaseCalculado,
                CodigoMaterial = complemento.CodigoMaterial == null ? codigoMaterial : complemento.CodigoMaterial.Value,
                DescricaoDescricaoComplementar = complemento.OperacaoFiscal.DescricaoOperacaoFiscal
            };
            return registroComplementar;
        }

        /// <summary>
        /// Same mapping again, keyed by CodigoEntrada for the purchase entry.
        /// </summary>
        private CompraNotafiscalEntradaComplementare GerarComplementoNotaFiscalCompra(int indice, int codigoNota, decimal valorComplementar, decimal valorBaseCalculado, int codigoMaterial, CadastroComplementare complemento)
        {
            var registroComplementar = new CompraNotafiscalEntradaComplementare()
            {
                CodigoEntrada = codigoNota,
                CodigoItem = indice,
                CodigoOperacao = complemento.OperacaoFiscal.CodigoOperacaoFiscal,
                CodigoUsuario = complemento.CodigoUsuario,
                CodigoUsuarioAtualizou = complemento.CodigoUsuario,
                DataCadastro = DateTime.Now,
                DataAtualizacao = DateTime.Now,
                AliquotaComplementar = complemento.PorcentagemAliquota,
                ValorComplementar = valorComplementar,
                ValorBaseComplementar = valorBaseCalculado,
                CodigoMaterial = complemento.CodigoMaterial == null ? codigoMaterial : complemento.CodigoMaterial.Value,
                DescricaoDescricaoComplementar = complemento.OperacaoFiscal.DescricaoOperacaoFiscal
            };

            return registroComplementar;
        }

        /// <summary>
        /// Exact matches on nature, material and state take precedence. The generic registrations
        /// with a null material are queried only when no exact match exists, so the two sets are
        /// never combined. An empty result makes the calling generator return false.
        /// </summary>
        private List<CadastroComplementare> ObterCadastroComplementar(int codigoNatureza, int codigoMaterial, int codigoEstado)
        {
            var registroComNaturezaEMaterial = BuscarCadastroComplementar(codigoNatureza, codigoMaterial, codigoEstado).ToList();

            if (registroComNaturezaEMaterial.Count <= 0)
            {
                registroComNaturezaEMaterial = BuscarCadastroComplementar(codigoNatureza, codigoEstado).ToList(); 
            }

            return registroComNaturezaEMaterial;
        }

        #region Buscas

        /// <summary>
        /// Filters by note code. It eager-loads the items and the entity, then its city and state,
        /// so the generator can navigate them without further queries.
        /// </summary>
        private IQueryable<NotaFiscal> BuscarNotaFiscalVenda(int codigoNota) =>
            _contexto.BuscarTodosRegistros<NotaFiscal>(x => x.Codigo == codigoNota)
                .LoadWith(x => x.NotasFiscaisItens)
                .LoadWith(x => x.Entidade)
                .ThenLoad(x => x.Cidades)
                .ThenLoad(x => x.Estados);

        /// <summary>
        /// Loads OperacaoFiscal because the row builders read its code and description from each
        /// registration.
        /// </summary>
        private IQueryable<CadastroComplementare> BuscarCadastroComplementar(int codigoNatureza, int codigoMaterial, int codigoEstado) =>
           _contexto.BuscarTodosRegistros<CadastroComplementare>(x => x.CodigoNatureza == codigoNatureza && x.CodigoUf == codigoEstado && x.CodigoMaterial == codigoMaterial)
                .LoadWith(x => x.OperacaoFiscal)
                .LoadWith(x => x.Material)
                .LoadWith(x => x.Estado);

        /// <summary>
        /// Matches only registrations whose material is null. These are used as the state-wide
        /// default for a nature.
        /// </summary>
        private IQueryable<CadastroComplementare> BuscarCadastroComplementar(int codigoNatureza, int codigoEstado) =>
            _contexto.BuscarTodosRegistros<CadastroComplementare>(x => x.CodigoNatureza == codigoNatureza && x.CodigoMaterial == null && x.CodigoUf == codigoEstado)
                .LoadWith(x => x.OperacaoFiscal)
                .LoadWith(x => x.Material)
                .LoadWith(x => x.Estado);

        /// <summary>
        /// Same loading shape as the sales query, applied to other issued notes and their items.
        /// </summary>
        private IQueryable<OutrasNotasEmitidas> BuscarNotaFiscalOutras(int codigoNota) =>
            _contexto.BuscarTodosRegistros<OutrasNotasEmitidas>(x => x.Codigo == codigoNota)
                .LoadWith(x => x.OutrasNotasItens)
                .LoadWith(x => x.Entidade)
                .ThenLoad(x => x.Cidades)
                .ThenLoad(x => x.Estados);

        /// <summary>
        /// Same loading shape, applied to purchase notes and their items.
        /// </summary>
        private IQueryable<NotaCompra> BuscarNotaFiscalCompra(int codigoNota) =>
            _contexto.BuscarTodosRegistros<NotaCompra>(x => x.Codigo == codigoNota)
                .LoadWith(x => x.NotasComprasItens)
                .LoadWith(x => x.Entidade)
                .ThenLoad(x => x.Cidades)
                .ThenLoad(x => x.Estados);

        #endregion
    }
}
