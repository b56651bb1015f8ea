/*
 * Reads and updates the "outras notas" records through one shared database context. It looks up a
 * note, its items, export items, import declaration and import information, and derives sums and
 * flags by joining items with material natures. The constructor hands the same context to a
 * FaturamentoServicoBusca, so both work on one context. Writes go through the context's Atualizar,
 * a hand-built UPDATE statement, or a bulk insert. The armament sequence method gets its starting
 * counter from FaturamentoServicoBusca and writes each item through the raw UPDATE method.
 */
using System;
using System.Collections.Generic;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.Entities.Contabilidade;
using Material = Mivorio.Empresarial.BD.Tabelas.Material;

namespace Mivorio.Empresarial.Repositorio.Faturamentos.OutrasNotas
{
    public class BuscarOutrasNotasServico
    {
        private readonly BancoContextoBase _contexto;
        private readonly FaturamentoServicoBusca _faturamentoServicoBusca;

        public BuscarOutrasNotasServico(BancoContexto bancoContexto)
        {
            _contexto = bancoContexto;
            _faturamentoServicoBusca = new FaturamentoServicoBusca(bancoContexto);
        }

        /// <summary>
        /// Returns the materials of the note's items that lack a brand or an identification code,
        /// or whose armament control code is 0. It yields one entry per matching item, so a
        /// material used on two items appears twice.
        /// </summary>
        public List<Material> BuscarItensOutrasNotasValidacaoGuiaTrafego(int codigoLancamento)
        {
            var retorno = (from outrasNotasItens in _contexto.OutrasNotasItens
                           from material in _contexto.Materiais.Where(w => w.Codigo == outrasNotasItens.CodigoProduto)
                           where outrasNotasItens.CodigoNota == codigoLancamento && (material.CodigoMarca == null || material.CodigoIdentificacao == null || material.CodigoControleArmamento == 0)
                           select material).ToList();

            return retorno;
        }

        public OutrasNotasEmitidas BuscarOutrasNotas(long codigoNota)
        {
            var retornoNotas = from lancamento in _contexto.OutrasNotas
                               where lancamento.Codigo == codigoNota
                               select lancamento;

            // FirstOrDefault gives null when no note has this code, so callers must check before
            // use.
            return retornoNotas.FirstOrDefault();
        }

        public OutrasNotasItens BuscarOutrasNotasItem(long codigoNota, int codigoItem)
        {
            var retornoNotas = from lancamento in _contexto.OutrasNotasItens
                               where lancamento.CodigoNota == codigoNota
                                     && lancamento.CodigoItem == codigoItem
                               select lancamento;

            return retornoNotas.FirstOrDefault();
        }

        public List<OutrasNotasItens> BuscarTodosItensOutrasNotas(long codigoNota)
        {
            var retornoNotas = from lancamento in _contexto.OutrasNotasItens
                where lancamento.CodigoNota == codigoNota
                select lancamento;

            return retornoNotas.ToList();
        }

        public List<OutrasNotasItensExportacao> BuscarOutrasNotasItensExportacao(long codigoNota)
        {
            var retornoNotas = from lancamento in _contexto.OutrasNotasItensExportacao
                where lancamento.CodigoNota == codigoNota
                select lancamento;

            return retornoNotas.ToList();
        }

        public decimal BuscarValorDeSomaICMSDesoneradoNoTotalDaNota(int codigoNota)
        {
            // The inner join drops items whose CodigoCme has no nature. Only items whose CFOP
            // description starts with "3" are summed, and only when their nature has both
            // SomarICMSTotalNf and IcmsDesonerado set.
            var retorno = (from itens in _contexto.OutrasNotasItens
                           join natureza in _contexto.NaturezasMateriais
                           on itens.CodigoCme equals natureza.Codigo
                           where itens.CodigoNota == codigoNota
                                 && itens.DescricaoCfop.Substring(0, 1) == "3"
                                 && natureza.SomarICMSTotalNf &&
                                 natureza.IcmsDesonerado
                           select itens.ValorIcmsDesonerado).Sum();

            return retorno;
        }

        public void AtualizarItemOutrasNotas(OutrasNotasItens item)
        {
            _contexto.Atualizar(item);
        }

        public void AtualizarItemOutrasNotasSomenteNumeroSequencialArmamento(OutrasNotasItens item)
        {
            // Changes only NR_SEQUENCIAL_ARMAMENTO on the row matched by note code and item
            // Codigo. AtualizarItemOutrasNotas instead saves the whole entity. The values are
            // written straight into the SQL text, and each AppendLine ends its line so the clauses
            // stay separated.
            var sql = new StringBuilder();

            sql.AppendLine($"UPDATE TBL_NOTAS_EMITIDAS_ITENS ");
            sql.AppendLine($"SET NR_SEQUENCIAL_ARMAMENTO = {item.SequencialArmamento} ");
            sql.AppendLine($"WHERE CD_NOTA = {item.CodigoNota}");
            sql.AppendLine($"AND CD_ID = {item.Codigo}");

            _contexto.ExecutarComando(sql.ToString());
        }

        public void AtualizarOutrasNotas(OutrasNotasEmitidas lancamento)
        {
            _contexto.Atualizar(lancamento);
        }

        public void AtualizarOutrasNotasItensSequencialArmamento(int codigoNota, int codigoEmpresa)
        {
            // The value returned here is given to the first unnumbered item. For example, with 10
            // and three items lacking a sequence, they get 10, 11 and 12 in list order.
            int contador = _faturamentoServicoBusca.ObterUltimoNumeroSequencialArmamento(codigoEmpresa);
            // Only items of this note whose material has armament control code 1 are taken.
            var itens = (from outrasNotasItens in _contexto.OutrasNotasItens
                where outrasNotasItens.CodigoNota == codigoNota
                from material in _contexto.Materiais.Where(w => w.Codigo == outrasNotasItens.CodigoProduto)
                where material.CodigoControleArmamento == 1
                select outrasNotasItens).ToList();

            // Items that already have a sequential number keep it, and the counter advances only
            // for the null ones.
            itens.Where(x => x.SequencialArmamento == null)
                .ToList()
                .ForEach(x => x.SequencialArmamento = contador++);

            // Every selected item is written back, including those whose number was already set,
            // each with its own UPDATE command.
            itens.ForEach(AtualizarItemOutrasNotasSomenteNumeroSequencialArmamento);
        }

        public DeclaracaoImportacao ObterDeclaracaoImportacao(int codigoDeclaracaoImportacao, int codigoEmpresa, int codigoFilial)
        {
            var retornoDeclaracao = from declaracao in _contexto.DeclaracaoImportacao
                where declaracao.Codigo == codigoDeclaracaoImportacao
                      && declaracao.CodigoEmpresa == codigoEmpresa
                      && declaracao.CodigoFilial == codigoFilial
                select declaracao;

            return retornoDeclaracao.FirstOrDefault();
        }

        public OutrasNotasInformacoesImportacao BuscarInformacaoImportacao(int codigoNota)
        {
            var retornoDeclaracao = from declaracao in _contexto.InformacaoImportacao
                where declaracao.CodigoNota == codigoNota
                select declaracao;

            return retornoDeclaracao.FirstOrDefault();
        }

        public bool SomarAfrmmTotalNotaFiscal(int codigoNota)
        {
            // Returns the SomaAfrmmTotalNota flag of the first joined item's nature, or false when
            // no item of the note has a matching nature. Other items' flags are not checked.
            var retorno = (from outrasNotasItens in _contexto.OutrasNotasItens
                           join natureza in _contexto.NaturezasMateriais
                           on outrasNotasItens.CodigoCme equals natureza.Codigo
                           where outrasNotasItens.CodigoNota == codigoNota
                           select natureza.SomaAfrmmTotalNota).FirstOrDefault();

            return retorno;
        }

        public OutrasNotasEmitidasItensDeclaracaoImportacao BuscarDeclaracaoImportacaoItens(int codigoNota)
        {
            // The filter compares the record's Codigo, not a note column, with codigoNota.
            var retornoDeclaracao = from declaracaoImportacao in _contexto.OutrasNotasItensDeclaracaoImportacao
                where declaracaoImportacao.Codigo == codigoNota
                select declaracaoImportacao;

            return retornoDeclaracao.FirstOrDefault();
        }

        public void InserirItensExportacaoOutrasNotas(int codigoLancamento, string chaveNfe)
        {
            // Reads NotaFiscalItens by CodigoLancamento and builds NotasVendaItensExportacao rows
            // from them, not OutrasNotasItens rows.
            var itensNota = _contexto.BuscarTodosRegistros<NotaFiscalItens>(item => item.CodigoLancamento == codigoLancamento).ToList();

            var outrasNotasItensExportacao = new List<NotasVendaItensExportacao>();
            var numeroItem = 1;

            foreach (var itemNota in itensNota)
            {
                // Runs one query per item and expects a Cme to exist for each item's code before
                // reading Exportacao.
                var cme = _contexto.BuscarTodosRegistros<Cme>(item => item.CodigoCme == itemNota.CodigoCme).FirstOrDefault();

                if (cme.Exportacao)
                {
                    var outrasNotasItens = new NotasVendaItensExportacao
                    {
                        CodigoLancamento = codigoLancamento,
                        CodigoItemNotaFiscal = numeroItem++,
                        CodigoItem = itemNota.CodigoItem,
                        NumeroDeclaracao = string.Empty,
                        NumeroNre = string.Empty,
                        NumeroChNfe = chaveNfe,
                        NumeroQuantidadeExportacao = itemNota.Quantidade,
                        DataCadastro = DateTime.Now,
                        DataAtualizacao = DateTime.Now
                    };

                    outrasNotasItensExportacao.Add(outrasNotasItens);
                }
            }
            // A single bulk insert runs after the loop. When no item is for export, it receives an
            // empty list.
            _contexto.InserirVariosRegistros(outrasNotasItensExportacao);
        }
    }
}
