/*
 * Keeps the server app configuration's version consistent between its database row and a copy held
 * on the local machine. The local copy is protected with DPAPI and stored in one file per
 * database. The row also carries a SHA-256 hash built from the version, the update date and a
 * salt. Each instance is built over either a database context or a repository, and most methods
 * test `_contexto` for null to choose which one to use. Before touching the hash, callers check
 * that the `DS_VERSAO_HASH` column exists; without it, only the version and date are read and
 * written.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Dapper;
using LinqToDB;
using LinqToDB.Common;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.ServerApp;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Repositorio.Properties;

namespace Mivorio.Empresarial.Repositorio.ServerApp
{
	public class BuscarServerAppServico
	{
		private readonly BancoContextoBase _contexto;
		private IRepositorioBase _repositorioBase;
		/// <summary>
		/// Shared by all instances; holds the per-database `.sec` version files and the test-mode
		/// file.
		/// </summary>
		private static readonly string _caminhoArquivo = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MivorioEmpresarial");

		/// <summary>
		/// Sets only the context, so `_repositorioBase` stays null and the context branches run.
		/// </summary>
		public BuscarServerAppServico(BancoContextoBase bancoContexto)
		{
			_contexto = bancoContexto;
		}

		/// <summary>
		/// Sets only the repository; `_contexto` stays null, so methods that use the context
		/// directly need the other constructor.
		/// </summary>
		public BuscarServerAppServico(IRepositorioBase repositorioBase)
		{
			_repositorioBase = repositorioBase;
		}

		public ConfiguracoesServerApp ObterConfiguracaoServerApp()
		{
			// `Take(1).SingleOrDefault()` returns the first row, or null when the table is empty.
			return _contexto.ConfiguracoesServerApp.Select(configuracoesServerApp => configuracoesServerApp).Take(1).SingleOrDefault();
		}

		public ConfiguracoesServerApp ObterConfiguracaoServerAppDbo()
		{
			var sql = ObterSqlConfiguracaoSeverApp();
			return _repositorioBase.BuscarPorQuery<ConfiguracoesServerApp>(sql);
		}

		public void AtualizarConfiguracoesServerApp(ConfiguracoesServerApp configuracoesServerApp)
		{
			if(_contexto != null)
			{
				_contexto.Atualizar(configuracoesServerApp);
				return;
			}

			// The repository writes what the version check reads: the version, its date and its hash.
			_repositorioBase.ExecutarComandoDireto(new CommandDefinition("UPDATE TBL_CONFIGURACOES_SERVER_APP SET DS_VERSAO = @Versao, DS_VERSAO_HASH = @VersaoHash, DT_ATUALIZACAO_SISTEMA = @DataAtualizacaoSistema WHERE CD_ID = @Codigo", configuracoesServerApp));
		}

		public void AtualizarConfiguracoesServerAppSql(ConfiguracoesServerApp configuracoesServerApp)        
        {
            // This statement writes only the version and date, so it works on databases without
            // the hash column.
            var sql = ObterSqlAlteracaoVersao(configuracoesServerApp);

			if(_contexto != null)
			{
				_contexto.ExecutarComando(sql);
				return;
			}

			_repositorioBase.ExecutarComando(sql);
        }

		public ConfiguracoesServerApp ObterConfiguracao() 
        {
            // Without the hash column, the projection leaves out `VersaoHash`, so the query never
            // selects a column that does not exist.
            if (!VerificarPropriedadeVersaoHashCriada())
                return _contexto.ConfiguracoesServerApp.Select(x => new ConfiguracoesServerApp()
				{
					Codigo = x.Codigo,
					Versao = x.Versao,
					CodigoSerie = x.CodigoSerie,
					SerieCertificado = x.SerieCertificado,
					DataAtualizacaoSistema = x.DataAtualizacaoSistema,
				}).FirstOrDefault();

            return _contexto.ConfiguracoesServerApp.Select(configuracoesServerApp => configuracoesServerApp).Take(1).SingleOrDefault();
        }

        public void AtualizarConfiguracoesServerAppHash(ConfiguracoesServerApp configuracoesServerApp)
        {
            if (!VerificarPropriedadeVersaoHashCriada())
            {
                AtualizarConfiguracoesServerAppSql(configuracoesServerApp);

                return;
            }

            // The hash is computed first, then the local copy is saved, then the row is written,
            // so both sides carry the version that `VersaoEstaConsistente` later compares.
            configuracoesServerApp.VersaoHash = GerarHashVersao(configuracoesServerApp.Versao, configuracoesServerApp.DataAtualizacaoSistema);

            SalvarVersao(configuracoesServerApp.Versao);

            AtualizarConfiguracoesServerApp(configuracoesServerApp);
        }

		public void CorrigirVersao() 
		{
			// The local protected copy wins here: the row's version is replaced by it and rehashed
			// with the row's existing date.
			if (Tools.IsNullOrEmpty(LerVersao()))
				throw new Exception("Não foi possível corrigir a versão, verificação de controle não encontrada.");

			var configuracao = ObterConfiguracaoContextosDiferentes();

			configuracao.Versao = LerVersao();
			configuracao.VersaoHash = GerarHashVersao(configuracao.Versao, configuracao.DataAtualizacaoSistema);

			AtualizarConfiguracoesServerApp(configuracao);
		}

		public bool VersaoEstaConsistente(string versao, bool ehVersaoTestes = false)
		{
			// A valid test-mode file skips every check.
			if (EhModoCompleteTeste()) return true;

			if (!VerificarPropriedadeVersaoHashCriada() && Tools.IsNullOrEmpty(LerVersao())) return true;

			// On a client, or in a test build, an empty local copy is filled from the database
			// version and then trusted.
			if (Tools.IsNullOrEmpty(LerVersao()) && (!EhServidor() | ehVersaoTestes))
			{
				SincronizarVersaoLocal();
				return true;
			}

			// Example: a client running "2.3.0" with a local copy of "2.2.9" counts as newer, so
			// the local copy is refreshed from the row and accepted.
			if(!EhServidor() && VersaoEhMaior(versao, LerVersao()))
			{
				SincronizarVersaoLocal();
				return true;
			}
			
			var configuracao = ObterConfiguracaoContextosDiferentes();
			var hashBanco = configuracao.VersaoHash;
			var hashEsperadoComBanco = GerarHashVersao(versao, configuracao.DataAtualizacaoSistema);
			var hashEsperadoComSec = GerarHashVersao(LerVersao(), configuracao.DataAtualizacaoSistema);

			// A stored hash of the literal "[NULL]" with no local copy counts as consistent.
			if (string.IsNullOrWhiteSpace(hashEsperadoComSec) && hashBanco == "[NULL]") return true;

			// A local copy exists but the row has no hash, so the version was changed outside this
			// class.
			if (!Tools.IsNullOrEmpty(hashEsperadoComSec) && Tools.IsNullOrEmpty(hashBanco)) return false;
			
			// Consistent only when the running version, the local copy and the stored hash all
			// agree for the row's date.
			return (hashEsperadoComBanco == hashBanco) && (hashEsperadoComBanco == hashEsperadoComSec);
		}


        private void SincronizarVersaoLocal()
		{
			// With no hash column there is nothing to mirror, and the local file is left alone.
			if (!VerificarPropriedadeVersaoHashCriada()) 
				return;

			var configuracao = ObterConfiguracaoContextosDiferentes();

			if (!string.IsNullOrWhiteSpace(configuracao?.Versao))
			{
				SalvarVersao(configuracao.Versao);
			}
		}

		/// <summary>
		/// A machine counts as the server when `conexao_gerenciador.xml` sits beside the binaries.
		/// </summary>
		private bool EhServidor() => File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "conexao_gerenciador.xml"));
		private string GerarHashVersao(string versao, DateTime data)
        {
            // A blank version yields an empty hash, which the consistency checks treat as "no
            // local copy".
            if (string.IsNullOrWhiteSpace(versao)) return string.Empty;

            // The date is always formatted as pt-BR, the program's culture, so every machine
            // hashes the same record alike and hashes already stored still match. Example: version
            // " 2.1.0 " is trimmed to "2.1.0", then joined with the date text and the salt.
            var conteudoParaHash = $"{versao.Trim()}{data.ToString(CultureInfo.GetCultureInfo("pt-BR"))}{Resources.SALT}";

            using (var sha256 = SHA256.Create())
            {
                var bytesConteudoParaHash = Encoding.UTF8.GetBytes(conteudoParaHash);
                var hashBytes = sha256.ComputeHash(bytesConteudoParaHash);

                // Each byte becomes two lowercase hex digits, giving 64 characters for SHA-256.
                var hash = new StringBuilder();
                foreach (var b in hashBytes)
                    hash.Append(b.ToString("x2"));

                return hash.ToString();
            }
        }

        private void SalvarVersao(string versao)
        {
            // The file is named after the database's initial catalog, so each database on the
            // machine keeps its own copy.
            var arquivo = Path.Combine(_caminhoArquivo, ObterNomeBaseDados() + ".sec");

            Directory.CreateDirectory(Path.GetDirectoryName(arquivo));

            // LocalMachine scope lets any account on this machine decrypt the file, but not
            // another machine.
            byte[] bytes = ProtectedData.Protect(
				Encoding.UTF8.GetBytes(versao.ToString()),
				null,
				DataProtectionScope.LocalMachine
			);

            File.WriteAllBytes(arquivo, bytes);
        }

        private string LerVersao()
        {
            var arquivo = Path.Combine(_caminhoArquivo, ObterNomeBaseDados() + ".sec");

            if (!File.Exists(arquivo))
                return string.Empty;

            byte[] encrypted = File.ReadAllBytes(arquivo);
            // Unprotect throws if the file was protected elsewhere or altered; nothing here
            // catches that.
            byte[] bytes = ProtectedData.Unprotect(encrypted, null, DataProtectionScope.LocalMachine);

            return Encoding.UTF8.GetString(bytes);
        }

		private bool VersaoEhMaior(string versaoNova, string versaoAtual)
		{
			// If either side fails to parse as a `Version`, it counts as newer, which makes the
			// caller resynchronise.
			if (!Version.TryParse(versaoNova, out var novaVersao) || !Version.TryParse(versaoAtual, out var atualVersao))
                return true;

            return novaVersao > atualVersao;
		}

		/// <summary>
		/// Any I/O error is treated as normal mode.
		/// </summary>
		private bool EhModoCompleteTeste()
        {
            try
            {
                var caminhoArquivo = Path.Combine(_caminhoArquivo, Resources.CTX_NOME);

                if (!File.Exists(caminhoArquivo))
                    return false;

                var conteudo = File.ReadAllText(caminhoArquivo).Trim();

                // Only an exact match after trimming enables test mode.
                return conteudo == Resources.CTX_TOKEN;
            }
            catch { return false; }
        }

		private ConfiguracoesServerApp ObterConfiguracaoContextosDiferentes() 
		{
			if(_contexto != null)
			{
				return ObterConfiguracaoServerApp();
			}

			return ObterConfiguracaoServerAppDbo();
		}

        private bool VerificarPropriedadeVersaoHashCriada()
		{
			if(_contexto != null)
			{
				// The query yields 1 or 0 as `Existe`, read as a bool; an empty result gives
				// false.
				return _contexto.ExecutarConsulta<bool>(ObterSqlVerificacaoPropriedadeCriada()).SingleOrDefault();
			}

			var sql = ObterSqlVerificacaoPropriedadeCriada();
			
			return _repositorioBase.BuscarPorQuery<bool>(sql);
		}

		private string ObterNomeBaseDados()
		{
			// The repository's connection string is preferred, with the context's used as the
			// fallback.
			var connectionString = _repositorioBase?.ConexaoBanco?.ConnectionString ?? _contexto.StringConexao;

            if (string.IsNullOrWhiteSpace(connectionString)) 
				return string.Empty;

            var connectionBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString);

            return connectionBuilder.InitialCatalog ?? string.Empty;
		}

        private string ObterSqlConfiguracaoSeverApp()
        {
			return new StringBuilder()
					.AppendLine("SELECT ")
					.AppendLine("	 CD_ID as Codigo,")
					.AppendLine("	 DS_SERIE_CERTIFICADO as SerieCertificado,")
					.AppendLine("	 CD_SERIE as CodigoSerie,")
					.AppendLine("	 DS_VERSAO as Versao,")
					.AppendLine("	 DS_VERSAO_HASH as VersaoHash,")
					.AppendLine("	 DT_ATUALIZACAO_SISTEMA as DataAtualizacaoSistema")
					.AppendLine("FROM ")
					.AppendLine("	TBL_CONFIGURACOES_SERVER_APP")
					.ToString();
        }

		private string ObterSqlVerificacaoPropriedadeCriada()
        {
			return new StringBuilder()
					.AppendLine("SELECT CASE ")
					.AppendLine("	WHEN EXISTS (")
					.AppendLine("    	SELECT ")
					.AppendLine("    		1")
					.AppendLine("        FROM ")
					.AppendLine("        	sys.columns c")
					.AppendLine("        	INNER JOIN sys.tables t ON c.object_id = t.object_id")
					.AppendLine("        WHERE ")
					.AppendLine("        	t.name = 'TBL_CONFIGURACOES_SERVER_APP'")
					.AppendLine("        	AND c.name = 'DS_VERSAO_HASH'")
					.AppendLine("        )")
					.AppendLine("    THEN 1")
					.AppendLine("    ELSE 0")
					.AppendLine("END AS Existe")
					.ToString();
        }

		private string ObterSqlAlteracaoVersao(ConfiguracoesServerApp configuracoesServerApp)
        {
            return new StringBuilder()
					.AppendLine("UPDATE TBL_CONFIGURACOES_SERVER_APP")
					.AppendLine("SET DS_VERSAO = '" + configuracoesServerApp.Versao?.Replace("'", "''") +"',")
					.AppendLine($"DT_ATUALIZACAO_SISTEMA = '{configuracoesServerApp.DataAtualizacaoSistema}'")
					.AppendLine($"WHERE CD_ID = {configuracoesServerApp.Codigo}")
					.ToString();
        }
	}
}
