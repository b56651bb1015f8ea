/*
 * Maps a row of TBL_MATERIAIS_CLASSIFICACAO_ITEM, keyed by CD_CLASSIFICACAO, with one property per
 * column.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Materiais
{
    [Table(Name = "TBL_MATERIAIS_CLASSIFICACAO_ITEM")]
    public class MaterialClassificacaoItem
    {
        [Column(Name = "CD_CLASSIFICACAO", IsPrimaryKey = true)]
        public int CodigoClassificacao { get; set; }

        /// <summary>
        /// Both text properties start as an empty string, so a newly built instance has non-null
        /// descriptions until something assigns them.
        /// </summary>
        [Column(Name = "DS_CLASSIFICACAO_ITEM")]
        public string DescricaoClassificacaoItem { get; set; }= string.Empty;

        [Column(Name = "DS_OBS")]
        public string DescricaoObs { get; set; } = string.Empty;

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }

        /// <summary>
        /// If left unset, both dates hold DateTime.MinValue.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
