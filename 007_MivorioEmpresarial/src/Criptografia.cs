using System;
using System.Security.Cryptography;
using System.Text;

namespace Mivorio.Empresarial
{
    /// <summary>
    /// Código MD5 de integridade dos registros do PAF (DS_MD5_INTEGRIDADE): o MD5 do texto com a chave
    /// (HMAC-MD5), em hexadecimal.
    /// </summary>
    public static class Criptografia
    {
        public static string GerarCodigoMD5(string texto, string chave)
        {
            using (var md5 = new HMACMD5(Encoding.UTF8.GetBytes(chave ?? string.Empty)))
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(texto ?? string.Empty))).Replace("-", "");
            }
        }
    }
}
