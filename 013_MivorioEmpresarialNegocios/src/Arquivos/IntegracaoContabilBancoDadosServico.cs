/*
 * Computes the amounts that accounting export needs for three kinds of invoice records: purchase
 * notes, sales notes (goods items plus service lines) and "outras notas". Each public method loads
 * one record by its code through a private query builder that eagerly fetches the child rows and
 * their NaturezaMaterial. It then keeps only child rows whose NaturezaMaterial has
 * IntegrarContabilidade set, and derives a header total, a discount or one item's share of a
 * header charge. Header charges (other expenses, freight, discount, insurance) are split across
 * the kept rows by UtilitarioTexto.DistribuirProporcionalmente, weighted by each row's ValorTotal,
 * and the result list is read by position. No state is shared between calls except the database
 * context, so methods can be called in any order and each one issues its own query.
 */
namespace Mivorio.Empresarial.Negocios.Arquivos
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using LinqToDB;
    using Mivorio.Empresarial.BD;
    using Mivorio.Empresarial.BD.Tabelas;
    using Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa;
    using Mivorio.Empresarial.Utilitarios;
    using UtilitarioTexto = Utilitarios.UtilitarioTexto;

    public class IntegracaoContabilBancoDadosServico
    {
        #region Propriedades

        /// <summary>
        /// Database context injected by the constructor; every query in the class goes through it,
        /// and the class never disposes or replaces it.
        /// </summary>
        private readonly BancoContexto _contexto;

        #endregion

        #region Construtores

        /// <summary>
        /// The context is stored as given, with no null check, so a null here only fails later on
        /// the first query.
        /// </summary>
        public IntegracaoContabilBancoDadosServico(BancoContexto contexto)
        {
            _contexto = contexto;
        }

        #endregion

        #region Métodos

        #region Nota de Compra

        /// <summary>
        /// Returns the accounting value of a purchase note: the per-item amounts of the integrated
        /// items, plus the ICMS-ST credit, minus retentions when the supplier entity allows it.
        /// Returns 0 when the note does not exist or none of its items is integrated.
        /// </summary>
        public decimal CalcularValorContabilCabecalhoNotaCompra(int codigoLancamento)
        {
            // FirstOrDefault runs the eager-loading query; at most one note is expected for a
            // code.
            NotaCompra notaCompra = BuscarLancamentoNotaCompra(codigoLancamento).FirstOrDefault();

            if (notaCompra is null)
            {
                return 0.00m;
            }

            // Only items whose NaturezaMaterial is flagged for integration take part, and their
            // order here fixes the positions used by every distributed list below.
            List<NotaCompraItens> notaCompraItens = notaCompra.NotasComprasItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).ToList();

            if (notaCompraItens.Count == 0)
            {
                return 0.00m;
            }

            // Retention rows are kept only when their Codigo equals the Codigo of one of the
            // integrated items, so retentions of non-integrated items are ignored.
            List<NotaCompraItensRetido> notaCompraRetidos = notaCompra.NotasComprasItensRetidos.Where(x => notaCompraItens.Select(y => y.Codigo).Contains(x.Codigo)).ToList();

            // ICMS-ST is added back only for items whose NaturezaMaterial has CreditaIcmsSt; other
            // items contribute nothing to this credit.
            decimal valorCreditoIcmsSt = notaCompraItens.Where(x => x.NaturezaMaterial.CreditaIcmsSt).Sum(x => x.ValorIcmsSt);

            // Retentions are subtracted only when both DescontarRetencaoTotalNota and
            // DescontarRetencaoFornecedorTotalNota are true on the entity and at least one
            // matching retention exists; the deducted amount is the sum of INSS, ISSQN, IRRF, PIS,
            // COFINS and CSLL across those rows.
            decimal valorTotalRetido = notaCompra.Entidade.DescontarRetencaoTotalNota && notaCompra.Entidade.DescontarRetencaoFornecedorTotalNota && notaCompraRetidos != null && notaCompraRetidos.Count > 0 ? notaCompraRetidos.Sum(x => x.ValorInss + x.ValorIssQn + x.ValorIrrf + x.ValorPis + x.ValorCofins + x.ValorCsll) : 0.00m;

            // These ValorTotal figures are the weights for all four header charges, one weight per
            // integrated item in list order.
            IEnumerable<decimal> valoresTotaisNotaCompra = notaCompraItens.Select(x => x.ValorTotal);

            // Each call is made with the same weights, the flag true and 2, so each result list is
            // indexed in step with notaCompraItens.
            List<decimal> valoresOutrasDespesas = UtilitarioTexto.DistribuirProporcionalmente(notaCompra.ValorOutras, valoresTotaisNotaCompra, true, 2);

            List<decimal> valoresFreteNf = UtilitarioTexto.DistribuirProporcionalmente(notaCompra.ValorFrete, valoresTotaisNotaCompra, true, 2);

            List<decimal> valoresDesconto = UtilitarioTexto.DistribuirProporcionalmente(notaCompra.ValorDesconto, valoresTotaisNotaCompra, true, 2);

            List<decimal> valoresSeguro = UtilitarioTexto.DistribuirProporcionalmente(notaCompra.ValorSeguro, valoresTotaisNotaCompra, true, 2);

            // Writes each item's share onto the loaded entities in memory, overwriting whatever
            // the database held, so the sum below uses the distributed amounts; nothing in this
            // class saves these changes.
            for (int i = 0; i < notaCompraItens.Count; i++)
            {
                notaCompraItens[i].ValorOutras = valoresOutrasDespesas[i];
                notaCompraItens[i].ValorFreteNf = valoresFreteNf[i];
                notaCompraItens[i].ValorDesconto = valoresDesconto[i];
                notaCompraItens[i].ValorSeguro = valoresSeguro[i];
            }

            // Per item: ValorTotal + IPI + IPI adjustment + freight + FCP-ST + insurance + other
            // expenses + monofasic ICMS − header discount share − item discount. Example: one item
            // with 100 total, 10 IPI, 5 freight share, 2 discount share, 1 item discount and zeros
            // elsewhere gives 112; with an ICMS-ST credit of 8 and retentions of 3 the result is
            // 117.00.
            return decimal.Round(notaCompraItens.Sum(x => x.ValorTotal + x.ValorIpi + x.ValorAjusteIpi + x.ValorFreteNf + x.ValorFcpSt + x.ValorSeguro + x.ValorOutras + x.ValorIcmsMonofasico - x.ValorDesconto - x.ValorDescontoItem) + valorCreditoIcmsSt - valorTotalRetido, 2);
        }

        /// <summary>
        /// Returns the header discount plus the item discounts of integrated items, rounded to 2
        /// places, or 0 when the note is missing. Unlike the per-item methods, the header discount
        /// is taken whole and is not filtered by integration.
        /// </summary>
        public decimal CalcularValorDescontoCabecalhoNotaCompra(int codigoLancamento)
        {
            NotaCompra notaCompra = BuscarLancamentoNotaCompra(codigoLancamento).FirstOrDefault();

            if (notaCompra is null)
            {
                return 0.00m;
            }

            // Only ValorDescontoItem of integrated items is summed here; non-integrated items add
            // nothing.
            decimal valorDescontoItens = notaCompra.NotasComprasItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).Sum(x => x.ValorDescontoItem);

            return decimal.Round(notaCompra.ValorDesconto + valorDescontoItens, 2);
        }

        /// <summary>
        /// Returns one item's total discount: its share of the header discount, distributed over
        /// the integrated items, plus the item's own ValorDescontoItem.
        /// </summary>
        public decimal CalcularValorDescontoItemNotaCompra(int codigoLancamento, int codigoItem)
        {
            NotaCompra notaCompra = BuscarLancamentoNotaCompra(codigoLancamento).FirstOrDefault();

            if (notaCompra is null)
            {
                return 0.00m;
            }

            List<NotaCompraItens> notaCompraItens = notaCompra.NotasComprasItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).ToList();

            if (notaCompraItens.Count() == 0)
            {
                return 0.00m;
            }

            // The weights must be built from the same filtered list as in
            // CalcularValorContabilCabecalhoNotaCompra so that an item's share matches the share
            // used in the header total.
            IEnumerable<decimal> valoresTotaisNotaCompra = notaCompraItens.Select(x => x.ValorTotal);

            // The item's position in the filtered list selects its entry in the distribution
            // result; items are matched by Codigo.
            int indiceItemAtual = notaCompraItens.FindIndex(x => x.Codigo == codigoItem);

            // The distributed share and the item discount are added and then rounded to 2 places.
            return decimal.Round(UtilitarioTexto.DistribuirProporcionalmente(notaCompra.ValorDesconto, valoresTotaisNotaCompra, true, 2)[indiceItemAtual] + notaCompraItens.First(x => x.Codigo == codigoItem).ValorDescontoItem, 2);
        }

        /// <summary>
        /// Returns one integrated item's share of the header freight, weighted by ValorTotal, or
        /// zero when the note is missing or has no integrated items.
        /// </summary>
        public decimal CalcularValorFreteItemNotaCompra(int codigoLancamento, int codigoItem)
        {
            NotaCompra notaCompra = BuscarLancamentoNotaCompra(codigoLancamento).FirstOrDefault();

            if (notaCompra is null)
            {
                return decimal.Zero;
            }

            List<NotaCompraItens> notaCompraItens = notaCompra.NotasComprasItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).ToList();

            if (notaCompraItens.Count() == 0)
            {
                return decimal.Zero;
            }

            IEnumerable<decimal> valoresTotaisNotaCompra = notaCompraItens.Select(x => x.ValorTotal);

            int indiceItemAtual = notaCompraItens.FindIndex(x => x.Codigo == codigoItem);

            // Recomputes the whole distribution and takes only this item's entry, so each call
            // costs one query and one full distribution.
            return decimal.Round(UtilitarioTexto.DistribuirProporcionalmente(notaCompra.ValorFrete, valoresTotaisNotaCompra, true, 2)[indiceItemAtual], 2);
        }

        /// <summary>
        /// Same pattern as the freight method, applied to the header insurance (ValorSeguro).
        /// </summary>
        public decimal CalcularValorSeguroItemNotaCompra(int codigoLancamento, int codigoItem)
        {
            NotaCompra notaCompra = BuscarLancamentoNotaCompra(codigoLancamento).FirstOrDefault();

            if (notaCompra is null)
            {
                return decimal.Zero;
            }

            List<NotaCompraItens> notaCompraItens = notaCompra.NotasComprasItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).ToList();

            if (notaCompraItens.Count() == 0)
            {
                return decimal.Zero;
            }

            IEnumerable<decimal> valoresTotaisNotaCompra = notaCompraItens.Select(x => x.ValorTotal);

            int indiceItemAtual = notaCompraItens.FindIndex(x => x.Codigo == codigoItem);

            return decimal.Round(UtilitarioTexto.DistribuirProporcionalmente(notaCompra.ValorSeguro, valoresTotaisNotaCompra, true, 2)[indiceItemAtual], 2);
        }

        /// <summary>
        /// Same pattern applied to ValorOutras, the header's other expenses.
        /// </summary>
        public decimal CalcularValorDespesaItemNotaCompra(int codigoLancamento, int codigoItem)
        {
            NotaCompra notaCompra = BuscarLancamentoNotaCompra(codigoLancamento).FirstOrDefault();

            if (notaCompra is null)
            {
                return decimal.Zero;
            }

            List<NotaCompraItens> notaCompraItens = notaCompra.NotasComprasItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).ToList();

            if (notaCompraItens.Count() == 0)
            {
                return decimal.Zero;
            }

            IEnumerable<decimal> valoresTotaisNotaCompra = notaCompraItens.Select(x => x.ValorTotal);

            int indiceItemAtual = notaCompraItens.FindIndex(x => x.Codigo == codigoItem);

            return decimal.Round(UtilitarioTexto.DistribuirProporcionalmente(notaCompra.ValorOutras, valoresTotaisNotaCompra, true, 2)[indiceItemAtual], 2);
        }

        /// <summary>
        /// Reports whether a purchase note exists and has at least one item whose NaturezaMaterial
        /// is flagged for accounting integration.
        /// </summary>
        public bool ValidarIntegracaoNotaCompra(int codigoLancamento)
        {
            NotaCompra notaCompra = BuscarLancamentoNotaCompra(codigoLancamento).FirstOrDefault();

            if (notaCompra is null)
            {
                return false;
            }

            // Any stops at the first integrated item; an empty item list yields false.
            return notaCompra.NotasComprasItens.Any(x => x.NaturezaMaterial.IntegrarContabilidade);
        }

        /// <summary>
        /// Sums ValorBaseIpi of integrated items without rounding; this method has no check for a
        /// missing note.
        /// </summary>
        public decimal CalcularBaseCalculoIpiNotaCompra(int codigoLancamento)
        {
            NotaCompra notaCompra = BuscarLancamentoNotaCompra(codigoLancamento).FirstOrDefault();

            return notaCompra.NotasComprasItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).Sum(x => x.ValorBaseIpi);
        }

        /// <summary>
        /// Sums ValorIpi of integrated items and rounds to 2 places; the note must exist for this
        /// call.
        /// </summary>
        public decimal CalcularIpiNotaCompra(int codigoLancamento)
        {
            NotaCompra notaCompra = BuscarLancamentoNotaCompra(codigoLancamento).FirstOrDefault();

            return decimal.Round(notaCompra.NotasComprasItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).Sum(x => x.ValorIpi), 2);
        }

        #endregion

        #region Nota de Venda

        /// <summary>
        /// Returns the accounting value of a sales note, combining integrated goods items (NF-e
        /// part) and integrated service lines (NFS-e part). Returns 0 when the note is missing or
        /// neither list has an integrated row.
        /// </summary>
        public decimal CalcularValorContabilCabecalhoNotaVenda(int codigoLancamento)
        {
            NotaFiscal notaFiscal = BuscarLancamentoNotaVenda(codigoLancamento).FirstOrDefault();

            if (notaFiscal is null)
            {
                return 0.00m;
            }

            // Goods items and service lines are filtered separately, and both lists keep their
            // load order for the index arithmetic below.
            List<NotaFiscalItens> notaFiscalItens = notaFiscal.NotasFiscaisItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).ToList();

            List<NotaFiscalServico> notaFiscalServicos = notaFiscal.NotasFiscaisServicos.Where(x => x.NaturezaMaterial.IntegrarContabilidade).ToList();

            // The method continues when either list is non-empty, so a note with only services
            // still gets a value.
            if (notaFiscalItens.Count == 0 && notaFiscalServicos.Count == 0)
            {
                return 0.00m;
            }

            // First requires a ConfiguracaoExportacaoContabil row whose Codigo equals the note's
            // CodigoEmpresa; with no row it throws InvalidOperationException instead of returning
            // 0.
            ConfiguracaoExportacaoContabil configuracaoExportacaoContabil = BuscarConfiguracaoExportacaoContabil(notaFiscal.CodigoEmpresa).First();

            // The ICMS-ST credit applies only to goods items whose NaturezaMaterial has
            // CreditaIcmsSt.
            decimal valorCreditoIcmsSt = notaFiscalItens.Where(x => x.NaturezaMaterial.CreditaIcmsSt).Sum(x => x.ValorIcmsSt);

            // When ExportarNfseValorTotal is 0, the services' ValorDescontoRetencoes are
            // subtracted from the NFS-e part; for any other value no retention is taken off.
            decimal valorTotalRetidoNfse = configuracaoExportacaoContabil.ExportarNfseValorTotal == 0 ? notaFiscalServicos.Sum(x => x.ValorDescontoRetencoes) : 0.00m;

            // Despite its name, this sequence holds only the goods items' totals; freight, other
            // expenses and insurance are weighted over goods items only.
            IEnumerable<decimal> valoresTotaisNotaFiscalServicos = notaFiscalItens.Select(x => x.ValorTotal);

            // Goods totals come first, then service totals, so in the discount distribution
            // positions 0..n−1 are goods and positions from n on are services.
            IEnumerable<decimal> valoresTotaisNotaFiscal = notaFiscalItens.Select(x => x.ValorTotal).Concat(notaFiscalServicos.Select(x => x.ValorTotal));

            List<decimal> valoresOutrasDespesas = UtilitarioTexto.DistribuirProporcionalmente(notaFiscal.ValorOutras, valoresTotaisNotaFiscalServicos, true, 2);

            List<decimal> valoresFreteNf = UtilitarioTexto.DistribuirProporcionalmente(notaFiscal.ValorFrete, valoresTotaisNotaFiscalServicos, true, 2);

            List<decimal> valoresDesconto;

            // Only the discount is spread over goods and services together; the other three
            // charges use the goods-only weights.
            valoresDesconto = UtilitarioTexto.DistribuirProporcionalmente(notaFiscal.ValorDesconto, valoresTotaisNotaFiscal, true, 2);

            List<decimal> valoresSeguro = UtilitarioTexto.DistribuirProporcionalmente(notaFiscal.ValorSeguro, valoresTotaisNotaFiscalServicos, true, 2);

            // Assigns each goods item its four shares in memory, using the first
            // notaFiscalItens.Count positions of the discount list.
            for (int i = 0; i < notaFiscalItens.Count; i++)
            {
                notaFiscalItens[i].ValorOutras = valoresOutrasDespesas[i];
                notaFiscalItens[i].ValorFrete = valoresFreteNf[i];
                notaFiscalItens[i].ValorDesconto = valoresDesconto[i];
                notaFiscalItens[i].ValorSeguro = valoresSeguro[i];
            }

            // Services receive only a discount share, read at offset notaFiscalItens.Count.
            // Example: with 3 goods and 2 services, the second service reads valoresDesconto[4].
            for (int i = 0; i < notaFiscalServicos.Count; i++)
            {
                notaFiscalServicos[i].ValorDesconto = valoresDesconto[i + notaFiscalItens.Count];
            }

            // NF-e part per goods item: ValorTotal + IPI + freight + FCP-ST + insurance + other
            // expenses − discount share − item discount, then plus the ICMS-ST credit.
            decimal totalNfe = notaFiscalItens.Sum(x => x.ValorTotal + x.ValorIpi + x.ValorFrete + x.ValorFcpSt + x.ValorSeguro + x.ValorOutras - x.ValorDesconto - x.ValorDescontoItem) + valorCreditoIcmsSt;

            // NFS-e part per service: ValorTotal − discount share − item discount − other
            // retentions, then minus the retention total chosen above. Example: service total 200,
            // discount share 10, item discount 5, other retentions 4, and 6 retained gives 175.
            decimal totalNfse = notaFiscalServicos.Sum(x => x.ValorTotal - x.ValorDesconto - x.ValorDescontoItem - x.ValorOutrasRetencoes) - valorTotalRetidoNfse;

            return decimal.Round(totalNfe + totalNfse, 2);
        }

        /// <summary>
        /// Returns the header discount plus the item discounts of integrated goods and integrated
        /// services, rounded to 2 places, or 0 when the note is missing.
        /// </summary>
        public decimal CalcularValorDescontoCabecalhoNotaVenda(int codigoLancamento)
        {
            NotaFiscal notaFiscal = BuscarLancamentoNotaVenda(codigoLancamento).FirstOrDefault();

            if (notaFiscal is null)
            {
                return 0.00m;
            }

            decimal valorDescontoItemDf = notaFiscal.NotasFiscaisItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).Sum(x => x.ValorDescontoItem);

            decimal valorDescontoNfse = notaFiscal.NotasFiscaisServicos.Where(x => x.NaturezaMaterial.IntegrarContabilidade).Sum(x => x.ValorDescontoItem);

            return decimal.Round(notaFiscal.ValorDesconto + valorDescontoItemDf + valorDescontoNfse, 2);
        }

        /// <summary>
        /// True when the sales note exists and at least one goods item or one service line is
        /// flagged for integration.
        /// </summary>
        public bool ValidarIntegracaoNotaVenda(int codigoLancamento)
        {
            NotaFiscal notaFiscal = BuscarLancamentoNotaVenda(codigoLancamento).FirstOrDefault();

            if (notaFiscal is null)
            {
                return false;
            }

            bool exibirNotaFiscal = notaFiscal.NotasFiscaisItens.Any(x => x.NaturezaMaterial.IntegrarContabilidade);

            bool exibirServicos = notaFiscal.NotasFiscaisServicos.Any(x => x.NaturezaMaterial.IntegrarContabilidade);

            return exibirNotaFiscal || exibirServicos;
        }

        /// <summary>
        /// Returns one row's total discount on a sales note: its share of the header discount plus
        /// its own ValorDescontoItem. isServico chooses whether codigoItem is looked up among
        /// services (by CodigoId) or among goods items (by Codigo).
        /// </summary>
        public decimal CalcularValorDescontoDetalhamentoItemNotaVenda(int codigoLancamento, int codigoItem, bool isServico)
        {
            NotaFiscal notaFiscal = BuscarLancamentoNotaVenda(codigoLancamento).FirstOrDefault();

            if (notaFiscal is null)
            {
                return 0.00m;
            }

            List<NotaFiscalItens> notaFiscalItens = notaFiscal.NotasFiscaisItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).ToList();

            List<NotaFiscalServico> notaFiscalServicos = notaFiscal.NotasFiscaisServicos.Where(x => x.NaturezaMaterial.IntegrarContabilidade).ToList();

            if (notaFiscalItens.Count() == 0 && notaFiscalServicos.Count() == 0)
            {
                return 0.00m;
            }

            // Same goods-then-services order as in CalcularValorContabilCabecalhoNotaVenda, so the
            // shares agree with the header total.
            IEnumerable<decimal> valoresTotaisNotaFiscal = notaFiscalItens.Select(x => x.ValorTotal).Concat(notaFiscalServicos.Select(x => x.ValorTotal));

            int indiceItemAtual = 0;

            // Services are identified by CodigoId and goods items by Codigo, so the same number
            // can refer to different rows depending on isServico.
            if (isServico)
            {
                indiceItemAtual = notaFiscalServicos.FindIndex(x => x.CodigoId == codigoItem);
            }
            else
            {
                indiceItemAtual = notaFiscalItens.FindIndex(x => x.Codigo == codigoItem);
            }

            // The distribution is computed once over all integrated goods and services, and one
            // entry is then picked by position.
            List<decimal> valoresDesconto = UtilitarioTexto.DistribuirProporcionalmente(notaFiscal.ValorDesconto, valoresTotaisNotaFiscal, true, 2);

            if (isServico)
            {
                // A service's position within its own list is shifted by the number of goods items
                // to reach its entry in the combined list.
                return decimal.Round(valoresDesconto[indiceItemAtual + notaFiscalItens.Count] + notaFiscalServicos.First(x => x.CodigoId == codigoItem).ValorDescontoItem, 2);
            }
            else
            {
                return decimal.Round(valoresDesconto[indiceItemAtual] + notaFiscalItens.First(x => x.Codigo == codigoItem).ValorDescontoItem, 2);
            }
        }

        /// <summary>
        /// Returns a goods item's share of the header freight; services always get 0, matching the
        /// header total where freight is weighted over goods items only.
        /// </summary>
        public decimal CalcularValorFreteDetalhamentoItemNotaVenda(int codigoLancamento, int codigoItem, bool isServico)
        {
            // The service shortcut returns before any database query is made.
            if (isServico)
            {
                return 0.00m;
            }

            NotaFiscal notaFiscal = BuscarLancamentoNotaVenda(codigoLancamento).FirstOrDefault();

            if (notaFiscal is null)
            {
                return 0.00m;
            }

            List<NotaFiscalItens> notaFiscalItens = notaFiscal.NotasFiscaisItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).ToList();

            if (notaFiscalItens.Count() == 0)
            {
                return 0.00m;
            }

            int indiceItemAtual = notaFiscalItens.FindIndex(x => x.Codigo == codigoItem);

            // Weights are the integrated goods items' ValorTotal in load order, the same sequence
            // the header total uses for freight.
            return decimal.Round(UtilitarioTexto.DistribuirProporcionalmente(notaFiscal.ValorFrete, notaFiscalItens.Select(x => x.ValorTotal), true, 2)[indiceItemAtual], 2);
        }

        /// <summary>
        /// Same as the freight method but for the header insurance; services always get 0.
        /// </summary>
        public decimal CalcularValorSeguroDetalhamentoItemNotaVenda(int codigoLancamento, int codigoItem, bool isServico)
        {
            if (isServico)
            {
                return 0.00m;
            }

            NotaFiscal notaFiscal = BuscarLancamentoNotaVenda(codigoLancamento).FirstOrDefault();

            if (notaFiscal is null)
            {
                return 0.00m;
            }

            List<NotaFiscalItens> notaFiscalItens = notaFiscal.NotasFiscaisItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).ToList();

            if (notaFiscalItens.Count() == 0)
            {
                return 0.00m;
            }

            int indiceItemAtual = notaFiscalItens.FindIndex(x => x.Codigo == codigoItem);

            return decimal.Round(UtilitarioTexto.DistribuirProporcionalmente(notaFiscal.ValorSeguro, notaFiscalItens.Select(x => x.ValorTotal), true, 2)[indiceItemAtual], 2);
        }

        /// <summary>
        /// Same as the freight method but for the header's other expenses (ValorOutras); services
        /// always get decimal.Zero.
        /// </summary>
        public decimal CalcularValorDespesasDetalhamentoItemNotaVenda(int codigoLancamento, int codigoItem, bool isServico)
        {
            if (isServico)
            {
                return decimal.Zero;
            }

            NotaFiscal notaFiscal = BuscarLancamentoNotaVenda(codigoLancamento).FirstOrDefault();

            if (notaFiscal is null)
            {
                return decimal.Zero;
            }

            List<NotaFiscalItens> notaFiscalItens = notaFiscal.NotasFiscaisItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).ToList();

            if (notaFiscalItens.Count() == 0)
            {
                return decimal.Zero;
            }

            int indiceItemAtual = notaFiscalItens.FindIndex(x => x.Codigo == codigoItem);

            return decimal.Round(UtilitarioTexto.DistribuirProporcionalmente(notaFiscal.ValorOutras, notaFiscalItens.Select(x => x.ValorTotal), true, 2)[indiceItemAtual], 2);
        }

        /// <summary>
        /// Sums ValorBaseIpi of integrated goods items only, with no rounding; services are not
        /// included and the note must exist.
        /// </summary>
        public decimal CalcularBaseCalculoIpiNotaVenda(int codigoLancamento)
        {
            NotaFiscal notaFiscal = BuscarLancamentoNotaVenda(codigoLancamento).FirstOrDefault();

            return notaFiscal.NotasFiscaisItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).Sum(x => x.ValorBaseIpi);
        }

        /// <summary>
        /// Sums ValorIpi of integrated goods items without rounding, unlike the purchase variant,
        /// which rounds to 2 places.
        /// </summary>
        public decimal CalcularIpiNotaVenda(int codigoLancamento)
        {
            NotaFiscal notaFiscal = BuscarLancamentoNotaVenda(codigoLancamento).FirstOrDefault();

            return notaFiscal.NotasFiscaisItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).Sum(x => x.ValorIpi);
        }

        #endregion

        #region Outras Notas

        /// <summary>
        /// Returns the accounting value of an "outras notas" record. Besides the usual charges, it
        /// adds ICMS-ST credit, PIS and COFINS for flagged naturezas, Valor2 and Funrural, and
        /// subtracts Funrural again when the company configuration requests it.
        /// </summary>
        public decimal CalcularValorContabilCabecalhoOutrasNotas(int codigoLancamento, int codigoEmpresa)
        {
            OutrasNotasEmitidas outrasNotasEmitidas = BuscarLancamentoOutrasNotas(codigoLancamento).FirstOrDefault();

            if (outrasNotasEmitidas is null)
            {
                return 0.00m;
            }

            List<OutrasNotasItens> outrasNotasItens = outrasNotasEmitidas.OutrasNotasItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).ToList();

            if (outrasNotasItens.Count == 0)
            {
                return 0.00m;
            }

            // ICMS-ST is credited only for items whose NaturezaMaterial has CreditaIcmsSt.
            decimal valorCreditoIcmsSt = outrasNotasItens.Where(x => x.NaturezaMaterial.CreditaIcmsSt).Sum(x => x.ValorIcmsSt);

            // PIS is added to the total only for items whose NaturezaMaterial has SomarPisTotalNf;
            // COFINS follows the same rule with SomarCofinsTotalNf.
            decimal valorTotalRetidoPis = outrasNotasItens.Where(x => x.NaturezaMaterial.SomarPisTotalNf).Sum(x => x.ValorPis);

            decimal valorTotalRetidoCofins = outrasNotasItens.Where(x => x.NaturezaMaterial.SomarCofinsTotalNf).Sum(x => x.ValorCofins);

            // The configuration is looked up by the codigoEmpresa argument rather than a field of
            // the record, and First throws when no row matches. When
            // WebServiceEntradaDescontaFunrural is set, the whole Funrural is subtracted.
            decimal valorTotalRetidoFunrural = BuscarConfiguracaoExportacaoContabil(codigoEmpresa).First().WebServiceEntradaDescontaFunrural ? outrasNotasItens.Sum(x => x.ValorFunrural) : 0.00m;

            IEnumerable<decimal> valoresTotaisOutrasNotas = outrasNotasItens.Select(x => x.ValorTotal);

            List<decimal> valoresOutrasDespesas = UtilitarioTexto.DistribuirProporcionalmente(outrasNotasEmitidas.ValorOutras, valoresTotaisOutrasNotas, true, 2);

            List<decimal> valoresFreteNf = UtilitarioTexto.DistribuirProporcionalmente(outrasNotasEmitidas.ValorFrete, valoresTotaisOutrasNotas, true, 2);

            List<decimal> valoresDesconto = UtilitarioTexto.DistribuirProporcionalmente(outrasNotasEmitidas.ValorDesconto, valoresTotaisOutrasNotas, true, 2);

            List<decimal> valoresSeguro = UtilitarioTexto.DistribuirProporcionalmente(outrasNotasEmitidas.ValorSeguro, valoresTotaisOutrasNotas, true, 2);

            // Shares are written onto the in-memory item entities in the same order as the
            // weights.
            for (int i = 0; i < outrasNotasItens.Count; i++)
            {
                outrasNotasItens[i].ValorOutras = valoresOutrasDespesas[i];
                outrasNotasItens[i].ValorFrete = valoresFreteNf[i];
                outrasNotasItens[i].ValorDesconto = valoresDesconto[i];
                outrasNotasItens[i].ValorSeguro = valoresSeguro[i];
            }

            // Funrural is added per item and then subtracted whole when the flag is on, so it nets
            // to zero in that case. Example: item total 100, Funrural 3, PIS 1.65, flag on gives
            // 100 + 3 + 1.65 − 3 = 101.65.
            return decimal.Round(outrasNotasItens.Sum(x => x.ValorTotal + x.ValorIpi + x.ValorFrete + x.ValorFcpSubstituicao + x.ValorSeguro + x.ValorOutras + x.Valor2 + x.ValorFunrural - x.ValorDesconto - x.ValorDescontoItem) + valorCreditoIcmsSt + valorTotalRetidoPis + valorTotalRetidoCofins - valorTotalRetidoFunrural, 2);
        }

        /// <summary>
        /// Returns the header discount plus the item discounts of integrated items, rounded to 2
        /// places, or 0 when the record is missing.
        /// </summary>
        public decimal CalcularValorDescontoCabecalhoOutrasNotas(int codigoLancamento)
        {
            OutrasNotasEmitidas outrasNotasEmitidas = BuscarLancamentoOutrasNotas(codigoLancamento).FirstOrDefault();

            if (outrasNotasEmitidas is null)
            {
                return 0.00m;
            }

            decimal valorDescontoItemDf = outrasNotasEmitidas.OutrasNotasItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).Sum(x => x.ValorDescontoItem);

            return decimal.Round(outrasNotasEmitidas.ValorDesconto + valorDescontoItemDf, 2);
        }

        /// <summary>
        /// Returns one integrated item's share of the header discount plus its own
        /// ValorDescontoItem.
        /// </summary>
        public decimal CalcularValorDescontoItemOutrasNotas(int codigoLancamento, int codigoItem)
        {
            OutrasNotasEmitidas outrasNotasEmitidas = BuscarLancamentoOutrasNotas(codigoLancamento).FirstOrDefault();

            if (outrasNotasEmitidas is null)
            {
                return 0.00m;
            }

            List<OutrasNotasItens> outrasNotasItens = outrasNotasEmitidas.OutrasNotasItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).ToList();

            if (outrasNotasItens.Count() == 0)
            {
                return 0.00m;
            }

            IEnumerable<decimal> valoresTotaisOutrasNotas = outrasNotasItens.Select(x => x.ValorTotal);

            // Items of these records are matched by CodigoItem, not Codigo, both for the index
            // lookup and for the item discount.
            int indiceItemAtual = outrasNotasItens.FindIndex(x => x.CodigoItem == codigoItem);

            return decimal.Round(UtilitarioTexto.DistribuirProporcionalmente(outrasNotasEmitidas.ValorDesconto, valoresTotaisOutrasNotas, true, 2)[indiceItemAtual] + outrasNotasItens.First(x => x.CodigoItem == codigoItem).ValorDescontoItem, 2);
        }

        /// <summary>
        /// Returns one integrated item's share of the header freight, found by CodigoItem, or zero
        /// when the record is missing or has no integrated items.
        /// </summary>
        public decimal CalcularValorFreteItemOutrasNotas(int codigoLancamento, int codigoItem)
        {
            OutrasNotasEmitidas outrasNotasEmitidas = BuscarLancamentoOutrasNotas(codigoLancamento).FirstOrDefault();

            if (outrasNotasEmitidas is null)
            {
                return decimal.Zero;
            }

            List<OutrasNotasItens> outrasNotasItens = outrasNotasEmitidas.OutrasNotasItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).ToList();

            if (outrasNotasItens.Count() == 0)
            {
                return decimal.Zero;
            }

            IEnumerable<decimal> valoresTotaisOutrasNotas = outrasNotasItens.Select(x => x.ValorTotal);

            int indiceItemAtual = outrasNotasItens.FindIndex(x => x.CodigoItem == codigoItem);

            return decimal.Round(UtilitarioTexto.DistribuirProporcionalmente(outrasNotasEmitidas.ValorFrete, valoresTotaisOutrasNotas, true, 2)[indiceItemAtual], 2);
        }

        /// <summary>
        /// Same pattern applied to the header insurance (ValorSeguro).
        /// </summary>
        public decimal CalcularValorSeguroItemOutrasNotas(int codigoLancamento, int codigoItem)
        {
            OutrasNotasEmitidas outrasNotasEmitidas = BuscarLancamentoOutrasNotas(codigoLancamento).FirstOrDefault();

            if (outrasNotasEmitidas is null)
            {
                return decimal.Zero;
            }

            List<OutrasNotasItens> outrasNotasItens = outrasNotasEmitidas.OutrasNotasItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).ToList();

            if (outrasNotasItens.Count() == 0)
            {
                return decimal.Zero;
            }

            IEnumerable<decimal> valoresTotaisOutrasNotas = outrasNotasItens.Select(x => x.ValorTotal);

            int indiceItemAtual = outrasNotasItens.FindIndex(x => x.CodigoItem == codigoItem);

            return decimal.Round(UtilitarioTexto.DistribuirProporcionalmente(outrasNotasEmitidas.ValorSeguro, valoresTotaisOutrasNotas, true, 2)[indiceItemAtual], 2);
        }

        /// <summary>
        /// Same pattern applied to the header's other expenses (ValorOutras).
        /// </summary>
        public decimal CalcularValorDespesaItemOutrasNotas(int codigoLancamento, int codigoItem)
        {
            OutrasNotasEmitidas outrasNotasEmitidas = BuscarLancamentoOutrasNotas(codigoLancamento).FirstOrDefault();

            if (outrasNotasEmitidas is null)
            {
                return decimal.Zero;
            }

            List<OutrasNotasItens> outrasNotasItens = outrasNotasEmitidas.OutrasNotasItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).ToList();

            if (outrasNotasItens.Count() == 0)
            {
                return decimal.Zero;
            }

            IEnumerable<decimal> valoresTotaisOutrasNotas = outrasNotasItens.Select(x => x.ValorTotal);

            int indiceItemAtual = outrasNotasItens.FindIndex(x => x.CodigoItem == codigoItem);

            return decimal.Round(UtilitarioTexto.DistribuirProporcionalmente(outrasNotasEmitidas.ValorOutras, valoresTotaisOutrasNotas, true, 2)[indiceItemAtual], 2);
        }

        /// <summary>
        /// True only when the record exists and has at least one integrated item.
        /// </summary>
        public bool ValidarIntegracaoOutrasNotas(int codigoLancamento)
        {
            OutrasNotasEmitidas outrasNotasEmitidas = BuscarLancamentoOutrasNotas(codigoLancamento).FirstOrDefault();

            // The conditional returns false for a missing record without touching
            // OutrasNotasItens.
            return outrasNotasEmitidas is not null ? outrasNotasEmitidas.OutrasNotasItens.Any(x => x.NaturezaMaterial.IntegrarContabilidade) : false;
        }

        /// <summary>
        /// Sales-side variant of the "outras notas" header value. It adds ValorAjusteIcmsSt, while
        /// PIS, COFINS and Valor2 are not part of this sum; Funrural and the ICMS-ST credit are
        /// handled as in CalcularValorContabilCabecalhoOutrasNotas.
        /// </summary>
        public decimal CalcularValorContabilCabecalhoOutrasNotasVenda(int codigoLancamento, int codigoEmpresa)
        {
            OutrasNotasEmitidas outrasNotasEmitidas = BuscarLancamentoOutrasNotas(codigoLancamento).FirstOrDefault();

            if (outrasNotasEmitidas is null)
            {
                return 0.00m;
            }

            List<OutrasNotasItens> outrasNotasItens = outrasNotasEmitidas.OutrasNotasItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).ToList();

            if (outrasNotasItens.Count == 0)
            {
                return 0.00m;
            }

            decimal valorCreditoIcmsSt = outrasNotasItens.Where(x => x.NaturezaMaterial.CreditaIcmsSt).Sum(x => x.ValorIcmsSt);

            IEnumerable<decimal> valoresTotaisOutrasNotas = outrasNotasItens.Select(x => x.ValorTotal);

            // Same configuration lookup as the entry variant; a missing configuration row makes
            // First throw.
            decimal valorTotalRetidoFunrural = BuscarConfiguracaoExportacaoContabil(codigoEmpresa).First().WebServiceEntradaDescontaFunrural ? outrasNotasItens.Sum(x => x.ValorFunrural) : 0.00m;

            List<decimal> valoresOutrasDespesas = UtilitarioTexto.DistribuirProporcionalmente(outrasNotasEmitidas.ValorOutras, valoresTotaisOutrasNotas, true, 2);

            List<decimal> valoresFreteNf = UtilitarioTexto.DistribuirProporcionalmente(outrasNotasEmitidas.ValorFrete, valoresTotaisOutrasNotas, true, 2);

            List<decimal> valoresDesconto = UtilitarioTexto.DistribuirProporcionalmente(outrasNotasEmitidas.ValorDesconto, valoresTotaisOutrasNotas, true, 2);

            List<decimal> valoresSeguro = UtilitarioTexto.DistribuirProporcionalmente(outrasNotasEmitidas.ValorSeguro, valoresTotaisOutrasNotas, true, 2);

            for (int i = 0; i < outrasNotasItens.Count; i++)
            {
                outrasNotasItens[i].ValorOutras = valoresOutrasDespesas[i];
                outrasNotasItens[i].ValorFrete = valoresFreteNf[i];
                outrasNotasItens[i].ValorDesconto = valoresDesconto[i];
                outrasNotasItens[i].ValorSeguro = valoresSeguro[i];
            }

            // Per item: total + freight + IPI + other expenses + insurance + ICMS-ST adjustment +
            // Funrural − item discount − header discount share, then minus the optional Funrural
            // deduction and plus the ICMS-ST credit, rounded to 2 places.
            return decimal.Round(outrasNotasItens.Sum(x => x.ValorTotal + x.ValorFrete + x.ValorIpi + x.ValorOutras + x.ValorSeguro + x.ValorAjusteIcmsSt + x.ValorFunrural - x.ValorDescontoItem - x.ValorDesconto) - valorTotalRetidoFunrural + valorCreditoIcmsSt, 2);
        }

        /// <summary>
        /// Sums ValorBaseIpi of integrated items without rounding; the record must exist.
        /// </summary>
        public decimal CalcularBaseCalculoIpiOutrasNotasVenda(int codigoLancamento)
        {
            OutrasNotasEmitidas outrasNotasEmitidas = BuscarLancamentoOutrasNotas(codigoLancamento).FirstOrDefault();

            return outrasNotasEmitidas.OutrasNotasItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).Sum(x => x.ValorBaseIpi);
        }

        /// <summary>
        /// Sums ValorIpi of integrated items and rounds to 2 places; the record must exist.
        /// </summary>
        public decimal CalcularIpiOutrasNotasVenda(int codigoLancamento)
        {
            OutrasNotasEmitidas outrasNotasEmitidas = BuscarLancamentoOutrasNotas(codigoLancamento).FirstOrDefault();

            return decimal.Round(outrasNotasEmitidas.OutrasNotasItens.Where(x => x.NaturezaMaterial.IntegrarContabilidade).Sum(x => x.ValorIpi), 2);
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        /// Builds, without running it, the query for one purchase note by Codigo, eagerly loading
        /// the entity, the retention rows, and the items with their NaturezaMaterial. The callers
        /// read these associations, so removing a LoadWith leaves them unloaded.
        /// </summary>
        private IQueryable<NotaCompra> BuscarLancamentoNotaCompra(int codigoLancamento)
        {
            return _contexto.BuscarTodosRegistros<NotaCompra>(x => x.Codigo == codigoLancamento)
                .LoadWith(x => x.Entidade)
                .LoadWith(x => x.NotasComprasItensRetidos)
                .LoadWith(x => x.NotasComprasItens)
                .ThenLoad(x => x.NaturezaMaterial);
        }

        /// <summary>
        /// Builds the sales note query, eagerly loading the entity plus both goods items and
        /// service lines, each with its NaturezaMaterial, which every integration filter reads.
        /// </summary>
        private IQueryable<NotaFiscal> BuscarLancamentoNotaVenda(int codigoLancamento)
        {
            return _contexto.BuscarTodosRegistros<NotaFiscal>(x => x.Codigo == codigoLancamento)
                .LoadWith(x => x.Entidade)
                .LoadWith(x => x.NotasFiscaisItens)
                .ThenLoad(x => x.NaturezaMaterial)
                .LoadWith(x => x.NotasFiscaisServicos)
                .ThenLoad(x => x.NaturezaMaterial);
        }

        /// <summary>
        /// Loads only the items and their NaturezaMaterial; no entity is loaded for these records,
        /// and none is read by the callers.
        /// </summary>
        private IQueryable<OutrasNotasEmitidas> BuscarLancamentoOutrasNotas(int codigoLancamento)
        {
            return _contexto.BuscarTodosRegistros<OutrasNotasEmitidas>(x => x.Codigo == codigoLancamento)
                .LoadWith(x => x.OutrasNotasItens)
                .ThenLoad(x => x.NaturezaMaterial);
        }

        /// <summary>
        /// Filters the export configuration by its Codigo equal to the company code given; callers
        /// take First, so a row must exist for the company.
        /// </summary>
        private IQueryable<ConfiguracaoExportacaoContabil> BuscarConfiguracaoExportacaoContabil(int codigoEmpresa)
        {
            return _contexto.BuscarTodosRegistros<ConfiguracaoExportacaoContabil>(x => x.Codigo == codigoEmpresa);
        }

        #endregion
        #endregion
    }
}
