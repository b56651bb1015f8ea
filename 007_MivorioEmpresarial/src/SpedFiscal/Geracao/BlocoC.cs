/*
 * Writes single block C records, C177 and C191, as pipe-delimited lines, while GerarBlocoC itself
 * returns an empty string. Each record method raises private running counters and also adds to
 * counters passed in by reference. This lets the caller keep its own totals across calls.
 */
using System;
using System.Text;
using Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoC;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.SpedFiscal.Consultas;

namespace Mivorio.Empresarial.SpedFiscal.Geracao
{
    public class BlocoC
    {
        private RepositorioBase _repositorioBase;
        private int _quantidadeRegistros;
        private int _quantidadeRegistrosC177;
        private int _quantidadeRegistrosC191;
        private string _separador = "|";

        public BlocoC()
        {
            _repositorioBase = new RepositorioBase();
        }

        public string GerarBlocoC()
        {
            return "";
        }

        /// <summary>
        /// Writes one fixed C177 line from a new RegistroC177 with no query, and always adds
        /// exactly one to both ref counters.
        /// </summary>
        public string GerarRegistroC177(ref int quantidadeDeRegistrosC177, ref int quantidadeDeRegistros)
        {
            StringBuilder sb = new StringBuilder();

            var registroC177 = new RegistroC177();

            sb.Append(_separador);
            sb.Append(registroC177.REG);
            sb.Append(_separador);
            sb.Append(registroC177.COD_INF_ITEM);
            sb.Append(_separador);
            sb.AppendLine();

            _quantidadeRegistrosC177++;
            _quantidadeRegistros++;

            quantidadeDeRegistrosC177 = quantidadeDeRegistrosC177 + 1;
            quantidadeDeRegistros = quantidadeDeRegistros + 1;

            return sb.ToString();
        }

        /// <summary>
        /// The instance counters keep growing across calls; only the lines written by this call
        /// are added to the caller's refs.
        /// </summary>
        public string GerarRegistroC191(int codigoLancamento, TipoNota tipoNota, ref int quantidadeDeRegistros, ref int quantidadeDeRegistrosC191, bool ehServico = false, bool zerarCampoFcpSt = false, string filtros = "")
        {
            var consulta = new ConsultasBlocoCRegistroC191();
            var sb = new StringBuilder();
            var lstRegistroC191 = consulta.ConsultarInformacoesFCPRegistroC191(codigoLancamento, tipoNota, filtros);
            // For example, if the query returns three rows and two have a positive FCP amount, two
            // lines are written and both refs grow by 2.
            var linhasGeradas = 0;

            foreach (var FCPNota in lstRegistroC191)
            {
                // A row is skipped unless VL_FCP_OP or VL_FCP_ST is above zero. A positive
                // VL_FCP_RET alone does not produce a line.
                if (FCPNota.VL_FCP_OP > 0 || FCPNota.VL_FCP_ST > 0)
                {
                    sb.Append(_separador);
                    sb.Append(FCPNota.REG);
                    sb.Append(_separador);

                    // With zerarCampoFcpSt set, the first two amounts are written as the literal
                    // "0,00", comma included whatever the culture. VL_FCP_RET is still written
                    // from the row.
                    if (zerarCampoFcpSt)
                    {
                        sb.Append("0,00");
                    }
                    else
                    {
                        sb.Append(Math.Round(FCPNota.VL_FCP_OP, 2));
                    }
                    sb.Append(_separador);

                    if (zerarCampoFcpSt)
                    {
                        sb.Append("0,00");
                    }
                    else
                    {
                        sb.Append(Math.Round(FCPNota.VL_FCP_ST, 2));
                    }
                    sb.Append(_separador);

                    sb.Append(Math.Round(FCPNota.VL_FCP_RET, 2));
                    sb.Append(_separador);
                    sb.AppendLine();

                    _quantidadeRegistros++;
                    _quantidadeRegistrosC191++;
                    linhasGeradas++;
                }
            }

            quantidadeDeRegistrosC191 = quantidadeDeRegistrosC191 + linhasGeradas;
            quantidadeDeRegistros = quantidadeDeRegistros + linhasGeradas;


            return sb.ToString();
        }
    }
}
