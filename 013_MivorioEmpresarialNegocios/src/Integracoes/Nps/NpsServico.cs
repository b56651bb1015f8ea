/*
 * Fetches the survey forms the external API offers for a product and stores each one not yet saved
 * as a local record, then lets callers read a pending survey and mark it as answered.
 * BuscarFormularios checks each form with BuscarNps and, for new ones, builds the record in
 * PopularNpsApi. That step calls the API again through BuscarUrlFormulario to get the form link
 * for the current user's e-mail. A failed link lookup goes to TratarErros, which throws ApiExcecao
 * and ends the loop. The repositories share one IRepositorioBase passed to the constructor.
 */
using Mivorio.Empresarial.Bibliotecas;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Integracoes.Nps;
using Mivorio.Empresarial.IntegracaoNps.Api;
using Mivorio.Empresarial.IntegracaoNps.Entidades;
using Mivorio.Empresarial.Repositorio.Nps;
using Mivorio.Empresarial.Repositorio.Padroes;
using Mivorio.Empresarial.Repositorio.Usuarios;
using System;
using System.Collections.Generic;
using System.Text;

namespace Mivorio.Empresarial.Negocios.Integracoes.Nps
{
    public class NpsServico
    {
        /// <summary>
        /// Read once when the type loads; if the "UrlApiNps" app setting is missing, a built-in
        /// default address is used.
        /// </summary>
        private static readonly string url = System.Configuration.ConfigurationManager.AppSettings["UrlApiNps"] ?? "https://pesquisaapi.example";
        private readonly PadroesRepositorio _padroesRepositorio;
        private readonly ApiRequisicoes _apiRequisicoes;
        /// <summary>
        /// Lives as long as the instance and is only appended to, so a thrown message also holds
        /// lines from earlier failures on the same object.
        /// </summary>
        private readonly StringBuilder _erros;
        private readonly UsuarioRepositorio _usuarioRepositorio;
        private readonly NpsRepositorio _npsRepositorio;
        private readonly int _codigoUsuario;

        public NpsServico(IRepositorioBase repositorio, int codigoUsuario)
        {
            _apiRequisicoes = new ApiRequisicoes(url);
            _padroesRepositorio = new PadroesRepositorio(repositorio);
            _usuarioRepositorio = new UsuarioRepositorio(repositorio);
            _npsRepositorio = new NpsRepositorio(repositorio);
            _erros = new StringBuilder();
            _codigoUsuario = codigoUsuario;
        }

        /// <summary>
        /// Makes one API call per form to get its link; DateTime.Parse follows the current culture
        /// and throws FormatException on a date it cannot read, which stops BuscarFormularios part
        /// way.
        /// </summary>
        private NpsApi PopularNpsApi(FormularioRetorno formularioRetorno)
        {
            return new NpsApi()
            {
                CodigoFormulario = formularioRetorno.Codigo,
                TokenInicial = formularioRetorno.TokenInicial,
                CodigoUsuario = _codigoUsuario,
                Titulo = formularioRetorno.Titulo,
                UrlFormulario = BuscarUrlFormulario(formularioRetorno.TokenInicial),
                DataFinal = DateTime.Parse(formularioRetorno.DataFinal),
                DataInicial = DateTime.Parse(formularioRetorno.DataInicial)
            };
        }

        private string BuscarUrlFormulario(string tokenInicial)
        {
            // Loads the user by the code given to the constructor on every call and sends that
            // user's e-mail with the form's initial token.
            var retorno = _apiRequisicoes.BuscarUrlFormulario(new FormularioEnvio()
            {
                Email = _usuarioRepositorio.ObterUsuario(_codigoUsuario).Email,
                TokenInicial = tokenInicial
            });

            // TratarErros always throws, so Data is returned only from a successful response.
            if (!retorno.Sucesso)
            {
                TratarErros(retorno.Mensagens);
            }

            return retorno.Data;
        }

        private void TratarErros(List<string> retornoMensagem)
        {
            retornoMensagem.ForEach(x => _erros.AppendLine(x));

            throw new ApiExcecao(_erros.ToString());
        }

        private NpsApi BuscarNps(int codigo)
        {
            // Used as an existence check: the form code from the API is matched against the stored
            // form code column.
            return _npsRepositorio.ObterEntidade<NpsApi>($"CD_FORMULARIO = {codigo}");
        }

        public void BuscarFormularios(int codigoProduto)
        {
            // If the personalization settings are null, a null identifier is sent; a null or
            // unsuccessful response returns without storing anything or raising an error.
            var retorno = _apiRequisicoes.BuscarFormularioDisponiveis(codigoProduto, _padroesRepositorio.ObterConfiguracoesPersonalizacao()?.DesencriptarIdMivorio());
            if (retorno == null || !retorno.Sucesso)
            {
                return;
            }

            retorno.Data.ForEach(x =>
            {
                // Only forms with no stored record are inserted, so repeated runs add no
                // duplicates, and stored forms are not refreshed from the API.
                if (BuscarNps(x.Codigo) == null)
                {
                    _npsRepositorio.CadastrarEntidade(PopularNpsApi(x));
                }
            });
        }

        public NpsApi BuscarNpsDisponivel()
        {
            // Picks a record not yet answered whose end date is after the database server's
            // current time.
            return _npsRepositorio.ObterEntidade<NpsApi>("X_RESPONDIDO = 0 AND DT_FINAL > GETDATE()");
        }

        /// <summary>
        /// Writes a new object with every field copied from the argument and Repondido set to true;
        /// the passed object itself keeps its old flag.
        /// </summary>
        public void AtualizarNps(NpsApi nps)
        {
            _npsRepositorio.AtualizarEntidade(new NpsApi()
            {
                Codigo = nps.Codigo,
                CodigoFormulario = nps.CodigoFormulario,
                CodigoUsuario = nps.CodigoUsuario,
                DataFinal = nps.DataFinal,
                DataInicial = nps.DataInicial,
                Repondido = true,
                Titulo = nps.Titulo,
                TokenInicial = nps.TokenInicial,
                UrlFormulario = nps.UrlFormulario
            }, "");
        }
    }
}
