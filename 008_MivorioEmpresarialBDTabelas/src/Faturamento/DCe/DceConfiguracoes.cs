/*
 * Maps TBL_DCE_CONFIGURACOES rows, keyed by CD_CONFIGURACAO, to DceConfiguracoes for LinqToDB,
 * holding an environment setting per company and branch.
 */
using LinqToDB;
using LinqToDB.Mapping;
using Mivorio.Empresarial.Entities.Configuracoes.Enum;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.DCe
{
    [Table(Name = "TBL_DCE_CONFIGURACOES")]
    public class DceConfiguracoes
    {
        #region CAMPOS 
        [Column(Name = "CD_CONFIGURACAO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }
        /// <summary>
        /// Typed as the EAmbiente enum, so the stored NR_AMBIENTE value is converted to and from
        /// that enum on read and write.
        /// </summary>
        [Column(Name = "NR_AMBIENTE")]
        public EAmbiente NumeroAmbiente { get; set; }
        #endregion
    }
}
