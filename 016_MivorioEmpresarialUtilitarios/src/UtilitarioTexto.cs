using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.Utilitarios;

public static class UtilitarioTexto
{
    /// <summary>
    /// Pega o primeiro caracter de cada palavra da frase.
    /// </summary>
    /// <param name="frase">Frase para capturar os caracteres.</param>
    /// <returns>Texto contendo os primeiros caracteres de cada palavra da frase.</returns>
    public static string AbreviarPrimeiroCaracterPorPalavra(string frase, int maximoCaracteres = 10)
    {
        // Words are split on spaces and punctuation after accent removal, and the result is cut to
        // maximoCaracteres, so "Sao Jose" gives "SJ".
        var abreviado = RemoverAcentos(frase).Split(new char[] { ' ', '-', ',', '.', ':', ',', '&' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(p => p[0])
            .ToArray();

        var result = new string(abreviado);
        return result.Length <= maximoCaracteres ? result : result.Substring(0, maximoCaracteres);
    }

    /// <summary>
    /// Remove os acentos de uma string.
    /// </summary>
    /// <param name="texto">Texto com acentos.</param>
    /// <returns>Texto sem acentos.</returns>
    public static string RemoverAcentos(this string texto, char[]? ignorarCaracteres = null)
    {
        string textoSemAcentos = "";
        if (texto is not null)
        {
            texto.Trim().ToList().ForEach(x =>
            {
                // Lookup is done on the lowercase form, and uppercase accented letters come back
                // as their uppercase plain letter, so 'Á' becomes 'A'.
                textoSemAcentos += (ignorarCaracteres is not null && ignorarCaracteres.Contains(x.ToString().ToLower()[0]))
                || !_simbolosEspeciais.Keys.Contains(x
            .ToString().ToLower()[0]) ? x : TratarCaracterEspecial(x);
            });
        }

        // A null input yields an empty string, not null.
        return SubtituirMultiplosEspacos(textoSemAcentos);
    }

    /// <summary>
    /// Substitui múltiplos espaços em branco por um único espaço.
    /// </summary>
    /// <param name="texto">Texto original.</param>
    /// <returns>Texto original formatado sem múltiplos espaços em branco.</returns>
    public static string SubtituirMultiplosEspacos(this string texto)
    {
        RegexOptions options = RegexOptions.None;
        Regex regex = new Regex("[ ]{2,}", options);
        return regex.Replace(texto, " ");
    }

    /// <summary>
    /// Converte um array de byte e retorna uma string hexadecimal.
    /// </summary>
    /// <param name="dados">Byte que será utilizado na conversão.</param>
    /// <returns>String em Hexadecimal.</returns>
    public static string ConverterArrayByteStringHexadecimal(byte[] dados)
    {
        var textoConvertido = "0x";
        dados.ToList().ForEach(x => textoConvertido += x.ToString("X2"));
        return textoConvertido;
    }

    /// <summary>
    /// Atualiza o valor de um campo especifico no texto original.
    /// Este método considera que no texto original existe o campo desejado, caso não, adiciona ao final do texto original os dados de valor e do campo pesquisado.
    /// </summary>
    /// <param name="novoValor">Novo valor para ser preenchido.</param>
    /// <param name="textoOriginal">Texto original.</param>
    /// <param name="campoPesquisado">Campo que será alterado o valor.</param>
    /// <returns>Retorna o texto original de acordo com as alterações feitas.</returns>
    public static string AtualizarValorEmTextoDeCampoEspecifico(double novoValor, string textoOriginal, string campoPesquisado)
    {
        // Formats with pt-BR's N2 and then swaps separators, so 1.234,50 becomes "1234.50" in any
        // current culture.
        string novoTexto = string.Format(new CultureInfo("pt-BR"), "{0} R$ {1:N2}", campoPesquisado, novoValor).Replace(".", "").Replace(",", ".");
        var indexText = textoOriginal.IndexOf(campoPesquisado);
        if (indexText == -1)
        {
            return textoOriginal + novoTexto;
        }

        var tamanho = textoOriginal.Length - indexText;
        var textoPesquisa = textoOriginal.Substring(indexText, tamanho);
        var regex = new Regex("[0-9]+(\\.[0-9]+)?");
        var match = regex.Match(textoPesquisa);
        if (!match.Success)
        {
            return textoOriginal.Insert(indexText + campoPesquisado.Length, novoTexto.Substring(campoPesquisado.Length));
        }

        var posicaoValor = indexText + match.Index;

        // Replaces only the first number found after the field, written with two decimals and a dot
        // as in the appended text.
        return textoOriginal.Remove(posicaoValor, match.Length).Insert(posicaoValor, novoValor.ToString("F2", CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Extrai os valores numéricos da string passada como parâmetro.
    /// </summary>
    /// <param name="dado">String com os parâmetros.</param>
    /// <returns>Valores numéricos pertecentes a string.</returns>
    public static int SomenteNumeros(this object dado)
    {
        if (dado is null || string.IsNullOrWhiteSpace(dado.ToString()))
        {
            return 0;
        }

        var simbolo = new Regex(@"[^\d]");
        var dadoSemSimbolo = simbolo.Replace(dado.ToString(), "");
        var temDigitos = !string.IsNullOrEmpty(dadoSemSimbolo);
        return Convert.ToInt32(temDigitos ? dadoSemSimbolo : "0");
    }

    public static string RemoverNaoNumericos(string texto)
    {
        return !string.IsNullOrWhiteSpace(texto) ? new Regex(@"[^\d]").Replace(texto, string.Empty) : texto;
    }

    public static string RemoverNaoAlfanumericos(string texto)
    {
        return !string.IsNullOrWhiteSpace(texto) ? new Regex(@"[^\dA-Za-z]").Replace(texto, string.Empty) : texto;
    }

    /// <summary>
    /// Retornar apenas texto do parâmetro passado
    /// </summary>
    /// <typeparam name="T">Parâmetro genérico do tipo object</typeparam>
    /// <param name="dado">Parâmetro genérico do tipo object que será aplicado o regex</param>
    /// <returns>Somente texto para o parâmetro passado</returns>
    public static string RetornarApenasTexto<T>(this T dado)
    {
        var simbolo = new Regex(@"[^\da-zA-Z]");
        return simbolo.Replace(dado.ToString(), "");
    }

    public static string RemoverFormatacaoCnpjCpf(this string cpfCnpj)
    {
        return cpfCnpj.Replace(".", string.Empty).Replace("-", string.Empty).Replace("/", string.Empty);
    }

    public static string FormatarCnpj(string cnpj)
    {
        if (string.IsNullOrWhiteSpace(cnpj))
        {
            return string.Empty;
        }

        // Letters are kept and uppercased, so alphanumeric CNPJs are formatted as well; any length
        // other than 14 returns the input untouched.
        string texto = Regex.Replace(cnpj, @"[^A-Za-z0-9]", "").ToUpper();

        if (texto.Length != 14)
        {
            return cnpj;
        }

        return $"{texto.Substring(0, 2)}.{texto.Substring(2, 3)}.{texto.Substring(5, 3)}/{texto.Substring(8, 4)}-{texto.Substring(12, 2)}";
    }

    public static string FormatarCpf(string cpf)
    {
        // Throws for input that contains non-digits or is empty.
        return Convert.ToUInt64(cpf).ToString(@"000\.000\.000\-00");
    }

    public static string RemoverNumeros(string dados)
    {
        return new string(dados.Where(x => !char.IsNumber(x)).ToArray());
    }

    /// <summary>
    /// Retorna os caracteres do texto inicial de acordo com os parâmetros de início e fim passados
    /// </summary>
    /// <param name="texto">Texto que será analisado</param>
    /// <param name="inicio">Índice do texto de início</param>
    /// <param name="fim">Tamanho do texto que será retornado</param>
    /// <returns>Retorna os caracteres do texto inicial de acordo com os parâmetros de início e fim passados.</returns>
    public static string RetornarTamanhoEspecifico(string texto, int inicio, int fim)
    {
        // Only fim is checked against the length, so an inicio above zero can still overflow
        // Substring.
        if (string.IsNullOrEmpty(texto) || texto.Length < fim)
        {
            return texto;
        }

        return texto.Substring(inicio, fim);
    }

    /// <summary>
    /// Distribui um valor total de forma proporcional com base em outra lista de números.
    /// Caso reste algum valor devido ao arredondamento, será adicionado na última ocorrência de lista de valores, exceto em casos específicos.
    /// </summary>
    /// <param name="totalRateio">Valor total que será distribuído.</param>
    /// <param name="valores">Collection de números que será utilizado na divisão de acordo com as proporcações individuais.</param>
    /// <param name="isArredondamento">Indica se deve ser feito o arredondamento da divisão. Valor default: false.</param>
    /// <param name="casasDecimal">Indica quantas casas decimais o número deve ter caso o campo de arredondamento esteja habilitado. Valor default: 2.</param>
    /// <param name="adicionarRestanteNaPrimeiraParcela">Indica se o valor restante do arredondamento deve ser somado ao primeiro valor de divisão ou o último valor. Valor default: false.</param>
    /// <returns>Collection com os valores distribuídos de forma proporcional.</returns>
    public static List<decimal> DistribuirProporcionalmente(decimal totalRateio, IEnumerable<decimal> valores, bool isArredondamento = false, int casasDecimal = 2, bool adicionarRestanteNaPrimeiraParcela = false)
    {
        // When all weights sum to zero, every share is zero and nothing is distributed.
        var valorTotal = valores.Sum();
        if (valorTotal == 0)
        {
            return valores.Select(x => 0m).ToList();
        }

        var result = valores.Select(x => totalRateio * x / valorTotal).ToList();

        if (isArredondamento)
        {
            result = result.Select(x => Math.Round(x, casasDecimal)).ToList();
        }

        // The rounding difference goes to one share so the shares always add up to totalRateio
        // exactly, for example 100 over 1,1,1 at 2 places gives 33.33, 33.33 and 33.34.
        var totalDistribuido = result.Sum();
        var resto = totalRateio - totalDistribuido;

        if (resto != 0)
        {
            var index = adicionarRestanteNaPrimeiraParcela ? 0 : result.Count - 1;
            result[index] += resto;
        }

        return result;
    }

    /// <summary>
    /// Calcula o valor de acordo com uma regra de cálculo utilizando os valores da classe(T) passada.
    /// </summary>
    /// <param name="dadosRegra">Classe contendo os dados que serão utilizados na regra.</param>
    /// <param name="regraCalculo">Regra contendo a fórmula para ser feito o cálculo.</param>
    /// <exception cref="ArgumentNullException">Retornar quando os dados da classe(T) estão nulos.</exception>
    /// <exception cref="InvalidOperationException">Retornar quando a fórmula de cálculo está inválida.</exception>
    public static decimal CalcularPorRegra<T>(this T dadosRegra, string regraCalculo) where T : class
    {
        if (dadosRegra == null)
        {
            throw new ArgumentNullException(nameof(dadosRegra), "Os dados da regra de cálculo não podem ser nulos.");
        }

        var expressaoFormatada = regraCalculo;

        // Only properties carrying a Column name are substituted, and the \b boundary keeps @Valor
        // from matching inside @ValorTotal.
        foreach (var prop in typeof(T).GetProperties())
        {
            var columnAttr = prop.GetCustomAttribute<ColumnAttribute>()?.Name;
            if (columnAttr is null)
            {
                continue;
            }

            var replacementToken = "@" + columnAttr + @"\b";
            var value = prop.GetValue(dadosRegra)?.ToString();

            // A null or empty value leaves its token in the expression, which then fails in
            // Compute.
            if (!string.IsNullOrEmpty(value) && expressaoFormatada.Contains("@" + columnAttr))
            {
                expressaoFormatada = Regex.Replace(expressaoFormatada, replacementToken, value);
            }
        }

        // Converte a vírgula para ponto (caso necessario) para evitar erro no cálculo incorreto da expressão
        expressaoFormatada = expressaoFormatada.Replace(',', '.');

        try
        {
            // DataTable.Compute evaluates the text as an ADO.NET expression; any failure is
            // rewrapped along with the final expression.
            return Convert.ToDecimal(new DataTable().Compute(expressaoFormatada, string.Empty));
        }
        catch (Exception ex)
        {
            throw new InvalidOperationException("Erro ao calcular a expressão: '" + expressaoFormatada + "'", ex);
        }
    }

    #region Preenchimentos de com zeros (ESQUERDA/DIREITA)
    /// <summary>
    /// Preenche com zeros a direita de acordo com o tamanho do campo
    /// </summary>
    /// <param name="texto">Texto que será preenchido</param>
    /// <param name="tamanho">Tamanho do campo que será utilizado</param>
    /// <returns>Campo preenchido</returns>
    public static string PreencherComZerosADireita(this string texto, int tamanho)
    {
        return texto.PadRight(tamanho, '0').ToString();
    }

    /// <summary>
    /// Preenche com zeros a esqueda de acordo com o tamanho do campo
    /// </summary>
    /// <param name="texto">Texto que será preenchido</param>
    /// <param name="tamanho">Tamanho do campo que será utilizado</param>
    /// <returns>Campo preenchido</returns>
    public static string PreencherComZerosAEsquerda(this string texto, int tamanho)
    {
        return texto.PadLeft(tamanho, '0').ToString();
    }
    #endregion

    /// <summary>
    /// Verifica se o CNPJ é válido
    /// </summary>
    /// <param name="cnpj">CNPJ do emitente</param>
    public static bool CnpjValido(string cnpj)
    {
        if (string.IsNullOrWhiteSpace(cnpj))
        {
            return false;
        }

        // Uppercase letters count toward the 14 positions, and any further character makes the
        // number invalid.
        Span<char> digits = stackalloc char[14];
        int idx = 0;

        string s = cnpj.ToUpper();

        foreach (char c in s)
        {
            if (char.IsLetterOrDigit(c))
            {
                if (idx == 14)
                {
                    return false;
                }

                digits[idx++] = c;
            }
        }

        if (idx != 14)
        {
            return false;
        }

        bool todosIguais = true;
        for (int i = 0; i < 14; i++)
        {
            if (digits[i] != '0')
            {
                todosIguais = false;
                break;
            }
        }
        if (todosIguais)
        {
            return false;
        }

        int soma = 0;
        for (int i = 0; i < 12; i++)
        {
            int val = CharParaNumero(digits[i]);
            soma += val * Pesos1[i];
        }

        // Mod 11 check digit: a remainder below 2 gives 0, otherwise 11 minus the remainder.
        int mod = soma % 11;
        int dv1 = mod < 2 ? 0 : 11 - mod;

        soma = 0;
        for (int i = 0; i < 12; i++)
        {
            int val = CharParaNumero(digits[i]);
            soma += val * Pesos2[i];
        }
        soma += dv1 * Pesos2[12];

        mod = soma % 11;
        int dv2 = mod < 2 ? 0 : 11 - mod;

        return digits[12] == (char)(dv1 + '0') && digits[13] == (char)(dv2 + '0');
    }

    /// <summary>
    /// Letters map to their code minus '0', so 'A' gives 17.
    /// </summary>
    private static int CharParaNumero(char c) => c >= '0'
        ? c - '0'
        : c - '0';

    public static bool CPFValido(string cpf)
    {
        // Expects exactly 11 raw digits with no mask; repeated-digit sequences are rejected.
        if (cpf.Length != 11 || cpf.All(c => c == cpf[0]))
        {
            return false;
        }

        int[] multiplicador1 = { 10, 9, 8, 7, 6, 5, 4, 3, 2 };
        int[] multiplicador2 = { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 };

        int soma = 0;
        for (int i = 0; i < 9; i++)
        {
            soma += (cpf[i] - '0') * multiplicador1[i];
        }

        // soma*10 % 11, with 10 mapped to 0, gives the same digit as the usual 11 minus the
        // remainder.
        int resto = soma * 10 % 11;
        if (resto == 10)
        {
            resto = 0;
        }

        if (resto != cpf[9] - '0')
        {
            return false;
        }

        soma = 0;

        for (int i = 0; i < 10; i++)
        {
            soma += (cpf[i] - '0') * multiplicador2[i];
        }

        resto = soma * 10 % 11;
        if (resto == 10)
        {
            resto = 0;
        }

        return resto == cpf[10] - '0';
    }

    private static readonly Dictionary<char, char?> _simbolosEspeciais = new()
    {
        { 'á', 'a' },
        { 'à', 'a' },
        { 'ã', 'a' },
        { 'â', 'a' },
        { 'ä', 'a' },
        { 'é', 'e' },
        { 'è', 'e' },
        { 'ê', 'e' },
        { 'ë', 'e' },
        { 'í', 'i' },
        { 'ì', 'i' },
        { 'î', 'i' },
        { 'ï', 'i' },
        { 'ó', 'o' },
        { 'ò', 'o' },
        { 'õ', 'o' },
        { 'ô', 'o' },
        { 'ö', 'o' },
        { 'ú', 'u' },
        { 'ù', 'u' },
        { 'û', 'u' },
        { 'ü', 'u' },
        { 'ç', 'c' },
        { 'ñ', 'n' },
        { ':', null },
        { '-', null },
        { 'º', null },
        { '\'', null },
        { '\\', null },
    };

    private static readonly int[] Pesos1 = { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };

    private static readonly int[] Pesos2 = { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };

    /// <summary>
    /// Callers must pass only characters whose lowercase form is a key, otherwise the indexer
    /// throws.
    /// </summary>
    private static char? TratarCaracterEspecial(char caracter)
    {
        return char.IsLower(caracter) ? _simbolosEspeciais[caracter] : _simbolosEspeciais[caracter.ToString().ToLower()[0]]?.ToString().ToUpper()[0];
    }

    /// <summary>
    /// Get the MIME Type for the desired file extension
    /// </summary>
    /// <param name="extensao">File extension</param>
    /// <returns>MIME Type</returns>
    public static string GetMimeType(string extensao)
    {
        switch (extensao.ToLower())
        {
            case ".pdf":
                return "application/pdf";
            case ".png":
                return "image/png";
            case ".jpg":
                return "image/jpeg";
            case ".jpeg":
                return "image/jpeg";
            case ".txt":
                return "text/plain";
            default:
                return "application/octet-stream"; // Unknown
        }
    }
}
