/*
 * LINQ to SQL mapping for TBL_LOG_EXPORTACAO_ARQUIVOS, which records an exported entry and when it
 * was exported.
 */
using System;

namespace Mivorio.Empresarial.Entities.Log
{
    /// <summary>
    /// The attributes use full System.Data.Linq.Mapping names because only System is imported.
    /// </summary>
    [System.Data.Linq.Mapping.Table(Name = "TBL_LOG_EXPORTACAO_ARQUIVOS")]
    public class LogExportacaoArquivo
    {
        [System.Data.Linq.Mapping.Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Id { get; set; }

        /// <summary>
        /// Boolean X_NOTA_FISCAL column, kept together with CodigoLancamento in each record.
        /// </summary>
        [System.Data.Linq.Mapping.Column(Name = "X_NOTA_FISCAL")]
        public bool NotaFiscal{ get; set; }

        [System.Data.Linq.Mapping.Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        /// <summary>
        /// Data da exportação no padrão GMT-3
        /// </summary>
        [System.Data.Linq.Mapping.Column(Name = "dt_exportacao")]
        public DateTime DataExportacao { get; set; }
    }
}
