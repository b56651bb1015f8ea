using Mivorio.Empresarial.Bibliotecas.Interfaces;
using Mivorio.Empresarial.Bibliotecas.Properties;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Mivorio.Empresarial.Bibliotecas.Criptografias
{
    /// <summary>
    /// Triple DES text encryption with Base64 output, MD5 and SHA-1 hashing, and AES-CBC with the
    /// IV stored ahead of the ciphertext.
    /// </summary>
    public class CriptografiaServico : ICriptografiaServico
    {
        /// <summary>
        /// Chave para criptografia/descriptografia
        /// </summary>
        private readonly string _key;

        /// <summary>
        /// Objeto de criptografia
        /// </summary>
        private readonly MD5CryptoServiceProvider _mD5CryptoServiceProvider;

        /// <summary>
        /// Objeto de criptografia
        /// </summary>
        private readonly TripleDESCryptoServiceProvider _tripleDESCryptoServiceProvider;

        public CriptografiaServico()
        {
            _key = "<CHAVE_CRIPTOGRAFIA>";
            _mD5CryptoServiceProvider = new MD5CryptoServiceProvider();
            _tripleDESCryptoServiceProvider = new TripleDESCryptoServiceProvider();
        }

        /// <summary>
        /// Criptografa/Descriptografar uma string usando o algoritmo Triple Des
        /// </summary>
        /// <param name="texto">Texto a ser criptografado/Descriptografar</param>
        /// <param name="criptografar">Se true, criptografa a string, caso contrário descriptografa</param>
        /// <returns>String criptografa/descriptografa</returns>
        public string clsCrypto(string texto, bool criptografar)
        {
            // Null and empty both return "", while Decifra returns its input unchanged, null
            // included.
            if (texto == null || texto == "")
            {
                return "";
            }

            string resultado;

            if (criptografar)
            {
                resultado = Cifra(texto);
            }
            else
            {
                resultado = Decifra(texto);
            }
            return resultado;
        }

        /// <summary>
        /// Descriptografa um texto informado
        /// </summary>
        /// <param name="texto">Base 64 a ser descriptografado</param>
        /// <returns>Texto puro descriptografado</returns>
        public string Decifra(string texto)
        {
            // Invalid Base64 throws FormatException. A wrong key or corrupted data usually fails
            // the padding check with CryptographicException.
            if (string.IsNullOrEmpty(texto))
            {
                return texto;
            }

            //Converte a chave em um formato de hash para usar no algoritmo de decifragem
            _tripleDESCryptoServiceProvider.Key = _mD5CryptoServiceProvider.ComputeHash(Encoding.ASCII.GetBytes(_key));

            //Modo de criptografia Eletronic Codebook Mode.
            _tripleDESCryptoServiceProvider.Mode = CipherMode.ECB;

            //Objeto decifrador
            ICryptoTransform cryptoTransform = _tripleDESCryptoServiceProvider.CreateDecryptor();

            //Converte a base 64 em array de bytes
            byte[] descriptografarEntrada = Convert.FromBase64String(texto);

            //Decifra o byte array
            return Encoding.ASCII.GetString(cryptoTransform.TransformFinalBlock(descriptografarEntrada, 0, descriptografarEntrada.Length));
        }

        /// <summary>
        /// Criptografa um texto informado
        /// </summary>
        /// <param name="texto">Texto puro a ser criptografado</param>
        /// <returns>Base 64 criptografado</returns>
        public string Cifra(string texto)
        {
            //Converte a chave em um formato de hash para usar no algoritmo de cifragem
            _tripleDESCryptoServiceProvider.Key = _mD5CryptoServiceProvider.ComputeHash(Encoding.ASCII.GetBytes(_key));

            //Modo de criptografia Eletronic Codebook Mode.
            _tripleDESCryptoServiceProvider.Mode = CipherMode.ECB;

            //Objeto criptografador
            ICryptoTransform cryptoTransform = _tripleDESCryptoServiceProvider.CreateEncryptor();

            //Converte o texto em array de bytes
            byte[] criptografarEntrada = Encoding.ASCII.GetBytes(texto);

            //Cifra o byte array
            return Convert.ToBase64String(cryptoTransform.TransformFinalBlock(criptografarEntrada, 0, criptografarEntrada.Length));
        }
        /// <summary>
        /// Returns true only for non-empty Base64 that decrypts without an exception to a non-empty
        /// string. Any other failure gives false.
        /// </summary>
        public bool EstaCifrado(string texto)
        {
            if (string.IsNullOrEmpty(texto))
            {
                return false;
            }

            // 1) Precisa ser Base64 válido
            try
            {
                // FromBase64String ignores whitespace, so an input such as "   " decodes to zero
                // bytes and reaches the length check.
                var bytes = Convert.FromBase64String(texto);

                // Se o conteúdo é Base64, mas deu vazio, não é criptografado
                if (bytes.Length == 0)
                {
                    return false;
                }
            }
            catch (FormatException)
            {
                // Não é Base64
                return false;
            }

            // 2) Se os bytes são Base64, validar se CONSEGUE decifrar
            try
            {
                // This decodes the Base64 a second time inside Decifra.
                var decifrado = Decifra(texto);

                // Se decifrar gera algo, é criptografia real
                return !string.IsNullOrEmpty(decifrado);
            }
            catch (CryptographicException)
            {
                // Não é texto criptografado (chave incompatível / formato inválido)
                return false;
            }
            catch (Exception)
            {
                // Qualquer outra falha na decifra = não está criptografado
                return false;
            }
        }
        /// <summary>
        /// The inputs are concatenated as is, and a null counts as empty. The 20-byte SHA-1 digest
        /// becomes 28 Base64 characters.
        /// </summary>
        public string GerarHashSHA1Base64(string csrt, string chaveNF)
        {
            string entrada = csrt + chaveNF;

            using (SHA1 sha1 = SHA1.Create())
            {
                byte[] bytes = Encoding.ASCII.GetBytes(entrada);
                byte[] hashBytes = sha1.ComputeHash(bytes);

                return Convert.ToBase64String(hashBytes);
            }
        }

        public static string GerarHashMD5Hex(string texto)
        {
            using (MD5 md5 = MD5.Create())
            {
                // Because of the trim, " abc " and "abc" give the same hash. The result is always
                // 32 lowercase hex characters.
                string valor = (texto ?? string.Empty).Trim();
                byte[] bytes = Encoding.UTF8.GetBytes(valor);
                byte[] hash = md5.ComputeHash(bytes);

                return BitConverter.ToString(hash)
                                   .Replace("-", "")
                                   .ToLowerInvariant();
            }
        }
        /// <summary>
        /// Already encrypted input is returned unchanged, so repeated calls never encrypt twice.
        /// Whitespace-only input is returned as is.
        /// </summary>
        public string CriptografarTexto(string texto)
        {
            if (string.IsNullOrWhiteSpace(texto))
            {
                return texto;
            }

            if (EstaCifrado(texto))
            {
                return texto;
            }

            return Cifra(texto);
        }

        public string DescriptografarTexto(string texto)
        {
            if (string.IsNullOrWhiteSpace(texto))
            {
                return texto;
            }

            // Plain text passes through unchanged.
            if (!EstaCifrado(texto))
            {
                return texto;
            }

            return Decifra(texto);
        }

        #region-AES

        /// <summary>
        /// Read once during type initialization. The decoded length must be 16, 24 or 32 bytes, or
        /// setting aes.Key throws.
        /// </summary>
        private static readonly byte[] Key_Aes = Convert.FromBase64String(Resources.Chave_Aes);


        /// <summary>
        /// Output is Base64 of the 16-byte IV followed by the ciphertext. A new IV per call makes
        /// equal texts encrypt differently.
        /// </summary>
        public static string Criptografar_Aes(string texto)
        {
            if (string.IsNullOrWhiteSpace(texto))
            {
                return texto;
            }

            using (AesManaged aes = new AesManaged())
            {
                aes.Key = Key_Aes;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;

                // IV gerado aleatoriamente pelo .NET
                aes.GenerateIV();

                byte[] resultado;

                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                using (MemoryStream ms = new MemoryStream())
                {
                    // Guarda o IV no início do ciphertext
                    ms.Write(aes.IV, 0, aes.IV.Length);

                    // Disposing the writer flushes the CryptoStream, which writes the final padded
                    // block.
                    using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                    using (StreamWriter sw = new StreamWriter(cs, Encoding.UTF8))
                    {
                        sw.Write(texto);
                    }

                    // ToArray still works after the CryptoStream has closed ms.
                    resultado = ms.ToArray();
                }

                return Convert.ToBase64String(resultado);
            }
        }

        public static string Descriptografar_Aes(string textoCriptografado)
        {
            if (string.IsNullOrWhiteSpace(textoCriptografado))
            {
                return textoCriptografado;
            }

            // Input decoding to fewer than 16 bytes makes the BlockCopy below throw
            // ArgumentException.
            byte[] cipherBytes = Convert.FromBase64String(textoCriptografado);

            using (AesManaged aes = new AesManaged())
            {
                aes.Key = Key_Aes;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;

                // Extrai o IV (primeiros 16 bytes do AES)
                byte[] iv = new byte[16];
                Buffer.BlockCopy(cipherBytes, 0, iv, 0, iv.Length);
                aes.IV = iv;

                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                using (MemoryStream ms = new MemoryStream(cipherBytes, iv.Length, cipherBytes.Length - iv.Length))
                using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                using (StreamReader sr = new StreamReader(cs, Encoding.UTF8))
                {
                    return sr.ReadToEnd();
                }
            }
        }
        #endregion
    }
}
