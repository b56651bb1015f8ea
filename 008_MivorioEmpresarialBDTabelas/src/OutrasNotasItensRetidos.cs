/*
 * Maps TBL_NOTAS_EMITIDAS_SERVICOS for linq2db, holding the ISS base, rate and amount for a note
 * item. CodigoNota and Codigo are declared as the composite key, giving one row per item of a
 * note.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    /// <summary>
    /// Essa classe representa a tabela "TBL_NOTAS_EMITIDAS_SERVICOS".
    /// </summary>
    [Table(Name = "TBL_NOTAS_EMITIDAS_SERVICOS")]
    public class OutrasNotasItensRetidos : TabelaBase
    {

        [Column(Name = "CD_NOTA", IsPrimaryKey = true)]
        public int CodigoNota { get; set; }

        [Column(Name = "CD_ITEM", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "VL_BASE_ISS")]
        public decimal ValorBaseCalculoIss { get; set; }

        [Column(Name = "AL_ISS")]
        public decimal AliquotaIss { get; set; }

        [Column(Name = "VL_ISS")]
        public decimal ValorIss { get; set; }
               
    }
}
