/*
 * Turns text into Base64 AES ciphertext and back. Both directions derive the key and IV from the
 * same fixed string through Rfc2898DeriveBytes. Decrypt reverses Encrypt only because both use
 * UTF-16 text encoding and both derive the 32-byte key before the 16-byte IV from identical
 * inputs.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Mivorio.Empresarial.Servico
{
    public static class EncryptStringSample
    {
        public static string Encrypt(string clearText)
        {
            string key = "CHAVE_PLACEHOLDER";

            byte[] clearBytes = Encoding.Unicode.GetBytes(clearText);
            using (Aes encryptor = Aes.Create())
            {
                byte[] array2 = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
                Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(key, array2);
                // Successive GetBytes calls on one instance continue the derived stream, so the IV
                // is the 16 bytes that follow the key; Decrypt must keep the same order.
                encryptor.Key = pdb.GetBytes(0x20);
                encryptor.IV = pdb.GetBytes(0x10);
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(clearBytes, 0, clearBytes.Length);
                        // Closing flushes the final padded block into the memory stream; reading
                        // ms before this would miss that block.
                        cs.Close();
                    }
                    clearText = Convert.ToBase64String(ms.ToArray());
                }
            }
            return clearText;
        }

        public static string Decrypt(string cipherText)
        {
            string key = "CHAVE_PLACEHOLDER";
            // Base64 uses '+', which URL form decoding turns into a space; this puts the '+' back
            // before decoding.
            cipherText = cipherText.Replace(" ", "+");
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            using (Aes encryptor = Aes.Create())
            {
                byte[] array2 = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
                Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(key, array2);
                encryptor.Key = pdb.GetBytes(32);
                encryptor.IV = pdb.GetBytes(16);
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(cipherBytes, 0, cipherBytes.Length);
                        cs.Close();
                    }
                    // Decoded as UTF-16 to match the Encoding.Unicode used in Encrypt.
                    cipherText = Encoding.Unicode.GetString(ms.ToArray());
                }
            }
            return cipherText;
        }
    }
}
