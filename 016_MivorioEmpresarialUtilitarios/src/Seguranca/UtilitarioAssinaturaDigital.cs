/*
 * Signs text with a certificate's RSA private key and returns the signature as Base64.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Mivorio.Empresarial.Utilitarios.Seguranca;

public class UtilitarioAssinaturaDigital
{
    public static string AssinarTextoSha1Base64(string dados, X509Certificate2 certificado)
    {
        var privateKey = certificado.GetRSAPrivateKey();
        byte[] dadosConvertidos = Encoding.UTF8.GetBytes(dados);
        // The certificate must hold an RSA private key, and the text is hashed as UTF-8 bytes.
        byte[] assinatura = privateKey!.SignData(dadosConvertidos, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);

        return Convert.ToBase64String(assinatura);
    }
}
