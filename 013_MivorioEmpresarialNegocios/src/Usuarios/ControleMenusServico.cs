/*
 * Removes entries from a WinForms menu bar and toolbar when the user's blocked-form list forbids
 * them, and checks login credentials. The constructor loads that list for the given user code.
 * ValidarUsuario replaces the user and group codes and reloads it, so menus configured before
 * login reflect the initial user. Menu items are walked depth-first, so a parent is judged only
 * after its children have been pruned. The group code is used only by
 * ObterPermissaoUsuarioPorFormulario.
 */
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Entities.Usuarios;
using Mivorio.Empresarial.Entities.Usuarios.Enum;
using Mivorio.Empresarial.Repositorio.Usuarios;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Mivorio.Empresarial.Negocios.Usuarios
{
    public class ControleMenusServico
    {
        private readonly UsuarioRepositorio _usuarioRepositorio;
        private CriptografiaServico _criptografia;
        private int? _codigoGrupo;
        private int _codigoUsuario;
        private List<DadosPermissaoFormularioUsuario> _nomesFormulariosBloqueados;

        public ControleMenusServico(IRepositorioBase repositorioBase, int codigoUsuario)
        {
            _usuarioRepositorio = new UsuarioRepositorio(repositorioBase);
            _codigoUsuario = codigoUsuario;
            _criptografia = new CriptografiaServico();
            BuscarNomesFormulariosBloqueados();
        }

        private void BuscarNomesFormulariosBloqueados()
        {
            // The group's blocked list is used first. The user-specific list is queried only when
            // the group list comes back empty.
            _nomesFormulariosBloqueados = _usuarioRepositorio.ObterFormulariosBloqueadosGrupo(_codigoUsuario);

            if (!_nomesFormulariosBloqueados.Any())
                _nomesFormulariosBloqueados = _usuarioRepositorio.ObterFormulariosBloqueados(_codigoUsuario);
        }

        private void ConfigurarSubMenu(ref ToolStripMenuItem subMenu)
        {
            var podeRemoverItem = true;

            if (subMenu.DropDownItems.Count == 0)
                podeRemoverItem = !VerificarMenusBloqueado(subMenu.Tag);
            else
            {
                // ToList takes a snapshot because the recursive calls remove items from this same
                // DropDownItems collection while it is being walked.
                subMenu.DropDownItems.OfType<ToolStripMenuItem>().ToList().ForEach(x => ConfigurarSubMenu(ref x));

                // This runs after the children are pruned, so a parent whose children were all
                // removed is itself removed, even if its own tag is allowed.
                podeRemoverItem = subMenu.DropDownItems.OfType<ToolStripMenuItem>().Any() && !VerificarMenusBloqueado(subMenu.Tag);
            }

            // A tag of "*" removes the item whatever the permissions are.
            if (!podeRemoverItem || (subMenu.Tag?.ToString() ?? "") == "*")
            {
                // This must run before Remove, because the separator lookup needs the item's index
                // in its Owner.
                TratarSeparadoresSubMenu(ref subMenu);
                subMenu.Owner.Items.Remove(subMenu);
            }
        }

        private void TratarSeparadoresSubMenu(ref ToolStripMenuItem subMenu)
        {
            var index = subMenu.Owner.Items.IndexOf(subMenu);
            var separadorAnterior = index > 0 ? subMenu.Owner.Items[index - 1] as ToolStripSeparator : null;

            if (index <= 0 || separadorAnterior == null)
                return;

            // The preceding separator is dropped only when the item is last or is followed by
            // another separator. For example, removing B from [A, sep, B, sep, C] drops the first
            // separator, leaving [A, sep, C].
            if (index == subMenu.Owner.Items.Count - 1 || subMenu.Owner.Items[index + 1] is ToolStripSeparator)
                subMenu.Owner.Items.RemoveAt(index - 1);
        }

        private bool VerificarMenusBloqueado(object tag)
        {
            var tag_ = TratarTextoTag(tag);

            // A tag like "frmA|frmB" counts as blocked only when none of its parts is permitted.
            if (tag_.Contains("|"))
                return !tag_.Split('|').Any(x => VerificarMenuPermitido(x));
            else
                return !VerificarMenuPermitido(tag);
        }

        private string TratarTextoTag(object tag)
        {
            return tag?.ToString()?.ToLower()?.Trim() ?? "";
        }

        private bool VerificarMenuPermitido(object tag)
        {
            // A tag is permitted when it is empty, not in the list, or listed with PermissaoAcesso
            // true. Both sides are lowercased and trimmed.
            return string.IsNullOrEmpty(TratarTextoTag(tag)) || !_nomesFormulariosBloqueados.Any(x => x.NomeFormulario.ToLower().Trim() == TratarTextoTag(tag))
                || _nomesFormulariosBloqueados.Any(x => x.NomeFormulario.ToLower().Trim() == TratarTextoTag(tag) && x.PermissaoAcesso);
        }

        private void ConfigurarSubBotoes(dynamic botao)
        {
            // With dynamic, Tag and Owner are resolved at runtime for either button type.
            if ((botao is ToolStripButton || botao is ToolStripDropDownButton) && VerificarMenusBloqueado(botao.Tag))
                botao.Owner.Items.Remove(botao);
        }

        public void ExecutarConfiguracaoMenus(ref MenuStrip menuPrincipal)
        {
            menuPrincipal.Items.OfType<ToolStripMenuItem>().ToList().ForEach(x => ConfigurarSubMenu(ref x));
        }

        public void ExecutarConfiguracaoBotoes(ref ToolStrip menuPrincipal)
        {
            menuPrincipal.Items.OfType<ToolStripButton>().ToList().ForEach(x => ConfigurarSubBotoes(x));
            menuPrincipal.Items.OfType<ToolStripDropDownButton>().ToList().ForEach(x => ConfigurarSubBotoes(x));
        }

        public void ExecutarConfiguracao(ref MenuStrip menuPrincipal, ref ToolStrip menuPrincipalBotoes)
        {
            ExecutarConfiguracaoMenus(ref menuPrincipal);
            ExecutarConfiguracaoBotoes(ref menuPrincipalBotoes);
        }

        public IPermissoes ObterPermissaoUsuarioPorFormulario(FormularioUsuarioEnum formulario)
        {
            // _codigoGrupo stays null until ValidarUsuario succeeds.
            return _usuarioRepositorio.ObterPermissoesUsuario(_codigoUsuario, _codigoGrupo, (int)formulario);
        }

        public void ValidarUsuario(string usuario, string senha)
        {
            // Numeric input is treated as a user code. Otherwise it is a login name, with single
            // quotes doubled before being embedded in the filter text.
            var usuarioAux = _usuarioRepositorio.ObterUsuario(int.TryParse(usuario, out int temp) ? $"CD_CODUSUARIO = {temp}" : $"DS_LOGIN = '{usuario?.Replace("'", "''")}'");

            if (usuarioAux == null)
                throw new UsuarioInvalidoExcecao();

            // The stored password is compared with the cipher of the input, and a null cipher is
            // compared as an empty string.
            if (usuarioAux.Senha != (_criptografia.Cifra(senha) ?? ""))
                throw new SenhaInvalidaExcecao();

            // State changes only after both checks pass.
            _codigoUsuario = usuarioAux.Codigo;
            _codigoGrupo = usuarioAux.CodigoGrupo;
            BuscarNomesFormulariosBloqueados();
        }
    }
}
