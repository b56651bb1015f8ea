using System;
using System.Globalization;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Utilitarios;

namespace nMivorio.Tools
{
    /// <summary>
    /// Extensões de texto e de enumeradores usadas pelas integrações (Siga, dados públicos da Receita).
    /// </summary>
    public static class Extensoes
    {
        private static readonly CultureInfo CulturaBrasil = CultureInfo.GetCultureInfo("pt-BR");

        /// <summary>
        /// A descrição ([Description]) do membro, ou o seu nome quando não tem.
        /// </summary>
        public static string GetEnumDescription(this Enum valor) => EnumeradorBase.GetEnumDescription(valor);

        /// <summary>
        /// Só os dígitos do texto, por exemplo "88.100-000" vira "88100000".
        /// </summary>
        public static string GetNumber(this string valor) => UtilitarioTexto.RemoverNaoNumericos(valor);

        /// <summary>
        /// O texto como long; texto vazio ou que não é número inteiro dá 0.
        /// </summary>
        public static long ToLongNew(this string valor) => long.TryParse(valor?.Trim(), out var numero) ? numero : 0;

        /// <summary>
        /// A data escrita no formato brasileiro (dd/MM/yyyy).
        /// </summary>
        public static DateTime ToDateTime(this string valor) => DateTime.Parse(valor, CulturaBrasil);

        public static bool IsCpf(this string valor) => UtilitarioTexto.CPFValido(valor.GetNumber());

        public static bool IsCnpj(this string valor) => UtilitarioTexto.CnpjValido(valor);

        /// <summary>
        /// O CPF/CNPJ só com os dígitos, completado com zeros à esquerda até 11 (CPF) ou 14 (CNPJ).
        /// </summary>
        public static string FormatarCpfCnpj(this string valor)
        {
            var numero = valor.GetNumber() ?? string.Empty;
            return numero.PadLeft(numero.Length <= 11 ? 11 : 14, '0');
        }

        /// <summary>
        /// O CPF/CNPJ com a máscara (000.000.000-00 ou 00.000.000/0000-00).
        /// </summary>
        public static string ConverterCpfCnpj(this string valor) => valor.Length > 11 ? UtilitarioTexto.FormatarCnpj(valor) : UtilitarioTexto.FormatarCpf(valor);
    }
}
