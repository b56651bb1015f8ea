/*
 * Maps one row of TBL_PDV_CONFIGURACOES for LINQ to SQL.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.PDV
{
	[Table(Name = "TBL_PDV_CONFIGURACOES")]
	public class PdvConfiguracoes
	{
        [Column(Name = "CD_IMPRESSORA", IsPrimaryKey = true)]
        public int CodigoImpressora { get; set; }

        /// <summary>
        /// This is a second key column, so a row is identified by CodigoImpressora and
        /// CodigoClientePadrao together.
        /// </summary>
        [Column(Name = "CD_CLIENTE_PADRAO", IsPrimaryKey = true)]
        public int CodigoClientePadrao { get; set; }

        [Column(Name = "NR_IMPRESSAO_NFCESAT")]
        public int? ImpressaoNfceSat { get; set; }
    }
}
