/*
 * Holds one title read back from a bank return, with its identifiers, due and credit dates, status
 * flags, up to five occurrence reasons and its amounts. Four read-only properties turn the flags
 * and dates into display text. They are computed on every read from the stored values, so they
 * stay in step with them without any setter.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.Entities.Exportacoes.Retorno
{
    public class DadosTituloBaixaRetorno
    {
        public int CodigoLancamento { get; set; }
        public int CodigoRetorno { get; set; }
        public int CodigoLancamentoNotaFaturamento { get; set; }
        public int CodigoCliente { get; set; }
        public string NomeCliente { get; set; }
        public DateTime DataVencimento { get; set; }
        public DateTime DataCredito { get; set; }
        /// <summary>
        /// Gives "Sim" when Localizado is true and "Não" otherwise.
        /// </summary>
        public string DescricaoLocalizado
        {
            get
            {
                if (!Localizado)
                {
                    return "Não";
                }
                return "Sim";
            }
        }
        /// <summary>
        /// Gives "Sim" when Baixado is true and "Não" otherwise.
        /// </summary>
        public string DescricaoBaixado
        {
            get
            {
                if (!Baixado)
                {
                    return "Não";
                }
                return "Sim";
            }
        }
        
        /// <summary>
        /// An unset DataVencimento still holds default(DateTime), the minimum date, and gives an
        /// empty string rather than that date printed. Any other value uses the current culture's
        /// short date pattern, so the text depends on the thread culture.
        /// </summary>
        public string DescricaoDataVencimento
        {
            get
            {
                if (DataVencimento != default(DateTime))
                {
                    return DataVencimento.ToShortDateString();
                }
                else
                {
                    return "";
                }
            }
        }
        /// <summary>
        /// Same rule as DescricaoDataVencimento, applied to DataCredito: the default date gives an
        /// empty string.
        /// </summary>
        public string DescricaoDataCredito
        {
            get
            {
                if (DataCredito != default(DateTime))
                {
                    return DataCredito.ToShortDateString();
                }
                else
                {
                    return "";
                }
            }
        }
        public bool BoletoAgrupado { get; set; }
        public bool Descontado { get; set; }
        /// <summary>
        /// Localizado and Baixado are read by DescricaoLocalizado and DescricaoBaixado above. Both
        /// default to false, which shows as "Não".
        /// </summary>
        public bool Localizado { get; set; }
        public bool Baixado { get; set; }
        public int NumeroParcela { get; set; }
        public string NumeroDocumento { get; set; }
        public string DescricaoIdentificaoTitulo { get; set; }
        public string DescricaoIdentificacaoOcorrencia { get; set; }
        public string DescricaoPrimeiroMotivoOcorrencia { get; set; }
        public string DescricaoSegundoMotivoOcorrencia { get; set; }
        public string DescricaoTerceiroMotivoOcorrencia { get; set; }
        public string DescricaoQuartoMotivoOcorrencia { get; set; }
        public string DescricaoQuintoMotivoOcorrencia { get; set; }
        public string NossoNumero { get; set; }
        public decimal ValorParcelaOriginalTituloAgrupado { get; set; }
        public int CodigoUsuario { get; set; }
        public decimal ValorDespesas { get; set; }
        public decimal ValorTitulo { get; set; }
        public decimal ValorPago { get; set; }
        public decimal ValorDesconto { get; set; }
        public decimal ValorJuros { get; set; }
        public decimal ValorSaldo { get; set; }
    }
}
