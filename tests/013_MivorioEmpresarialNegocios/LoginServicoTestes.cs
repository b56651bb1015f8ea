/*
 * Checks LoginServico.ValidarUsuario against TBL_USUARIOS holding user 7, login "caixa", with an
 * encrypted password. The constructor runs before each test and recreates that row. A valid user
 * is accepted either by login, whatever its letter case, or by numeric code, and
 * RetornarUsuarioLogado then returns that user. A wrong or null password throws
 * SenhaInvalidaExcecao, and an unknown user throws UsuarioInvalidoExcecao.
 */
using System.Linq;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.DBO.Enumeradoes;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Entities.Usuarios;
using Mivorio.Empresarial.Negocios.Usuarios;
using Mivorio.Empresarial.Tests.Repositorio;
using Npgsql;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The user check of the login screen, against the PostgreSQL stand-in. TBL_USUARIOS is created
    /// from the columns the mapper selects for Usuario.
    /// </summary>
    public class LoginServicoTestes
    {
        public LoginServicoTestes()
        {
            RepositoriosDapperTestes.CriarTabela<Usuario>("TBL_USUARIOS");
            using (var conexao = new NpgsqlConnection(BancoTeste.ConnectionString))
            using (var comando = new NpgsqlCommand("INSERT INTO TBL_USUARIOS (CD_CODUSUARIO, DS_LOGIN, DS_SENHA) VALUES (7, 'caixa', @senha)", conexao))
            {
                conexao.Open();
                // The password is stored through CriptografiaServico, so the login must compare
                // "segredo" against the encrypted value.
                comando.Parameters.AddWithValue("senha", new CriptografiaServico().Cifra("segredo"));
                comando.ExecuteNonQuery();
            }
        }

        private static LoginServico CriarLogin(string usuario, string senha)
        {
            return new LoginServico(new RepositorioBase(BancoTeste.ConnectionString, TipoBanco.PostgreSQL), usuario, senha, "dmy", "", null);
        }

        [Fact]
        public void UsuarioComSenhaCertaEntraPeloLoginOuPeloCodigo()
        {
            // "CAIXA" finds the stored "caixa", so the login lookup ignores case.
            var login = CriarLogin("CAIXA", "segredo");
            login.ValidarUsuario();
            Assert.Equal(7, login.RetornarUsuarioLogado().Codigo);

            // A numeric user string is matched against the user code 7.
            var porCodigo = CriarLogin("7", "segredo");
            porCodigo.ValidarUsuario();
            Assert.Equal("caixa", porCodigo.RetornarUsuarioLogado().Login);
        }

        [Fact]
        public void SenhaErradaOuNaoDigitadaOuUsuarioInexistenteNaoEntram()
        {
            var senhaErrada = CriarLogin("caixa", "errada");
            Assert.Throws<SenhaInvalidaExcecao>(() => senhaErrada.ValidarUsuario());
            // After a failed check, no user is held as logged in.
            Assert.Null(senhaErrada.RetornarUsuarioLogado());

            Assert.Throws<SenhaInvalidaExcecao>(() => CriarLogin("caixa", null).ValidarUsuario());

            Assert.Throws<UsuarioInvalidoExcecao>(() => CriarLogin("ninguem", "segredo").ValidarUsuario());
        }
    }
}
