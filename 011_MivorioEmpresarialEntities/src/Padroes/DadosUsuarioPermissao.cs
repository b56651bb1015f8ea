/*
 * Carries a user's permission data for a form: access, view, delete, change and insert flags plus
 * form, module, group, company and branch codes.
 */
namespace Mivorio.Empresarial.Entities.Padroes
{
    /// <summary>
    /// It has no Table or Column attributes, so it is not bound to a table here; every member is
    /// nullable, so an absent flag reads as null rather than false.
    /// </summary>
    public class DadosUsuarioPermissao
    {
        public bool? Acesso { get; set; }

        public bool? Visualizar { get; set; }

        public bool? Excluir { get; set; }

        public bool? Alterar { get; set; }

        public bool? Incluir { get; set; }

        public string NomeFormulario { get; set; }

        public int? CodigoUsuario { get; set; }

        public bool? OcultarPesquisa { get; set; }

        public bool? Metodo { get; set; }

        public int? CodigoCampo { get; set; }

        public bool? HabilitaCampos { get; set; }

        public int? CodigoModulo { get; set; }

        public string TituloFormulario { get; set; }

        public int? CodigoGrupo { get; set; }

        public int? DiasAlterarDados { get; set; }

        public string CampoOrdenar { get; set; }

        public int? CodigoEmpresa { get; set; }

        public int? CodigoFilial { get; set; }

        public int? CodigoFormulario { get; set; }
    }
}
