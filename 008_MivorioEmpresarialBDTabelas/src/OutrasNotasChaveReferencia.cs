/*
 * Maps rows of TBL_NOTAS_EMITIDAS_NFE_REFERENCIADA for linq2db. All three columns together form a
 * composite primary key, so one note and document can reference several access keys, each listed
 * once.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    /// <summary>
    /// Essa classe representa a tabela "TBL_NOTAS_EMITIDAS_NFE_REFERENCIADA".
    /// </summary>
    [Table(Name = "TBL_NOTAS_EMITIDAS_NFE_REFERENCIADA")]
    public class OutrasNotasChaveReferencia
    {

        [Column(Name = "CD_NOTA", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "NR_DOCUMENTO", IsPrimaryKey = true)]
        public int NumeroDocumento { get; set; }

        [Column(Name = "NR_CHAVE_NFE", IsPrimaryKey = true)]
        public string NumeroChaveNfe { get; set; }
       
    }
}
