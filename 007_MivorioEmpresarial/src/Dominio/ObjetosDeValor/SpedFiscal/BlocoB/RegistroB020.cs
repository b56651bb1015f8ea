/*
 * Carries the values of one B020 register. REG is read-only and always returns "B020", and every
 * other member is a plain settable property with no checks. Their defaults are those of their
 * types: 0, null, or DateTime.MinValue.
 */
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoB
{
    public class RegistroB020
    {
        /// <summary>
        /// CODIGO_NOTA is the only member declared ahead of REG, and it holds an int code kept with
        /// the register's values.
        /// </summary>
        public int CODIGO_NOTA { get; set; }
        public string REG
        {
            get
            {
                return "B020";
            }
        }
        public int IND_OPER { get; set; }
        public int IND_EMIT { get; set; }
        public int COD_PART { get; set; }
        public string COD_MOD { get; set; }
        public int COD_SIT { get; set; }
        public string SER { get; set; }
        public string NUM_DOC { get; set; }
        public string CHV_NFE { get; set; }
        /// <summary>
        /// DT_DOC is non-nullable, so an unset date reads DateTime.MinValue rather than empty.
        /// </summary>
        public DateTime DT_DOC { get; set; }
        public string COD_MUN_SERV { get; set; }
        /// <summary>
        /// The amounts are decimal, so they keep exact base-10 values.
        /// </summary>
        public decimal VL_CONT { get; set; }
        public decimal VL_MAT_TERC { get; set; }
        public decimal VL_SUB { get; set; }
        public decimal VL_ISNT_ISS { get; set; }
        public decimal VL_BC_ISS { get; set; }
        public decimal VL_DED_BC { get; set; }
        public decimal VL_BC_ISS_RT { get; set; }
        public decimal VL_ISS { get; set; }
        public decimal VL_ISS_RT { get; set; }
        public string COD_INF_OBS { get; set; }
    }
}
