/*
 * Maps rows of TBL_TRANSPORTES_CONHECIMENTO_FRETE_NOTAS_FISCAIS through LINQ to SQL, keyed by
 * CD_ID. Each row ties CodigoCte to one note given by its codes and NFe key.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Cte
{
    [Table(Name = "TBL_TRANSPORTES_CONHECIMENTO_FRETE_NOTAS_FISCAIS")]
    public class TransporteConhecimentoFreteNotasFiscais
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_CONHECIMENTO")]
        public int CodigoCte { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_ORIGEM")]
        public int CodigoOrigem { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "CD_NOTA")]
        public int CodigoNota { get; set; }

        /// <summary>
        /// This field is nullable, so a NULL DT_EMISSAO reads as null instead of a default date.
        /// </summary>
        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }

        [Column(Name = "NR_CHAVE_NFE")]
        public string NumeroChaveNFe { get; set; }
    }
}
