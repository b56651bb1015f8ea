/*
 * Fits a field value into a fixed-width slot given its start and end positions. Text keeps its
 * leftmost characters, numbers keep their rightmost, and booleans become 1 or 0.
 */
using Mivorio.GeradorArquivoTexto;
using System;
using System.Linq;

namespace Mivorio.GeradorArquivoTexto.Utilitarios
{
    public static class UtilitariosString
    {
        public static string TratarValorTexto(int posicaoInicial, int posicaoFinal, string valor)
        {
            var tamanhoCampo = posicaoFinal - posicaoInicial;
            var tamanhoValor = valor?.Length ?? 0;

            // A width of zero or less, a null value, or a value that already fits is returned
            // unchanged. For example, positions 5 and 10 give a width of 5, so "abcdefg" becomes
            // "abcde".
            if (tamanhoCampo <= 0 || tamanhoValor <= tamanhoCampo) { return valor; }
            return valor.Substring(0, Math.Min(tamanhoValor, tamanhoCampo));
        }

        public static string TratarValorNumerico(int posicaoInicial, int posicaoFinal, string valor)
        {
            var tamanhoCampo = posicaoFinal - posicaoInicial;
            // A width of zero forces this to zero, so the value is returned as is. Otherwise valor
            // is dereferenced.
            var tamanhoValor = tamanhoCampo == 0 ? tamanhoCampo : valor.Length;

            if (tamanhoValor <= 0) { return valor; }
            // For example, width 3 with "12345" starts at index 2 and takes 3 characters, giving
            // "345". A shorter value such as "12" is kept whole, with no padding.
            return valor.Substring(Math.Max(0, tamanhoValor - tamanhoCampo), Math.Min(tamanhoValor, tamanhoCampo));
        }

        public static string TratarValorBoleano(string value)
        {
            // Only the exact string "True" maps to 1. Anything else, including "true" or null,
            // gives 0.
            return value == "True" ? "1" : "0";
        }
    }
}
