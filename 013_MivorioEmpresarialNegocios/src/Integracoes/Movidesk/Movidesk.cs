/*
 * Links application users to Movidesk people. On construction it reads personalization settings to
 * build the API client, and CadastroPessoa decides whether to look up, create or update the
 * Movidesk person for a user. Creation and successful updates write the email and Movidesk code
 * back through GravarEmailMovidesk, so later calls find the stored code. The other public members
 * pass straight through to the user repository or the API.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Usuarios;
using Mivorio.Empresarial.Repositorio.Padroes;
using Mivorio.Empresarial.Repositorio.Usuarios;
using Mivorio.Movidesk;
using Mivorio.Movidesk.Entidades;
using Mivorio.Movidesk.Response;

namespace Mivorio.Empresarial.Negocios.Integracoes.Movidesk
{
    public class Movidesk
    {
        private PadroesRepositorio _padroesRepositorio;
        private UsuarioRepositorio _usuarioRepositorio;
        private ApiMovidesk _apiMovidesk;

        public Movidesk(IRepositorioBase repositorio)
        {
            InstanciarInformacoes(repositorio);
        }

        public Movidesk()
        {
            InstanciarInformacoes(RepositorioBaseEmpresarial.ObterInstancia);
        }

        /// <summary>
        /// Both constructors end up here. The API client is built once, with the values read from
        /// the personalization settings at this moment.
        /// </summary>
        private void InstanciarInformacoes(IRepositorioBase repositorio)
        {
            _padroesRepositorio = new PadroesRepositorio(repositorio);
            _usuarioRepositorio = new UsuarioRepositorio(repositorio);
            var configuracaoPersonalizacao = _padroesRepositorio.ObterConfiguracoesPersonalizacao();
            _apiMovidesk = new ApiMovidesk(configuracaoPersonalizacao.DesencriptarIdMivorio(),
                                           configuracaoPersonalizacao.TokenMovidesk);
        }

        public bool ExisteEmailCadastrado(string email)
        {
            return _usuarioRepositorio.ExisteEmailCadastrado(email);
        }

        /// <summary>
        /// Always creates a new person without searching Movidesk first, unlike CadastroPessoa.
        /// </summary>
        public string CadastrarPessoa(Usuario usuario)
        {
            return AdicionarPessoa(usuario);
        }

        /// <summary>
        /// Returns the user's Movidesk code. It returns an empty string for a user code of 0, for
        /// an empty email and for an inactive user.
        /// </summary>
        public string CadastroPessoa(Usuario usuario)
        {
            if (usuario.Codigo == 0) return string.Empty;

            Usuario usuarioAtual;
            // A code counts as missing when it is empty or the text "0". If a person with the same
            // email already exists, its Id is returned without being saved locally.
            if ((string.IsNullOrEmpty(usuario.CodigoMovidesk) || usuario.CodigoMovidesk == "0") && !string.IsNullOrEmpty(usuario.Email) && usuario.Ativo)
            {
                var usuarioMovidesk = _apiMovidesk.BuscarUsuario(usuario.Email);
                if (usuarioMovidesk != null) return usuarioMovidesk.Id;

                return AdicionarPessoa(usuario);
            }
            else
            {
                // With a code present, nothing is sent when the stored email equals the given one
                // and the user is active.
                usuarioAtual = _usuarioRepositorio.ObterUsuario(usuario.Codigo);
                if (usuarioAtual.Email == usuario.Email && usuario.Ativo && !string.IsNullOrEmpty(usuario.CodigoMovidesk)) return usuarioAtual.CodigoMovidesk;

                if (string.IsNullOrEmpty(usuario.Email)) return string.Empty;

                if (!usuario.Ativo) return string.Empty;

                // The update result is not checked here, so the given code is returned either way.
                // Local storage changes only when the API reports success.
                AlterarPessoa(usuario);

                return usuario.CodigoMovidesk;
            }
        }

        private string AdicionarPessoa(Usuario usuario)
        {
            // The email is passed as both arguments of CadastrarUsuario. The returned code is
            // stored together with the email under the user's code.
            var codigoMovidesk = _apiMovidesk.CadastrarUsuario(usuario.Email, usuario.Email);
            _usuarioRepositorio.GravarEmailMovidesk(usuario.Codigo, usuario.Email, codigoMovidesk);
            return codigoMovidesk;
        }

        public void AlterarPessoa(Usuario usuario)
        {
            if (_apiMovidesk.AlterarPessoa(usuario.CodigoMovidesk, usuario.Email, usuario.Email))
            {
                _usuarioRepositorio.GravarEmailMovidesk(usuario.Codigo, usuario.Email, usuario.CodigoMovidesk);
            }
        }

        public TokenLoginExterno GerarTokenLoginExterno(string email)
        {
            return _apiMovidesk.GerarTokenAcessoExterno(email);
        }

        public Pessoa BuscarPessoaPorEmail(string email)
        {
            return _apiMovidesk.BuscarUsuario(email);
        }
    }
}
