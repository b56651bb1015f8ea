namespace Mivorio.Empresarial.Entities.Usuarios
{
    /// <summary>
    /// One permission record per form, and per field where CodigoCampo is set.
    /// </summary>
    public interface IPermissoes
    {
        /// <summary>
        /// Chave primária da tabela de permissões.
        /// </summary>
        int Codigo { get; set; }

        /// <summary>
        /// Código do formulário que irá receber as permissões.
        /// </summary>
        int CodigoFormulario { get; set; }

        /// <summary>
        /// Flag que indica se o usuário possui acesso ao formulário.
        /// </summary>
        bool Acesso { get; set; }

        /// <summary>
        /// Flag que indica se o formulário está sendo aberto com a opção visualizar.
        /// </summary>
        bool Visualizar { get; set; }

        /// <summary>
        /// Flag que indica se no formulário existe a possibilidade de excluir o registro listado no formulário atual.
        /// </summary>
        bool Excluir { get; set; }

        /// <summary>
        /// Flag que indica se no formulário existe a possibilidade de alterar o registro.
        /// </summary>
        bool Alterar { get; set; }

        /// <summary>
        /// Flag que indica se no formulário existe a possibilidade de incluir um novo registro.
        /// </summary>
        bool Incluir { get; set; }

        /// <summary>
        /// Flag que indica se os dados serão ou não ocultados na pesquisa do formulário.
        /// </summary>
        bool OcultarPesquisa { get; set; }

        /// <summary>
        /// No description given; the name is used as it stands.
        /// </summary>
        bool Metodo { get; set; }

        /// <summary>
        /// Código do Campo que será permitido acessar.
        /// </summary>
        int CodigoCampo { get; set; }

        /// <summary>
        /// Flag indicando que o usuario terá acesso a edição dos campos no formulario.
        /// </summary>
        bool HabilitarCampos { get; set; }

        /// <summary>
        /// A plain int; zero or negative values are not guarded here.
        /// </summary>
        int DiasAlterarDados { get; set; }
    }
}
