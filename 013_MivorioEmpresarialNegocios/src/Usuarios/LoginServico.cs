using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Entities.Usuarios;
using Mivorio.Empresarial.Repositorio.Usuarios;
using System;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Usuarios
{
    /// <summary>
    /// Checks the user and password typed at a login. The user is given by login name or by user
    /// code, as in ControleMenusServico.ValidarUsuario, and the password is compared ciphered.
    /// </summary>
    public class LoginServico
    {
        private readonly UsuarioRepositorio _usuarioRepositorio;
        private readonly CriptografiaServico _criptografia;
        private readonly string _usuario;
        private readonly string _senha;
        private Usuario _usuarioLogado;

        /// <summary>
        /// The date format of the database, the application name and the computer are those of the
        /// session a login opens; the user check does not use them.
        /// </summary>
        public LoginServico(IRepositorioBase repositorioBase, string usuario, string senha, string formatoData,
            string nomeAplicacao, string nomeComputador)
        {
            _usuarioRepositorio = new UsuarioRepositorio(repositorioBase);
            _criptografia = new CriptografiaServico();
            _usuario = usuario;
            _senha = senha;
        }

        /// <summary>
        /// Throws UsuarioInvalidoExcecao when no user has that login or code, and
        /// SenhaInvalidaExcecao when the password does not match.
        /// </summary>
        public void ValidarUsuario()
        {
            // The users are read whole and the typed name is matched here, so it never goes into
            // the SQL text; the match ignores case and trailing spaces, as SQL Server's does.
            var usuario = _usuarioRepositorio.ObterEntidades<Usuario>(string.Empty)
                .FirstOrDefault(x => int.TryParse(_usuario, out int codigo)
                    ? x.Codigo == codigo
                    : string.Equals(x.Login?.TrimEnd(), _usuario?.TrimEnd(), StringComparison.OrdinalIgnoreCase));

            if (usuario == null)
                throw new UsuarioInvalidoExcecao();

            if (usuario.Senha != _criptografia.Cifra(_senha ?? ""))
                throw new SenhaInvalidaExcecao();

            _usuarioLogado = usuario;
        }

        public Usuario RetornarUsuarioLogado()
        {
            return _usuarioLogado;
        }
    }
}
