/*
 * Carries the values of one D100 register and of a D190 line in a single object. REG returns
 * "D100" and REG190 returns "D190", and both are read-only. The members from DS_CFOP through
 * DS_EXTENSAO_CONTABIL_AVISTA are declared after REG190, but nothing in the class ties any member
 * to one code or the other.
 */
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoD
{
    public class RegistroD100
    {
        public string REG
        {
            get
            {
                return "D100";
            }
        }
        public int IND_OPER { get; set; }
        public int IND_EMIT { get; set; }
        public int CD_DESTINATARIO { get; set; }
        public int CD_STATUS { get; set; }
        public int CD_SINTEGRA { get; set; }
        public string NR_SERIE_DANFE { get; set; }
        public int NR_CONHECIMENTO { get; set; }
        public string NR_CHAVE_CTE { get; set; }
        /// <summary>
        /// DT_EMISSAO is non-nullable, so an unset date reads DateTime.MinValue.
        /// </summary>
        public DateTime DT_EMISSAO { get; set; }
        public string TP_CTE { get; set; }
        public string CHV_CTE_REF { get; set; }
        /// <summary>
        /// Monetary values in this class are double rather than decimal, so they hold binary
        /// approximations of cent amounts.
        /// </summary>
        public double VL_TOTAL { get; set; }
        public double VL_DESCONTO { get; set; }
        public double VL_BASE_ICMS { get; set; }
        public double VL_ICMS { get; set; }
        public int CD_IBGE_INICIAL { get; set; }
        public int CD_IBGE_FINAL { get; set; }
        public double VL_ICMS_UF_FIM { get; set; }
        public double VL_ICMS_UF_INI { get; set; }
        /// <summary>
        /// A second fixed code in the same class, so one instance can supply both the D100 and the
        /// D190 identifiers.
        /// </summary>
        public string REG190
        {
            get
            {
                return "D190";
            }
        }
        public string DS_CFOP { get; set; }
        public double AL_ICMS { get; set; }
        public double PR_REDUCAO { get; set; }
        public string CST { get; set; }
        public string COD_OBS { get; set; }
        public double VL_CREDITO_OUTORGADO { get; set; }
        public double VL_OUTROS { get; set; }
        public string DS_EXTENSAO_CONTABIL { get; set; }
        public string DS_EXTENSAO_CONTABIL_AVISTA { get; set; }

    }
}
