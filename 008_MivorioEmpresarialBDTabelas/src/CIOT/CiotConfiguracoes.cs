/*
 * Maps TBL_CIOT_CONFIGURACOES rows to CiotConfiguracoes, pairing a branch code with NR_AMBIENTE
 * and NR_VERSAO numbers; CD_ID is skipped on insert so the database assigns it.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.CIOT
{
    [Table(Name = "TBL_CIOT_CONFIGURACOES")]
    public class CiotConfiguracoes : TabelaBase
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }        
        [Column(Name = "NR_AMBIENTE")]
        public int NumeroAmbiente { get; set; }
        [Column(Name = "NR_VERSAO")]
        public int NumeroVersao { get; set; }
    }
}
