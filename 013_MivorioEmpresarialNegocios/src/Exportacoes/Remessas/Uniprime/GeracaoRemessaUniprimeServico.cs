/*
 * Produces the Uniprime remittance text from the same pending-slip data: a header, one detail per
 * slip of the chosen agreement and a trailer, joined by GerarRemessa. Every record takes its
 * sequence number from the shared numeroRegistroSequencial, so building header, details and
 * trailer in that order fixes the numbering. Detail fields combine slip data with repository
 * lookups of the wallet, the agreement and the account. Amounts are written as cent digits by
 * TratarValorDecimal, and GerarDv supplies the check digit of the bank number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Remessas;
using Mivorio.Empresarial.Entities.Exportacoes.Remessas.Uniprime;
using Mivorio.Empresarial.Repositorio.Empresa;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Remessas.Uniprime
{
    public class GeracaoRemessaUniprimeServico
    {
        private int numeroRegistroSequencial = 1;
        private readonly List<DadosFinanceiroBoletoRemessa> _boletosRemessas;
        private readonly FinanceiroRepositorio _repositorioFinanceiro;
        private readonly Entities.Empresa.Empresa _empresa;
        private readonly int _convenio;

        public GeracaoRemessaUniprimeServico(IRepositorioBase conexaoBanco, int codigoEmpresa, int convenio)
        {
            _repositorioFinanceiro = new FinanceiroRepositorio(conexaoBanco);
            _empresa = new EmpresaRepositorio(conexaoBanco).ObterEmpresa(codigoEmpresa);
            _convenio = convenio;
            // Only pending slips of the agreement passed in go into the file; the list is loaded once.
            _boletosRemessas = _repositorioFinanceiro.BuscarBoletosRemessas().Where(x => x.CodigoConvenio == _convenio).ToList();
        }

        private HeaderRemessaUniprime GerarInformacoesHeader()
        {
            return new HeaderRemessaUniprime
            {
                CodigoEmpresa = _boletosRemessas.FirstOrDefault()?.NumeroConvenio ?? 0,
                NomeEmpresa = _empresa.Nome,
                DataGravacaoArquivo = DateTime.Now,
                NumeroSequencialRegistro = numeroRegistroSequencial++            
            };
        }

        private string GerarInformacoesDetalhes()
        {
            var detalhes = new StringBuilder();
            _boletosRemessas.ForEach(x => detalhes.AppendLine(GerarDetalhes(x).Gerar()));

            return detalhes.ToString();
        }

        private DetalheRemessaUniprime GerarDetalhes(DadosFinanceiroBoletoRemessa remessa)
        {
            var detalhe = new DetalheRemessaUniprime
            {
                IdentificacaoEmpresaBeneficiariaBanco = GerarInformacaoIdentificacaoEmpresaBeneficiariaBanco(remessa),
                NumeroControleParticipante = GerarNumeroControleParticipante(remessa),
                CampoMulta = remessa.PorcentagemMultaBoletoEntidade > 0 ? 2 : 0,
                PercentualMulta = TratarValorDecimal(remessa.PorcentagemMultaBoletoEntidade),
                IdentificacaoTituloBanco = remessa.NossoNumero.ToString(),
                DigitoAutoReferenciaNumeroBancario = GerarDv(_repositorioFinanceiro.ObterConvenio(remessa.CodigoConvenio.ToString()).CodigoCarteira.ToString().PadLeft(2, '0') + remessa.NossoNumero.ToString().PadLeft(11, '0')),
                CondicaoImpressaoPapeletaCobranca = remessa.BancoEmiteBoleto ? 1 : 2,
                NumeroDocumento = remessa.NumeroDocumento.ToString(),
                DataVencimentoTitulo = remessa.DataVencimento,
                ValorTitulo = TratarValorDecimal(remessa.ValorSaldo),
                DataEmissaoTitulo = remessa.DataEmissao,
                ValorMoraDiaAtraso = TratarValorDecimal(remessa.ValorParcela * (remessa.PorcentagemJurosBoletoEntidade / 100)),
                DataLimiteConcessaoDesconto = remessa.PorcentagemDescontoBoletoEntidade > 0 ? CalcularDataLimite(remessa) : "",
                ValorDesconto = TratarValorDecimal(remessa.ValorParcela * (remessa.PorcentagemDescontoBoletoEntidade / 100)),
                ValorAbatimento = "0",
                TipoInscricaoPagador = GerarInformacaoTipoInscricaoPagador(remessa),
                NumeroInscricaoPagador = remessa.CpfCnpjCliente.RemoverFormatacaoCnpjCpf(),
                NomePagador = remessa.DescricaoEntidade,
                EnderecoPagador = remessa.Endereco,
                CepPagador = remessa.Cep.Replace("-", ""),
                BairroPagador = remessa.Bairro,
                CidadePagador = remessa.Cidade,
                UfPagador = remessa.Uf,
                NumeroSequencialRegistro = numeroRegistroSequencial++
            };

            return detalhe;
        }

        private string CalcularDataLimite(DadosFinanceiroBoletoRemessa remessa)
        {
            var dataLimite = remessa.DataVencimento;
            dataLimite = dataLimite.AddDays(-remessa.NumeroDiasDescontoBoletoEntidade);

            return dataLimite.ToString("ddMMyy");
        }

        private string TratarValorDecimal(decimal valor)
        {
            // Rounds to cents, always writes two decimals and drops the separator, so 12.5
            // becomes "1250". Zero gives "000".
            return Math.Round(valor, 2).ToString("0.00", CultureInfo.InvariantCulture).Replace(".", "");
        }

        public static string GerarDv(string numeroBase)
        {
            var multiplicadores = new List<int> { 2, 3, 4, 5, 6, 7, 2, 3, 4, 5, 6, 7, 2, 3, 4 };

            var total = 0;
            var contador = 0;

            foreach (var cDigito in numeroBase.Reverse())
            {
                // The weights are indexed directly rather than cyclically, so the base may have at
                // most 15 digits. For example, "0900000000001" gives 1*2 + 9*7 = 65; 65 % 11 = 10,
                // and 11 - 10 gives a digit of "1".
                total += Convert.ToInt32(cDigito.ToString()) * multiplicadores[contador];
                contador++;
            }

            // E.g. total 100: 100 % 11 = 1, 11 - 1 = 10, which becomes "P". A remainder of 0 gives
            // "0".
            var resto = 11 - (total % 11);

            if (resto == 11)
            {
                return "0";
            }

            if (resto > 9)
            {
                return "P";
            }

            return resto.ToString();
        }

        private TrailerRemessaUniprime GerarInformacoesTrailer()
        {
            return new TrailerRemessaUniprime
            {
                NumeroSequencialRegistro = numeroRegistroSequencial++
            };
        }

        private string GerarNumeroControleParticipante(DadosFinanceiroBoletoRemessa remessa)
        {
            return "CR" + remessa.CodigoLancamento.ToString().PadLeft(7, '0') + remessa.NumeroParcela.ToString().PadLeft(7, '0');
        }

        private int GerarInformacaoTipoInscricaoPagador(DadosFinanceiroBoletoRemessa remessa)
        {
            // The length is measured on CpfCnpjCliente as stored, before any formatting is
            // removed: 14 characters gives 1, and any other length gives 2.
            return remessa.CpfCnpjCliente.Length == 14 ? 1 : 2;
        }

        private string GerarInformacaoIdentificacaoEmpresaBeneficiariaBanco(DadosFinanceiroBoletoRemessa remessa)
        {
            return BuscarCarteiraConvenio().ToString("000") + remessa.Agencia.ToString("00000") + BuscarContaCorrente(remessa);
        }

        private int BuscarCarteiraConvenio()
        {
            return _repositorioFinanceiro.BuscarCarteiraConvenio(_convenio);
        }

        private string BuscarContaCorrente(DadosFinanceiroBoletoRemessa remessa)
        {
            // The account is formatted to eight digits so the identification field keeps a fixed
            // width.
            return _repositorioFinanceiro.BuscarContaCorrentePorConvenioEntreFilais(remessa.CodigoFilial, _empresa.Codigo, _convenio).ToString("00000000");
        }

        public string GerarRemessa()
        {
            var header = GerarInformacoesHeader();
            var detalhe = GerarInformacoesDetalhes();
            var trailer = GerarInformacoesTrailer();

            var linhaArquivoRemessa = new StringBuilder();
            linhaArquivoRemessa.AppendLine(header.Gerar());
            linhaArquivoRemessa.Append(detalhe);
            linhaArquivoRemessa.AppendLine(trailer.Gerar());

            return linhaArquivoRemessa.ToString();
        }
    }
}
