using System;
using System.Linq;
using System.Text.RegularExpressions;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.DBO.Enumeradoes;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Entities.Usuarios;
using Mivorio.Empresarial.Negocios.Usuarios;
using Mivorio.Mapper;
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
            var colunas = Regex.Matches(new GeradorSql().GerarSqlSelecaoControles<Usuario>(""), @"TBL_USUARIOS\.(.+?) AS (\w+)")
                .Cast<Match>()
                .Select(m => m.Groups[1].Value.Trim() + " " + TipoColuna(typeof(Usuario).GetProperty(m.Groups[2].Value).PropertyType));

            using (var conexao = new NpgsqlConnection(BancoTeste.ConnectionString))
            {
                conexao.Open();
                Executar(conexao, "DROP TABLE IF EXISTS TBL_USUARIOS");
                Executar(conexao, "CREATE TABLE TBL_USUARIOS (" + string.Join(", ", colunas) + ")");
                Executar(conexao, "INSERT INTO TBL_USUARIOS (CD_CODUSUARIO, DS_LOGIN, DS_SENHA) VALUES (7, 'caixa', @senha)",
                    new CriptografiaServico().Cifra("segredo"));
            }
        }

        private static string TipoColuna(Type tipo)
        {
            tipo = Nullable.GetUnderlyingType(tipo) ?? tipo;
            return tipo == typeof(int) ? "integer" : tipo == typeof(long) ? "bigint" : tipo == typeof(bool) ? "boolean"
                : tipo == typeof(decimal) ? "numeric" : tipo == typeof(DateTime) ? "timestamp" : "text";
        }

        private static void Executar(NpgsqlConnection conexao, string sql, string senha = null)
        {
            using (var comando = new NpgsqlCommand(sql, conexao))
            {
                if (senha != null)
                    comando.Parameters.AddWithValue("senha", senha);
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
            var login = CriarLogin("CAIXA", "segredo");
            login.ValidarUsuario();
            Assert.Equal(7, login.RetornarUsuarioLogado().Codigo);

            var porCodigo = CriarLogin("7", "segredo");
            porCodigo.ValidarUsuario();
            Assert.Equal("caixa", porCodigo.RetornarUsuarioLogado().Login);
        }

        [Fact]
        public void SenhaErradaOuNaoDigitadaOuUsuarioInexistenteNaoEntram()
        {
            var senhaErrada = CriarLogin("caixa", "errada");
            Assert.Throws<SenhaInvalidaExcecao>(() => senhaErrada.ValidarUsuario());
            Assert.Null(senhaErrada.RetornarUsuarioLogado());

            Assert.Throws<SenhaInvalidaExcecao>(() => CriarLogin("caixa", null).ValidarUsuario());

            Assert.Throws<UsuarioInvalidoExcecao>(() => CriarLogin("ninguem", "segredo").ValidarUsuario());
        }
    }
}
