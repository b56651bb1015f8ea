/*
 * Builds the single file-header line of a Sicoob DDA remittance from the first item of the
 * inherited remittance data, filling company, account and bank fields and stamping them with the
 * inherited generation time. The line and a line break are appended to the inherited text buffer,
 * and the whole buffer content is returned.
 */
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
    public class ArquivoHeader : GeracaoDdaServico
    {
        public ArquivoHeader(GeracaoDdaParametros geracaoDdaParametros)
           : base(geracaoDdaParametros)
        { }

        public string GerarHeaderdoArquivos()
        {
            // Only the first item feeds the header. The buffer is not cleared first, so the
            // returned text includes anything already in it.
            _textoRemessa.Append(PopularHeader(_dadosRemessa.FirstOrDefault()).Gerar());
            _textoRemessa.AppendLine();
            return _textoRemessa.ToString();
        }
        private HeaderBancoSicoob PopularHeader(DadosFinanceiroDdaRemessa remessa)
        {
            var objeto = new HeaderBancoSicoob();

            objeto.NumeroRegistro = 0;
            objeto.TipoInscricaoEmpresa = "2"; //Fixo - "2" CNPJ
            objeto.NumeroInscricaoEmpresa = string.Join("", UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa));
            objeto.CodigoConvenioBanco = remessa.NumeroConvenioDda ?? new string(' ', 1);
            // The agency is left-padded with zeros to five characters, so "123" becomes "00123"
            // and a null agency becomes "00000"; longer values are kept as they are.
            objeto.CodigoAgenciaMantenedoraConta = (remessa.NumeroAgenciaEmpresa ?? string.Empty).PadLeft(5, '0').ToString();
            objeto.NumeroDigitoVerificadorAgencia =  remessa.NumeroAgenciaDigitoVerificadorEmpresa ?? "0";
            objeto.NumeroContaCorrente = remessa.NumeroContaCorrenteEmpresa ?? "0";
            objeto.NumeroDigitoVerificadorConta = remessa.NumeroContaCorrenteDigitoVerificadorEmpresa ?? "0";
            objeto.NomeEmpresa = remessa.NomeEmpresa  ?? new string(' ', 1);
            objeto.NomeBanco = "SICOOB";
            // Date and time come from the same inherited timestamp, written as day-month-year
            // digits and 24-hour hour-minute-second digits.
            objeto.DataGeracao = _dataHora.ToString("ddMMyyyy");
            objeto.HoraGeracao = _dataHora.ToString("HHmmss");
            objeto.Sequencial = "1";
            objeto.Densidade = "01600";

            return objeto;
        }
    }
}
