/*
 * Maps TBL_LANCAMENTOS_SERIE to a linq2db entity that links a lancamento of a company and branch
 * to an NF-e key and an optional NF-e status code.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_LANCAMENTOS_SERIE")]
    public class LancamentosSerie
    {
        /// <summary>
        /// CD_ID is not skipped on insert, so the value in Codigo is written exactly as given.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }
        
        [Column(Name = "NR_CHAVE_NFE")]
        public string ChaveNfe { get; set; }
        
        [Column(Name = "CD_STATUS_NFE")]
        public int? CodigoStatusNfe { get; set; }
    }
}
