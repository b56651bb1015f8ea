/*
 * Maps a row of TBL_ENTIDADES_CHAVE_PIX to a class implementing IEntidadeBase, tying an entity
 * code to a typed key text, notes and a default-key flag.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Entidades
{
    [Table(Name = "TBL_ENTIDADES_CHAVE_PIX")]
    public class EntidadeChavePix : IEntidadeBase
    {
        [Column(Name = "CD_ENTIDADES_CHAVE_PIX", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// CodigoEntidade, CodigoTipoChave and ChavePadrao are public fields rather than
        /// properties; LINQ to SQL maps Column-marked fields as well.
        /// </summary>
        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade;

        [Column(Name = "CD_TIPO_CHAVE")]
        public TipoChavePix CodigoTipoChave;

        [Column(Name = "DS_CHAVE")]
        public string DescricaoChave { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacoes { get; set; }

        [Column(Name = "X_CHAVE_PADRAO")]
        public bool ChavePadrao;

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// Audit dates and user codes are non-nullable here, unlike in CotaViajante.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
