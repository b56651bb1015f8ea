/*
 * Writes one segment O barcode-payment record per instalment. Each call increments the caller's
 * counter and adds the instalment value to the caller's total through ref parameters. It clears
 * its own buffer and returns only this record, numbered with the new counter value and followed by
 * a line break.
 */
using Mivorio.Empresarial.Entities.Exportacoes.Dda;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob;
using SegmentoOSicoob = Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob.SegmentoO;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda.RemessaSicoob.Seguimento
{
    public class SegmentoO : GeracaoDdaServico
    {
        private int _contadorRegistro;

        public SegmentoO(GeracaoDdaParametros geracaoDdaParametros) : base(geracaoDdaParametros)
        {
        }


        /// <summary>
        /// The record position passed by the caller is stored in _contadorRegistro, but the record
        /// number comes from the incremented counter. For example, a counter at 2 gives sequence 3.
        /// </summary>
        public string GerarTextoSegmentoO(DadosFinanceiroDdaRemessa financeiroDdaRemessa, ref int _contadorSegmento, int contadorRegistro, ref decimal somatorioSegmento)
        {
            _contadorRegistro = contadorRegistro;
            _contadorSegmento += 1;
            _textoRemessa.Clear();
            somatorioSegmento += financeiroDdaRemessa.ValorParcela;
            _textoRemessa.Append(PopularSegmentoO(financeiroDdaRemessa, _contadorSegmento).Gerar());
            _textoRemessa.AppendLine();

            return _textoRemessa.ToString();
        }

        private SegmentoOSicoob PopularSegmentoO(DadosFinanceiroDdaRemessa remessa, int _contadorSegmento)
        {
            var segmentoO = new SegmentoOSicoob
            {
                NumeroSequencial = _contadorSegmento,
                TipoMovimento = 0,
                CodigoInstrucaoMovimento = 0,
                CodigoBarras = remessa.CodigoBarras?.Trim() ?? new string(' ', 1),
                NomeConcessionaria = remessa.NomeFornecedor?.Trim() ?? new string(' ', 1),
                DataVencimento = remessa.DataVencimento.ToString("ddMMyyyy"),
                DataPagamento = ObterDataPagamento(remessa),
                ValorPagamento = (ObterSomenteNumeros((remessa.ValorParcela.ToString()))),
                SeuNumero = remessa.Codigo.ToString(),
                NossoNumero = new string(' ', 1)
            };

            return segmentoO;
        }
    }
}
