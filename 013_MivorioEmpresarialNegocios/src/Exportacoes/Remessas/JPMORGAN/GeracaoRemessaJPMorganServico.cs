/*
 * Builds the JPMorgan remittance text for one company and one collection agreement. The
 * constructor loads the pending slips of that agreement once. GerarRemessa then writes a header
 * line, one detail line per slip and a trailer line, and each record is filled as an entity and
 * turned into text by its own Gerar call. All records share the counter numeroRegistroSequencial,
 * so building header, details and trailer in that order numbers them 1, 2 to n+1, and n+2. Account
 * and wallet numbers are looked up in the finance repository on each call.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Empresa;
using Mivorio.Empresarial.Entities.Exportacoes.Remessas;
using Mivorio.Empresarial.Entities.Exportacoes.Remessas.JPMorgan;
using Mivorio.Empresarial.Repositorio.Empresa;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.GeradorArquivoTexto;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Remessas.JPMORGAN
{
    public class GeracaoRemessaJPMorganServico
    {
        /// <summary>
        /// Each builder reads the current value for its record and then increments it. The counter
        /// lives on the instance and is not reset, so a second GerarRemessa call continues
        /// numbering from where the first stopped.
        /// </summary>
        private int numeroRegistroSequencial = 1;
        private readonly List<DadosFinanceiroBoletoRemessa> _boletosRemessas;
        private readonly FinanceiroRepositorio _repositorioFinanceiro;
        private readonly Empresa _empresa;
        private readonly int _convenio;

        public GeracaoRemessaJPMorganServico(IRepositorioBase conexaoBanco, int codigoEmpresa, int convenio)
        {
            _repositorioFinanceiro = new FinanceiroRepositorio(conexaoBanco);
            _empresa = new EmpresaRepositorio(conexaoBanco).ObterEmpresa(codigoEmpresa);
            _convenio = convenio;
            // Filtering happens in memory after all pending slips are loaded, and the list order
            // becomes the order of the detail lines.
            _boletosRemessas = _repositorioFinanceiro.BuscarBoletosRemessas().Where(x => x.CodigoConvenio == _convenio).ToList();
        }

        private HeaderRemessaJPMorgan GerarInformacoesHeader()
        {
            var header = new HeaderRemessaJPMorgan();
            // The header's agency, account and company name all come from the first slip in the
            // list.
            header.CodigoAgencia = _boletosRemessas.FirstOrDefault().Agencia.ToString().PadLeft(4, '0');
            // BuscarContaCorrente returns the account as eight digits and int.Parse turns it back
            // into a number, so the leading zeros are dropped here.
            header.NumeroContaCorrente = int.Parse(BuscarContaCorrente(_boletosRemessas.FirstOrDefault()));
            header.RazaoSocialCliente = _boletosRemessas.FirstOrDefault().DescricaoEntidade;
            header.CodigoBanco = 376;
            header.DataGeracaoArquivo = DateTime.Now;
            header.NumeroSequencialRegistro = numeroRegistroSequencial++;

            return header;
        }

        private DetalheRemessaJPMorgan GerarDetalhes(DadosFinanceiroBoletoRemessa remessa)
        {
            var detalhe = new DetalheRemessaJPMorgan();
            detalhe.CodigoInscricaoBeneficiario = GerarCodigoCpfCnjp(remessa.CpfCnpjEmpresa);
            detalhe.NumeroIncricaoBeneficiario = remessa.CpfCnpjEmpresa.RemoverFormatacaoCnpjCpf();
            detalhe.Agencia = remessa.Agencia.ToString().PadLeft(4, '0');
            detalhe.ContaCorrente = int.Parse(BuscarContaCorrente(remessa));
            // The check digit is computed over the wallet padded to 3 digits plus the slip number
            // padded to 8 digits. For example, wallet 9 and number 1 give "00900000001", check
            // digit 2, and the value "12" padded to "000000000012".
            detalhe.NossoNumero = $"{remessa.NossoNumero.ToString()}{GerarDVModulo11((remessa.Carteira.ToString().PadLeft(3, '0') + remessa.NossoNumero.ToString().PadLeft(8, '0')).ToString())}".PadLeft(12, '0');
            detalhe.NumeroCarteira = BuscarCarteiraConvenio().ToString().PadLeft(3, '0');
            detalhe.Ocorrencia = RetornarOcorrencia(remessa);
            // Ten characters: the entry code padded to 7 digits followed by the installment padded
            // to 3. For example, entry 123 and installment 2 give "0000123002".
            detalhe.NumeroDocumento = remessa.CodigoLancamento.ToString().PadLeft(7, '0') + remessa.NumeroParcela.ToString().PadLeft(3, '0');
            detalhe.DataVencimentoTitulo = remessa.DataVencimento;
            // For example, a balance of 7.1 becomes "710" and is then padded to "0000000000710".
            detalhe.ValorTitulo = TratarCasasDecimais(remessa.ValorSaldo).PadLeft(13, '0');
            detalhe.CodigoBanco = remessa.NumeroBanco;
            detalhe.Agencia2 = remessa.Agencia.ToString().PadLeft(4, '0');
            detalhe.Aceite = remessa.Aceite;
            detalhe.DataEmissaoTitulo = remessa.DataEmissao;
            // Both fields depend on Protestar being exactly "S". Any other value, including null
            // or lowercase, gives "00" for both.
            detalhe.Instrucao = remessa.Protestar == "S" ? "81" : "00";
            detalhe.PrazoInstrucao = remessa.Protestar == "S" ? remessa.NumeroDiasProtesto.ToString() : "00";
            // The daily percentage is multiplied by NumeroDiasProtesto, and a count of zero counts
            // as one. For example, 100 at 2% with 0 days gives 2.00, written as "200".
            detalhe.ValorMora = TratarCasasDecimais(remessa.ValorParcela * (remessa.PorcentagemJurosBoleto / 100) * (remessa.NumeroDiasProtesto == 0 ? 1 : remessa.NumeroDiasProtesto)).PadLeft(13, '0');
            // Without a discount percentage the date field is six zeros, not an empty string.
            detalhe.DataLimiteDesconto = remessa.PorcentagemDescontoBoletoEntidade > 0 ? CalcularDataLimite(remessa) : "000000";
            detalhe.ValorDesconto = TratarCasasDecimais(remessa.ValorParcela * (remessa.PorcentagemDescontoBoletoEntidade / 100)).PadLeft(13, '0');
            detalhe.CodigoInscricaoPagador = GerarCodigoCpfCnjp(remessa.CpfCnpjCliente);
            detalhe.NumeroInscricaoPagador = remessa.CpfCnpjCliente.RemoverFormatacaoCnpjCpf();
            detalhe.NomePagador = remessa.DescricaoEntidade;
            detalhe.LogradouroPagador = remessa.Endereco;
            detalhe.BairroPagador = remessa.Bairro;
            detalhe.CEPPagador = remessa.Cep.Replace("-", "");
            detalhe.CidadePagador = remessa.Cidade;
            detalhe.EstadoPagador = remessa.Uf;
            detalhe.NumeroSequencialRegistro = numeroRegistroSequencial++;

            return detalhe;
        }

        private DetalheRemessaJPMorganOpcionais GerarDetalhesOpcionais(DadosFinanceiroBoletoRemessa remessa)
        {
            var detalhe = new DetalheRemessaJPMorganOpcionais()
            {
                EmailPagador = remessa.EmailPagador,
                NumeroSequencialRegistro = numeroRegistroSequencial++
            };

            return detalhe;
        }

        private TrailerRemessaJPMorgan GerarInformacoesTrailer()
        {
            return new TrailerRemessaJPMorgan
            {
                NumeroSequencialRegistro = numeroRegistroSequencial++
            };
        }

        private string GerarInformacoesDetalhes()
        {
            var detalhes = new StringBuilder();
            // Detail lines follow the order of _boletosRemessas, and each one consumes the next
            // sequence number.
            _boletosRemessas.ForEach(x => detalhes.AppendLine(GerarDetalhes(x).Gerar()));

            return detalhes.ToString();
        }

        private string ExtrairNumeros(string dado)
        {
            return dado.RemoverFormatacaoCnpjCpf();
        }

        private string GerarCodigoCpfCnjp(string cpfCnpj)
        {
            // Counts the digits left after formatting is removed: 14 digits gives "02", and any
            // other length, an 11-digit CPF included, gives "01".
            return ExtrairNumeros(cpfCnpj).Length == 14 ? "02" : "01";
        }

        private string TratarCasasDecimais(decimal valor)
        {
            // Math.Round uses banker's rounding by default, so 0.125 becomes 0.12. The invariant
            // culture guarantees a "." separator for Replace to remove.
            return Math.Round(valor, 2).ToString("F2", CultureInfo.InvariantCulture).Replace(".", "");
        }

        private string BuscarContaCorrente(DadosFinanceiroBoletoRemessa remessa)
        {
            return _repositorioFinanceiro.BuscarContaCorrentePorConvenio(remessa.CodigoFilial, _empresa.Codigo, _convenio).ToString("00000000");
        }

        private string RetornarOcorrencia(DadosFinanceiroBoletoRemessa remessa)
        {
            // The checks run in this order, so a write-off ("02") overrides a due-date change
            // ("06") when both flags are set; with neither flag set the code stays "01".
            var ocorrencia = "01";

            if (remessa.OcorrenciaAlteracaoVencimento)
            {
                ocorrencia = "06";
            }

            if (remessa.OcorrenciaBaixa)
            {
                ocorrencia = "02";
            }

            return ocorrencia;
        }

        private string CalcularDataLimite(DadosFinanceiroBoletoRemessa remessa)
        {
            var dataLimite = remessa.DataVencimento;
            // The result is the due date minus the discount days, so a due date on the 15th with 5
            // days gives the 10th, written as ddMMyy.
            dataLimite = dataLimite.AddDays(-remessa.NumeroDiasDescontoBoletoEntidade);

            return dataLimite.ToString("ddMMyy");
        }

        private int BuscarCarteiraConvenio()
        {
            return _repositorioFinanceiro.BuscarCarteiraConvenio(_convenio);
        }

        public string GerarRemessa()
        {
            var header = GerarInformacoesHeader();
            var detalhe = GerarInformacoesDetalhes();
            var trailer = GerarInformacoesTrailer();

            var linhaArquivoRemessa = new StringBuilder();
            linhaArquivoRemessa.AppendLine(header.Gerar());
            // Append is used here, not AppendLine, because every detail line already ends with a
            // newline.
            linhaArquivoRemessa.Append(detalhe);
            linhaArquivoRemessa.AppendLine(trailer.Gerar());

            return linhaArquivoRemessa.ToString();
        }

        /// <summary>
        /// Weights 2 and 1 alternate starting from the rightmost digit, and products above 9 lose
        /// 9. For example, "79" gives 9*2=18, which becomes 9, plus 7*1=7, for a total of 16; the
        /// distance to 20 makes the digit 4. A total that is already a multiple of 10 gives 0.
        /// </summary>
        public static int GerarDVModulo10(string numeroBase)
        {
            var multiplicadores = new List<int> { 2, 1 };

            var total = 0;
            var contador = 0;
            var multi = 0;

            foreach (var cDigito in numeroBase.Reverse())
            {
                multi = Convert.ToInt32(cDigito.ToString()) * multiplicadores[contador % multiplicadores.Count];

                total += multi > 9 ? multi - 9 : multi;
                contador++;
            }

            int resultado = total;

            if (total % 10 != 0)
            {
                resultado = ((total / 10) + 1) * 10;
            }

            return resultado - total;
        }

        /// <summary>
        /// Weights 2 to 9 repeat starting from the rightmost digit. When 11 minus the remainder is
        /// 10 or 11, the result is replaced by 1, so the digit is always between 1 and 9.
        /// </summary>
        public static int GerarDVModulo11(string numeroBase)
        {
            var multiplicadores = new List<int> { 2, 3, 4, 5, 6, 7, 8, 9 };

            var total = 0;
            var contador = 0;

            foreach (var cDigito in numeroBase.Reverse())
            {
                total += Convert.ToInt32(cDigito.ToString()) * multiplicadores[contador % multiplicadores.Count];
                contador++;
            }

            var resto = 11 - (total % 11);
            if (resto == 0 || resto >= 10)
            {
                resto = 1;
            }

            return resto;
        }
    }
}
