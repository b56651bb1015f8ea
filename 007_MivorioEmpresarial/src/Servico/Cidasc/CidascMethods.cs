/*
 * Sends pesticide movement and prescription records to a remote service and keeps local
 * bookkeeping in step with the replies. Each transmit method loads a record through a new helper
 * object (CidascMovimentacaoAgrotoxico or CidascReceituario) and sends it through the shared
 * servidorCidasc client. When the reply carries a code, the transmit method records the send
 * locally. Each cancel method sends a cancellation and deletes the local record only when the
 * reply's first message matches a fixed success text. Only the two-argument constructor creates
 * the client, so login, logout, transmit and cancel rely on an instance built that way.
 */
using System;
using System.Collections.Generic;
using Mivorio.Empresarial.Dominio.Entidades.Cidasc;
using System.Net.Http;
using Newtonsoft.Json;
using Mivorio.Empresarial.Dominio.Entidades;

namespace Mivorio.Empresarial.Servico.Cidasc
{
    public class Session
    {
        public string SessionID { get; set; }
        public string UserAuth { get; set; }
    }

    public class Cidasc : ServicoBase
    {
        /// <summary>
        /// Remote client shared by every login, logout, transmit and cancel call on this instance;
        /// it is built from the company and branch given to the constructor.
        /// </summary>
        ApiCidasc servidorCidasc;

        private Int32 codigoEmpresa;
        private Int32 codigoFilial;

        private Repositorio.RepositorioBase repositorio { get; }
        public Cidasc() { }
        public Cidasc(Int32 codigoEmpresa, Int32 codigoFilial) 
        {
            repositorio = new Repositorio.RepositorioBase();
            this.codigoEmpresa = codigoEmpresa;
            this.codigoFilial = codigoFilial;

            servidorCidasc = new ApiCidasc(codigoEmpresa, codigoFilial);
        }

        #region Autenticação
        /// <summary>
        /// Any failure from the client reaches the caller unchanged, because the catch only
        /// rethrows.
        /// </summary>
        public void Login()
        {
            try
            {
                servidorCidasc.Login();
            }
            catch (Exception)
            {
                throw;
            }

        }

        public void Logout()
        {
            try
            {
                servidorCidasc.Logout();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Movimentacao de Agrotoxico

        /// <summary>
        /// Reads through a fresh helper and never touches servidorCidasc, so it works on an
        /// instance made with the parameterless constructor.
        /// </summary>
        public List<MovimentacaoAgrotoxico> BuscarMovimentacoes(String parametros, Enumerador.CidascTipoExportacao tipoExportacao)
        {
            try
            {
                return new CidascMovimentacaoAgrotoxico().BuscarMovimentacoes(parametros, tipoExportacao);
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Builds the record for sending, posts it, and stores the returned code locally; the
        /// caller gets the remote response as is.
        /// </summary>
        public ResponseCidasc TransmitirMovimentacaoAgrotoxico(Int32 codigoEmpresa, Int32 codigoFilial, Int32 codigoLancamento, Int32 ItemLancamento, string tipoOperacao, Int32 codigoUsuario)
        {
            try
            {

                CidascMovimentacaoAgrotoxico method = new CidascMovimentacaoAgrotoxico();
                MovimentacaoAgrotoxico movimentacaoAgrotoxico = method.ObterMovimentacaoAgrotoxico(codigoEmpresa, codigoFilial, codigoLancamento, ItemLancamento, tipoOperacao, Enumerador.CidascTipoExportacao.Enviar);
                ResponseCidasc response = servidorCidasc.IncluirMovimentacaoAgrotoxico(movimentacaoAgrotoxico);

                // An empty or missing code means nothing is saved locally. A code that is not a
                // valid Int32 makes Int32.Parse throw after the remote insert has already run, and
                // that error comes back through the general catch.
                if (!string.IsNullOrEmpty(response.Codigo))
                {
                    method.InsertMovimentacoes(movimentacaoAgrotoxico, Int32.Parse(response.Codigo), codigoUsuario);
                }
                return response;
            }
            catch (UsuarioNaoAutenticado) { throw; }
            catch (Exception ex)
            {
                // UsuarioNaoAutenticado is rethrown above so it reaches the caller; every other
                // exception becomes a response carrying only its message.
                return new ResponseCidasc(ex.Message);
            }
        }

        public ResponseCidasc CancelarMovimentacaoAgrotoxico(Int32 codigoEmpresa, Int32 codigoFilial, Int32 codigoLancamento, Int32 ItemLancamento, string tipoOperacao, Int32 codigoUsuario)
        {
            try
            {
                CidascMovimentacaoAgrotoxico method = new CidascMovimentacaoAgrotoxico();
                // The same lookup as in the transmit method, but asked for the cancel form of the
                // record.
                MovimentacaoAgrotoxico movimentacaoAgrotoxico = method.ObterMovimentacaoAgrotoxico(codigoEmpresa, codigoFilial, codigoLancamento, ItemLancamento, tipoOperacao, Enumerador.CidascTipoExportacao.Cancelar);

                ResponseCidasc response = servidorCidasc.CancelarMovimentacaoAgrotoxico(movimentacaoAgrotoxico);

                // The comparison is exact and ordinal, so a reply whose wording, accents or case
                // differ leaves the local record in place while still being returned.
                if (response?.Mensagem != null && (response.Mensagem.Count > 0 && response.Mensagem[0] == "Movimentação de agrotóxico cancelada com sucesso"))
                {
                    // Passes the Operacao taken from the loaded record, not the tipoOperacao
                    // argument.
                    method.DeletarReceituarioTransmitido(codigoEmpresa, codigoFilial, codigoLancamento, ItemLancamento, tipoOperacao, movimentacaoAgrotoxico.Operacao);
                }
                return response;
            }
            catch (UsuarioNaoAutenticado) { throw; }
            catch (Exception ex)
            {
                return new ResponseCidasc(ex.Message);
            }
        }
        #endregion

        #region Receituario

        public List<Receituario> BuscarReceituarios(String parametros, Enumerador.CidascTipoExportacao tipoExportacao)
        {
            try
            {
                return new CidascReceituario().BuscarReceituarios(parametros, tipoExportacao);
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Unlike the movement transmit, this also takes a material code and a launch origin; the
        /// origin and branch are forwarded to the local insert.
        /// </summary>
        public ResponseCidasc TransmitirReceituario(Int32 codigoEmpresa, Int32 codigoFilial, Int32 codigoLancamento, long numeroReceituario, int codigoMaterial, Int32 codigoUsuario, string origemLancamento)
        {
            try
            {
                var method = new CidascReceituario();
                Receituario receituario = method.ObterReceituario(codigoEmpresa, codigoFilial, codigoLancamento, numeroReceituario, codigoMaterial, codigoUsuario, Enumerador.CidascTipoExportacao.Enviar);

                ResponseCidasc response = servidorCidasc.IncluirReceituario(receituario);

                if (!string.IsNullOrEmpty(response.Codigo))
                {
                    method.InsertMovimentacoes(receituario, Int32.Parse(response.Codigo), codigoUsuario, origemLancamento, codigoFilial);
                }

                return response;
            }
            catch (UsuarioNaoAutenticado) { throw; }
            catch (Exception ex)
            {
                return new ResponseCidasc(ex.Message);
            }
        }

        public ResponseCidasc CancelarReceituario(Int32 codigoEmpresa, Int32 codigoFilial, Int32 codigoLancamento, long numeroReceituario, Int32 codigoUsuario, string origemLancamento)
        {
            try
            {
                var method = new CidascReceituario();
                // Cancels from the stored transmitted record rather than rebuilding the
                // prescription, so only prescriptions recorded as sent can be cancelled.
                ReceituarioTransmitido receituario = method.ObterReceituarioTransmitido(codigoEmpresa, codigoFilial, codigoLancamento, numeroReceituario, origemLancamento);

                ResponseCidasc response = servidorCidasc.CancelarReceituario(receituario);

                // The success text differs from the one used for movement cancellation.
                if (response?.Mensagem != null && (response.Mensagem.Count > 0 && response.Mensagem[0] == "Registro Excluido Com Sucesso"))
                {

                    // The argument order here (launch, number, company, branch, origin) differs
                    // from the lookup call above.
                    method.DeletarReceituarioTransmitido(codigoLancamento, numeroReceituario, codigoEmpresa, codigoFilial, origemLancamento);
                }

                return response;
            }
            catch (UsuarioNaoAutenticado) { throw; }
            catch (Exception ex)
            {
                return new ResponseCidasc(ex.Message);
            }
        }
        #endregion
    }
}
