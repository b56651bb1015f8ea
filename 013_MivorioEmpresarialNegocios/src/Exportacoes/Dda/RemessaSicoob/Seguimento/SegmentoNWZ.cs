/*
 * Writes one payment into the Sicoob DDA remittance text as three consecutive lines, segments N, W
 * and Z, built from a DadosFinanceiroDdaRemessa. GerarTextoSegmentoNWZ first stores the record
 * number in a field, then calls the three Popular methods in fixed order. It appends each entity's
 * Gerar output and a line break to the inherited _textoRemessa buffer and returns the buffer's
 * whole text. All three lines carry the same record number.
 */
using System.Globalization;
using System.Linq;
using Mivorio.Empresarial.Entities.Exportacoes.Dda;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob;
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda.RemessaSicoob.Seguimento
{
    public class SegmentoNWZ : GeracaoDdaServico
    {
        /// <summary>
        /// Set at the start of each GerarTextoSegmentoNWZ call and read by the Popular methods, so
        /// they must not run before it is assigned.
        /// </summary>
        private int _contadorRegistro;

        public SegmentoNWZ(GeracaoDdaParametros geracaoDbbParametros) : base(geracaoDbbParametros)
        {
        }

        public string GerarTextoSegmentoNWZ(DadosFinanceiroDdaRemessa financeiroDdaRemessa,
            ref int _contadorSegmento, int  contadorRegistro)
        {
            _contadorRegistro = contadorRegistro;
            // The caller's counter advances by one per line written, three per call: 5 on entry
            // becomes 8 on return.
            _contadorSegmento = _contadorSegmento + 1;
            _textoRemessa.Append(PopularSegmentoN(financeiroDdaRemessa).Gerar());
            _textoRemessa.AppendLine();

            _contadorSegmento = _contadorSegmento + 1;
            _textoRemessa.Append(PopularSegmentoW(financeiroDdaRemessa).Gerar());
            _textoRemessa.AppendLine();

            _contadorSegmento = _contadorSegmento + 1;
            _textoRemessa.Append(PopularSegmentoZ(financeiroDdaRemessa).Gerar());
            _textoRemessa.AppendLine();

            return _textoRemessa.ToString();
        }

        private Entities.Exportacoes.Dda.Sicoob.SegmentoN PopularSegmentoN(DadosFinanceiroDdaRemessa remessa)
        {
            return new Entities.Exportacoes.Dda.Sicoob.SegmentoN()
            {
                NumeroRegistro = _contadorRegistro,
                MovimentoTipo = 0,
                CodigoInstrucaoMovimento = 0,
                SeuNumero = remessa.NumeroDocumento ?? "0",
                NossoNumero = remessa.Codigo.ToString(),
                NomeContribuinte = remessa.NomeEmpresa ?? new string(' ', 1),
                DataPagamento = ObterSomenteNumeros(string.Format(CultureInfo.InvariantCulture, "{0:ddMMyyyy}", remessa.DataPagamento)),
                ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString()),
            };
        }

        private SegmentoW PopularSegmentoW(DadosFinanceiroDdaRemessa remessa)
        {
            return new SegmentoW()
            {
                NumeroLote = _contadorRegistro,
                UsoInformacoes = "9",
                InformacaoComplementar1 = remessa.ComplementoEmpresa ?? new string(' ', 1),
                InformacaoComplementar2 = new string(' ', 1),
                IdentificadorTributo = new string(' ', 1),
                IdentificacaoComplementarTributo = new string(' ', 1),
            };
        }

        private SegmentoZ PopularSegmentoZ(DadosFinanceiroDdaRemessa remessa)
        {
            return new SegmentoZ()
            {
                NumeroLote = _contadorRegistro,
                Autenticacao = new string(' ', 1),
                ControleBancario = new string(' ', 1),
            };
        }
    }
}
