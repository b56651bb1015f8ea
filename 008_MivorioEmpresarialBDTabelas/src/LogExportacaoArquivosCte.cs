/*
 * Maps TBL_LOG_EXPORTACAO_ARQUIVO_CTE to a linq2db entity that records one export with a key, a
 * protocol number and an export date. Five boolean columns mark which CT-e document kinds the
 * export covered.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_LOG_EXPORTACAO_ARQUIVO_CTE")]
    public class LogExportacaoArquivosCte
    {
        /// <summary>
        /// CD_ID is omitted from inserts and serves as the key for updates and deletes.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]  
        public int Id { get; set; }

        /// <summary>
        /// The five flags are independent bools, so a single row can mark several kinds at once.
        /// </summary>
        [Column(Name = "X_CTE")]
        public bool Cte { get; set; }

        [Column(Name = "X_CTE_CARTA_CORRECAO")]
        public bool CteCartaCorrecao { get; set; }
        
        [Column(Name = "X_CTE_EVENTO_MULTIMODAL")]
        public bool CteEventoMultimodal { get; set; }

        [Column(Name = "X_CTE_OS")]
        public bool CteOs { get; set; }

        [Column(Name = "X_CTE_OS_CARTA_CORRECAO")]
        public bool CteOsCartaCorrecao { get; set; }

        [Column(Name = "NR_CHAVE")]
        public string NrChave { get; set; }
       
        [Column(Name = "NR_PROTOCOLO")]
        public string NrProtocolo { get; set; }

        [Column(Name = "DT_EXPORTACAO")]
        public DateTime DataExportacao { get; set; }
    }
}
