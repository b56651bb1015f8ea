/*
 * Builds the lot-header line of a Sicoob DDA remittance from the first remittance item. Service
 * type, launch form and payment indicator are derived from that item's payment-form code. The
 * layout version is the only value that scans every item in the inherited data. The line is
 * appended to the inherited buffer, which is returned whole.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.Entities.Exportacoes.Dda;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob;
using Mivorio.GeradorArquivoTexto;
using Mivorio.Empresarial.Utilitarios;

/// <summary>
/// Derivação do remessa dda para retorno do tipo Sicoob
/// </summary>.
namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda.RemessaSicoob.Header
{
    public class LoteHeader : GeracaoDdaServico
    {
        public LoteHeader(GeracaoDdaParametros geracaoDdaParametros)
           : base(geracaoDdaParametros)
        { }


        /// <summary>
        /// Maps the payment-form code to a service type: "30" or "31" give 3, "11", "16", "17" or
        /// "18" give 22, and any other code, or null, keeps the default 20. The two lists share no
        /// code, so at most one branch applies; for example "17" gives 22.
        /// </summary>
        private int ObterTipoServico(DadosFinanceiroDdaRemessa remessa)
        {
            int retorno = 20;
            var formasBoleto = new List<string>() { "30", "31" };
            var boletoLinhaDigitavel = new List<string>() { "11", "16", "17", "18" };

            if (formasBoleto.Any(x => x == remessa.DescricaoFormaPagamentoDda))
            {
                retorno = 3;
            }

            if (boletoLinhaDigitavel.Any(x => x == remessa.DescricaoFormaPagamentoDda))
            {
                retorno = 22;
            }

            return retorno;
        }
        /// <summary>
        /// Walks every item and overwrites the result on each match, so the last matching item
        /// decides. "30" or "31" set 40, "11", "16" or "18" set 12, and an item matching neither
        /// keeps the value so far. Codes "31","41" give 40, codes "31","11" give 12, and no data or
        /// no match gives 45.
        /// </summary>
        private int ObterVersao()
        {
            int retorno = 45;

            foreach (var item in _dadosRemessa)
            {
                var formasBoleto = new List<string>() { "30", "31" };
                var boletoLinhaDigitavel = new List<string>() { "11", "16", "18" };

                if (formasBoleto.Any(x => x == item.DescricaoFormaPagamentoDda))
                {
                    retorno = 40;
                }

                if (boletoLinhaDigitavel.Any(x => x == item.DescricaoFormaPagamentoDda))
                {
                    retorno = 12;
                }
            }
      
            return retorno;
        }

        public string GerarHeaderLote()
        {
            _textoRemessa.Append(PopularHeaderLote(_dadosRemessa.FirstOrDefault()).Gerar());
            _textoRemessa.AppendLine();
            return _textoRemessa.ToString();
        }

        private HeaderLoteSicoob PopularHeaderLote(DadosFinanceiroDdaRemessa remessa)
        {
            var objeto = new HeaderLoteSicoob();

            objeto.LoteServico = 1;
            objeto.TipoServico = ObterTipoServico(remessa);
            // The payment-form code is parsed as a number, so "03" becomes 3. A null or blank code
            // gives 0, and a non-numeric code makes int.Parse throw.
            objeto.FormaLancamento = !string.IsNullOrWhiteSpace(remessa.DescricaoFormaPagamentoDda) ?  int.Parse(remessa.DescricaoFormaPagamentoDda) : 0;
            objeto.TipoInscricaoEmpresa = ObterTipoIncricao(UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa));
            objeto.NumeroInscricaoEmpresa = string.Join("", UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa));
            objeto.CodigoConvenioBanco = remessa.NumeroConvenioDda ?? "0";
            objeto.NumeroAgenciaMantenedoraConta = remessa.NumeroAgenciaEmpresa ?? "0";
            objeto.DigitoVerificadorAgencia = remessa.NumeroAgenciaDigitoVerificadorEmpresa ?? "0";
            objeto.NumeroContaCorrente = remessa.NumeroContaCorrenteEmpresa ?? "0";
            objeto.DigitoVerificadorConta = remessa.NumeroContaCorrenteDigitoVerificadorEmpresa ?? "0";
            objeto.NomeEmpresa = remessa.NomeEmpresa ?? new string(' ', 1);
            objeto.Mensagem = " ";
            objeto.Logradouro = remessa.EnderecoEmpresa ?? new string(' ', 1);
            objeto.Numero = remessa.NumeroEmpresa ?? "0";
            objeto.Complemento = remessa.ComplementoEmpresa ?? new string(' ', 1);
            objeto.Cidade = remessa.CidadeEmpresa ?? new string(' ', 1);
            objeto.CEP = RemoverLetras(remessa.CepEmpresa);
            // Takes characters five to seven of the cleaned CEP, so "12345678" yields "678". The
            // cleaned value must have at least eight characters, or Substring throws.
            objeto.ComplementoCep = RemoverLetras(remessa.CepEmpresa).Substring(5 , 3);
            objeto.Estado = remessa.UfEmpresa ?? new string(' ', 1);
            objeto.IndicativoFormaPagamentoServico = ObterFormaPagamento(remessa);
            objeto.VersaoLayout = ObterVersao();

            return objeto;
        }

        /// <summary>
        /// Returns "1" by default and two spaces for codes "30" and "31", the same codes that set
        /// service type 3.
        /// </summary>
        private string ObterFormaPagamento(DadosFinanceiroDdaRemessa remessa)
        {
            string retorno = "1";
            var formasBoleto = new List<string>() { "30", "31" };
            if (formasBoleto.Any(x => x == remessa.DescricaoFormaPagamentoDda))
            {
                retorno = new string(' ',2);
            }

            return retorno;
        }
    }
}
