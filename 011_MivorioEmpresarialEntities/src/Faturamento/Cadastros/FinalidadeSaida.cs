/*
 * Maps each row of TBL_FINALIDADE_SAIDA to an object through LINQ to SQL attribute mapping. Each
 * property binds to the column named in its Column attribute: a code, a description, and the user
 * codes and dates of creation and update.
 */
using Mivorio.Empresarial.Entities.Faturamento.Cadastros;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.Cadastros
{
    [Table(Name = "TBL_FINALIDADE_SAIDA")]
    public class FinalidadeSaida : IEntidadeBase
    {
        #region PROPRIEDADES

        /// <summary>
        /// Codigo is the only IsPrimaryKey column, so LINQ to SQL identifies a row by it alone and
        /// builds update and delete filters from it.
        /// </summary>
        [Column(Name = "CD_FINALIDADE_SAIDA", IsPrimaryKey = true)]
        public Int32 Codigo { get; set; }

        [Column(Name = "DS_FINALIDADE_SAIDA")]
        public String Nome { get; set; }

        [Column(Name = "CD_USUARIO")]
        public Int32 CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public Int32 CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// Both dates are non-nullable DateTime, so one that is never assigned holds
        /// DateTime.MinValue rather than null.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        #endregion PROPRIEDADES
    }

}
