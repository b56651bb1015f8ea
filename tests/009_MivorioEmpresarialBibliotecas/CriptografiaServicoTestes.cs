/*
 * Checks `CriptografiaServico` in three areas: TripleDES text against a known ciphertext, the
 * guard that skips already-ciphered text, and AES round trips. The calls share no state, so the
 * tests can run in any order.
 */
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Xunit;

namespace Mivorio.Empresarial.Tests.Bibliotecas
{
    public class CriptografiaServicoTestes
    {
        [Fact]
        public void CifraEDecifraVoltamAoTextoComACifraConhecida()
        {
            var servico = new CriptografiaServico();

            // TripleDES (2 chaves) em ECB com a chave MD5("<CHAVE_CRIPTOGRAFIA>"), calculada à parte com
            // openssl enc -des-ede-ecb -K d9b619f4c640b3ca59f55515064f004b.
            Assert.Equal("+yvOBdM0xrA=", servico.clsCrypto("Mivorio", true));
            Assert.Equal("Mivorio", servico.clsCrypto("+yvOBdM0xrA=", false));
            // A null input gives an empty string, not an exception.
            Assert.Equal("", servico.clsCrypto(null, true));
        }

        [Fact]
        public void CriptografarTextoNaoCifraDuasVezesEDescriptografarMantemTextoPuro()
        {
            var servico = new CriptografiaServico();

            var cifrado = servico.CriptografarTexto("senha123");

            Assert.True(servico.EstaCifrado(cifrado));
            // Passing text that is already ciphered returns it unchanged, so `CriptografarTexto`
            // can run again on a stored value without nesting.
            Assert.Equal(cifrado, servico.CriptografarTexto(cifrado));
            Assert.Equal("senha123", servico.DescriptografarTexto(cifrado));
            Assert.False(servico.EstaCifrado("senha123"));
            // Plain text that was never ciphered passes through `DescriptografarTexto` unchanged.
            Assert.Equal("senha123", servico.DescriptografarTexto("senha123"));
        }

        [Fact]
        public void AesGuardaOVetorNoInicioEDecifraOQueCifrou()
        {
            var primeiro = CriptografiaServico.Criptografar_Aes("cache msal");
            var segundo = CriptografiaServico.Criptografar_Aes("cache msal");

            // A fresh vector per call makes two outputs for the same text differ, yet each
            // decrypts, so the vector travels inside the output.
            Assert.NotEqual(primeiro, segundo);
            Assert.Equal("cache msal", CriptografiaServico.Descriptografar_Aes(primeiro));
            Assert.Equal("cache msal", CriptografiaServico.Descriptografar_Aes(segundo));
        }
    }
}
