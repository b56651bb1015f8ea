/*
 * Maps the crop table TBL_CEREAIS_SAFRAS, keyed by CD_SAFRA, with a description and audit dates
 * and users. Its table name is written without the square brackets used by some other entities.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Cereais
{
    [Table(Name = "TBL_CEREAIS_SAFRAS")]
    public class Safra : IEntidadeBase
    {
        [Column(Name = "CD_SAFRA", IsPrimaryKey = true)]
        public int CodigoSafra { get; set; }

        [Column(Name = "DS_SAFRA")]
        public string Descricao { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
    }
}
