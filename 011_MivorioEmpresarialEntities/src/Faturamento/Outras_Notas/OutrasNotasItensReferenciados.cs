using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Mivorio.Mapper.Anotacoes;
using Mivorio.Mapper.Anotacoes.Base;

namespace Mivorio.Empresarial.Entities.Faturamento.Outras_Notas
{
    /// <summary>
    /// Classe que guarda o registro de um item de um lancamento de um lancamento.
    /// </summary>
    [Table(Name = "TBL_NOTAS_EMITIDAS_ITENS_NFE_REFERENCIADA")]
    public class OutrasNotasItensReferenciados
    {
        /// <summary>
        /// Note that makes the reference. This table has no primary key column, so rows are
        /// identified by the combination of fields.
        /// </summary>
        [Column(Name = "CD_NOTA")]
        public int CodigoNota { get; set; }

        /// <summary>
        /// Item number in the referencing note.
        /// </summary>
        [Column(Name = "NR_ITEM_NOTA")]
        public int CodigoItem { get; set; }

        /// <summary>
        /// NFe access key of the note being referenced.
        /// </summary>
        [Column(Name = "NR_CHAVE_NFE")]
        public string ChaveNota { get; set; }

        /// <summary>
        /// Item number inside the referenced note. Null when the reference covers the whole note
        /// rather than one item.
        /// </summary>
        [Column(Name = "NR_ITEM_NOTA_REFERENCIADA")]
        public int? NumeroItemNotaReferenciada { get; set; }
    }
}
