/*
 * Writes one payment into the Sicoob DDA remittance text as segments O, W and Z, three lines in
 * that order, from a DadosFinanceiroDdaRemessa. GerarTextoSegmentoOWZ saves the record number for
 * the Popular methods and bumps the caller's segment counter once per line. It appends each
 * entity's Gerar output plus a line break to the inherited _textoRemessa buffer. The returned
 * string is everything in that buffer, not only the three lines added by this call.
 */
using System;
using System.Linq;
using Mivorio.Empresarial.Entities.Exportacoes.Dda;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob;
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda.RemessaSicoob.Seguimento
{
    public class SegmentoOWZ : GeracaoDdaServico
    {
        private int _contadorRegistro;

        public SegmentoOWZ(GeracaoDdaParametros geracaoDbbParametros) : base(geracaoDbbParametros)
        {
        }

        public string GerarTextoSegmentoOWZ(DadosFinanceiroDdaRemessa financeiroDdaRemessa,
            ref int _contadorSegmento, int contadorRegistro)
        {
            _contadorRegistro = contadorRegistro;
            _contadorSegmento = _contadorSegmento + 1;
            _textoRemessa.Append(PopularSegmentoO(financeiroDdaRemessa).Gerar());
            _textoRemessa.AppendLine();

            _contadorSegmento = _contadorSegmento + 1;
            _textoRemessa.Append(PopularSegmentoW(financeiroDdaRemessa).Gerar());
            _textoRemessa.AppendLine();

            _contadorSegmento = _contadorSegmento + 1;
            _textoRemessa.Append(PopularSegmentoZ(financeiroDdaRemessa).Gerar());
            _textoRemessa.AppendLine();

            return _textoRemessa.ToString();
        }

        private Entities.Exportacoes.Dda.Sicoob.SegmentoO PopularSegmentoO(DadosFinanceiroDdaRemessa remessa)
        {
            return new Entities.Exportacoes.Dda.Sicoob.SegmentoO()
            {
                NumeroSequencial = _contadorRegistro,
                TipoMovimento = 0,
                CodigoInstrucaoMovimento = 0,
                CodigoBarras = remessa.CodigoBarras?.Trim() ?? new string(' ', 1),
                NomeConcessionaria = remessa.NomeEmpresa?.Trim() ?? new string(' ', 1),
                DataVencimento = remessa.DataVencimento.ToString("ddMMyyyy"),
                DataPagamento = remessa.DataPagamento.ToString("ddMMyyyy"),
                ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString()),
                SeuNumero = remessa.NumeroDocumento?? "0",
                NossoNumero = remessa.Codigo.ToString(),
            };
        }

        private SegmentoW PopularSegmentoW(DadosFinanceiroDdaRemessa remessa)
        {
            return new SegmentoW()
            {
                NumeroLote = _contadorRegistro,
                UsoInformacoes = "9",
                InformacaoComplementar1 = remessa.ComplementoEmpresa?.Trim() ?? new string(' ', 1),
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
