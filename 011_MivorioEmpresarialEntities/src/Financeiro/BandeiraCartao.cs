/*
 * Maps TBL_FINANCEIRO_FORMAS_PAGAMENTO_BANDEIRAS rows to objects through LINQ to SQL, keyed by
 * CD_BANDEIRA. Each object holds a name, a SITEF code string, and creation and update user and
 * date columns.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    [Table(Name = "TBL_FINANCEIRO_FORMAS_PAGAMENTO_BANDEIRAS")]
    public class BandeiraCartao : IEntidadeBase
    {
        #region Propriedades
        [Column(Name = "CD_BANDEIRA", IsPrimaryKey = true)]
        public Int32 Codigo { get; set; }

        [Column(Name = "DS_BANDEIRA")]
        public String Nome { get; set; }

        /// <summary>
        /// The code is kept as a string, so leading zeros or letters in the stored value come back
        /// exactly as written.
        /// </summary>
        [Column(Name = "DS_CODIGO_SITEF")]
        public String CodigoSitef { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public Int32 CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public Int32 CodigoUsuarioAtualizou { get; set; }
        #endregion
    }
}
