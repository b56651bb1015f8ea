/*
 * Maps one service line of TBL_NOTAS_FATURAMENTO_SERVICOS, linked to its header through
 * CD_LANCAMENTO. It stores the service code and description, the quantity, audit fields and the
 * base-calculation adjustment type used for NFS-e. No property is marked as primary key.
 */
using System;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Utilitarios.Enums;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;

namespace Mivorio.Empresarial.Entities.Faturamento.NotaFiscal
{
    [Table(Name = "TBL_NOTAS_FATURAMENTO_SERVICOS")]
    public class NotaFiscalServicoItem : IEntidadeBase, IItemLancamento
    {
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }
        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }
        /// <summary>
        /// Marked Obsolete, so every use raises a compiler warning; it maps the same CD_SERVICO
        /// column as CodigoServico but as a long.
        /// </summary>
        [Column(Name = "CD_SERVICO"), Obsolete("Não usar esta coluna")]
        public long CodigoMaterial { get; set; }
        [Column(Name = "CD_CME")]
        public int CodigoCme { get; set; }
        /// <summary>
        /// The int property for CD_SERVICO that code is meant to use instead of CodigoMaterial.
        /// </summary>
        [Column(Name = "CD_SERVICO")]
        public int CodigoServico { get; set; }
        [Column(Name = "DS_SERVICO")]
        public string DescricaoServico { get; set; }
        [Column(Name = "NR_QUANTIDADE")]
        public decimal Quantidade { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        [Column(Name = "NR_TIPO_AJUSTE")]
        public ENFSeTipoAjusteBaseCalculo TipoAjuste { get; set; }
    }
}
