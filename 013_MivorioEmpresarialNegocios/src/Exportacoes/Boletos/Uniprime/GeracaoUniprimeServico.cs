/*
 * Builds a bank remittance text for boletos: a header line, one detail line per pending remittance
 * record, then a trailer line. The constructor loads the remittance records and the company once,
 * and every later step reads that shared state. GerarRemessa is the public entry point and calls
 * the header, detail and trailer builders in that order. Each line carries a sequence number: the
 * header is 1, details run from 2, and the trailer is the detail count plus 2.
 */
#region Bibliotecas

using System;
using System.Collections.Generic;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Boletos;
using Mivorio.Empresarial.Entities.Exportacoes.Boletos.Uniprime;
using Mivorio.Empresarial.Repositorio.Empresa;
using Mivorio.Empresarial.Repositorio.Financeiro;

#endregion

namespace Mivorio.Empresarial.Negocios.Exportacoes.Boletos.Uniprime
{
    public class GeracaoUniprimeServico
    {
        private readonly List<DadosFinanceiroBoletosRemessa> _boletosRemessas;
        private readonly Entities.Empresa.Empresa _empresa;
        /// <summary>
        /// Both queries run here, so a new instance is needed to pick up records created after
        /// construction.
        /// </summary>
        public GeracaoUniprimeServico(IRepositorioBase conexaoBanco, int codigoEmpresa)
        {
            _boletosRemessas = new FinanceiroRepositorio(conexaoBanco).BuscarBoletosRemessas();
            _empresa = new EmpresaRepositorio(conexaoBanco).ObterEmpresa(codigoEmpresa);
        }

        private HeaderUniprime GerarInformacoesHeader()
        {
            return new HeaderUniprime
            {
                CodigoEmpresa = _empresa.Codigo,
                NomeEmpresa = _empresa.NomeEmpresa,
                DataGravacaoArquivo = DateTime.Now
            };
        }

        private string GerarInformacoesDetalhes()
        {
            var builder = new StringBuilder();
            // Numbering starts at 2 because the header takes record 1; with three records the
            // details get 2, 3 and 4.
            var numeroRegistro = 2;
            foreach (var remessa in _boletosRemessas)
                builder.AppendLine(GerarDetalhes(remessa, numeroRegistro++).Generate());

            return builder.ToString();
        }

        private DetalhesUniprime GerarDetalhes(DadosFinanceiroBoletosRemessa remessa, int numeroRegistro)
        {
            return new DetalhesUniprime
            {
                IdentificacaoEmpresaBeneficiariaBanco = GerarInformacaoIdentificacaoEmpresaBeneficiariaBanco(remessa),
                NumeroControleParticipante = GerarNumeroControleParticipante(remessa),
                CampoMulta = remessa.PorcentagemMultaBoleto > 0 ? 2 : 0,
                PercentualMulta = remessa.PorcentagemMultaBoleto,
                IdentificacaoTituloBanco = remessa.NossoNumero.ToString(),
                DigitoAutoReferenciaNumeroBancario = GerarDv(remessa.Carteira.ToString().PadLeft(3, '0') + remessa.NossoNumero.ToString().PadLeft(11, '0')),
                CondicaoImpressaoPapeletaCobranca = remessa.BancoEmiteBoleto ? 1 : 2,
                NumeroDocumento = remessa.NumeroDocumento.ToString(),
                DataVencimentoTitulo = remessa.DataVencimento,
                ValorTitulo = remessa.ValorNota,
                DataEmissaoTitulo = remessa.DataEmissaoNota,
                ValorMoraDiaAtraso = 0,
                DataLimiteConcessaoDesconto = remessa.DataVencimento,
                ValorDesconto = remessa.ValorNota * remessa.PorcentagemDescontoBoleto,
                ValorAbatimento = 0,
                TipoInscricaoPagador = GerarInformacaoTipoInscricaoPagador(),
                NumeroInscricaoPagador = _empresa.CnpjCpf,
                NomePagador = remessa.DescricaoEntidade,
                EnderecoPagador = remessa.EnderecoCobranca,
                CepPagador = remessa.CepCobranca.ToString().Replace("-", ""),
                BairroPagador = remessa.BairroCobranca,
                CidadePagador = remessa.CidadeCobranca,
                UfPagador = remessa.UfCobranca,
                NumeroSequencialRegistro = numeroRegistro
            };
        }

        /// <summary>
        /// Weights 2 to 7 repeat and are applied left to right from the first character. The sum is
        /// multiplied by 10 and reduced modulo 11. For "00000000000001", only the last digit
        /// counts, with weight 3: 3 × 10 = 30, and 30 % 11 = 8, giving "8". A remainder of 0 gives
        /// "0" and a remainder of 10 gives "P". Any non-digit character makes Convert.ToInt32
        /// throw.
        /// </summary>
        private string GerarDv(string numeroBase)
        {
            var pesoMod11 = new List<int> {2, 3, 4, 5, 6, 7, 2, 3, 4, 5, 6, 7, 2, 3, 4, 5, 6, 7, 2, 3, 4, 5, 6, 7, 2, 3, 4, 5, 6, 7, 2, 3, 4};
            var novoValor = 0;
            var indicePesoMod11 = 0;

            foreach (var caracter in numeroBase)
            {
                novoValor += Convert.ToInt32(caracter.ToString()) * pesoMod11[indicePesoMod11 % pesoMod11.Count];
                indicePesoMod11++;
            }

            var resto = (novoValor * 10 % 11);

            if (resto == 0) return "0";
            if (resto > 9) return "P";

            return (resto).ToString();
        }

        private TrailerUniprime GerarInformacoesTrailer()
        {
            // The header is record 1 and the details follow it, so the trailer comes last.
            return new TrailerUniprime { NumeroSequencialRegistro = _boletosRemessas.Count + 2 };
        }

        private string GerarNumeroControleParticipante(DadosFinanceiroBoletosRemessa remessa)
        {
            // For entry 45, installment 3 this yields "CR00000450000003"; PadLeft does not shorten
            // values longer than 7 digits.
            return "CR" + remessa.CodigoLancamento.ToString().PadLeft(7, '0') + remessa.NumeroParcela.ToString().PadLeft(7, '0');
        }

        private int GerarInformacaoTipoInscricaoPagador()
        {
            // A 14-character document is treated as a company registration (2); any other length
            // gives 1.
            return _empresa.CnpjCpf.Length == 14 ? 2 : 1;
        }

        private string GerarInformacaoIdentificacaoEmpresaBeneficiariaBanco(DadosFinanceiroBoletosRemessa remessa)
        {
            // The wallet, agency and account are concatenated with no padding or separator.
            return string.Format("{0}{1}{2}", remessa.Carteira, remessa.AgenciaBancoCorrespondente, remessa.NumeroContaCorrenteBancoCorrespondente);
        }

        public string GerarRemessa()
        {
            var stringRemessa = new StringBuilder();
            stringRemessa.AppendLine(GerarInformacoesHeader().Generate());
            // The detail block already ends with a line break, so it is appended without another
            // one before the trailer.
            stringRemessa.Append(GerarInformacoesDetalhes());
            stringRemessa.AppendLine(GerarInformacoesTrailer().Generate());
            return stringRemessa.ToString();
        }
    }
}
