/*
 * Builds the text of a boleto remittance file from stored financial records. The constructor loads
 * the company and picks the records, either all of those for the given convenio or those whose
 * launch code appears in a caller-supplied list. GerarRemessa then writes a header line, one
 * detail line per record and a trailer line. Detail lines and the trailer share the
 * numeroRegistroSequencial counter, which is never reset, so the numbering and the trailer count
 * are right only on the first GerarRemessa call per instance. The two static check-digit helpers
 * share no state with this flow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Remessas;
using Mivorio.Empresarial.Entities.Exportacoes.Remessas.Inter;
using Mivorio.Empresarial.Repositorio.Empresa;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Utilitarios;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Remessas
{
    public class GeracaoRemessaInterServico
    {
        private readonly List<DadosFinanceiroBoletoRemessa> _boletosRemessas;
        private readonly FinanceiroRepositorio _repositorioFinanceiro;
        private readonly Entities.Empresa.Empresa _empresa;
        private readonly int _convenio;
        private readonly int _numeroUltimaRemessa;
        /// <summary>
        /// Detail numbering starts at 2. The trailer recovers the boleto count by subtracting this
        /// same start value, so the two must change together.
        /// </summary>
        private int numeroRegistroSequencial = 2;

        public GeracaoRemessaInterServico(IRepositorioBase conexaoBanco, int codigoEmpresa, int convenio, string codigosSelecionados, int ultimaRemessa)
        {
            _repositorioFinanceiro = new FinanceiroRepositorio(conexaoBanco);
            _empresa = new EmpresaRepositorio(conexaoBanco).ObterEmpresa(codigoEmpresa);
            _convenio = convenio;
            _numeroUltimaRemessa = ultimaRemessa;
            // With no selection, records are filtered by convenio. Otherwise every run of
            // non-digits splits the text, so "15, 27;3" yields "15", "27" and "3", and records
            // match on the text of CodigoLancamento. In that branch the convenio is not checked.
            _boletosRemessas = string.IsNullOrEmpty(codigosSelecionados)
                ? _repositorioFinanceiro.BuscarBoletosRemessas().Where(x => x.CodigoConvenio == _convenio).ToList()
                : _repositorioFinanceiro.BuscarBoletosRemessas().Where(x => Regex.Split(codigosSelecionados, @"\D+").Contains(x.CodigoLancamento.ToString())).ToList();
        }

        private HeaderRemessaInter GerarInformacoesHeader()
        {
            return new HeaderRemessaInter
            {
                NomeEmpresa = _empresa.Nome.RemoverAcentos(),
                DataGravacaoArquivo = DateTime.Now,
                NumeroSequencialRemessa = _numeroUltimaRemessa,
            };
        }

        private string GerarInformacoesDetalhes()
        {
            var detalhes = new StringBuilder();
            // Records are rendered in list order, so sequence numbers follow that order. Each
            // detail line ends with its own line break.
            _boletosRemessas.ForEach(x => detalhes.AppendLine(GerarDetalhes(x).Gerar()));
            return detalhes.ToString();
        }

        private DetalheRemessaInter GerarDetalhes(DadosFinanceiroBoletoRemessa remessa)
        {
            // Monetary and percentage fields go through TratarValorDecimal. Derived amounts are a
            // percentage of ValorParcela, so 1% of 150.00 gives 1.50, written "150". Where two
            // percentages exist, the entity value wins whenever it is above zero.
            var linhaDetalhe = new DetalheRemessaInter
            {
                IdentificacaoEmpresaBeneficiariaBanco = GerarInformacaoIdentificacaoEmpresaBeneficiariaBanco(remessa),
                NumeroControleParticipante = GerarNumeroControleParticipante(remessa),
                CampoMulta = ValidarCampoMulta(remessa),
                ValorMulta = ValidarValorMulta(remessa),
                PercentualMulta = ValidarPercentualMulta(remessa),
                DataMulta = new List<int> { 1, 2 }.Contains(ValidarCampoMulta(remessa)) ? remessa.DataVencimento.AddDays(1).ToString("ddMMyy") : new string(' ', 6),
                NumeroDocumento = remessa.NumeroDocumento.ToString(),
                DataVencimentoTitulo = remessa.DataVencimento,
                ValorTitulo = TratarValorDecimal(remessa.ValorSaldo),
                DataLimitePagamento = 30,
                DataEmissaoTitulo = remessa.DataEmissao.ToString("ddMMyy"),
                JurosMora = remessa.PorcentagemJurosBoletoEntidade > 0 || remessa.PorcentagemJurosBoleto > 0 ? 2 : 0,
                ValorDiaAtraso = TratarValorDecimal(remessa.ValorParcela * (remessa.PorcentagemJurosBoletoEntidade / 100)),
                PercentualJurosMora = remessa.PorcentagemJurosBoletoEntidade > 0 ? TratarValorDecimal(remessa.PorcentagemJurosBoletoEntidade) : remessa.PorcentagemJurosBoletoEntidade == 0 && remessa.PorcentagemJurosBoleto > 0 ? TratarValorDecimal(remessa.PorcentagemJurosBoleto) : "0",
                DataMora = remessa.PorcentagemJurosBoletoEntidade > 0 || remessa.PorcentagemJurosBoleto > 0 ? remessa.DataVencimento.AddDays(1).ToString("ddMMyy") : "000000",
                CampoDesconto = remessa.PorcentagemDescontoBoletoEntidade > 0 || remessa.PorcentagemDescontoBoletoContaCorrente > 0 || remessa.NumeroDiasDescontoBoleto > 0 ? 2 : 0,
                ValorDesconto = TratarValorDecimal(remessa.ValorParcela * (remessa.PorcentagemDescontoBoletoEntidade / 100)),
                PercentualDesconto = TratarValorDecimal(remessa.PorcentagemDescontoBoletoEntidade),
                DataLimiteDesconto = remessa.PorcentagemDescontoBoletoEntidade > 0 || remessa.PorcentagemDescontoBoletoContaCorrente > 0 ? CalcularDataLimite(remessa) : "000000",
                ValorAbatimentoConcedido = "0",
                IdentificacaoInscricaoPagador = GerarInformacaoTipoInscricaoPagador(remessa),
                NumeroInscricaoPagador = remessa.CpfCnpjCliente.RemoverFormatacaoCnpjCpf(),
                NomePagador = remessa.DescricaoEntidade.RemoverAcentos(),
                EnderecoCompleto = remessa.Endereco,
                CEP = remessa.Cep.Replace("-", "").Replace(".", "").Length > 0 ? remessa.Cep.Replace("-", "").Replace(".", "").Substring(0, 5) : "",
                SufixoCEP = remessa.Cep.Replace("-", "").Replace(".", "").Length > 0 ? remessa.Cep.Replace("-", "").Replace(".", "").Substring(5, 3) : "",
                PrimeiraMensagem = "",
                NumeroSequencialRegistro = numeroRegistroSequencial++
            };
            return linhaDetalhe;
        }

        /// <summary>
        /// The entity percentage takes priority over the current-account one. The result is "000"
        /// when neither is above zero.
        /// </summary>
        private string ValidarPercentualMulta(DadosFinanceiroBoletoRemessa remessa)
        {
            var valor = 0m;
            if (remessa.PorcentagemMultaBoletoEntidade > 0)
                valor = remessa.PorcentagemMultaBoletoEntidade;
            else if (remessa.PerncentualMultaBoletoContaCorrente > 0)
                valor = remessa.PerncentualMultaBoletoContaCorrente;
            return TratarValorDecimal(valor);
        }

        /// <summary>
        /// An amount is produced only when MostrarValorMulta is set, for example 2% of 150.00 gives
        /// 3.00, written "300". Otherwise the result is "000", matching code 2 from
        /// ValidarCampoMulta.
        /// </summary>
        private string ValidarValorMulta(DadosFinanceiroBoletoRemessa remessa)
        {
            var valor = 0m;
            if (remessa.PorcentagemMultaBoletoEntidade > 0 && remessa.MostrarValorMulta)
                valor = remessa.PorcentagemMultaBoletoEntidade / 100 * remessa.ValorParcela;
            else if (remessa.PerncentualMultaBoletoContaCorrente > 0 && remessa.MostrarValorMulta)
                valor = remessa.PerncentualMultaBoletoContaCorrente / 100 * remessa.ValorParcela;
            return TratarValorDecimal(valor);
        }

        /// <summary>
        /// Returns 1 when a fine percentage exists and MostrarValorMulta is set, 2 when it exists
        /// without that flag, and 0 when neither percentage is above zero.
        /// </summary>
        private int ValidarCampoMulta(DadosFinanceiroBoletoRemessa remessa)
        {
            return (remessa.PorcentagemMultaBoletoEntidade > 0 || remessa.PerncentualMultaBoletoContaCorrente > 0 )
                ? remessa.MostrarValorMulta ? 1 : 2 : 0;
        }

        private int GerarInformacaoTipoInscricaoPagador(DadosFinanceiroBoletoRemessa remessa)
        {
            // With formatting removed, an 11-digit document (CPF) is coded 1; anything else is
            // coded 2.
            return remessa.CpfCnpjCliente.RemoverFormatacaoCnpjCpf().Length == 11 ? 1 : 2;
        }

        /// <summary>
        /// The entity day count wins over the boleto one. A count of five gives the date five days
        /// before the due date; with neither count set, the due date itself is returned.
        /// </summary>
        private string CalcularDataLimite(DadosFinanceiroBoletoRemessa remessa)
        {
            var ultimaData = 0;
            if (remessa.NumeroDiasDescontoBoletoEntidade > 0)
                ultimaData = remessa.NumeroDiasDescontoBoletoEntidade;
            else if (remessa.NumeroDiasDescontoBoleto > 0)
                ultimaData = remessa.NumeroDiasDescontoBoleto;
            return remessa.DataVencimento.AddDays(ultimaData * -1).ToString("ddMMyy");
        }

        private string TratarValorDecimal(decimal valor)
        {
            // Rounds to two places and removes the separator, so 12.5 becomes "1250" under any
            // culture.
            return Math.Round(valor, 2).ToString("0.00", CultureInfo.InvariantCulture).Replace(".", "");
        }

        private string GerarNumeroControleParticipante(DadosFinanceiroBoletoRemessa remessa)
        {
            // Code and parcel are each zero-padded to seven digits, so 123 and 4 give
            // "CR00001230000004". Longer values are not truncated and widen the field.
            return "CR" + remessa.CodigoLancamento.ToString().PadLeft(7, '0') + remessa.NumeroParcela.ToString().PadLeft(7, '0');
        }

        private string GerarInformacaoIdentificacaoEmpresaBeneficiariaBanco(DadosFinanceiroBoletoRemessa remessa)
        {
            // Carteira is padded to three digits and agency to five, then the nine-digit account
            // follows. Both lookups query the repository again for every detail line.
            return string.Format("{0:000}{1:00000}{2}", BuscarCarteiraConvenio(), remessa.Agencia, BuscarContaCorrente(remessa));
        }

        private string BuscarContaCorrente(DadosFinanceiroBoletoRemessa remessa)
        {
            // Uses the record's filial with the constructor's company and convenio, not the
            // record's own convenio code.
            return _repositorioFinanceiro.BuscarContaCorrentePorConvenio(remessa.CodigoFilial, _empresa.Codigo, _convenio).ToString("000000000");
        }

        private int BuscarCarteiraConvenio()
        {
            return _repositorioFinanceiro.BuscarCarteiraConvenio(_convenio);
        }

        /// <summary>
        /// After N details the counter is N + 2, so three details give a count of 3 and trailer
        /// number 5. The post-increment then leaves the counter at 6.
        /// </summary>
        private TrailerRemessaInter GerarInformacoesTrailer()
        {
            return new TrailerRemessaInter
            {
                QuantidadeBoleto = numeroRegistroSequencial - 2,
                NumeroSequencialRegistro = numeroRegistroSequencial++
            };
        }

        public string GerarRemessa()
        {
            var linhasArquivo = new StringBuilder();

            linhasArquivo.AppendLine(GerarInformacoesHeader().Gerar());
            // Appended without an extra line break because every detail line already ends with
            // one.
            linhasArquivo.Append(GerarInformacoesDetalhes());
            linhasArquivo.AppendLine(GerarInformacoesTrailer().Gerar());

            return linhasArquivo.ToString();
        }

        /// <summary>
        /// Weights 2 through 9 are applied cyclically starting from the rightmost digit. Products
        /// are added only when nrPesos is 9; any other value leaves the total at 0, giving 11 and
        /// therefore 1. A total of 25 leaves remainder 3 and gives 8. Results of 0 or 10 and above
        /// become 1. A non-digit character makes Convert.ToInt32 throw.
        /// </summary>
        public static int GerarDVModulo11(string numeroBase, int nrPesos)
        {
            var pesos = new List<int>() { 2, 3, 4, 5, 6, 7, 8, 9 };
            var total = 0;
            var contaPesos = 0;
            foreach (var caracter in numeroBase.Reverse())
            {
                if (nrPesos == 9)
                {
                    total = total + Convert.ToInt32(caracter.ToString()) * pesos[contaPesos % pesos.Count];
                }
                contaPesos++;
            }
            var dvModulo = 11 - (total % 11);
            if ((dvModulo == 0) || (dvModulo >= 10))
            {
                dvModulo = 1;
            }
            return dvModulo;
        }

        /// <summary>
        /// Weights are read cyclically from the list starting at the rightmost digit, and two-digit
        /// products are summed digit by digit. For "79", 9×2 = 18 counts as 9 and 7×1 = 7, so the
        /// total is 16 and the result is 4. A total that is a multiple of 10 returns 10, not 0.
        /// </summary>
        public static int GerarDVModulo2(string numeroBase)
        {
            var pesos3 = new List<int>() { 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2 };
            int total = 0;
            int temp = 0;
            string temp2 = "";

            int contaPesos = 0;
            foreach (var caracter in numeroBase.Reverse())
            {

                temp = Convert.ToInt32(caracter.ToString()) * pesos3[contaPesos % pesos3.Count];
                temp2 = temp.ToString();
                if (temp2.Length == 1)
                {
                    total = total + int.Parse(temp2);
                }
                else
                {
                    total = total + int.Parse(temp2.Substring(0, 1)) + int.Parse(temp2.Substring(1, 1));
                }
                contaPesos++;
            }

            return (10 - (total % 10));
        }
    }
}
