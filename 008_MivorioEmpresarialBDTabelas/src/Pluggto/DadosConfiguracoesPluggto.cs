/*
 * Holds the company, branch, user and period settings for the PluggTo integration and records its
 * errors in TBL_EMPRESAS_ECOMMERCE_LOG_ERROS. The constructor hands the PluggTo credentials to the
 * DataAccess base as Client and User objects. It keeps everything else in properties that only
 * this class can set. Each InserirLogErro overload turns messages into EmpresaEcommerceLogErro
 * rows through PopularLogErro and inserts them through the context given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IntegradorPluggTo.Entities.Config;
using IntegradorPluggTo.ValueObjects;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile.Enumeradores;

namespace Mivorio.Empresarial.BD.Tabelas.Pluggto
{
    public class DadosConfiguracoesPluggto : DataAccess
    {

        #region Delegates Methods ...

        /// <summary>
        /// Log callback supplied by the caller; readonly, so it is fixed at construction.
        /// </summary>
        public readonly GerarArquivoLogDelegate GerarArquivoLog;

        public delegate void GerarArquivoLogDelegate(string mensagem);

        #endregion

        #region Propriedades

        /// <summary>
        /// Built by plain concatenation onto the application base directory, with no separator
        /// added.
        /// </summary>
        public readonly string PathLog = AppDomain.CurrentDomain.BaseDirectory + "LogsPLuggTo";

        /// <summary>
        /// Computed once per instance from the current culture's short date, with slashes swapped
        /// for underscores so the name holds no path separators; an instance kept across days keeps
        /// the name from the day it was created.
        /// </summary>
        public readonly string FileNameLog = "Log" + DateTime.Now.ToShortDateString().Replace("/", "_") + ".txt";

        public BancoContextoBase Contexto { get; private set; }

        public int CodigoEmpresa { get; private set; }

        public int CodigoFilial { get; private set; }

        public int CodigoUsuario { get; private set; }

        public int CodigoVendedorPadrao { get; private set; }

        public string EmpresaToken { get; private set; }

        public DateTime DataInicialSistema { get; private set; }

        public DateTime DataFinalSistema { get; private set; }

        #endregion

        #region Construtores

        /// <summary>
        /// The base constructor runs first, with the credentials wrapped in Client and User;
        /// homologation defaults to false.
        /// </summary>
        public DadosConfiguracoesPluggto(BancoContextoBase contexto, int codigoEmpresa, int codigoFilial, int codigoUsuario, int codigoVendedorPadrao,
                                         string empresaToken, DateTime dataInicialSistema, DateTime dataFinalSistema,
                                         /*PluggTo*/ string clientId, string clientSecret, string userName, string password,
                                         GerarArquivoLogDelegate methodDelegate, bool homologation = false) : base(new Client(clientId, clientSecret), new User(userName, password), homologation)
        {
            Contexto = contexto;
            CodigoEmpresa = codigoEmpresa;
            CodigoFilial = codigoFilial;
            CodigoUsuario = codigoUsuario;
            CodigoVendedorPadrao = codigoVendedorPadrao;
            EmpresaToken = empresaToken;
            DataInicialSistema = dataInicialSistema;
            DataFinalSistema = dataFinalSistema;
            GerarArquivoLog = methodDelegate;
        }

        #endregion

        #region Erros e Logs

        public void InserirLogErro(string mensagemErro, TipoServicoIntegracao tipoIntegracaoErro, long? codigoRegistroEmpresarial = null)
        {
            Contexto.Inserir(PopularLogErro(mensagemErro, tipoIntegracaoErro, codigoRegistroEmpresarial));
        }

        public void InserirLogErro(IReadOnlyList<IntegradorPluggTo.Entities.NotificationHandle.NotificationMessage> mensagensErros, TipoServicoIntegracao tipoIntegracaoErro, long? codigoRegistroEmpresarial = null)
        {
            // Inserts one row per message, with text built as Key, comma and space, then Value
            // (Key "Nome" and Value "vazio" give "Nome, vazio"); an empty list inserts nothing.
            mensagensErros.ToList().ForEach(x => Contexto.Inserir(PopularLogErro(x.Key + ", " + x.Value, tipoIntegracaoErro, codigoRegistroEmpresarial)));
        }

        private EmpresaEcommerceLogErro PopularLogErro(string mensagemErro, TipoServicoIntegracao tipoIntegracaoErro, long? codigoRegistroEmpresarial)
        {
            // Codigo is left unset because SkipOnInsert keeps it out of the insert. Every entry
            // gets Origem 1, CodigoRegistroPai 0, Resolvido 0 and the NaoDocumentado error with
            // its name as the description. A null record code becomes 0, and the two dates come
            // from separate DateTime.Now reads.
            return new EmpresaEcommerceLogErro
            {
                CodigoEmpresa = CodigoEmpresa,
                CodigoFilial = CodigoFilial,
                TipoServico = tipoIntegracaoErro,
                Origem = 1,
                CodigoRegistroPai = 0,
                CodigoRegistro = codigoRegistroEmpresarial ?? 0,
                Erro = MercosMobile.Enumeradores.Erro.NaoDocumentado,
                DescricaoErro = MercosMobile.Enumeradores.Erro.NaoDocumentado.ToString(),
                Retorno = mensagemErro,
                Resolvido = 0,
                DataCadastro = DateTime.Now,
                DataAtualizacao = DateTime.Now,
                CodigoUsuario = CodigoUsuario,
                CodigoUsuarioAtualizou = CodigoUsuario
            };
        }

        #endregion

    }
}
