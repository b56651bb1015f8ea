/*
 * Looks up and updates billing records through one injected database context, mostly with LINQ
 * queries that return the first match or a list filtered by launch code. Most methods only read.
 * The two update methods and the export-item insert hand their work to the context. A few reads do
 * more: the service-note lookup fills its tax rule fields from the linked material row, and the
 * base-CNPJ lookup goes from payment method to current account to financial entity. Only the
 * constructor sets the context. No method depends on another having been called first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Configuracoes;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.Faturamento.Outras_Notas;
using Mivorio.Empresarial.Utilitarios;
using PagamentoParcelaNotaFiscal = Mivorio.Empresarial.Entities.Faturamento.NotaFiscal.PagamentoParcelaNotaFiscal;
using ContaCorrente = Mivorio.Empresarial.BD.Tabelas.Finaceiro.ContaCorrente;
using FinanceiroFormaPagamento = Mivorio.Empresarial.BD.Tabelas.Finaceiro.FinanceiroFormaPagamento;
using NotaFiscal = Mivorio.Empresarial.BD.Tabelas.NotaFiscal;
using NotaFiscalServico = Mivorio.Empresarial.BD.Tabelas.NotaFiscalServico;

namespace Mivorio.Empresarial.Repositorio.Faturamentos
{
    /// <summary>
    /// Groups the billing lookups and writes over one shared context, so every query and write made
    /// by an instance goes through the same context object.
    /// </summary>
    public class BuscaFaturamentoServico
    {
        /// <summary>
        /// Set only in the constructor and read by every method.
        /// </summary>
        private readonly BancoContextoBase _contexto;

        public BuscaFaturamentoServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        /// <summary>
        /// Matches on both company and branch. It returns the first matching configuration, or null
        /// when that pair has none.
        /// </summary>
        public ConfiguracaoFaturamento ObterConfiguracoes(int codigoEmpresa, int codigoFilial)
        {
            return
                _contexto.ConfiguracoesFaturamento.Where(configuracaoFaturamento => configuracaoFaturamento.CodigoEmpresa == codigoEmpresa)
                    .Where(configuracaoFaturamento => configuracaoFaturamento.CodigoFilial == codigoFilial)
                    .FirstOrDefault();
        }

        public NotaFiscal ObterNotaFiscal(int codigoLancamento)
        {
            return
                _contexto.NotasSaida.Where(nota => nota.Codigo == codigoLancamento).FirstOrDefault();
        }
        public List<PagamentoParcelaNotaFiscal> ObterParcelasNotaFiscal(int codigoLancamento)
        {
            return
                _contexto.ParcelaNotaFiscals
                    .Where(parcela => parcela.CodigoLancamento == codigoLancamento).ToList();
        }

        /// <summary>
        /// Builds a service-note result in two queries. First it finds the row by launch and item
        /// code. Then it loads the material whose code equals that row's service code and copies
        /// fourteen tax rule fields from the material onto the note. The returned object therefore
        /// carries the material's rules in place of whatever the note row held for those fields.
        /// </summary>
        public NotaFiscalServico ObterNotaFiscalServico(int codigoLancamento, int codigoItem)
        {
            var notaFiscalServico = _contexto.NotasSaidaServico
                .Where(notaServico => notaServico.CodigoLancamento == codigoLancamento && notaServico.CodigoItem == codigoItem)
                .FirstOrDefault();

            var baseServico = _contexto.Materiais
                .Where(notaServico => notaServico.Codigo == notaFiscalServico.CodigoServico)
                .FirstOrDefault();

            // The copy goes field by field because the material and note properties have different
            // names, for example RegraBaseCalculoCsll becomes RegraBaseCsll.
            notaFiscalServico.RegraBaseCsll = baseServico.RegraBaseCalculoCsll;
            notaFiscalServico.RegraBaseInss = baseServico.RegraBaseINss;
            notaFiscalServico.RegraBaseIrrf = baseServico.RegraBaseIrrf;
            notaFiscalServico.RegraBaseIss = baseServico.RegraBaseIss;
            notaFiscalServico.RegraValorCofinsRetido = baseServico.RegraValorCofinsRetido;
            notaFiscalServico.RegraValorCsll = baseServico.RegraValorCsll;
            notaFiscalServico.RegraValorCsllRetido = baseServico.RegraValorCsslRetido;
            notaFiscalServico.RegraValorInss = baseServico.RegraValorInss;
            notaFiscalServico.RegraValorInssRetido = baseServico.RegraValorInssRetido;
            notaFiscalServico.RegraValorIrrf = baseServico.RegraValorIrrf;
            notaFiscalServico.RegraValorIrrfRetido = baseServico.RegraValorIrrfRetido;
            notaFiscalServico.RegraValorIss = baseServico.RegraValorIss;
            notaFiscalServico.RegraValorIssRetido = baseServico.RegraValorIssRetido;
            notaFiscalServico.RegraValorPisRetido = baseServico.RegraValorPisRetido;

            return notaFiscalServico;
        }

        /// <summary>
        /// Both filters must match, so launch 10 and item 2 return only item 2 of launch 10, or
        /// null if it is absent.
        /// </summary>
        public NotaFiscalItens ObterItemNotaFiscal(int codigoLancamento, int codigoItem)
        {
            return
                _contexto.NotasSaidaItem.Where(notaItem => notaItem.CodigoLancamento == codigoLancamento)
                    .Where(notaItem => notaItem.CodigoItem == codigoItem)
                    .FirstOrDefault();

        }
        public List<NotaFiscalItens> ObterItensNotaFiscal(int codigoLancamento)
        {
            return
                _contexto.NotasSaidaItem.
                    Where(notaItem => notaItem.CodigoLancamento == codigoLancamento)
                    .ToList();
        }

        public OrdemServico ObterOrdemServico(int codigoLancamento)
        {
            return _contexto.OrdemServico
                .Where(ordemServico => ordemServico.Codigo == codigoLancamento)
                .FirstOrDefault();
        }

        /// <summary>
        /// Both update methods pass the entity straight to the context and add no checks of their
        /// own.
        /// </summary>
        public void AtualizarNotaFiscal(NotaFiscal nota)
        {
            _contexto.Atualizar(nota);
        }
        public void AtualizarNotaFiscalServico(NotaFiscalServico nota)
        {
            _contexto.Atualizar(nota);
        }
        /// <summary>
        /// The note stores its series code as a string, so it is parsed to an integer to match the
        /// series key. The result is null when the launch code has no note or no matching series.
        /// </summary>
        public SerieNota ObterSerieNota(int codigoLancamento)
        {
            return (from serieNota in _contexto.Series
                    join nota in _contexto.NotasSaida on serieNota.Codigo equals int.Parse(nota.CodigoSerieNota)
                    where nota.Codigo == codigoLancamento
                    select serieNota
                    ).FirstOrDefault();
        }

        /// <summary>
        /// Works like ObterSerieNota, but takes the series code from the other-notes table instead
        /// of the outbound notes table.
        /// </summary>
        public SerieNota ObterSerieOutrasNotas(int codigoLancamento)
        {
            return (from serieNota in _contexto.Series
                    join nota in _contexto.OutrasNotas on serieNota.Codigo equals int.Parse(nota.CodigoSerieNota)
                    where nota.Codigo == codigoLancamento
                    select serieNota
                ).FirstOrDefault();
        }

        /// <summary>
        /// Despite its name, this returns the whole series row for the given series code, not just
        /// one field.
        /// </summary>
        public SerieNota ObterCodigoSintegraSerieNota(int codigoSerie)
        {
            return _contexto.Series.Where(serieNota => serieNota.Codigo == codigoSerie).FirstOrDefault();
        }

        /// <summary>
        /// Joins the launch's service lines to their materials and takes the incentive flag from
        /// the first row found. When the launch has no service lines the result is the bool
        /// default, false.
        /// </summary>
        public bool ObterIncentivoFiscalNotaServico(int codigoLancamento)
        {
            return
                (from notaServico in _contexto.NotasSaidaServico
                 join material in _contexto.Materiais on notaServico.CodigoServico equals material.Codigo
                 where notaServico.CodigoLancamento == codigoLancamento
                 select material.IncentivoFiscal).FirstOrDefault();
        }

        public NotasVendaInformacoesExportacao BuscarInformacaoExportacao(int codigoLancamento)
        {
            return _contexto.InformacaoExportacao
                .Where(declaracao => declaracao.CodigoLancamento == codigoLancamento)
                .FirstOrDefault();
        }

        /// <summary>
        /// Builds one export row per source item and inserts them all in a single call at the end.
        /// The item code on the invoice rises by one for each row, while CodigoItem stays fixed at
        /// ultimoCodigoItemRegistrado for every row. For example, with codigoItemNotaFiscal 5 and
        /// three source items, the rows get codes 5, 6 and 7, and all share the same CodigoItem.
        /// </summary>
        public void InserirItensExportacaoNotasVenda(List<OutrasNotasItensExportacao> itensControleExportacaoOutrasNotas, int codigoLancamento, int codigoItemNotaFiscal, int ultimoCodigoItemRegistrado)
        {
            var listaInserir = new List<NotasVendaItensExportacao>();
            var codigoItemExportacao = ultimoCodigoItemRegistrado;

            foreach (var exportacao in itensControleExportacaoOutrasNotas)
            {
                var notasItensEximportacao = new NotasVendaItensExportacao()
                {
                    CodigoLancamento = codigoLancamento,
                    CodigoItemNotaFiscal = codigoItemNotaFiscal++,
                    CodigoItem = codigoItemExportacao,
                    NumeroDeclaracao = exportacao.NumeroDeclaracao,
                    NumeroNre = exportacao.NumeroNre,
                    NumeroChNfe = exportacao.NumeroChNfe,
                    NumeroQuantidadeExportacao = exportacao.NumeroQuantidadeExportacao,
                    DataCadastro = DateTime.Now,
                    DataAtualizacao = DateTime.Now
                };
                
                listaInserir.Add(notasItensEximportacao);
            }
            _contexto.InserirVariosRegistros(listaInserir);
        }

        /// <summary>
        /// Matches the electronic key exactly, with no trimming or reformatting of the string
        /// passed in.
        /// </summary>
        public NotaFiscal ObterNotaFiscalPelaChave(string chave)
        {
            return _contexto.NotasSaida.Where(nota => nota.ChaveEletronica == chave).FirstOrDefault();
        }

        public OutrasNotasEmitidas ObterOutrasNotas(int codigoLancamento)
        {
            return _contexto.OutrasNotas.Where(nota => nota.Codigo == codigoLancamento).FirstOrDefault();
        }

        /// <summary>
        /// The note's document-type code is converted to an integer to match the type key. The
        /// first matching type is returned, or null.
        /// </summary>
        public TipoDocumento ObterTipoDocumentoOutrasNotas(int codigoLancamento)
        {
            return (from tipoDocumento in _contexto.TiposDocumento
                    join nota in _contexto.OutrasNotas on tipoDocumento.Codigo equals Convert.ToInt32(nota.CodigoTipoDocumento)
                    where nota.Codigo == codigoLancamento
                    select tipoDocumento).FirstOrDefault();
        }

        public List<OutrasNotasItens> ObterItensOutrasNotas(int codigoLancamento)
        {
            return
                _contexto.OutrasNotasItens.
                    Where(notaItem => notaItem.CodigoNota == codigoLancamento).ToList();
        }

        public OutrasNotasItensReferenciados ObterItemNotaReferenciada(int codigoLancamento, int codigoItem)
        {
            return _contexto.OutrasNotasItensReferenciados.Where(notaItem => notaItem.CodigoNota == codigoLancamento).Where(notaItem => notaItem.CodigoItem == codigoItem).FirstOrDefault();
        }

        /// <summary>
        /// The join uses the launch code on both sides, so every payment row pairs with every
        /// parcel row of that launch. Two payment rows and three parcels give six results.
        /// </summary>
        public List<Parcela> ObterFormaPagamento(int codigoLancamento)
        {
            return (from formaPagamento in _contexto.PagamentoNotaFiscais
                    join parcela in _contexto.NotaSaidaParcela on formaPagamento.CodigoLancamento equals parcela.CodigoLancamento
                    where formaPagamento.CodigoLancamento == codigoLancamento
                    select new Parcela
                    {
                        // The payment type is cast to its integer value. The amount and number
                        // become strings, and the due date is formatted as a two-digit day,
                        // two-digit month and four-digit year, separated by slashes.
                        NumeroTipoPagamento = (int)formaPagamento.TipoPagamento,
                        ValorParcela = parcela.ValorParcela.ToString(),
                        NumeroParcela = parcela.NumeroParcela.ToString(),
                        DataVencimento = parcela.DataVencimento.ToString("dd/MM/yyyy")
                    }).ToList();
        }

        /// <summary>
        /// Returns a list, even though the filter is on the note's own code.
        /// </summary>
        public List<NotaFiscal> ObterInformacoesNotaFaturamento(int codigoLancamento)
        {
            return _contexto.NotasSaida.Where(notaItem => notaItem.Codigo == codigoLancamento).ToList();
        }

        public FinanceiroFormaPagamento ObterFinanceiroFormaPagamento(int codigoFormaPagamento)
        {
            return _contexto.FinanceiroFormasPagamentos.Where(formaPag => formaPag.CodigoFormaPagamento == codigoFormaPagamento).FirstOrDefault();
        }

        /// <summary>
        /// Returns the methods whose code appears in the given list. Duplicate codes in the list do
        /// not duplicate rows, and an empty list returns no rows.
        /// </summary>
        public List<FinanceiroFormaPagamento> ObterRegistrosFinanceiroFormaPagamento(List<int> listaCodigoFormaPagamento)
        {
            return _contexto.FinanceiroFormasPagamentos.Where(x => listaCodigoFormaPagamento.Contains(x.CodigoFormaPagamento)).ToList();
        }

        /// <summary>
        /// Chains the payment-method lookup with the private entity lookup. Either step can end
        /// with an empty string: when the payment method is missing or has no current account (code
        /// 0), or when the entity or its number is missing.
        /// </summary>
        public string ObterCnpjBasePsp(int codigoFormaPagamento)
        {
            var formaPagamento = ObterFinanceiroFormaPagamento(codigoFormaPagamento);

            if (formaPagamento == null || formaPagamento.CodigoContaCorrente == 0)
            {
                return "";
            }

            var cnpjPsp = ObterCnpjEntidadeFinanceiraContaCorrente(formaPagamento.CodigoContaCorrente);

            // The number is passed through the project's CNPJ/CPF formatting-removal helper before
            // it is cut.
            cnpjPsp = cnpjPsp.RemoverFormatacaoCnpjCpf();

            //O primeiro CNPJ deverá ser o CNPJ base (os 8 primeiros dígitos) do PSP ou da credenciadora de cartão.

            return cnpjPsp.Length < 8 ? cnpjPsp : cnpjPsp.Substring(0, 8);
        }

        public ContaCorrente ObterContaCorrente(int codigoContaCorrente)
        {
            return _contexto.ContasCorrente.Where(conta => conta.Codigo == codigoContaCorrente).FirstOrDefault();
        }

        /// <summary>
        /// The fully qualified type name separates this table's payment entity from the aliased
        /// types at the top of the file.
        /// </summary>
        public List<BD.Tabelas.Faturamento.NotaFiscal.PagamentoNotaFiscal> ObterFormaPagamentoNota(int codigoLancamento)
        {
            return _contexto.PagamentoNotaFiscais.Where(pagamento => pagamento.CodigoLancamento == codigoLancamento).ToList();
        }

        public List<NotaEmitidaFormaPagamento> ObterFormaPagamentoOutrasNotas(int codigoLancamento)
        {
            return _contexto.PagamentoOutrasNotas.Where(pagamento => pagamento.CodigoLancamento == codigoLancamento).ToList();
        }

        /// <summary>
        /// Matches only on launch code, so it returns every parcel of that other-note launch in
        /// whatever order the query yields.
        /// </summary>
        public List<PagamentoParcelaOutrasNotas> ObterParcelasOutrasNotas(int codigoLancamento)
        {
            return
                _contexto.PagamentoParcelaOutrasNotas
                    .Where(parcela => parcela.CodigoLancamento == codigoLancamento).ToList();
        }
        #region Documento de entrada

        public BD.Tabelas.Faturamento.DCe.Dce ObterDce(int codigoLancamento)
        {
            return _contexto.Dce.Where(Dce => Dce.Codigo == codigoLancamento).FirstOrDefault();
        }

        public List<BD.Tabelas.Faturamento.DCe.DceItens> ObterItensDce(int codigoLancamento)
        {
            return _contexto.DceItens.Where(dceItem => dceItem.CodigoLancamento == codigoLancamento).ToList();
        }

        /// <summary>
        /// Filters on Codigo rather than CodigoLancamento, so the launch code passed in is compared
        /// with each row's Codigo.
        /// </summary>
        public List<BD.Tabelas.Faturamento.DCe.DceEntidadesAutorizadas> ObterEntidadeAutorizadasDce(int codigoLancamento)
        {
            return _contexto.DceEntidadesAutorizadas.Where(DceEntidadesAutorizadas => DceEntidadesAutorizadas.Codigo == codigoLancamento).ToList();
        }

        /// <summary>
        /// Needs both the launch code and the item code to match. It returns null if either does
        /// not match.
        /// </summary>
        public BD.Tabelas.Faturamento.DCe.DceItens ObterItemDce(int codigoLancamento, int codigoItem)
        {
            return
                _contexto.DceItens.Where(dceItem => dceItem.CodigoLancamento == codigoLancamento)
                    .Where(dceItem => dceItem.CodigoItem == codigoItem)
                    .FirstOrDefault();
        }

        public BD.Tabelas.Faturamento.DCe.DceConfiguracoes ObterConfiguracoesDce(int codigoEmpresa, int codigoFilial)
        {
            return
                _contexto.DceConfiguracoes.Where(configuracaoDce => configuracaoDce.CodigoEmpresa == codigoEmpresa)
                    .Where(configuracaoDce => configuracaoDce.CodigoFilial == codigoFilial)
                    .FirstOrDefault();
        }

        /// <summary>
        /// Keeps only rows whose origin is exactly the literal "OUTRAS", in addition to matching
        /// the launch code.
        /// </summary>
        public List<NotasReferenciadasGovernamental> ObterNotasGovernamentaisReferenciadas(int codigoLancamento)
        {
            return _contexto.NotasReferenciadasGovernamental
                        .Where(nota => nota.Codigo == codigoLancamento)
                        .Where(nota => nota.Origem == "OUTRAS")
                        .ToList();
        }

        #endregion

        /// <summary>
        /// Joins the current account to its financial entity to read the entity's CPF/CNPJ number.
        /// The ?? turns both "no row" and a null number into an empty string, so ObterCnpjBasePsp
        /// can always call string methods on the result.
        /// </summary>
        private string ObterCnpjEntidadeFinanceiraContaCorrente(int codigoContaCorrente)
        {
            return (from conta in _contexto.ContasCorrente
                    join entidade in _contexto.Entidades on conta.CodigoEntidadeFinanceira equals entidade.Codigo
                    where conta.Codigo == codigoContaCorrente
                    select entidade.NumeroCPFCNPJ).FirstOrDefault() ?? "";
        }
    }
}
