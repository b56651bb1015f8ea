/*
 * Writes the batch trailer from the detail counter, value total and last segment kind given by the
 * caller. GerarTrailerLote copies the counter and total into this instance's inherited fields
 * first, because PopularTrailerLote reads those fields rather than parameters.
 */
using Mivorio.Empresarial.Entities.Exportacoes.Dda;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob;
using Mivorio.Empresarial.Negocios.Exportacoes.Dda.RemessaSicoob.Enum;
using Mivorio.Empresarial.Utilitarios;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda.RemessaSicoob.Trailer
{
    public class TrailerLote : GeracaoDdaServico
    {
        public TrailerLote(GeracaoDdaParametros geracaoDbbParametros) : base(geracaoDbbParametros)
        {
        }

        private TrailerLoteSicoob PopularTrailerLote(SegmentoEnum segmento)
        {
            var trailerLote = new TrailerLoteSicoob
            {
                LoteServico = 1,
                QuantidadeRegitrosLote = (_contadorSegmento + 2),
                Valor = ObterSomenteNumeros(somatorioValorSegmento.ToString()),
                QuantidadeMoeda = segmento == SegmentoEnum.SegmentoAB || segmento == SegmentoEnum.SegmentoJJ_52 ? "0" : new string(' ', 18),
                NumeroAvisoDebito = segmento == SegmentoEnum.SegmentoAB || segmento == SegmentoEnum.SegmentoJJ_52 ? "0" : new string(' ', 6)
            };
            return trailerLote;
        }

        public string GerarTrailerLote(int contadorSegmento, decimal somatorioValorSegmento, SegmentoEnum segmento)
        {
            this.somatorioValorSegmento = somatorioValorSegmento;
            _contadorSegmento = contadorSegmento;
            _textoRemessa.Append(PopularTrailerLote(segmento).Gerar());
            _textoRemessa.AppendLine();
            return _textoRemessa.ToString();
        }
    }
}
