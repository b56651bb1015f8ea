/*
 * Maps the code and description rows of TBL_NFE_STATUS_RETORNO; neither column is declared as
 * primary key.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento
{
    [Table(Name = "TBL_NFE_STATUS_RETORNO")]
    public class NfeStatusRetorno
    {
        [Column(Name = "CD_STATUS_RETORNO")]
        public int Codigo { get; set; }

        [Column(Name = "DS_STATUS_RETORNO")]
        public string Descricao { get; set; }
    }
}
