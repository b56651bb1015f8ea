/*
 * Looks up or registers a user in the support service and decides which URL the caller receives,
 * based on the user's access type. The constructor fetches an access token once, and that token is
 * reused across calls. Before each lookup the token is refreshed if it has expired, so the same
 * instance can serve requests over time.
 */
using System;
using Mivorio.SuporteOnline;
using Mivorio.Empresarial.DBO;
using Mivorio.SuporteOnline.Entidades;
using Mivorio.SuporteOnline.Entidades.Enumeradores;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Integracoes.Movidesk
{
    public class SuporteOnlineServico
    {
        private readonly ApiMivorioSuporte _apiMivorioSuporte;
        private LoginApi _autenticacaoTecnologia;

        public SuporteOnlineServico(string mivorioId)
        {
            _apiMivorioSuporte = new ApiMivorioSuporte();
            _autenticacaoTecnologia = _apiMivorioSuporte.ObterTokenAutenticacao(mivorioId);
        }

        /// <summary>
        /// Renews the token only once its ExpiraEm time, converted to a DateTime and compared with
        /// local time, is already in the past.
        /// </summary>
        private void VerificarAutenticacao(string mivorioId)
        {
            if (Convert.ToDateTime(_autenticacaoTecnologia.Data.ExpiraEm) < DateTime.Now)
                _autenticacaoTecnologia = _apiMivorioSuporte.ObterTokenAutenticacao(mivorioId);
        }

        public Pessoa BuscarUsuarioMivorioId(Empresarial.Entities.Usuarios.Usuario usuario, string mivorioId)
        {
            VerificarAutenticacao(mivorioId);

            // Uses the user's name and e-mail and the current access token, so the token check
            // above must run first.
            var pessoa = _apiMivorioSuporte.ObterRegistrarUsuarioTecnologia(usuario.NomeUsuario, usuario.Email, _autenticacaoTecnologia.Data.TokenAcesso);
            var tiposAcesso = new List<TipoAcesso> { TipoAcesso.SuporteEEstudoDoCaso, TipoAcesso.SuporteTecnicoNaoEmergencial };

            if (pessoa?.Data == null || !pessoa.Success)
                throw new System.Exception(pessoa.Mensagens?.FirstOrDefault() ?? "Erro ao buscar usuário.");

            // Emergency users get the URL produced by the desk manager service in place of the one
            // returned by the API.
            if (pessoa.Data.CodigoTipoAtendimento == TipoAcesso.SuporteTecnicoEmergencial)
            {
                var deskManagerServico = new DeskManager.DeskManagerServico(RepositorioBaseEmpresarial.ObterInstancia);
                var retornoDeskManager = deskManagerServico.ExecutarDeskManager(usuario);
                pessoa.Data.Url = retornoDeskManager.Url;
            }
            else if (!tiposAcesso.Contains(pessoa.Data.CodigoTipoAtendimento))
            {
                // Users whose type is not in tiposAcesso get an empty URL; the two listed types
                // keep the URL the API returned.
                pessoa.Data.Url = "";
            }
            return pessoa.Data;
        }
    }
}
