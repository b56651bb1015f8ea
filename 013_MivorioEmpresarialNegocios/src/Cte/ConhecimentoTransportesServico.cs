/*
 * Recomputes the retained IRRF and CSLL totals of one freight record and writes them into its
 * free-text remarks, then saves the remarks. The public method loads the record and sums both
 * retained amounts with a query. It then picks a branch by which totals are positive. If a tax
 * label is already in the text, the private regex helper rewrites the amounts in place; otherwise
 * labelled amounts are appended. The remarks then become an UPDATE statement run through the
 * shared repository.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Repositorio.Cte;

namespace Mivorio.Empresarial.Negocios.Cte
{
    public class ConhecimentoTransportesServico
    {
        private readonly CteRepositorio _cteRepositorio;
        private readonly IRepositorioBase _repositorioBase;

        /// <summary>
        /// One repository instance backs both the Cte repository and the direct queries and
        /// commands below.
        /// </summary>
        public ConhecimentoTransportesServico(IRepositorioBase repositorioBase)
        {
            _cteRepositorio = new CteRepositorio(repositorioBase);
            _repositorioBase = repositorioBase;
        }


        private string AtualizarValoresImpostosDescricaoObsGerais(string observacao, dynamic valores)
        {
            // Only dot-decimal numbers match, so plain integers such as "3" or comma decimals such
            // as "3,00" are never rewritten; this is why every amount written here is forced to
            // use a dot.
            var regex = new Regex(@"\d+\.\d+[0-9]?");
            var match = regex.Matches(observacao);
            // With no IRRF label the offset is 1, so match 0 lands on case 1 and is treated as
            // CSLL.
            int deslocamento = observacao.Contains("Vl. IRRF Ret") ? 0 : 1;

            // Going from the last match backwards keeps earlier match indexes valid even when the
            // new text has a different length, e.g. replacing "3.0" with "12.50" shifts only the
            // text after it.
            for (int i = match.Count - 1; i >= 0; i--)
            {
                string numero = match[i].Value;

                // Position decides the meaning: the first number found is taken as IRRF and the
                // second as CSLL; without the IRRF label, the first is taken as CSLL. Any further
                // numbers are left alone, so the remarks must not hold another decimal before these amounts.
                switch (i + deslocamento)
                {
                    case 0:
                        // Only this match is rewritten, at its own position, so equal amounts
                        // elsewhere in the text stay untouched.
                        observacao = observacao.Remove(match[i].Index, numero.Length).Insert(match[i].Index, (string)valores.valorIRRF.ToString("0.00").Replace(",", "."));
                        break;
                    case 1:
                        observacao = observacao.Remove(match[i].Index, numero.Length).Insert(match[i].Index, (string)valores.valorCSSL.ToString("0.00").Replace(",", "."));
                        break;
                    default:
                        continue;
                }
            }

            return observacao;
        }


        private string MontaSqlAtualizacaoObservacao(string descricaoObsGerais, int codigoConhecimento)
        {
            var sql = new StringBuilder();

            sql.AppendLine(@"UPDATE TBL_TRANSPORTES_CONHECIMENTO_FRETE");
            // Single quotes are doubled so they stay literal text inside the SQL string, and null
            // or empty remarks become an empty string.
            sql.AppendLine(@"SET DS_OBS = '" + (string.IsNullOrEmpty(descricaoObsGerais) ? "" : descricaoObsGerais.Replace("'", "''")) + "'");
            sql.AppendLine($"WHERE CD_CONHECIMENTO = {codigoConhecimento}");
            
            return sql.ToString();
        }


        public void AtualizarDescricaoObsGeraisCTeIRRFeCSSL(int codigoConhecimento)
        {
            var transporteConhecimentoFrete = _cteRepositorio.ObterTransporteConhecimentoFrete(codigoConhecimento);
            // Null remarks become empty so the Contains checks and appends below do not fail.
            transporteConhecimentoFrete.DescricaoObs = transporteConhecimentoFrete.DescricaoObs ?? "";

            //Pegar os novos valores de IRRF e CSSL atualizados.
            dynamic valorIRRF = _repositorioBase.BuscarPorQuery($@"SELECT SUM(VL_CSLL_RETIDO) as valorCSSL, SUM(VL_IRRF_RETIDO) as valorIRRF FROM TBL_TRANSPORTES_CONHECIMENTO_FRETE WHERE CD_CONHECIMENTO = {codigoConhecimento}");

            // When neither total is positive, no branch runs and only the null-to-empty change is
            // saved. ToString("0.00") followed by Replace turns comma-decimal culture output into
            // a dot.
            if (valorIRRF.valorCSSL > 0 && valorIRRF.valorIRRF > 0)
            {
                // If either label is already present, existing amounts are replaced by position
                // and no missing label is appended. For example, remarks holding only "Vl. CSLL
                // Ret: 3.00" get the CSLL total put in place of 3.00.
                if (transporteConhecimentoFrete.DescricaoObs.Contains("Vl. IRRF Ret") || transporteConhecimentoFrete.DescricaoObs.Contains("Vl. CSLL Ret"))
                {
                    transporteConhecimentoFrete.DescricaoObs = AtualizarValoresImpostosDescricaoObsGerais(transporteConhecimentoFrete.DescricaoObs, valorIRRF);
                }
                else
                {
                    // For IRRF 15 and CSLL 10 this appends " Vl. IRRF Ret: 15.00 Vl. CSLL Ret:
                    // 10.00".
                    transporteConhecimentoFrete.DescricaoObs += string.Format(" Vl. IRRF Ret: {0} Vl. CSLL Ret: {1}", valorIRRF.valorIRRF.ToString("0.00").Replace(",", "."), valorIRRF.valorCSSL.ToString("0.00").Replace(",", "."));
                }
            }
            else
            {
                if (valorIRRF.valorCSSL > 0 && valorIRRF.valorIRRF == 0)
                {
                    if (transporteConhecimentoFrete.DescricaoObs.Contains("Vl. IRRF Ret") || transporteConhecimentoFrete.DescricaoObs.Contains("Vl. CSLL Ret"))
                    {
                        // The helper gets both totals, so an existing IRRF label with a zero IRRF
                        // total has its amount rewritten as 0.00.
                        transporteConhecimentoFrete.DescricaoObs = AtualizarValoresImpostosDescricaoObsGerais(transporteConhecimentoFrete.DescricaoObs, valorIRRF);
                    }
                    else
                    {
                        transporteConhecimentoFrete.DescricaoObs += string.Format(" Vl. CSLL Ret: {0}", valorIRRF.valorCSSL.ToString("0.00").Replace(",", "."));
                    }
                }
                else if (valorIRRF.valorCSSL == 0 && valorIRRF.valorIRRF > 0)
                {
                    if (transporteConhecimentoFrete.DescricaoObs.Contains("Vl. IRRF Ret") || transporteConhecimentoFrete.DescricaoObs.Contains("Vl. CSLL Ret"))
                    {
                        transporteConhecimentoFrete.DescricaoObs = AtualizarValoresImpostosDescricaoObsGerais(transporteConhecimentoFrete.DescricaoObs, valorIRRF);
                    }
                    else
                    {
                        transporteConhecimentoFrete.DescricaoObs += string.Format(" Vl. IRRF Ret: {0} ", valorIRRF.valorIRRF.ToString("0.00").Replace(",", "."));
                    }
                }
            }

            // The update always runs, even when no branch changed the text.
            _repositorioBase.ExecutarComando(MontaSqlAtualizacaoObservacao(transporteConhecimentoFrete.DescricaoObs, codigoConhecimento));
        }
    }
}
