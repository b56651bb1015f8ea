/*
 * Writes one segment N tax-payment record per instalment. The record carries an inner block whose
 * layout depends on the payment code: 16, 17 or 18. Each call first increments the caller's
 * counter and adds the instalment value to the caller's total through ref parameters. It then
 * builds the record with the new counter as its number and returns it as a single line. The
 * code-17 and code-16 blocks read the revenue code, and for 16 the reference number, from the
 * title instalment fetched by CodigoLancamento.
 */
using Mivorio.Empresarial.Entities.Exportacoes.Dda;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob;
using Mivorio.Empresarial.Utilitarios;
using System;
using System.Text;
using SegmentoNSicoob = Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob.SegmentoN;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda.RemessaSicoob.Seguimento
{
    public class SegmentoN : GeracaoDdaServico
    {
        private int _contadorRegistro;

        public SegmentoN(GeracaoDdaParametros geracaoDdaParametros) : base(geracaoDdaParametros)
        {
        }

        /// <summary>
        /// The counter is incremented before the record is built, so the record carries the new
        /// value: a counter at 4 gives record 5 and leaves the caller's counter at 5. Clearing
        /// _textoRemessa makes the returned string hold only this record and its line break.
        /// </summary>
        public string GerarTextoSegmentoN(DadosFinanceiroDdaRemessa financeiroDdaRemessa, ref int _contadorSegmento, int contadorRegistro, ref decimal somatorioSegmento)
        {
            _contadorRegistro = contadorRegistro;
            _contadorSegmento += 1;
            _textoRemessa.Clear();
            // Only ValorParcela goes into the batch total. Fine and interest appear in the inner
            // block but are not summed.
            somatorioSegmento += financeiroDdaRemessa.ValorParcela;
            _textoRemessa.Append(PopularSegmentoN(financeiroDdaRemessa, _contadorSegmento).Gerar());
            _textoRemessa.AppendLine();

            return _textoRemessa.ToString();
        }

        private SegmentoNSicoob PopularSegmentoN(DadosFinanceiroDdaRemessa remessa, int _contadorSegmento)
        {
            var segmentoN = new SegmentoNSicoob
            {
                NumeroRegistro = _contadorSegmento,
                MovimentoTipo = 0,
                CodigoInstrucaoMovimento = 0,
                SeuNumero = remessa.Codigo.ToString(),
                NossoNumero = new string(' ', 1),
                NomeContribuinte = remessa.NomeEmpresa ?? new string(' ', 1),
                DataPagamento = ObterDataPagamento(remessa),
                ValorPagamento = (ObterSomenteNumeros((remessa.ValorParcela.ToString()))),                
                Informacoes = ObterInformacoesComplementares(remessa)
            };

            return segmentoN;
        }

        private string ObterInformacoesComplementares(DadosFinanceiroDdaRemessa remessa)
        {
            StringBuilder informacoesComplementares = new();

            // Convert.ToInt32 on a null string returns 0, which falls to the default case. A
            // non-numeric code throws FormatException. "16" parses to 16 and selects the DARF
            // block.
            switch (Convert.ToInt32(remessa.DescricaoFormaPagamentoDda))
            {
                case 16:
                    informacoesComplementares.Append(PopularDarfNormal(remessa).Gerar());
                    break;
                case 17:
                    informacoesComplementares.Append(PopularGps(remessa).Gerar());
                    break;
                case 18:
                    informacoesComplementares.Append(PopularDarfSimples(remessa).Gerar());
                    break;
                // Any other code leaves Informacoes as an empty string.
                default:
                    break;
            }
            return informacoesComplementares.ToString();
        }

        private SegmentoNDarfSimples PopularDarfSimples(DadosFinanceiroDdaRemessa remessa)
        {
            // Unlike the other two blocks, the revenue code here is fixed and is not read from the
            // title instalment.
            SegmentoNDarfSimples vSegmentoNDarfSimples = new()
            {
                CodigoReceitaTributo = "6106",
                TipoIdentificacaoContribuinte = (UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa).Length > 11 ? 1 : 2),
                IdentificacaoContribuinte = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa),
                CodigoIdentificacaoTributo = "18",
                PeriodoApuracao = remessa.DataEmissao.ToString("ddMMyyyy"),
                ValorReceitaBrutaAcumulada = "0",
                PercentualReceitaBrutaAcumulada = "0",
                ValorPrincipal = ObterSomenteNumeros(remessa.ValorParcela.ToString()),
                ValorMulta = ObterSomenteNumeros(remessa.ValorMultaCalculado.ToString()),
                ValorJuros = ObterSomenteNumeros(remessa.ValorJurosCalculado.ToString()),
                UsoExclusivoFebraban = new string(' ', 1),
            };
            return vSegmentoNDarfSimples;
        }

        private SegmentoNDarfGps PopularGps(DadosFinanceiroDdaRemessa remessa)
        { 
            SegmentoNDarfGps vSegmentoNDarfGps = new()
            {
                CodigoReceitaTributo = _repositorioFinanceiro.ObterTituloPagarParcela(remessa.CodigoLancamento).DescricaoCodigoReceita ?? "0",
                TipoIdentificacaoContribuinte = (UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa).Length > 11 ? 1 : 2),
                IdentificacaoContribuinte = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa),
                CodigoIdentificacaoTributo = "17",
                MesAnoCompetencia = ObterSomenteNumeros(remessa.DataEmissao.ToString("MMyyyy")),
                ValorPrevistoPagamentoInss = ObterSomenteNumeros(remessa.ValorInss.ToString()),
                ValorOutrasEntidades = ObterSomenteNumeros(remessa.ValorOutrasEntidades.ToString()),
                AtualizacaoMonetaria = "0",
                UsoExclusivoFebraban = new string(' ', 1),
            };
            return vSegmentoNDarfGps;
        }
        private SegmentoNDarf PopularDarfNormal(DadosFinanceiroDdaRemessa remessa)
        {
            SegmentoNDarf vSegmentoNDarf = new()
            {
                CodigoReceitaTributo = _repositorioFinanceiro.ObterTituloPagarParcela(remessa.CodigoLancamento).DescricaoCodigoReceita ?? "0",
                TipoIdentificacaoContribuinte = (UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa).Length > 11 ? 1 : 2),
                IdentificacaoContribuinte = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa),
                CodigoIdentificacaoTributo = "16",
                PeriodoApuracao = ObterSomenteNumeros(remessa.DataEmissao.ToString("ddMMyyyy")),
                NumeroReferencia = _repositorioFinanceiro.ObterTituloPagarParcela(remessa.CodigoLancamento).CodigoReferencia ?? "0",
                ValorPrincipal = ObterSomenteNumeros(remessa.ValorParcela.ToString()),
                ValorMulta = ObterSomenteNumeros(remessa.ValorMultaCalculado.ToString()),
                ValorJuros = ObterSomenteNumeros(remessa.ValorJurosCalculado.ToString()),
                DataVencimento = ObterSomenteNumeros(remessa.DataVencimento.ToString("ddMMyyyy")),
                UsoExclusivoFebraban = new string(' ', 1), 
            };
            return vSegmentoNDarf;
        }
    }
}
