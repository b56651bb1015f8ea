/*
 * Builds the D100, D190 and D195 records of a pipe-delimited fiscal file from documents returned
 * by a query with the stored filter. GerarBlocoDCteOs fetches the rows and hands them to the D100
 * writer. That writer emits one D100 line per distinct document number, then the D190 summaries
 * from all rows of that number, then D195 lines from a separate query per document. Each writer
 * raises its own counter property, and QuantidadeTotalDeRegistro adds the three.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoD;
using Mivorio.Empresarial.SpedFiscal.Consultas;

namespace Mivorio.Empresarial.SpedFiscal.Geracao
{
    public class BlocoD
    {
        private readonly string _separador;
        private string _filtro;
        /// <summary>
        /// When true, each D190 line gets one extra field after its last one.
        /// </summary>
        private bool _gerarIntegracao;

        //Totalizadores
        public int QuantidadeDeRegistroD100 { get; private set; }
        public int QuantidadeDeRegistroD190 { get; private set; }
        public int QuantidadeDeRegistroD195 { get; private set; }

        public int QuantidadeTotalDeRegistro
        {
            get { return QuantidadeDeRegistroD100 + QuantidadeDeRegistroD190 + QuantidadeDeRegistroD195; }
        }

        public BlocoD(string filtro, bool gerarIntegracao)
        {
            _filtro = filtro;
            _separador = "|";
            _gerarIntegracao = gerarIntegracao;
        }

        public string GerarBlocoDCteOs()
        {
            var sb = new StringBuilder();
            var consultaD100 = new ConsultasBlocoDRegistroD100();
            var listaCteOsD100 = consultaD100.ConsultarCteOsRegistroD100(_filtro);
            sb.Append(GerarBlocoD100CteOs(listaCteOsD100));
            return sb.ToString();
        }

        private string GerarBlocoD100CteOs(IEnumerable<RegistroD100> listaD100)
        {
            StringBuilder sb = new StringBuilder();

            // Holds the document numbers already written. Add returns false for a repeat, so later
            // rows with the same number are skipped. Items are compared through Equals on the
            // boxed value.
            var documentosEscritos = new HashSet<object>();

            foreach (var registro in listaD100)
            {
                if (!documentosEscritos.Add(registro.NR_CONHECIMENTO))
                    continue;
                sb.Append(_separador);
                sb.Append(registro.REG);
                sb.Append(_separador);
                sb.Append(registro.IND_OPER);
                sb.Append(_separador);
                sb.Append(registro.IND_EMIT);
                sb.Append(_separador);
                // Fields that test CD_STATUS are filled only for status 2. Any other status leaves
                // them empty but keeps their delimiters.
                sb.Append(registro.CD_STATUS == 2 ? registro.CD_DESTINATARIO.ToString() : "");
                sb.Append(_separador);
                sb.Append(registro.CD_SINTEGRA);
                sb.Append(_separador);
                // Situation code: status 4 gives "02", and any other status gives "00".
                sb.Append(registro.CD_STATUS == 4 ? "02" : "00");
                sb.Append(_separador);
                // A series of "0" stays "0", and anything else is cut to its first three
                // characters. For example, "1234" gives "123" and "12" stays "12".
                sb.Append(registro.NR_SERIE_DANFE != "0" ? (registro.NR_SERIE_DANFE.Length >= 3 ? registro.NR_SERIE_DANFE.Substring(0, 3) : registro.NR_SERIE_DANFE) : "0");
                sb.Append(_separador);
                sb.Append("");
                sb.Append(_separador);
                sb.Append(registro.NR_CONHECIMENTO);
                sb.Append(_separador);
                sb.Append(registro.NR_CHAVE_CTE);
                sb.Append(_separador);
                // The emission date fills both date fields as day, month and four-digit year
                // without separators.
                sb.Append(registro.CD_STATUS == 2 ? registro.DT_EMISSAO.ToString("ddMMyyyy") : "");
                sb.Append(_separador);
                sb.Append(registro.CD_STATUS == 2 ? registro.DT_EMISSAO.ToString("ddMMyyyy") : "");
                sb.Append(_separador);
                sb.Append(registro.CD_STATUS == 2 ? registro.TP_CTE : "");
                sb.Append(_separador);
                sb.Append(registro.CD_STATUS == 2 ? registro.CHV_CTE_REF : "");
                sb.Append(_separador);
                // Amounts use the "0.00" custom format, always with two decimals and the current
                // culture's separator. For example, 1234.5 is written as 1234.50 under a dot
                // culture.
                sb.Append(registro.CD_STATUS == 2 ? String.Format("{0:0.00}", registro.VL_TOTAL) : "");
                sb.Append(_separador);
                sb.Append(registro.CD_STATUS == 2 ? String.Format("{0:0.00}", registro.VL_DESCONTO) : "");
                sb.Append(_separador);
                // Constant 1 in this field for every document.
                sb.Append("1");
                sb.Append(_separador);
                // VL_TOTAL appears a second time in this field.
                sb.Append(registro.CD_STATUS == 2 ? String.Format("{0:0.00}", registro.VL_TOTAL) : "");
                sb.Append(_separador);
                sb.Append(registro.CD_STATUS == 2 ? String.Format("{0:0.00}", registro.VL_BASE_ICMS) : "");
                sb.Append(_separador);
                sb.Append(registro.CD_STATUS == 2 ? String.Format("{0:0.00}", registro.VL_ICMS) : "");
                sb.Append(_separador);
                sb.Append("");
                sb.Append(_separador);
                sb.Append("");
                sb.Append(_separador);
                sb.Append(registro.CD_STATUS == 2 ? "0" : "");
                sb.Append(_separador);

                // When CD_SINTEGRA is 4, the two municipality codes are left empty. Both branches
                // write two delimiters, so the field count stays the same.
                if (registro.CD_SINTEGRA != 4)
                {
                    sb.Append(registro.CD_IBGE_INICIAL);
                    sb.Append(_separador);
                    sb.Append(registro.CD_IBGE_FINAL);
                    sb.Append(_separador);
                }
                else
                {
                    sb.Append(_separador);
                    sb.Append(_separador);
                }

                sb.AppendLine();
                this.QuantidadeDeRegistroD100 += 1;

                // D190 lines come from every row of the same query that has the same document
                // number. When one document has several rows, its D100 line and its summaries are
                // written once.
                sb.Append(GerarBloco190(listaD100.Where(x => x.NR_CONHECIMENTO == registro.NR_CONHECIMENTO)));

                //D195
                var consultaCte = new ConsultasBlocoDRegistroD100();
                // One D195 query runs per distinct document, called with the document number only.
                var retornoCteD195 = consultaCte.ConsultarCteOsRegistroD195(registro.NR_CONHECIMENTO);
                sb.Append(GerarBloco195(retornoCteD195));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes one D190 line per row given, without merging rows that share CST, CFOP or rate.
        /// </summary>
        private string GerarBloco190(IEnumerable<RegistroD100> listaD190)
        {
            StringBuilder sb = new StringBuilder();

            foreach (var registro in listaD190)
            {
                sb.Append(_separador);
                sb.Append(registro.REG190);
                sb.Append(_separador);
                // CST keeps at most its first two characters, so "000" becomes "00".
                sb.Append(registro.CST.Length > 2 ? registro.CST.Substring(0, 2) : registro.CST);
                sb.Append(_separador);
                // CFOP is written without dots, so "5.353" becomes "5353".
                sb.Append(registro.DS_CFOP.Replace(".", ""));
                sb.Append(_separador);
                sb.Append(String.Format("{0:0.00}", registro.AL_ICMS));
                sb.Append(_separador);
                sb.Append(String.Format("{0:0.00}", registro.VL_TOTAL));
                sb.Append(_separador);
                sb.Append(String.Format("{0:0.00}", registro.VL_BASE_ICMS));
                sb.Append(_separador);
                sb.Append(String.Format("{0:0.00}", registro.VL_ICMS));
                sb.Append(_separador);
                // When PR_REDUCAO is positive, this field is VL_BASE_ICMS times PR_REDUCAO divided
                // by 100, in "0.00" format. Otherwise it is a plain "0" without decimals.
                sb.Append(registro.PR_REDUCAO > 0 ? String.Format("{0:0.00}", registro.VL_BASE_ICMS * (registro.PR_REDUCAO / 100)) : "0");
                sb.Append(_separador);
                sb.Append("");
                sb.Append(_separador);
                // The integration suffix goes before the line break, at the end of this line.
                if (_gerarIntegracao)
                {
                    // The extra field joins the dot-free CFOP and DS_EXTENSAO_CONTABIL with no
                    // separator, so "5.353" and "01" give "535301".
                    sb.Append(registro.DS_CFOP.Replace(".", "") + registro.DS_EXTENSAO_CONTABIL);
                    sb.Append(_separador);
                }
                sb.AppendLine();

                // Each summary is counted in the D190 count only.
                this.QuantidadeDeRegistroD190 += 1;
            }

            return sb.ToString();
        }

        private string GerarBloco195(IEnumerable<RegistroD195> registroD195)
        {
            StringBuilder sb = new StringBuilder();

            foreach (var registro in registroD195)
            {
                sb.Append(_separador);
                sb.Append(registro.REG);
                sb.Append(_separador);
                sb.Append(registro.CD_MENSAGEM);
                sb.Append(_separador);
                // Observation text is cut to its first 255 characters, and shorter text is written
                // whole.
                sb.Append(registro.DS_OBS_GERAIS.Length > 255 ? registro.DS_OBS_GERAIS.Substring(0, 255) : registro.DS_OBS_GERAIS);
                sb.Append(_separador);
                sb.AppendLine();
                // As with D190, each note counts toward its own count only.
                this.QuantidadeDeRegistroD195 += 1;
            }

            return sb.ToString();
        }
    }
}
