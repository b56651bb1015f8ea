/*
 * Links local users to person records kept by an external helpdesk API client, which the
 * constructor builds from stored configuration. CadastroPessoa decides for each user whether to
 * reuse a remote id, look one up by email, create a person or update the email. Creating a person,
 * or a successful email update, writes the email and remote code back through the user repository.
 * The other public methods pass straight through to the API client or the repository.
 */
using Mivorio.Movidesk.Entidades;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Usuarios;
using Mivorio.Empresarial.Repositorio.Padroes;
using Mivorio.Empresarial.Repositorio.Usuarios;

namespace Mivorio.Empresarial.Negocios.Integracoes.Movidesk
{
    public class MovideskServico
    {
        private UsuarioRepositorio _usuarioRepositorio;

        private Mivorio.Movidesk.ApiMovidesk _apiMovidesk;

        private string _idMivorio;

        public MovideskServico(IRepositorioBase repositorio)
        {
            InstanciarInformacoes(repositorio);
        }

        /// <summary>
        /// Runs once from the constructor; every other method relies on the API client and the
        /// decrypted id set here.
        /// </summary>
        private void InstanciarInformacoes(IRepositorioBase repositorio)
        {
            var _parametrosRepositorio = new PadroesRepositorio(repositorio);
            _usuarioRepositorio = new UsuarioRepositorio(repositorio);

            var configuracao = _parametrosRepositorio.ObterConfiguracoesPersonalizacao();
            _idMivorio = configuracao.DesencriptarIdMivorio();

            _apiMovidesk = new Mivorio.Movidesk.ApiMovidesk(configuracao.DesencriptarIdMivorio(), configuracao.TokenMovidesk);
        }

        private string AdicionarPessoa(Usuario usuario)
        {

            // The new person copies the access profile of the person whose id is the configured
            // value; int.Parse throws if that value is not an integer and normalises it, so "007"
            // is looked up as "7".
            var perfilAcesso = _apiMovidesk.BuscarPessoaPorId(int.Parse(_idMivorio).ToString()).PerfilAcesso;

            var codigoOrganizacao = _apiMovidesk.CadastrarUsuario(usuario.Email, perfilAcesso);

            _usuarioRepositorio.GravarEmailMovidesk(usuario.Codigo, usuario.Email, codigoOrganizacao);

            return codigoOrganizacao;
        }

        public void AlterarPessoa(Usuario usuario)
        {
            // The local record is written only when the API reports success, so the stored email
            // and code stay in step with the remote side.
            if (_apiMovidesk.AlterarPessoa(usuario.CodigoMovidesk, usuario.Email))
            {
                _usuarioRepositorio.GravarEmailMovidesk(usuario.Codigo, usuario.Email, usuario.CodigoMovidesk);
            }
        }

        public Mivorio.Movidesk.Response.TokenLoginExterno GerarTokenLoginExterno(string email)
        {
            return _apiMovidesk.GerarTokenAcessoExterno(email);
        }

        public Pessoa BuscarPessoaPorEmail(string email)
        {
            return _apiMovidesk.BuscarUsuario(email);
        }

        public bool ExisteEmailCadastrado(string email) => _usuarioRepositorio.ExisteEmailCadastrado(email);

        public string CadastrarPessoa(Usuario usuario)
        {
            return AdicionarPessoa(usuario);
        }

        public string CadastroPessoa(Usuario usuario)
        {
            // A user with Codigo 0 has no local record, so nothing is linked and an empty code is
            // returned.
            if (usuario.Codigo == 0)
                return string.Empty;

            // A remote code of "0" is treated the same as a missing one.
            if (string.IsNullOrEmpty(usuario.CodigoMovidesk) || usuario.CodigoMovidesk == "0")
            {
                if (!string.IsNullOrEmpty(usuario.Email) && usuario.Ativo)
                {
                    var pessoa = _apiMovidesk.BuscarUsuario(usuario.Email);

                    // An existing remote person with this email is reused rather than created a
                    // second time.
                    if (pessoa != null)
                        return pessoa.Id;

                    return AdicionarPessoa(usuario);
                }
            }

            // Reached when a remote code exists, or when the user has no email or is inactive; the
            // stored record shows whether the email changed.
            var usuarioAnterior = _usuarioRepositorio.ObterUsuario(usuario.Codigo);

            if (usuarioAnterior.Email == usuario.Email && usuario.Ativo && !string.IsNullOrEmpty(usuario.CodigoMovidesk))
            {
                return usuarioAnterior.CodigoMovidesk;
            }
            else if (string.IsNullOrEmpty(usuario.Email))
                return string.Empty;
            else if(!usuario.Ativo)
                return string.Empty;
            else if (usuario.Ativo)
                AlterarPessoa(usuario);

            // For an active user reaching this line, the remote code is set and the email differs
            // from the stored one, so the remote person was updated above; the caller's own code
            // is returned even if that update failed.
            return usuario.CodigoMovidesk;
        }
    }
}
