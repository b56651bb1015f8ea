/*
 * Looks up a material's description and unit abbreviation, and inserts serial-number rows into
 * three tables: entry invoice items, other notes, and production order items. Each insert first
 * calls a private helper that reads the highest sequence value already stored for the same parent
 * code and material. It then writes that value plus one, together with the caller's fields,
 * through LinqToDB's Value/Insert builder. Every query goes through the single context given to
 * the constructor.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using System.Linq;
using LinqToDB;

namespace Mivorio.Empresarial.Repositorio.Faturamentos
{
    public class BuscarImportarNumeroSerieServico
    {
        /// <summary>
        /// Typed as the base context, although the constructor requires the concrete BancoContexto;
        /// every query and insert in the class runs through this instance.
        /// </summary>
        private readonly BancoContextoBase _contexto;

        public BuscarImportarNumeroSerieServico(BancoContexto bancoContexto)
        {
            _contexto = bancoContexto;
        }

        /// <summary>
        /// The result is an anonymous object with descricaoMaterial and descricaoUnidade, returned
        /// as object, so callers reach its properties only through dynamic or reflection. It is
        /// null when nothing matches.
        /// </summary>
        public object BuscarMaterialUnidade(int codigoMaterial)
        {
            // The correlated from/Where acts as an inner join, so a material whose CodigoUnidade
            // matches no unit yields no row, and the method returns null.
            var buscarMaterialUnidade = from material in _contexto.Materiais
                from unidade in _contexto.MateriaisUnidades.Where(w => w.Codigo == material.CodigoUnidade)
                where material.Codigo == codigoMaterial
                select new
                {
                    descricaoMaterial = material.Descricao,
                    descricaoUnidade = unidade.Abreviatura
                };

            // If several unit rows share the same code, only the first one returned is used.
            return buscarMaterialUnidade.FirstOrDefault();
        }

        /// <summary>
        /// The Codigo on the incoming object is ignored and replaced by a sequence per entry and
        /// material. For example, if entry 10 with material 7 already has codes 1, 2 and 5, the new
        /// row gets 6. If it has none, it gets 0 + 1 = 1.
        /// </summary>
        public void InserirNumeroSerie(NotaFiscalEntradaItensNumeroSerie numeroSerie)
        {
            _contexto.NotaFiscalEntradaItensNumeroSeries
                .Value(s => s.Codigo, UltimoRegistroEntrada(numeroSerie.CodigoEntrada, numeroSerie.CodigoMaterial).GetValueOrDefault() + 1)
                .Value(s => s.CodigoEntrada, numeroSerie.CodigoEntrada)
                .Value(s => s.CodigoItem, numeroSerie.CodigoItem)
                .Value(s => s.CodigoMaterial, numeroSerie.CodigoMaterial)
                .Value(s => s.CodigoUsuario, numeroSerie.CodigoUsuario)
                .Value(s => s.CodigoUsuarioAtualizou, numeroSerie.CodigoUsuarioAtualizou)
                .Value(s => s.DataAtualizacao, numeroSerie.DataAtualizacao)
                .Value(s => s.DescricaoMaterial, numeroSerie.DescricaoMaterial)
                .Value(s => s.DescricaoNumeroSerie, numeroSerie.DescricaoNumeroSerie)
                .Value(s => s.DescricaoUnidade, numeroSerie.DescricaoUnidade)
                .Value(s => s.DataCadastro, numeroSerie.DataCadastro)
                .Value(s => s.NumeroCnpjImportador, numeroSerie.NumeroCnpjImportador)
                .Value(s => s.NumeroQuantidadeCompra, numeroSerie.NumeroQuantidadeCompra)
                .Value(s => s.Observacao, numeroSerie.Observacao)
                .Insert();
        }

        /// <summary>
        /// The cast to int? makes Max yield null over an empty set instead of throwing, which is
        /// what lets callers fall back to zero with GetValueOrDefault.
        /// </summary>
        private int? UltimoRegistroEntrada(int codigoEntrada, int codigoMaterial)
        {
            return _contexto.NotaFiscalEntradaItensNumeroSeries
                .Where(numeroSerie => numeroSerie.CodigoEntrada == codigoEntrada
                    && numeroSerie.CodigoMaterial == codigoMaterial).Select(numeroSerie => numeroSerie.Codigo).Max(m => (int?)m);
        }

        /// <summary>
        /// Here the sequence goes into CodigoItem, counted per CodigoNota and material. The
        /// caller's CodigoItem is overwritten, while CodigoItemNota is copied unchanged.
        /// </summary>
        public void InserirNumeroSerie(OutrasNotasItensNumeroSerie numeroSerie)
        {
            _contexto.OutrasNotasItensNumeroSerie
                .Value(s => s.CodigoNota, numeroSerie.CodigoNota)
                .Value(s => s.CodigoItem, UltimoRegistroOutrasNotas(numeroSerie.CodigoNota, numeroSerie.CodigoMaterial).GetValueOrDefault() + 1)
                .Value(s => s.CodigoItemNota, numeroSerie.CodigoItemNota)
                .Value(s => s.CodigoMaterial, numeroSerie.CodigoMaterial)
                .Value(s => s.CodigoUsuario, numeroSerie.CodigoUsuario)
                .Value(s => s.CodigoUsuarioAtualizou, numeroSerie.CodigoUsuarioAtualizou)
                .Value(s => s.DataAtualizacao, numeroSerie.DataAtualizacao)
                .Value(s => s.DescricaoMaterial, numeroSerie.DescricaoMaterial)
                .Value(s => s.DescricaoNumeroSerie, numeroSerie.DescricaoNumeroSerie)
                .Value(s => s.DescricaoUnidade, numeroSerie.DescricaoUnidade)
                .Value(s => s.DataCadastro, numeroSerie.DataCadastro)
                .Value(s => s.NumeroQuantidade, numeroSerie.NumeroQuantidade)
                .Value(s => s.Observacao, numeroSerie.Observacao)
                .Insert();
        }

        /// <summary>
        /// Returns the highest CodigoItem for the note and material, or null when there is none
        /// yet.
        /// </summary>
        private int? UltimoRegistroOutrasNotas(int codigoNota, int codigoMaterial)
        {
            return _contexto.OutrasNotasItensNumeroSerie
                .Where(numeroSerie => numeroSerie.CodigoNota == codigoNota
                    && numeroSerie.CodigoMaterial == codigoMaterial).Select(numeroSerie => numeroSerie.CodigoItem).Max(m => (int?)m);
        }

        /// <summary>
        /// The sequence is written to CodigoItem and counted per CodigoEntrada and material,
        /// following the same max-plus-one rule as the other two inserts.
        /// </summary>
        public void InserirNumeroSerie(OrdemProducaoItemNumeroSerie numeroSerie)
        {
            _contexto.OrdemProducaoItemNumeroSerie
                .Value(s => s.CodigoEntrada, numeroSerie.CodigoEntrada)
                .Value(s => s.CodigoItem, UltimoRegistroOrdemProducao(numeroSerie.CodigoEntrada, numeroSerie.CodigoMaterial).GetValueOrDefault() + 1)
                .Value(s => s.CodigoItemNota, numeroSerie.CodigoItemNota)
                .Value(s => s.CodigoMaterial, numeroSerie.CodigoMaterial)
                .Value(s => s.CodigoUsuario, numeroSerie.CodigoUsuario)
                .Value(s => s.CodigoUsuarioAtualizou, numeroSerie.CodigoUsuarioAtualizou)
                .Value(s => s.DataAtualizacao, numeroSerie.DataAtualizacao)
                .Value(s => s.DescricaoMaterial, numeroSerie.DescricaoMaterial)
                .Value(s => s.DescricaoNumeroSerie, numeroSerie.DescricaoNumeroSerie)
                .Value(s => s.DescricaoUnidade, numeroSerie.DescricaoUnidade)
                .Value(s => s.DataCadastro, numeroSerie.DataCadastro)
                .Value(s => s.NumeroQuantidade, numeroSerie.NumeroQuantidade)
                .Value(s => s.Observacao, numeroSerie.Observacao)
                .Insert();
        }

        /// <summary>
        /// Returns null when the production entry has no serial numbers yet for this material,
        /// which the insert turns into a first value of 1.
        /// </summary>
        private int? UltimoRegistroOrdemProducao(int codigoEntrada, int codigoMaterial)
        {
            return _contexto.OrdemProducaoItemNumeroSerie
                .Where(numeroSerie => numeroSerie.CodigoEntrada == codigoEntrada
                    && numeroSerie.CodigoMaterial == codigoMaterial).Select(numeroSerie => numeroSerie.CodigoItem).Max(m => (int?)m);
        }
    }
}
