/*
 * Builds a short-lived HS256 JSON Web Token by hand. A scope dictionary is filled with two fixed
 * entries, plus the decrypted personalization id and the user code when present, and is serialized
 * to JSON. That JSON is placed as a string inside the payload. The header and payload are then
 * Base64Url-encoded, joined with a dot, and signed with HMAC-SHA256 using the ASCII bytes of a
 * constant key. Each call reads the personalization configuration from the repository once.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens;
using Base64UrlEncoder = Microsoft.IdentityModel.Tokens.Base64UrlEncoder;
using EpochTime = Microsoft.IdentityModel.Tokens.EpochTime;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Mivorio.Empresarial.Negocios.Interfaces;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Servicos
{
    public class IAMivorioTokenServico : AbstractServico, IIAMivorioTokenServico, IAutoInjecao
    {
        private const string CHAVE = "CHAVE_ASSINATURA_PLACEHOLDER";
        private readonly IConfiguracaoPersonalizacaoRepositorio _configuracaoPersonalizacaoRepositorio;

        public IAMivorioTokenServico(IConfiguracaoPersonalizacaoRepositorio configuracaoPersonalizacaoRepositorio)
        {
            _configuracaoPersonalizacaoRepositorio = configuracaoPersonalizacaoRepositorio;
        }

        public string GetToken(string codigoUsuario)
        {
            var scopes = new Dictionary<string, object>
            {
                ["_AAssistentKey"] = "AssistantEmpresarial",
                ["_AAPIKey"] = "TokenEmpresarial"
            };

            string idPerso = _configuracaoPersonalizacaoRepositorio.Obter()?.DesencriptarIdMivorio();

            if (!string.IsNullOrEmpty(idPerso))
            {
                // int.Parse normalizes the decrypted id, so "0042" becomes "42". A value that is
                // not an integer string throws FormatException, and no token is returned.
                scopes["_APerso"] = int.Parse(idPerso).ToString();
            }

            if (!string.IsNullOrEmpty(codigoUsuario))
            {
                scopes["_ACodigoUsuario"] = codigoUsuario;
            }

            var key = Encoding.ASCII.GetBytes(CHAVE);
            var customKey = new ChaveCustomizada(key);
            var signingAlgorithm = "http://www.w3.org/2001/04/xmldsig-more#hmac-sha256";
            var digestAlgorithm = "http://www.w3.org/2001/04/xmlenc#sha256";
            var sign = new SigningCredentials(customKey, signingAlgorithm, digestAlgorithm);

            var header = new Dictionary<string, object>() { { "alg", "HS256" }, { "typ", "JWT" } };

            // "scope" holds a JSON string rather than a nested object, so a reader must parse the
            // payload and then parse this value again.
            var payload = new Dictionary<string, object>()
            {
                { "scope", JsonConvert.SerializeObject(scopes) },
                { "iss", "mivorio@teste" },
                { "aud", "QAud" },
                { "iat", EpochTime.GetIntDate(DateTime.UtcNow) }
            };

            // The token expires five minutes after issue. Both claims are whole seconds since the
            // Unix epoch, so an iat of 1000 gives an exp of 1300.
            payload["exp"] = EpochTime.GetIntDate(DateTime.UtcNow.AddMinutes(5));

            var headerBase64String = Base64UrlEncoder.Encode(JsonConvert.SerializeObject(header));
            var payloadBase64String = Base64UrlEncoder.Encode(JsonConvert.SerializeObject(payload));
            var headerPayload = headerBase64String + "." + payloadBase64String;
            var bytesToSign = Encoding.UTF8.GetBytes(headerPayload);

            using (var hmacSha256 = new HMACSHA256(key))
            {
                // The raw HMAC-SHA256 hash over the exact "header.payload" text is
                // Base64Url-encoded and becomes the third dot-separated segment. Any change to how
                // the header or payload is serialized changes the signature.
                var payload64Encrypt = Base64UrlEncoder.Encode(hmacSha256.ComputeHash(bytesToSign));
                return headerPayload + "." + payload64Encrypt;
            }
        }

        /// <summary>
        /// Wraps the symmetric key so that the reported key size is never below 128 bits. If the
        /// base reports 96, this returns 128; otherwise the base value is returned unchanged.
        /// </summary>
        private class ChaveCustomizada : InMemorySymmetricSecurityKey
        {
            public ChaveCustomizada(byte[] key) : base(key) { }

            public override int KeySize
            {
                get
                {
                    if (base.KeySize < 128)
                    {
                        return 128;
                    }

                    return base.KeySize;
                }
            }
        }
    }
}
