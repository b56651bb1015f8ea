/*
 * Builds a Sicoob remittance text for the instalments in _dadosRemessa, in this order: file
 * header, batch header, one detail block per instalment, batch trailer and file trailer. The
 * detail builder for each instalment is chosen by its payment code. This instance's record counter
 * and value total are passed by ref to each builder, which adds to them. The trailers then read
 * the final values. Instalments that produced text are marked in the repository as having
 * generated DDA.
 */
using Mivorio.Empresarial.Entities.Exportacoes.Dda;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda
{
    public class GeracaoDdaSicoobServico : GeracaoDdaServico, IGeracaoDda
    {
        /// <summary>
        /// One builder per record kind. Each is created once in the constructor with the same
        /// parameters and reused for every instalment.
        /// </summary>
        private readonly RemessaSicoob.Header.ArquivoHeader _arquivoHeader;
        private readonly RemessaSicoob.Header.LoteHeader _loteHeader;
        private readonly Sicoob.Seguimento.SegmentoAB _segmentoAB;
        private readonly RemessaSicoob.Seguimento.SegmentoJJ52 _segmentoJJ52;
        private readonly RemessaSicoob.Seguimento.SegmentoO _segmentoO;
        private readonly RemessaSicoob.Seguimento.SegmentoN _segmentoN;
        private readonly RemessaSicoob.Trailer.TrailerLote _trailerLote;
        private readonly RemessaSicoob.Trailer.TrailerArquivo _trailerArquivo;
        /// <summary>
        /// Overwritten by each matched instalment, so the batch trailer sees only the kind of the
        /// last matched instalment. For example, codes "01" then "11" leave SegmentoO.
        /// </summary>
        private RemessaSicoob.Enum.SegmentoEnum _segmentoEnum;

        public GeracaoDdaSicoobServico(GeracaoDdaParametros geracaoDdaParametros) : base(geracaoDdaParametros)
        {
            _arquivoHeader = new RemessaSicoob.Header.ArquivoHeader(geracaoDdaParametros);
            _loteHeader = new RemessaSicoob.Header.LoteHeader(geracaoDdaParametros);
            _segmentoAB = new Sicoob.Seguimento.SegmentoAB(geracaoDdaParametros);
            _segmentoJJ52 = new RemessaSicoob.Seguimento.SegmentoJJ52(geracaoDdaParametros);
            _segmentoO = new RemessaSicoob.Seguimento.SegmentoO(geracaoDdaParametros);
            _segmentoN = new RemessaSicoob.Seguimento.SegmentoN(geracaoDdaParametros);
            _trailerLote = new RemessaSicoob.Trailer.TrailerLote(geracaoDdaParametros);
            _trailerArquivo = new RemessaSicoob.Trailer.TrailerArquivo(geracaoDdaParametros);
        }

        /// <summary>
        /// The A/B builder adds two records per instalment and the others add one each. For
        /// example, codes "01", "11" and "99" grow _contadorSegmento by 3 and add the first two
        /// values to the total.
        /// </summary>
        public StringBuilder GerarSegmentos()
        {
            // Counts every instalment, matched or not, starting at 1. Only the O and N builders
            // receive it.
            var contadorRegistroDetalhe = 1;
            StringBuilder segmentoAB = new();

            foreach (var financeiroDdaRemessa in _dadosRemessa)
            {
                _dadosTituloPagarRemessa = _repositorioFinanceiro.ObterTituloPagarParcela(financeiroDdaRemessa.CodigoLancamento);

                var tamanhoAnterior = segmentoAB.Length;
                // A payment code can match at most one list, so each instalment writes one kind of
                // detail. An unmatched code writes nothing and is not marked as sent below.
                if (new List<string>() { "01", "03", "05", "41", "43" }.Any(x => x == financeiroDdaRemessa.DescricaoFormaPagamentoDda))
                {
                    _segmentoEnum = RemessaSicoob.Enum.SegmentoEnum.SegmentoAB;
                    segmentoAB.Append(_segmentoAB.GerarTextoSegmentoAB(financeiroDdaRemessa, ref _contadorSegmento, ref somatorioValorSegmento));

                }
                // Codes "30" and "31" go to the JJ52 builder. It takes the counter and total but
                // not the instalment position.
                if (new List<string>() { "30", "31" }.Any(x => x == financeiroDdaRemessa.DescricaoFormaPagamentoDda))
                {
                    _segmentoEnum = RemessaSicoob.Enum.SegmentoEnum.SegmentoJJ_52;
                    segmentoAB.Append(_segmentoJJ52.GerarSegmentoJJ52(financeiroDdaRemessa, ref _contadorSegmento, ref somatorioValorSegmento));
                }
                // Code "11" goes to segment O.
                if (new List<string>() { "11" }.Any(x => x == financeiroDdaRemessa.DescricaoFormaPagamentoDda))
                {
                    _segmentoEnum = RemessaSicoob.Enum.SegmentoEnum.SegmentoO;
                    segmentoAB.Append(_segmentoO.GerarTextoSegmentoO(financeiroDdaRemessa, ref _contadorSegmento, contadorRegistroDetalhe, ref somatorioValorSegmento));
                }
                // Codes "16", "17" and "18" go to segment N, which uses the same code again to
                // pick its inner tax block.
                if (new List<string>() { "16", "17", "18" }.Any(x => x == financeiroDdaRemessa.DescricaoFormaPagamentoDda))
                {
                    _segmentoEnum = RemessaSicoob.Enum.SegmentoEnum.SegmentoN;
                    segmentoAB.Append(_segmentoN.GerarTextoSegmentoN(financeiroDdaRemessa, ref _contadorSegmento, contadorRegistroDetalhe, ref somatorioValorSegmento));
                }

                // Only an instalment whose builder appended text is marked. An unmatched
                // instalment stays unmarked and can be picked up again later.
                if (segmentoAB.Length > tamanhoAnterior)
                    _repositorioFinanceiro.AtualizarParcelaGerouDda(financeiroDdaRemessa.Codigo);
                // Incremented even for unmatched codes, so it tracks the 1-based position in
                // _dadosRemessa rather than the number of records written.
                contadorRegistroDetalhe++;
            }
            return segmentoAB;
        }

        /// <summary>
        /// Order matters: the trailers read the counter and total that GerarSegmentos fills in, so
        /// they must come after it. The headers take the company from the first instalment, so an
        /// empty list writes nothing.
        /// </summary>
        public StringBuilder GerarDda()
        {
            if (_dadosRemessa.Count == 0)
                return _textoRemessa;
            _textoRemessa.Append(_arquivoHeader.GerarHeaderdoArquivos());
            _textoRemessa.Append(_loteHeader.GerarHeaderLote());
            _textoRemessa.Append(GerarSegmentos());
            // The counter and total passed here are final only because GerarSegmentos ran on the
            // line above.
            _textoRemessa.Append(_trailerLote.GerarTrailerLote(_contadorSegmento, somatorioValorSegmento, _segmentoEnum));
            _textoRemessa.Append(_trailerArquivo.GerarTrailerArquivo(_contadorSegmento));
            return _textoRemessa;
        }
    }

}
