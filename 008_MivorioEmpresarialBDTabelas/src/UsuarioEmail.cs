/*
 * Maps TBL_USUARIO_EMAIL, the mail account settings of a user within a filial, keyed by a
 * database-generated CD_EMAIL.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_USUARIO_EMAIL")]
    public class UsuarioEmail
    {
        #region Atributos

        [Column(Name = "CD_EMAIL", IsPrimaryKey = true, IsIdentity = true)]
        public int CodigoEmail { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// NotNull marks the column as non-nullable for LinqToDB, though the int property already
        /// cannot hold null.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        [NotNull]
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// Address, account name and password start as empty strings, while the header and footer
        /// start as null.
        /// </summary>
        [Column(Name = "DS_EMAIL")]
        public string DescricaoEmail { get; set; } = string.Empty;

        [Column(Name = "DS_NOME_CONTA")]
        public string DescricaoNomeConta { get; set; } = string.Empty;

        [Column(Name = "DS_SENHA_EMAIL")]
        public string DescricaoSenhaEmail { get; set; } = string.Empty;

        [Column(Name = "DS_CABECALHO_EMAIL")]
        public string DescricaoCabecalhoEmail { get; set; }

        [Column(Name = "DS_RODAPE_EMAIL")]
        public string DescricaoRodapeEmail { get; set; }

        [Column(Name = "CD_CONFIGURACAO_EMAIL")]
        public int CodigoConfiguracaoEmail { get; set; }
        #endregion Atributos
    }
}
