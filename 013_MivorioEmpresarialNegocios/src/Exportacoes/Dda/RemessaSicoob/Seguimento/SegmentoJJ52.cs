/*
 * Turns one remittance title into a pair of lines, a Segment J record followed by a Segment J52
 * record, and returns just that pair. The caller owns the record counter and the value sum, which
 * are passed by reference. Calling this once per title therefore keeps sequence numbers running
 * and totals the paid values across the lot.
 */
using System;
using System.Linq;
using Mivorio.Empresarial.Entities.Exportacoes.Dda;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob.SegementoJJ52;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob;
using Mivorio.GeradorArquivoTexto;
using Mivorio.Empresarial.Utilitarios;
using nMivorio.Utils.Extensions;


/// <summary>
/// Derivação do remessa dda para retorno do tipo Sicoob
/// </summary>.
namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda.RemessaSicoob.Seguimento
{
    public class SegmentoJJ52 : GeracaoDdaServico
    {
        public SegmentoJJ52(GeracaoDdaParametros geracaoDdaParametros)
           : base(geracaoDdaParametros)
        { }

        public string GerarSegmentoJJ52(DadosFinanceiroDdaRemessa remessa, ref int _contadorSegmento, ref decimal somatorioSegmento)
        {
            // The counter is advanced before each record, so every call uses two numbers. Starting
            // at 0, J gets 1, J52 gets 2, and the caller's counter ends at 2.
            _contadorSegmento++;
            // Clearing the shared buffer keeps earlier titles out of the returned text.
            _textoRemessa.Clear();
            // The sum uses ValorParcela, the same value that is written as the payment amount.
            somatorioSegmento += remessa.ValorParcela;

            _textoRemessa.Append(PopularSegmentoJ(remessa, _contadorSegmento).Gerar());
            _textoRemessa.AppendLine();

            _contadorSegmento++;       

            _textoRemessa.Append(PopularSegmentoJ52(remessa, _contadorSegmento).Gerar());
            _textoRemessa.AppendLine();

            return _textoRemessa.ToString();
        }

        private SegmentoJ PopularSegmentoJ(DadosFinanceiroDdaRemessa remessa, int _contadorRegistro)
        {
            var objeto = new SegmentoJ();
            // Segmento J

            objeto.NumeroSequenciaRegistroLote = _contadorRegistro;
            objeto.TipoMovimento =  "0";
            objeto.CodigoInstrucaoMovimento = "00";
            // A null bar code falls back to the formatted digitable line, and either source is
            // then passed through ObterSomenteNumeros.
            objeto.CodigoBarras = ObterSomenteNumeros(remessa.CodigoBarras ?? FormatarLinhaDigitavelConcessionaria(remessa.LinhaDigitavel));
            objeto.NomeCedente = remessa.NomeFornecedor?.Trim() ?? new string(' ', 1);
            objeto.DataVencimento = RemoverLetras(remessa.DataVencimento.ToShortDateString());
            // Amounts come from decimal ToString, so the stored scale carries through: 150.5m and
            // 150.50m produce different text.
            objeto.ValorTitulo = ObterSomenteNumeros(remessa.ValorTitulo.ToString());
            objeto.ValorDescontoAbatimento = ObterSomenteNumeros(remessa.ValorDescontoCalculado.ToString());
            objeto.ValorMoraMulta = ObterSomenteNumeros(remessa.ValorMultaCalculado.ToString());
            // An unset payment date, equal to the DateTime default, falls back to the due date.
            // Both dates follow the current culture's short date pattern.
            objeto.DataPagamento = RemoverLetras(remessa.DataPagamento != default(DateTime) ? remessa.DataPagamento.ToShortDateString() : remessa.DataVencimento.ToShortDateString());
            objeto.ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString());
            objeto.QuantidadeMoeda = "0";
            objeto.ReferenciaSacado = remessa.Codigo;
            objeto.CodigoMoeda = 9;

            return objeto;
        }
         
        private SegmentoJ52 PopularSegmentoJ52(DadosFinanceiroDdaRemessa remessa, int _contadorSegmento)
        {
            var objeto = new SegmentoJ52();

            objeto.NumeroSequenciaRegistroLote = _contadorSegmento;
            objeto.CodigoMovimentoRemessa = "01";
            objeto.TipoInscricaoEmpresa = "2";
            objeto.NumeroInscricaoEmpresa = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa);
            objeto.NomeEmpresa = remessa.NomeEmpresa?.Trim() ?? new string(' ', 1);
            // The supplier type is "1" when the cleaned document has 11 characters, and "2" for
            // any other length, such as a 14-character one.
            objeto.TipoInscricaoCadente =  UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjFornecedor).Length == 11 ? "1" : "2";
            objeto.NumeroInscricaoCadente = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjFornecedor);
            objeto.NomeCedente = remessa.NomeFornecedor?.Trim() ?? new string(' ', 1);
            objeto.TipoInscricaoSacador = 0;
            objeto.NumeroInscricaoSacador = "00";


            return objeto;
        }

    }
}
