/*
 * Maps a row of TBL_NOTAS_EMITIDAS_NFE_REFERENCIADA through LINQ to SQL mapping attributes. Each
 * row describes an invoice that an issued note references, identified by its access key, CNPJ,
 * state, series and document number, all stored as text, plus an optional emission date.
 */
using System;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Mivorio.Mapper.Anotacoes;
using Mivorio.Mapper.Anotacoes.Base;

namespace Mivorio.Empresarial.Entities.Faturamento.Outras_Notas
{
    [Table(Name = "TBL_NOTAS_EMITIDAS_NFE_REFERENCIADA")]
    public class NotaFiscalReferenciada : INotaFiscalReferenciada
    {
        [Column(Name = "CD_NOTA")]
        public int CodigoNota { get; set; }

        [Column(Name = "DS_MODALIDADE")]
        public string Modalidade { get; set; }

        [Column(Name = "DS_UF")]
        public string Uf { get; set; }

        /// <summary>
        /// Nullable, so a reference without an emission date holds null rather than
        /// DateTime.MinValue.
        /// </summary>
        [Column(Name = "DT_EMISSAO")]
        public DateTime? Emissao { get; set; }

        [Column(Name = "NR_CHAVE_NFE")]
        public string ChaveNfe { get; set; }

        [Column(Name = "NR_CNPJ")]
        public string Cnpj { get; set; }

        [Column(Name = "NR_DOCUMENTO")]
        public string Documento { get; set; }

        [Column(Name = "NR_SERIE")]
        public string Serie { get; set; }
    }
}
