/*
 * Writes the file trailer with one batch, no accounts, and a record count derived from the
 * detail-record counter the caller passes in.
 */
using Mivorio.Empresarial.Entities.Exportacoes.Dda;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob;
using Mivorio.Empresarial.Negocios.Exportacoes.Dda.RemessaSicoob.Trailer;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda.RemessaSicoob.Trailer
{
    public class TrailerArquivo : GeracaoDdaServico
    {
        private int _quantidadeRegistrosArquivo;

        public TrailerArquivo(GeracaoDdaParametros geracaoDbbParametros) : base(geracaoDbbParametros)
        {
        }

        private TrailerArquivoSicoob PopularTrailerArquivo(DadosFinanceiroDdaRemessa remessa)
        {
            var trailerArquivo = new TrailerArquivoSicoob
            {
                QuantidadeLotes = 1,
                QuantidadeRegistroArquivo = _quantidadeRegistrosArquivo + 4,
                QuantidadeContas = 0
            };
            return trailerArquivo;
        }

        public string GerarTrailerArquivo(int contadorSeguimento)
        {
            _quantidadeRegistrosArquivo = contadorSeguimento;
            _textoRemessa.Append(PopularTrailerArquivo(_dadosRemessa.FirstOrDefault()).Gerar());
            _textoRemessa.AppendLine();
            return _textoRemessa.ToString();
        }
    }
}
