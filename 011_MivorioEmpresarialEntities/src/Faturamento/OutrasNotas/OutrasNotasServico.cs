/*
 * Maps one service line of TBL_NOTAS_EMITIDAS_SERVICOS, linked to its note by CD_NOTA and to an
 * item by CD_ITEM, together with the audit users and dates.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.OutrasNotas
{
    [Table(Name = "TBL_NOTAS_EMITIDAS_SERVICOS")]
    public class OutrasNotasServico : IEntidadeBase
    {
        /// <summary>
        /// CodigoOrcamento reads CD_NOTA, the note code that OutrasNotasItem keeps in
        /// CodigoLancamento.
        /// </summary>
        [Column(Name = "CD_NOTA")]
        public int CodigoOrcamento { get; set; }

        [Column(Name = "CD_SERVICO")]
        public int CodigoServico { get; set; }

        [Column(Name = "DS_SERVICO")]
        public string DescricaoServico { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        /// <summary>
        /// CodigoCme is nullable here, while OutrasNotasItem.CodigoCme is a non-nullable int.
        /// </summary>
        [Column(Name = "CD_CME")]
        public int? CodigoCme { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
