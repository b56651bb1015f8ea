/*
 * Maps TBL_HISTORICO_LGPD, an event log in which each row records one event for the entity in
 * CD_ENTIDADE, with its date, event text and details.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.LGPD
{
    [Table(Name = "TBL_HISTORICO_LGPD")]
    public class Historico
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }
        
        [Column(Name = "DT_EVENTO")]
        public DateTime Data { get; set; }
        
        [Column(Name = "DS_EVENTO")]
        public string Evento { get; set; }
        
        [Column(Name = "DS_DETALHES")]
        public string Detalhes { get; set; }

    }
}
