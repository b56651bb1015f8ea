/*
 * Writes audit log rows to a separate history database derived from the main one. The constructor
 * builds a second LinqToDB context and tests its connection once. InserirLog then writes only when
 * that test passed, so a failed connection makes every later insert do nothing for the lifetime of
 * the instance. The string overload builds a Log from plain values and looks up the user's login
 * name.
 */
using LinqToDB.Configuration;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Repositorio.Usuarios;
using System;

namespace Mivorio.Empresarial.Negocios.Cadastros
{
    public class BuscaLogServico
    {
        private readonly BancoContextoBase _contexto;
        private readonly string _nomeBanco;
        private readonly UsuarioRepositorio _usuarioRepositorio;
        private BancoContextoBase _contextoBancoLog;
        private bool _conectou;

        public BuscaLogServico(BancoContextoBase contexto, string nomeBanco)
        {
            this._contexto = contexto;
            this._nomeBanco = nomeBanco;
            this._usuarioRepositorio = new UsuarioRepositorio(RepositorioBaseEmpresarial.ObterInstancia);
            this.ConexaoHistoricoDados();
        }

        private void ConexaoHistoricoDados()
        {
            var configurationBuilder = new LinqToDbConnectionOptionsBuilder();

            // The history connection string replaces every occurrence of the database name with
            // that name plus "_Historico_Dados", e.g. Loja becomes Loja_Historico_Dados.
            var stringConexao = _contexto.StringConexao.Replace(_nomeBanco, _nomeBanco + "_Historico_Dados");
            configurationBuilder.UseSqlServer(stringConexao);

            _contextoBancoLog = new BancoContexto(configurationBuilder.Build());
            // This is the only place _conectou is set, so the result is never refreshed.
            _conectou = _contextoBancoLog.TestarConexao();
        }

        public void InserirLog(Log log)
        {
            if (_conectou)
            {
                _contextoBancoLog.Inserir(log);
            }

        }
        public void InserirLog(string nomeFormulario, string nomeTabela, int codigoUsuario, int codigoChaveTabela, string mensagem)
        {
            InserirLog(PopularLog(nomeFormulario,nomeTabela, codigoUsuario,codigoChaveTabela,mensagem));
        }

        private Log PopularLog(string nomeFormulario, string nomeTabela, int codigoUsuario, int codigoChaveTabela, string mensagem)
        {
            // The form name fills both form description fields and CodigoFormulario is 0. DataLog
            // is local time, and the message becomes the current data with empty previous data. A
            // user the repository cannot return gives an empty login.
            var log = new Log
            {
                CodigoUsuario = codigoUsuario,
                CodigoChaveTabela = codigoChaveTabela,
                CodigoFormulario = 0,
                DescricaoFormulario = nomeFormulario,
                DescricaoNomeform = nomeFormulario,
                DataLog = DateTime.Now,
                DescricaoCampo = string.Empty,
                DescricaoDadosAtuais = mensagem,
                DescricaoDadosAnteriores = string.Empty,
                DescricaoTabela = nomeTabela,
                DescricaoDatabaseLog = this._nomeBanco ?? "",
                DescricaoLogin = this._usuarioRepositorio?.ObterUsuario(codigoUsuario)?.NomeUsuario ?? "",

            };

            return log;
        }

    }
}
