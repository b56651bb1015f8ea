/*
 * Maps one row of TBL_USUARIOS_PERMISSOES_FILIAIS through LINQ to SQL: the permission flags and
 * field options one user has on one form within one company and branch.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_USUARIOS_PERMISSOES_FILIAIS")]
    public class UsuariosPermissoesFiliais
    {
        /// <summary>
        /// The four key columns form a composite identity, so LINQ to SQL tracks at most one
        /// instance per combination of user, form, company and branch, and changing any of them on
        /// an attached instance is rejected.
        /// </summary>
        [Column(Name = "CD_CODUSUARIO", IsPrimaryKey = true)]
        public Int32 cdCodusuario { get; set; }

        [Column(Name = "CD_FORMULARIO", IsPrimaryKey = true)]
        public Int32 cdFormulario { get; set; }

        [Column(Name = "CD_EMPRESA", IsPrimaryKey = true)]
        public Int32 cdEmpresa { get; set; }

        [Column(Name = "CD_FILIAL", IsPrimaryKey = true)]
        public Int32 cdFilial { get; set; }

        /// <summary>
        /// Unlike the search type that exposes the same flag names, every value-type property here
        /// is non-nullable, so a NULL in columns such as CD_CAMPO or NR_DIAS_ALTERAR_DADOS fails
        /// materialization.
        /// </summary>
        [Column(Name = "X_ACESSO")]
        public Boolean xAcesso { get; set; }

        [Column(Name = "X_VISUALIZAR")]
        public Boolean xVisualizar { get; set; }

        [Column(Name = "X_EXCLUIR")]
        public Boolean xExcluir { get; set; }

        [Column(Name = "X_ALTERAR")]
        public Boolean xAlterar { get; set; }

        [Column(Name = "X_INCLUIR")]
        public Boolean xIncluir { get; set; }

        [Column(Name = "X_OCULTA_PESQUISA")]
        public Boolean xOcultaPesquisa { get; set; }

        [Column(Name = "X_METODO")]
        public Boolean xMetodo { get; set; }

        [Column(Name = "CD_CAMPO")]
        public Int32 cdCampo { get; set; }

        [Column(Name = "X_HABILITA_CAMPOS")]
        public Boolean xHabilitaCampos { get; set; }

        [Column(Name = "NR_DIAS_ALTERAR_DADOS")]
        public Int32 nrDiasAlterarDados { get; set; }

        [Column(Name = "DS_CAMPO_ORDENAR")]
        public String dsCampoOrdenar { get; set; }
    }
}
