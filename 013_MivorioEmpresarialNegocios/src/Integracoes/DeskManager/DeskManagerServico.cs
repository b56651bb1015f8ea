/*
 * Links a local user to a helpdesk account and returns the helpdesk route for that user. The
 * constructor first reads the environment and operator keys from the generic data service and only
 * then builds the API client with them, so the keys must be loaded before ApiDeskManager is
 * created. ExecutarDeskManager is the entry point: it looks the user up by e-mail and company id,
 * then links an existing helpdesk account, returns its route, or registers a new account under the
 * company's client record. Each API call here obtains a fresh token, and responses arrive as
 * strings that are checked for error text before JSON deserialization.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Usuarios;
using Mivorio.Empresarial.IntegracaoBigData;
using Mivorio.Empresarial.IntegracaoBigData.Entidades.DadosGenerico;
using Mivorio.Empresarial.IntegracaoBigData.Entidades.DeskManager;
using Mivorio.Empresarial.IntegracaoDeskManager.Api;
using Mivorio.Empresarial.IntegracaoDeskManager.Entidades.Cliente;
using Mivorio.Empresarial.IntegracaoDeskManager.Entidades.Rota;
using Mivorio.Empresarial.IntegracaoDeskManager.Entidades.Usuario;
using Mivorio.Empresarial.IntegracaoDeskManager.Response;
using Mivorio.Empresarial.Negocios.Integracoes.BigData;
using Mivorio.Empresarial.Repositorio.Padroes;
using Mivorio.Empresarial.Repositorio.Usuarios;
using System;
using System.Linq;
using Newtonsoft.Json;
using UsuarioEntidade = Mivorio.Empresarial.Entities.Usuarios.Usuario;

namespace Mivorio.Empresarial.Negocios.Integracoes.DeskManager
{
    public class DeskManagerServico
    {
        private ApiDeskManager _api;
        private PadroesRepositorio _padroesRepositorio;
        private UsuarioRepositorio _usuarioRepositorio;
        /// <summary>
        /// The double backslash keeps a literal backslash-u sequence in the string. It therefore
        /// matches the escaped form as it appears in raw JSON text, not the decoded accented
        /// character.
        /// </summary>
        private const string MSG_TOKEN_EXPIRADO_API = "Token expirado ou n\\u00e3o existe";

        /// <summary>
        /// Both keys stay empty strings when the generic data lookup returns no value.
        /// </summary>
        private string _chaveAmbiente = "";
        private string _chaveOperador = "";

        public DeskManagerServico(IRepositorioBase repositorio)
        {
            BuscarDadosBigData();

            _api = new ApiDeskManager(_chaveAmbiente, _chaveOperador);
            _padroesRepositorio = new PadroesRepositorio(repositorio);
            _usuarioRepositorio = new UsuarioRepositorio(repositorio);
        }

        #region Métodos Privados

        /// <summary>
        /// A new helpdesk user uses the user's name as both first and last name and gets fixed
        /// department and location codes. The password is random for each user: the user enters
        /// the helpdesk through the route URL, never with it.
        /// </summary>
        private CadastroUsuario PopularCadastroUsuario(int codigoCliente, UsuarioEntidade usuario)
        {
            // Format "N" gives 32 hex digits with no hyphens. The same value fills both the
            // password and the confirmation, so the two always agree.
            var senha = Guid.NewGuid().ToString("N");

            CadastroUsuario cadastroUsuario = new CadastroUsuario()
            {
                DadosCadastroUsuario = new DadosCadastroUsuario()
                {
                    CodCliente = codigoCliente.ToString(),
                    Senha = senha,
                    ConfirmaSenha = senha,
                    Email = usuario.Email,
                    Nome = usuario.NomeUsuario,
                    Sobrenome = usuario.NomeUsuario,
                    CodDepartamento = "000065", //CASA DE SOFTWARE
                    CodLocal = "000005" // Implantação

                }
            };
            return cadastroUsuario;
        }

        /// <summary>
        /// Only the helpdesk key and the e-mail are set. AtualizarEmailUsuario sends this payload
        /// through the register call, and Chave points it at the existing account.
        /// </summary>
        private CadastroUsuario PopularAtualizacaoUsuario(int codigoDeskManager, string email)
        {
            CadastroUsuario cadastroUsuario = new CadastroUsuario()
            {
                DadosCadastroUsuario = new DadosCadastroUsuario()
                {
                    Chave = codigoDeskManager,
                    Email = email
                }
            };
            return cadastroUsuario;
        }

        private void BuscarDadosBigData()
        {
            BigDataServico _integracaoBigData = new BigDataServico();

            var chaveAmbienteGenerico = _integracaoBigData.BuscarDadoGenerico("chaveambientedeskmanager");
            var chaveOperadorGenerico = _integracaoBigData.BuscarDadoGenerico("chaveoperadordeskmanager");

            // Keys are taken only when both lookups return at least one entry, and then only the
            // first entry of each. If either key is missing, both stay empty.
            if (chaveAmbienteGenerico.Dados.Count > 0 && chaveOperadorGenerico.Dados.Count > 0)
            {
                _chaveAmbiente = chaveAmbienteGenerico.Dados.First().Valor;
                _chaveOperador = chaveOperadorGenerico.Dados.First().Valor;
            }
        }

        private RetornoConsultaCliente ConsultarCliente(string idMivorio)
        {
            string retornoConsultaCliente = "";
            int cont = 0;

            // Makes up to three passes, and a pass calls the API with a new token only while the
            // last answer is empty or holds the token-expired message. For example, pass 1 returns
            // the expired message, pass 2 returns data, and pass 3 does nothing. Whatever the last
            // answer is gets deserialized, even if all three passes failed.
            while (cont < 3)
            {
                if (string.IsNullOrEmpty(retornoConsultaCliente) || retornoConsultaCliente.Contains(MSG_TOKEN_EXPIRADO_API))
                {
                    retornoConsultaCliente = _api.ConsultarCliente(idMivorio, _api.ObterToken());
                }
                cont++;
            }
            return JsonConvert.DeserializeObject<RetornoConsultaCliente>(retornoConsultaCliente);
        }

        private RetornoConsultaUsuario ConsultarUsuario(string email, string idMivorio)
        {

            string retornoConsultaUsuario = "";
            int cont = 0;
            // Uses the same three-pass retry as ConsultarCliente, here for the user lookup.
            while (cont < 3)
            {
                if (string.IsNullOrEmpty(retornoConsultaUsuario) || retornoConsultaUsuario.Contains(MSG_TOKEN_EXPIRADO_API))
                {
                    retornoConsultaUsuario = _api.ConsultarUsuario(email, idMivorio, _api.ObterToken());
                }
                cont++;
            }
            return JsonConvert.DeserializeObject<RetornoConsultaUsuario>(retornoConsultaUsuario);
        }

        private RetornoRotaAtendimento CadastrarUsuario(string idMivorio, UsuarioEntidade usuario)
        {
            RetornoConsultaCliente consultaCliente = ConsultarCliente(idMivorio);

            if (consultaCliente.Clientes.Count > 0)
            {
                int codigoUsuarioCadastrado = 0;

                // The new account is attached to the first client returned for the company id.
                string cadastroUsuario = _api.CadastrarUsuario(
                    PopularCadastroUsuario(
                        consultaCliente.Clientes.First().Chave,
                        usuario),
                    _api.ObterToken()
                );

                // Any response containing "erro" is passed back raw as the error text, without
                // being parsed.
                if (cadastroUsuario.Contains("erro"))
                {
                    return new RetornoRotaAtendimento()
                    {
                        Erro = cadastroUsuario
                    };
                }
                else
                {
                    // The new account code may come wrapped in <pre> tags; for example, "<pre>
                    // 4512 </pre>" parses to 4512. Non-numeric text makes Convert.ToInt32 throw.
                    if (cadastroUsuario.Contains("<pre>"))
                    {
                        codigoUsuarioCadastrado = Convert.ToInt32(cadastroUsuario.Replace("<pre>", "").Replace("</pre>", "").Trim());
                    }
                    else
                    {
                        codigoUsuarioCadastrado = Convert.ToInt32(cadastroUsuario);
                    }

                    // The code is stored locally before the route is requested, so later calls
                    // find the link. A zero code falls through to the company-not-registered error
                    // below.
                    if (codigoUsuarioCadastrado > 0)
                    {
                        _usuarioRepositorio.GravarCodigoDeskManager(usuario.Codigo, codigoUsuarioCadastrado);
                        return ObterRotaAtendimento(usuario.Email);
                    }
                }
            }

            return new RetornoRotaAtendimento()
            {
                Erro = "Erro ao cadastrar usuário. Empresa não cadastrada no Deskmanager!",
            };
        }

        private RetornoRotaAtendimento ValidarCodigoUsuarioDeskManager(int chaveUsuario, UsuarioEntidade usuarioLocal)
        {
            // Refuses to link a helpdesk key that another local user already holds, and reports
            // that user's code and name.
            var usuarioExistente = _usuarioRepositorio.ObterUsuario($"CD_DESKMANAGER = {chaveUsuario}");

            if (usuarioExistente != null)
            {
                RetornoRotaAtendimento erro = new RetornoRotaAtendimento();
                erro.Erro = $"DeskManager - O Email {usuarioExistente.Email} está vinculado para outro usuário!\nUsuário: {usuarioExistente.Codigo.ToString()} - {usuarioExistente.NomeUsuario}";
                return erro;
            }

            _usuarioRepositorio.GravarCodigoDeskManager(usuarioLocal.Codigo, chaveUsuario);

            // Only the Url from the route lookup is copied, together with the inactive flag.
            return new RetornoRotaAtendimento()
            {
                UsuarioInativo = true,
                Url = ObterRotaAtendimento(usuarioLocal.Email).Url
            };
        }

        #endregion

        #region Métodos Públicos

        public RetornoRotaAtendimento ExecutarDeskManager(UsuarioEntidade usuarioLocal)
        {
            // The company id is stored encrypted in the personalization settings. Leading zeros
            // are stripped before use, so "000123" is sent as "123".
            var idMivorio = _padroesRepositorio.ObterConfiguracoesPersonalizacao().DesencriptarIdMivorio();
            var consultarUsuario = ConsultarUsuario(usuarioLocal.Email, idMivorio.TrimStart('0'));

            if (consultarUsuario.Usuarios.Count > 0)
            {
                // With no stored link, the first helpdesk user found for this e-mail is linked.
                // With a stored link, only the user whose key matches it is used, and if none
                // matches, the generic error is returned.
                if (usuarioLocal.CodigoDeskManager == null)
                {
                    var primeriroUsuario = consultarUsuario.Usuarios.First();
                    return ValidarCodigoUsuarioDeskManager(primeriroUsuario.Chave, usuarioLocal);
                }
                else
                {
                    var usuario = consultarUsuario.Usuarios.FirstOrDefault(x => x.Chave == usuarioLocal.CodigoDeskManager);

                    if (usuario != null)
                    {
                        // Only "S" counts as active. Any other value still returns the route URL
                        // but flags the user as inactive.
                        if (usuario.Ativo == "S")
                        {
                            return ObterRotaAtendimento(usuario.Email);
                        }

                        return new RetornoRotaAtendimento()
                        {
                            UsuarioInativo = true,
                            Url = ObterRotaAtendimento(usuario.Email).Url
                        };
                    }
                }
            }
            else
            {
                // No helpdesk user exists, so a new one is registered, but only when the company
                // id is not empty.
                if (!string.IsNullOrEmpty(idMivorio))
                {
                    return CadastrarUsuario(idMivorio.TrimStart('0'), usuarioLocal);
                }
            }
            return new RetornoRotaAtendimento()
            {
                Erro = "Erro ao Executar DeskManager!"
            };
        }

        public RetornoConsulta AtualizarEmailUsuario(int codigoDeskManager, string email)
        {
            RetornoConsulta retorno = new RetornoConsulta();

            // The update goes through the register call, with only the key and the e-mail set.
            string cadastroUsuario = _api.CadastrarUsuario(
                PopularAtualizacaoUsuario(codigoDeskManager, email),
                _api.ObterToken()
            );

            // Error responses are parsed as JSON and their Erro is copied out. Any other response
            // returns a result with Erro unset.
            if (cadastroUsuario.Contains("erro"))
            {
                retorno.Erro = JsonConvert.DeserializeObject<RetornoConsulta>(cadastroUsuario).Erro;
            }
            return retorno;
        }

        public RetornoConsulta InativarUsuario(int codigoDeskManager, string email)
        {
            RetornoConsulta retorno = new RetornoConsulta();

            string cadastroUsuario = _api.InativarUsuario(
                codigoDeskManager,
                email,
                _api.ObterToken()
            );

            // Uses the same error check as AtualizarEmailUsuario.
            if (cadastroUsuario.Contains("erro"))
            {
                retorno.Erro = JsonConvert.DeserializeObject<RetornoConsulta>(cadastroUsuario).Erro;
            }
            return retorno;
        }

        public RetornoRotaAtendimento ObterRotaAtendimento(string email)
        {
            // An empty e-mail returns an error without calling the API.
            if (string.IsNullOrEmpty(email))
            {
                return new RetornoRotaAtendimento()
                {
                    Erro = "DeskManager - Erro ao Obter a Rota de Antendimento!"
                };
            }

            var retonoObterRota = _api.ObterRotaAtendimento(email, _api.ObterToken());

            return JsonConvert.DeserializeObject<RetornoRotaAtendimento>(retonoObterRota);
        }

        #endregion
    }
}
