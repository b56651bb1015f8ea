/*
 * Kardex stock balance for each company, branch and material at a posting date, read from
 * TBL_MATERIAIS_KARDEX_ESTOQUE.
 */
using Mivorio.Empresarial.Repository.Resources.Attributes;
using System;

namespace Mivorio.Empresarial.Entities.RALSAREX.Integracao
{
    [Table("TBL_MATERIAIS_KARDEX_ESTOQUE")]
    public class Estoque
    {
        /// <summary>
        /// The field names here are the table's uppercase column names, unlike the camelCase names
        /// of the SEL_ACC_ sources.
        /// </summary>
        [Field("CD_EMPRESA")]
        public int Empresa { get; set; }

        [Field("CD_FILIAL")]
        public int Filial { get; set; }

        [Field("CD_MATERIAL")]
        public int Material { get; set; }

        [Field("NR_SALDO")]
        public decimal Saldo { get; set; }

        [Field("DT_LANCAMENTO")]
        public DateTime Lancamento { get; set; }
    }
}
