/*
 * Builds block B of a pipe-delimited fiscal file as text, one record per line shaped
 * |REG|field|...|. GerarBlocoB writes an opening B001 line. Only when the block is switched on
 * does it then write the B020 lines, each followed by its B025 lines, the B420 and B440 lines from
 * their own queries, and one B470 and one B500 line. Each writer raises that record's counter
 * property once per line it emits. The closing B990 line writes the sum of all counters, its own
 * included, so it has to come last. The counters are never reset, so repeated calls on one
 * instance keep adding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoB;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Servico;
using Mivorio.Empresarial.SpedFiscal.Consultas;

namespace Mivorio.Empresarial.SpedFiscal
{
    public class BlocoB
    {
        /// <summary>
        /// Field delimiter, set to "|" by the constructor. Every record starts and ends with it, so
        /// an empty field shows as two adjacent delimiters.
        /// </summary>
        private readonly string _separador;
        /// <summary>
        /// True writes the full block with IND_DAD 0. False writes only B001, with IND_DAD 1, and
        /// B990.
        /// </summary>
        private bool _gerarBlocoB;
        /// <summary>
        /// Passed unchanged to every query in this class.
        /// </summary>
        private string _filtro;

        //Totalizadores
        public int QuantidadeDeRegistroB001 { get; private set; }
        public int QuantidadeDeRegistroB020 { get; private set; }
        public int QuantidadeDeRegistroB025 { get; private set; }
        public int QuantidadeDeRegistroB420 { get; private set; }
        public int QuantidadeDeRegistroB440 { get; private set; }
        public int QuantidadeDeRegistroB470 { get; private set; }
        public int QuantidadeDeRegistroB500 { get; private set; }
        public int QuantidadeDeRegistroB990 { get; private set; }

        /// <summary>
        /// Same sum that B990 writes as its line count, so after one call on a fresh instance the
        /// two match. For example, 1 B001 + 2 B020 + 3 B025 + 1 B420 + 0 B440 + 1 B470 + 1 B500 + 1
        /// B990 = 10.
        /// </summary>
        public int QuantidadeTotalDeRegistro
        {
            get
            {
                return QuantidadeDeRegistroB001
                       + QuantidadeDeRegistroB020
                       + QuantidadeDeRegistroB025
                       + QuantidadeDeRegistroB420
                       + QuantidadeDeRegistroB440
                       + QuantidadeDeRegistroB470
                       + QuantidadeDeRegistroB500
                       + QuantidadeDeRegistroB990;
            }
        }
        
        public BlocoB(bool gerarBlocoB, string filtro)
        {
            _gerarBlocoB = gerarBlocoB;
            _filtro = filtro;
            _separador = "|";
        }

        /// <summary>
        /// Returns the whole block as one string with a line break after each record. The B020 and
        /// B025 queries run before anything is written, even when the block is switched off. Their
        /// results are split by note origin, so each B020 group only sees B025 rows of the same
        /// origin.
        /// </summary>
        public string GerarBlocoB()
        {
            var sb = new StringBuilder();
            
            var consultaB020 = new ConsultasBlocoBRegistroB020();
            var consultaB025 = new ConsultasBlocoBRegistroB025();

            var listaB020NotasFaturamento = consultaB020.ConsultarNotasFaturamentoRegistroB020(_filtro);
            var listaB020NotasEntrada = consultaB020.ConsultarNotasEntradaRegistroB020(_filtro);
            var listaB020OutrasNotas = consultaB020.ConsultarOutrasNotasRegistroB020(_filtro);
            var listaB020Pdv = consultaB020.ConsultaPDVRegistroB020(_filtro);

            var notasB025 = consultaB025.ConsultarValoresNotasRegistroB025(_filtro);

            // B001 is always the first line, whether or not the block is generated.
            sb.Append(GerarRegistroB001());

            // When switched off, nothing is written between B001 and B990, so the count on B990 is
            // 2.
            if (_gerarBlocoB)
            {
                //Registro B020 que equivale ao Faturamento
                sb.Append(GerarRegistroB020(listaB020NotasFaturamento, notasB025.FindAll(x => x.OrigemNota == TipoNota.Faturamento)));

                //Registro B020 que equivale a Entrada
                sb.Append(GerarRegistroB020(listaB020NotasEntrada, notasB025.FindAll(x => x.OrigemNota == TipoNota.Entrada)));

                //Registro B020 que equivale a Outras Notas
                sb.Append(GerarRegistroB020(listaB020OutrasNotas, notasB025.FindAll(x => x.OrigemNota == TipoNota.OutrasNotas)));

                //Registro B020 que equivale a Pdv
                sb.Append(GerarRegistroB020(listaB020Pdv, notasB025.FindAll(x => x.OrigemNota == TipoNota.PDV)));

                // B420 and B440 query inside their writers, so with the block switched off those
                // queries do not run.
                sb.Append(GerarRegistroB420());

                sb.Append(GerarRegistroB440());

                sb.Append(GerarRegistroB470());

                sb.Append(GerarRegistroB500());

            }

            // Must stay last, because it sums counters that the writers above have already raised.
            sb.Append(GerarRegistroB990());
            return sb.ToString();
        }

        /// <summary>
        /// Writes |B001|IND_DAD| using the REG from a new RegistroB001. IND_DAD is 0 when
        /// _gerarBlocoB is true and 1 otherwise.
        /// </summary>
        private string GerarRegistroB001()
        {
            var registroB001 = new RegistroB001();

            StringBuilder sb = new StringBuilder();
            sb.Append(_separador);
            sb.Append(registroB001.REG);
            sb.Append(_separador);

            if (_gerarBlocoB)
            {
                registroB001.IND_DAD = 0;
            }
            else
            {
                registroB001.IND_DAD = 1;
            }
            sb.Append(registroB001.IND_DAD);
            sb.Append(_separador);

            sb.AppendLine();
            this.QuantidadeDeRegistroB001++;
            return sb.ToString();
        }

        /// <summary>
        /// Writes one B020 line per row of listB020, in the order given. Right after each one come
        /// the B025 lines whose CodigoLancamento equals that row's CODIGO_NOTA. listaB025 is
        /// already narrowed to one note origin, so a matching code from another origin is not
        /// picked up.
        /// </summary>
        private string GerarRegistroB020(IEnumerable<RegistroB020> listB020, List<RegistroB025> listaB025)
        {
            StringBuilder sb = new StringBuilder();

            foreach (var dadosNotas in listB020)
            {
                sb.Append(_separador);
                sb.Append(dadosNotas.REG);
                sb.Append(_separador);
                sb.Append(dadosNotas.IND_OPER);
                sb.Append(_separador);
                sb.Append(dadosNotas.IND_EMIT);
                sb.Append(_separador);
                sb.Append(dadosNotas.COD_PART);
                sb.Append(_separador);
                sb.Append(dadosNotas.COD_MOD);
                sb.Append(_separador);
                // A zero is prefixed to the situation code, so a value of 2 is written as 02.
                sb.Append("0" + dadosNotas.COD_SIT);
                sb.Append(_separador);
                sb.Append(dadosNotas.SER);
                sb.Append(_separador);
                sb.Append(dadosNotas.NUM_DOC);
                sb.Append(_separador);
                sb.Append(dadosNotas.CHV_NFE);
                sb.Append(_separador);
                // Day, month and four-digit year, with no separators.
                sb.Append(dadosNotas.DT_DOC.ToString("ddMMyyyy"));
                sb.Append(_separador);

                // When the row has no service municipality, it is looked up from the participant
                // code through Entidade and stored back on the row object itself.
                if (dadosNotas.COD_MUN_SERV == null)  
                {
                    var entidadeServico = new Entidade();
                    dadosNotas.COD_MUN_SERV = entidadeServico.ObterCodigoRaisMunicipioEntidade(dadosNotas.COD_PART);
                }
                
                sb.Append(dadosNotas.COD_MUN_SERV);
                sb.Append(_separador);
                // Amounts are rounded to two places with Math.Round's default midpoint-to-even
                // rule, so 10.125 becomes 10.12. They are written in the current culture's number
                // format with no fixed count of decimals.
                sb.Append(Math.Round(dadosNotas.VL_CONT, 2));
                sb.Append(_separador);
                sb.Append(Math.Round(dadosNotas.VL_MAT_TERC, 2));
                sb.Append(_separador);
                sb.Append(Math.Round(dadosNotas.VL_SUB, 2));
                sb.Append(_separador);
                sb.Append(Math.Round(dadosNotas.VL_ISNT_ISS, 2));
                sb.Append(_separador);
                sb.Append(Math.Round(dadosNotas.VL_DED_BC, 2));
                sb.Append(_separador);
                sb.Append(Math.Round(dadosNotas.VL_BC_ISS, 2));
                sb.Append(_separador);
                sb.Append(Math.Round(dadosNotas.VL_BC_ISS_RT, 2));
                sb.Append(_separador);
                sb.Append(Math.Round(dadosNotas.VL_ISS_RT, 2));
                sb.Append(_separador);
                sb.Append(Math.Round(dadosNotas.VL_ISS, 2));
                sb.Append(_separador);
                // Appends an empty last field, leaving two adjacent delimiters before the line
                // break.
                sb.Append("");
                sb.Append(_separador);
                sb.AppendLine();
                this.QuantidadeDeRegistroB020++;

                sb.Append(GerarRegistroB025(listaB025.FindAll(x => x.CodigoLancamento == dadosNotas.CODIGO_NOTA)));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes one B025 line per row in the order given. An empty input writes nothing and
        /// leaves the count unchanged.
        /// </summary>
        private string GerarRegistroB025(IEnumerable<RegistroB025> registros)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var registro in registros)
            {
                sb.Append(this._separador);
                sb.Append(registro.REG);
                sb.Append(_separador);
                sb.Append(Math.Round(registro.VL_CONT_P, 2));
                sb.Append(_separador);
                sb.Append(Math.Round(registro.VL_BC_ISS_P, 2));
                sb.Append(_separador);
                sb.Append(Math.Round(registro.ALIQ_ISS, 2));
                sb.Append(_separador);
                sb.Append(Math.Round(registro.VL_ISS_P, 2));
                sb.Append(_separador);
                sb.Append(Math.Round(registro.VL_ISNT_ISS_P, 2));
                sb.Append(_separador);
                // COD_SERV must not be null. PadLeft never truncates, so a code longer than four
                // characters after dot removal keeps its length; for example, "101.01" gives
                // "10101".
                sb.Append(registro.COD_SERV.Replace(".", "").PadLeft(4, '0'));
                sb.Append(_separador);
                sb.AppendLine();
                this.QuantidadeDeRegistroB025++;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes one B420 line per row from its own query with the stored filter. No rows means no
        /// B420 lines and a zero count.
        /// </summary>
        private string GerarRegistroB420()
        {
            StringBuilder sb = new StringBuilder();
            var consulta = new ConsultasBlocoBRegistroB420();
            var totaizador = consulta.ConsultarTotalizadoresNotasRegistroB420(_filtro);
            foreach (var registroB420 in totaizador)
            {
                sb.Append(this._separador);
                sb.Append(registroB420.REG);
                sb.Append(_separador);
                sb.Append(Math.Round(registroB420.VL_CONT, 2));
                sb.Append(_separador);
                sb.Append(Math.Round(registroB420.VL_BC_ISS, 2));
                sb.Append(_separador);
                sb.Append(Math.Round(registroB420.ALIQ_ISS, 2));
                sb.Append(_separador);
                sb.Append(Math.Round(registroB420.VL_ISS, 2));
                sb.Append(_separador);
                sb.Append(Math.Round(registroB420.VL_ISNT_ISS, 2));
                sb.Append(_separador);
                // After the dots are taken out, the code is padded on the left with zeros to four
                // characters, so "7.1" becomes "0071".
                sb.Append(registroB420.COD_SERV.Replace(".", "").PadLeft(4, '0'));
                sb.Append(_separador);
                sb.AppendLine();
                this.QuantidadeDeRegistroB420++;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes one B440 line per row of its own query. Amounts are rounded as in B020, while
        /// IND_OPER and COD_PART are written as they come.
        /// </summary>
        private string GerarRegistroB440()
        {
            StringBuilder sb = new StringBuilder();
            var consulta = new ConsultasBlocoBRegistroB440();
            var totaizador = consulta.ConsultarTotalizadoresRetidosNotasRegistroB440(_filtro);
            foreach (var registroB440 in totaizador)
            {
                sb.Append(this._separador);
                sb.Append(registroB440.REG);
                sb.Append(_separador);
                sb.Append(registroB440.IND_OPER);
                sb.Append(_separador);
                sb.Append(registroB440.COD_PART);
                sb.Append(_separador);
                sb.Append(Math.Round(registroB440.VL_CONT_RT, 2));
                sb.Append(_separador);
                sb.Append(Math.Round(registroB440.VL_BC_ISS_RT, 2));
                sb.Append(_separador);
                sb.Append(Math.Round(registroB440.VL_ISS_RT, 2));
                sb.Append(_separador);
                sb.AppendLine();
                this.QuantidadeDeRegistroB440++;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes exactly one B470 line from a newly constructed RegistroB470, with no query and no
        /// rounding. Every field is whatever that type sets on construction.
        /// </summary>
        private string GerarRegistroB470()
        {
            StringBuilder sb = new StringBuilder();
            var registroB470 = new RegistroB470();
            sb.Append(this._separador);
            sb.Append(registroB470.REG);
            sb.Append(_separador);
            sb.Append(registroB470.VL_CONT);
            sb.Append(_separador);
            sb.Append(registroB470.VL_MAT_TERC);
            sb.Append(_separador);
            sb.Append(registroB470.VL_MAT_PROP);
            sb.Append(_separador);
            sb.Append(registroB470.VL_SUB);
            sb.Append(_separador);
            sb.Append(registroB470.VL_ISNT);
            sb.Append(_separador);
            sb.Append(registroB470.VL_DED_BC);
            sb.Append(_separador);
            sb.Append(registroB470.VL_BC_ISS);
            sb.Append(_separador);
            sb.Append(registroB470.VL_BC_ISS_RT);
            sb.Append(_separador);
            sb.Append(registroB470.VL_ISS);
            sb.Append(_separador);
            sb.Append(registroB470.VL_ISS_RT);
            sb.Append(_separador);
            sb.Append(registroB470.VL_DED);
            sb.Append(_separador);
            sb.Append(registroB470.VL_ISS_REC);
            sb.Append(_separador);
            sb.Append(registroB470.VL_ISS_ST);
            sb.Append(_separador);
            sb.Append(registroB470.VL_ISS_REC_UNI);
            sb.Append(_separador);
            sb.AppendLine();
            this.QuantidadeDeRegistroB470++;
            return sb.ToString();
        }

        /// <summary>
        /// Same pattern as B470: one B500 line from a new RegistroB500, with no query, its fields
        /// written as they are.
        /// </summary>
        private string GerarRegistroB500()
        {
            StringBuilder sb = new StringBuilder();
            var registroB500 = new RegistroB500();
            sb.Append(this._separador);
            sb.Append(registroB500.REG);
            sb.Append(_separador);
            sb.Append(registroB500.VL_REC);
            sb.Append(_separador);
            sb.Append(registroB500.QTD_PROF);
            sb.Append(_separador);
            sb.Append(registroB500.VL_OR);
            sb.Append(_separador);
            sb.AppendLine();
            this.QuantidadeDeRegistroB500++;
            return sb.ToString();
        }

        /// <summary>
        /// Counts itself before summing, so the total written includes the B990 line. With the
        /// block off this gives 1 + 1 = 2.
        /// </summary>
        private string GerarRegistroB990()
        {
            StringBuilder sb = new StringBuilder();
            var registroB990 = new RegistroB990();
            QuantidadeDeRegistroB990++;
            sb.Append(this._separador);
            sb.Append(registroB990.REG);
            
            // Kept in step with QuantidadeTotalDeRegistro, so a new counter has to be added to
            // both sums for them to agree.
            registroB990.QTD_LIN_C = this.QuantidadeDeRegistroB001
                                     + this.QuantidadeDeRegistroB020
                                     + this.QuantidadeDeRegistroB025
                                     + this.QuantidadeDeRegistroB420
                                     + this.QuantidadeDeRegistroB440
                                     + this.QuantidadeDeRegistroB470
                                     + this.QuantidadeDeRegistroB500
                                     + this.QuantidadeDeRegistroB990;

            sb.Append(_separador);
            sb.Append(registroB990.QTD_LIN_C);
            sb.Append(_separador);
            sb.AppendLine();
            return sb.ToString();
        }
    }
}
