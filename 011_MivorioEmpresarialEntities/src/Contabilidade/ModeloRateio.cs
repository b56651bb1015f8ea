/*
 * Maps one row of TBL_CONTABIL_MODELO_RATEIO, holding a model code and description, audit fields
 * and an active marker.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Contabilidade
{
    [Table(Name = "TBL_CONTABIL_MODELO_RATEIO")]
    public class ModeloRateio
    {
        [Column(Name = "CD_MODELO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "DS_MODELO")]
        public string Descricao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// The active marker is an int, not a bool as in Cme, so callers compare it with numbers
        /// rather than true or false.
        /// </summary>
        [Column(Name = "X_ATIVO")]
        public int Ativo { get; set; }
    }
}
