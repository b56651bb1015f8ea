namespace Mivorio.Empresarial.Utilitarios
{
    using LinqToDB.Mapping;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Provê as operações necessárias de tratativas em strings
    /// </summary>
    public static class UtilitariosTexto
    {
        /// <summary>
        /// Dicionário com os caracteres especiais
        /// </summary>
        private static readonly Dictionary<char, char?> _simbolosEspeciais = new Dictionary<char, char?>
        {
            {'á', 'a'},
            {'à', 'a'},
            {'ã', 'a'},
            {'â', 'a'},
            {'ä', 'a'},
            {'é', 'e'},
            {'è', 'e'},
            {'ê', 'e'},
            {'ë', 'e'},
            {'í', 'i'},
            {'ì', 'i'},
            {'î', 'i'},
            {'ï', 'i'},
            {'ó', 'o'},
            {'ò', 'o'},
            {'õ', 'o'},
            {'ô', 'o'},
            {'ö', 'o'},
            {'ú', 'u'},
            {'ù', 'u'},
            {'û', 'u'},
            {'ü', 'u'},
            {'ç', 'c'},
            {'ñ', 'n'},
            {':', null},
            {'-', null},
            {'º', null},
            {'\'', null},
            {'\\', null }
        };

        /// <summary>
        /// Transforma o caracter especial para a padrão sem acentuação, fazendo o tradução case sensitive
        /// </summary>
        /// <param name="caracter">Caracter a ser traduzido</param>
        /// <returns>Caracter correspondente</returns>
        private static char? TratarCaracterEspecial(char caracter) =>
            char.IsLower(caracter) ?
            _simbolosEspeciais[caracter] :
            _simbolosEspeciais[caracter.ToString().ToLower()[0]]?.ToString().ToUpper()[0];

        /// <summary>
        /// Efetua a abreviação da string informada, abreviando o primeiro caracter de cada palavra e mantendo o texto até o alcance de seu limite
        /// </summary>
        /// <param name="frase">Frase a ter suas palavras abreviadas</param>
        /// <param name="maximoCaracteres">Máximo de caracteres do retorno (opcional)</param>
        /// <returns>String contendo a resolução</returns>
        public static string AbreviarPrimeiroCaracterPorPalavra(string frase, int maximoCaracteres = 10)
        {
            // Takes the first letter of each word after removing accents, e.g. "São Paulo Ltda"
            // gives "SPL", then cuts to maximoCaracteres.
            var retorno = new string(RemoverAcentos(frase).Split(new[] { ' ', '-', '.', ':', ',', '&' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p[0]).ToArray());

            return retorno.Length <= maximoCaracteres ? retorno : retorno.Substring(0, maximoCaracteres);
        }

        /// <summary>
        /// Remove os acentos de palavras e remove espaços duplicados
        /// </summary>
        /// <param name="texto">Texto a ser formatado</param>
        /// <param name="ignorarCaracteres">Caracteres a serem ignorados na formatação</param>
        /// <returns>Texto sem acentuação e espaços duplicados</returns>
        public static string RemoverAcentos(string texto, char[] ignorarCaracteres = null)
        {
            // Null input gives an empty string.
            string textoSemAcentos = "";

            // Text is trimmed first; characters listed in ignorarCaracteres are kept as they are,
            // compared in lower case.
            texto?.Trim().ToList().ForEach(x =>
            textoSemAcentos += !(ignorarCaracteres != null && ignorarCaracteres.Contains(x.ToString().ToLower()[0])) && _simbolosEspeciais.Keys.Contains(x.ToString().ToLower()[0]) ?
            TratarCaracterEspecial(x).ToString() : x.ToString());

            // Runs of two or more spaces collapse into one.
            return SubtituirMultiplosEspacos(textoSemAcentos);
        }

        /// <summary>
        /// Recupera o texto formatado sem múltiplos espaços entre as palavras
        /// </summary>
        /// <param name="texto">Texto a ser tratado</param>
        /// <returns>Texto formatado</returns>
        public static string SubtituirMultiplosEspacos(this string texto)
        {
            var options = RegexOptions.None;

            // Only spaces are collapsed; tabs and line breaks are kept.
            var regex = new Regex("[ ]{2,}", options);

            return regex.Replace(texto, " ");
        }

        /// <summary>
        /// Converte array de byte para string hexadecimal
        /// </summary>
        /// <param name="dados">Dados a serem convertidos</param>
        /// <returns>Texto convertido</returns>
        public static string ConverterArrayByteStringHexadecimal(byte[] dados)
        {
            // Each byte uses two hex digits, so 0x0A becomes "0A".
            string textoConvertido = "0x";

            dados.ToList().ForEach(x => textoConvertido += x.ToString("X2"));

            return textoConvertido;
        }

        /// <summary>
        /// Recupera o texto com o valor do campo específico atualizado
        /// </summary>
        /// <param name="novoValor">Novo valor a ser substituído</param>
        /// <param name="textoOriginal">Texto de origem</param>
        /// <param name="campoPesquisado">Campo a ser pesquisado</param>
        /// <returns>Texto formatado</returns>
        public static string AtualizarValorEmTextoDeCampoEspecifico(double novoValor, string textoOriginal, string campoPesquisado)
        {
            // With a culture using "." for thousands and "," for decimals, 1234.5 becomes "R$
            // 1234.50".
            string retornoAdicionar =
                $"{campoPesquisado} R$ {novoValor.ToString("N2", new CultureInfo("pt-BR"))}"
                    .Replace(".", "")
                    .Replace(",", ".");

            int indiceProcura = textoOriginal.IndexOf(campoPesquisado);

            // When the field is absent, the formatted field and value are appended at the end.
            if (indiceProcura == -1)
            {
                return textoOriginal + retornoAdicionar;
            }

            int valoresRestantes = textoOriginal.Length - indiceProcura;

            // The first number after the field name is taken, e.g. "Total R$ 10.50" gives "10.50".
            Match strNumero = Regex.Match(textoOriginal.Substring(indiceProcura, valoresRestantes), @"[0-9]+(\.[0-9]+)?");
            if (!strNumero.Success)
            {
                return textoOriginal.Insert(indiceProcura + campoPesquisado.Length, retornoAdicionar.Substring(campoPesquisado.Length));
            }
            // Only that occurrence of the number is replaced, using novoValor with two decimals.
            int indiceNumero = indiceProcura + strNumero.Index;
            return textoOriginal.Remove(indiceNumero, strNumero.Length).Insert(indiceNumero, novoValor.ToString("F2", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Recupera apenas os números contidos no texto
        /// </summary>
        /// <param name="dado">Texto a ser pesquisado</param>
        /// <returns>Números contidos no texto</returns>
        public static int SomenteNumeros(this object dado)
        {
            // Null or blank input returns 0.
            if (dado == null || string.IsNullOrWhiteSpace(dado.ToString()))
            {
                return 0;
            }

            var result = new Regex(@"[^\d]").Replace(dado.ToString(), "");

            // Digits are joined and parsed as int, so more than ten digits (a 14-digit CNPJ) throw
            // OverflowException.
            return !string.IsNullOrEmpty(result) ? Convert.ToInt32(result) : 0;
        }

        /// <summary>
        /// Recupera apenas as letras e os números contidos no texto
        /// </summary>
        /// <param name="dado">Texto a ser pesquisado</param>
        /// <returns>Letras e números contidos no texto</returns>
        public static string RetornarApenasTexto<T>(T dado)
        {
            // Keeps only ASCII letters and digits; accented letters are dropped.
            return new Regex(@"[^\da-zA-Z]").Replace(dado.ToString(), "");
        }

        /// <summary>
        /// Remove a máscara de cpf ou cnpj
        /// </summary>
        /// <param name="cpfCnpj">Cpf ou cnpj</param>
        /// <returns>Texto formatado</returns>
        public static string RemoverFormatacaoCnpjCpf(string cpfCnpj)
        {
            // Removes only ".", "-" and "/"; spaces and other characters remain.
            return cpfCnpj.Replace(".", string.Empty).Replace("-", string.Empty).Replace("/", string.Empty);
        }

        /// <summary>
        /// Formata o texto como cnpj = 00.000.000/0000-00
        /// </summary>
        /// <param name="cnpj">Cnpj sem máscara</param>
        /// <returns>Texto formatado</returns>
        public static string FormatarCnpj(string cnpj)
        {
            // The input must be only digits; leading zeros are restored by the format, e.g. "191"
            // gives "00.000.000/0001-91".
            return Convert.ToUInt64(cnpj).ToString(@"00\.000\.000\/0000\-00");
        }

        /// <summary>
        /// Formata o texto para cpf
        /// </summary>
        /// <param name="cpf">Cpf sem máscara</param>
        /// <returns>Texto formatado</returns>
        public static string FormatarCpf(string cpf)
        {
            // The input must be only digits; leading zeros are restored, e.g. "191" gives
            // "000.000.001-91".
            return Convert.ToUInt64(cpf).ToString(@"000\.000\.000\-00");
        }

        /// <summary>
        /// Remove os números do texto
        /// </summary>
        /// <param name="dados">Texto</param>
        /// <returns>Texto sem numeros</returns>
        public static string RemoverNumeros(string dados)
        {
            return new string(dados.Where(x => !char.IsNumber(x)).ToArray());
        }

        /// <summary>
        /// Informa o valor do texto conforme o tamanho
        /// </summary>
        /// <param name="texto">Texto informado</param>
        /// <param name="inicio">Inicio</param>
        /// <param name="fim">Fim</param>
        /// <returns>Texto formatado</returns>
        public static string RetornarTamanhoEspecifico(string texto, int inicio, int fim)
        {
            // Text shorter than fim is returned unchanged.
            if (string.IsNullOrEmpty(texto) || texto.Length < fim)
            {
                return texto;
            }

            // fim is passed as the length of the substring, counted from inicio.
            return texto.Substring(inicio, fim);
        }

        /// <summary>
        /// Método para distribuir de forma proporcional os valores da lista de decimais
        /// </summary>
        /// <param name="totalRateio">Total a rateiar</param>
        /// <param name="valores">Dados a serem rateados</param>
        /// <param name="isArredondamento">Indicar se será efetuado arredondamento dos valores</param>
        /// <param name="casasDecimal">Casa decimais</param>
        /// <param name="adicionarRestanteNaPrimeiraParcela">Adicionar diferença da distribuição na ultima ou primeira parcela</param>
        /// <returns>Lista informada com os valores distribuídos</returns>
        public static List<decimal> DistribuirProporcionalmente(decimal totalRateio, IEnumerable<decimal> valores, bool isArredondamento = false, int casasDecimal = 2, bool adicionarRestanteNaPrimeiraParcela = false)
        {
            // An empty list sums to 0 and returns an empty list.
            decimal valorTotal = valores.Sum();

            // A zero total would divide by zero, so every share becomes 0.
            if (valorTotal == 0)
            {
                return valores.Select(x => 0m).ToList();
            }

            // Each share is totalRateio times its weight over the sum.
            var distribuicaoParcela = valores.Select(x => totalRateio * x / valorTotal).ToList();

            if (isArredondamento)
            {
                distribuicaoParcela = distribuicaoParcela.Select(x => Math.Round(x, casasDecimal)).ToList();
            }

            // The difference goes to one share so the result always sums to totalRateio, e.g. 100
            // over 1, 1, 1 rounded to 2 places gives 33.33 each and the last becomes 33.34.
            decimal distribuicaoTotal = distribuicaoParcela.Sum();
            var restanteDistribuicao = totalRateio - distribuicaoTotal;

            if (restanteDistribuicao != 0)
            {
                var indexUltimaParcela = adicionarRestanteNaPrimeiraParcela ? 0 : distribuicaoParcela.Count - 1;
                distribuicaoParcela[indexUltimaParcela] += restanteDistribuicao;
            }

            return distribuicaoParcela;
        }

        /// <summary>
        /// Método para calcular o valor de uma regra de cálculo em format sql e seus atributos, deve se informar como
        /// atributos da regra de cálculo os atributos alvos e deve ser informado o nome do atributo de referencia
        /// com o caracter '@' na frente do atributo concatenado para ser trocado pelo seu respectivo valor
        /// </summary>
        /// <param name="dadosRegra">Dados da regra</param>
        /// <param name="regraCalculo">Regra de cálculo</param>
        /// <returns>Valor calculado</returns>
        public static decimal CalcularPorRegra<T>(this T dadosRegra, string regraCalculo) where T : class
        {
            // A null object has no values to substitute, so it is rejected.
            if (dadosRegra == null)
            {
                throw new ArgumentNullException(nameof(dadosRegra), "Os dados da regra de cálculo não podem ser nulos.");
            }

            string expressaoCalculo = regraCalculo;

            // Only properties with a linq2db Column name are substituted, using "@" plus that
            // name.
            foreach (var property in typeof(T).GetProperties())
            {
                var columnAttribute = property.GetCustomAttribute<ColumnAttribute>();
                if (columnAttribute?.Name != null)
                {
                    string columnName = columnAttribute.Name;
                    // \b keeps "@Valor" from matching the start of "@ValorTotal".
                    string wholeNamePattern = $@"@{columnName}\b";
                    var value = property.GetValue(dadosRegra)?.ToString();

                    // Null or empty values leave the placeholder in the expression, which then
                    // fails to compute.
                    if (!string.IsNullOrEmpty(value) && expressaoCalculo.Contains($"@{columnName}"))
                    {
                        expressaoCalculo = Regex.Replace(expressaoCalculo, wholeNamePattern, value);
                    }
                }
            }

            // DataTable.Compute reads decimals with ".", so commas from culture-formatted values
            // are turned into dots.
            expressaoCalculo = expressaoCalculo.Replace(',', '.');

            try
            {
                // The expression is evaluated with DataTable expression syntax.
                return Convert.ToDecimal(new System.Data.DataTable().Compute(expressaoCalculo, string.Empty));
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException($"Erro ao calcular a expressão: '{expressaoCalculo}'", ex);
            }
        }

        /// <summary>
        /// Método auxiliar para adicionar o preenchimento de zeros no lado direito
        /// </summary>
        /// <param name="texto">Texto a ser adicionado</param>
        /// <param name="tamanho">Tamanho total do texto</param>
        /// <returns>Texto formatado</returns>
        public static string PreencherComZerosADireita(this string texto, int tamanho) => texto.PadRight(tamanho, '0').ToString();

        /// <summary>
        /// Método auxiliar para adicionar o preenchimento de zeros no lado esquerdo
        /// </summary>
        /// <param name="texto">Texto a ser adicionado</param>
        /// <param name="tamanho">Tamanho total do texto</param>
        /// <returns>Texto formatado</returns>
        public static string PreencherComZerosAEsquerda(this string texto, int tamanho) => texto.PadLeft(tamanho, '0').ToString();

        /// <summary>
        /// Decodes base64, decompresses GZip and reads the result as UTF-8.
        /// </summary>
        public static string DecompressGZipBase64(string texto)
        {
            var gZipBuffer = Convert.FromBase64String(texto);
            using (var memoryStream = new MemoryStream(gZipBuffer))
            {
                using (GZipStream gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
                {
                    int IDataBufferSize = 4096;

                    var buffer = new byte[IDataBufferSize];

                    using (var outputStream = new MemoryStream())
                    {
                        int bytesRead;
                        do
                        {
                            // Reads in 4096-byte blocks until the stream returns 0.
                            bytesRead = gZipStream.Read(buffer, 0, IDataBufferSize);
                            if (bytesRead > 0)
                            {
                                outputStream.Write(buffer, 0, bytesRead);
                            }
                        }
                        while (bytesRead > 0);

                        gZipBuffer = outputStream.ToArray();
                    }
                }
            }

            return Encoding.UTF8.GetString(gZipBuffer);
        }

        /// <summary>
        /// Verificar se um texto é GZip base64
        /// </summary>
        /// <param name="texto">Texto com os dados</param>
        /// <returns>Se um texto é GZip base64</returns>
        public static bool IsGZipBase64(string texto)
        {
            if (string.IsNullOrWhiteSpace(texto))
            {
                return false;
            }

            // Base64 of a GZip header always starts with "H4sI"; only the prefix is checked, not
            // the full content.
            return texto.StartsWith("H4sI");
        }
    }
}
