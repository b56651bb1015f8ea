/*
 * Parameterless exception with a fixed message saying the file will not be generated.
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class TitulosSemCodigoBarrasLinhaDigitavelExcecao : Exception
    {
        public TitulosSemCodigoBarrasLinhaDigitavelExcecao() : base("Existem títulos sem código de barras ou linha digitável, o arquivo não será gerado!")
        {
        }
    }
}
