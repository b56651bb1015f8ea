/*
 * Maps rows of TBL_TIPO_ACESSOS through LINQ to SQL attributes: a single-column key, a
 * description, and the user codes and dates of creation and update, in the same shape as
 * FinalidadeSaida.
 */
using Mivorio.Empresarial.Entities.Faturamento.Cadastros;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.Cadastros
{
    [Table(Name = "TBL_TIPO_ACESSOS")]
    public class TipoAcesso : IEntidadeBase
    {
        #region PROPRIEDADES

        /// <summary>
        /// This is the sole key column; LINQ to SQL tracks row identity by it and uses it in update
        /// and delete filters.
        /// </summary>
        [Column(Name = "CD_TIPO_ACESSO", IsPrimaryKey = true)]
        public Int32 Codigo { get; set; }

        [Column(Name = "DS_TIPO_ACESSO")]
        public String Nome { get; set; }

        [Column(Name = "CD_USUARIO")]
        public Int32 CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public Int32 CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// Non-nullable dates default to DateTime.MinValue when they are never assigned.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        #endregion PROPRIEDADES

    }

}
