/*
 * Maps one requisition row from TBL_REQUISICAO to an object through LINQ to SQL attributes,
 * exposed as an ILancamentoBase. It holds no logic; every property is bound by its Column name.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.Requisicoes
{
    [Table(Name = "TBL_REQUISICAO")]
    public class Requisicao : ILancamentoBase
    {
        [Column(Name = "CD_REQUISICAO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        
        [Column(Name = "CD_OPERACAO")]
        public int CodigoOperacao { get; set; }

        /// <summary>
        /// Nullable, so a requisition with no issue date loads as null instead of failing.
        /// </summary>
        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// Non-nullable: holds DateTime.MinValue until set, and a NULL column cannot be loaded.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// Total of the requisition, read from VL_TOTAL; a NULL there cannot be loaded into
        /// decimal.
        /// </summary>
        [Column(Name = "VL_TOTAL")]
        public decimal Valor { get; set; }
    }
}
