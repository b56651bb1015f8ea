/*
 * Maps a row of TBL_ORDEM_PRODUCAO_CUSTO_AGREGADO for LINQ to SQL, keyed by cdCusto and deriving
 * from EntidadeBase. Both account codes are strings, so they are stored and compared as text, not
 * as numbers.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_ORDEM_PRODUCAO_CUSTO_AGREGADO")]
    public class OrdemProducaoCustosAgregados : EntidadeBase
    {
        [Column(Name = "CD_CUSTO", IsPrimaryKey = true)]
        public int cdCusto { get; set; }
        [Column(Name = "DS_CUSTO")]
        public string dsCusto { get; set; }
        [Column(Name = "DS_OBS")]
        public string dsObs { get; set; }
        [Column(Name = "CD_CONTA_CONTABIL_DEBITO")]
        public string cdContaContabilDebito { get; set; }
        [Column(Name = "CD_CONTA_CONTABIL_CREDITO")]
        public string cdContaContabilCredito { get; set; }

    }
}
