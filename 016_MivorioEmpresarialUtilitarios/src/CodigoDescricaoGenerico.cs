/*
 * General helpers that do not depend on each other: a code/description pair, a recursive WinForms
 * control search by exact type, card-brand detection by regular expression, two text-file loggers,
 * a modulo-11 check digit, XML value lookup, reflection-based mapping between objects and
 * DataTable/DataRow, two decimal rounding routines and a CSV reader. Within UtilitarioObjeto,
 * ConstruirDataTable takes its schema from CriarDataTable, and ParaObjeto resolves properties
 * through ObtemPropriedade and converts values through ChangeType. The only state shared across
 * calls is the fixed developer log path, which GerarLogDev trims through AjustarTamanhoArquivo
 * before each write.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Mivorio.Empresarial.Utilitarios
{
    /// <summary>
    /// Plain pair of an integer code and a text; the parameterless constructor leaves Codigo at 0
    /// and Descricao null.
    /// </summary>
    public class CodigoDescricaoGenerico
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public CodigoDescricaoGenerico() { }

        public CodigoDescricaoGenerico(int codigo, string descricao)
        {
            this.Codigo = codigo;
            this.Descricao = descricao;
        }
    }

    public class BuscarControles
    {
        /// <summary>
        /// Recurses into every child first, then appends the direct children, so deeper matches
        /// come before shallower ones; the starting control itself is never returned, and GetType()
        /// == type matches the exact type only, not subclasses.
        /// </summary>
        public IEnumerable<System.Windows.Forms.Control> Buscar(System.Windows.Forms.Control control, Type type)
        {
            var controls = control.Controls.Cast<System.Windows.Forms.Control>();
            return controls.SelectMany(ctrl => Buscar(ctrl, type))
                .Concat(controls)
                .Where(c => c.GetType() == type);
        }
    }

    public class CartaoUtilitario
    {
        private string NumeroCartao { get; set; }
        private List<KeyValuePair<string, string>> RegrasRegex { get; set; }

        /// <summary>
        /// A null number is rejected at construction, so BuscarBandeira never runs Regex.IsMatch on
        /// null; the rule list is built once per instance.
        /// </summary>
        public CartaoUtilitario(string numeroCartao)
        {
            NumeroCartao = numeroCartao ?? throw new Excecoes.CartaoUtilitarioExcecao("O número do cartão não pode ser nulo!");
            RegrasRegex = CarregarRegras();
        }

        private List<KeyValuePair<string, string>> CarregarRegras()
        {
            // Order matters: BuscarBandeira returns the first pattern that matches, so a number
            // fitting several patterns gets the earlier brand; Elo is anchored only at the start,
            // so any length after its prefixes matches.
            return new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string> ("Visa", @"^4\d{12}(\d{3})?$"),
                new KeyValuePair<string, string> ("MasterCard",@"^(5[1-5]\d{4}|677189)\d{10}$"),
                new KeyValuePair<string, string> ("Elo",@"^(?:4011|438935|45(1416|76)|50(4175|6699|67|90[4-7])|63(6297|6368))"),
                new KeyValuePair<string, string> ("Amex",@"^3[47]\d{13}$"),
                new KeyValuePair<string, string> ("HiperCard",@"^(606282\d{10}(\d{3})?)|(3841\d{15})$"),
                new KeyValuePair<string, string> ("Maestro",@"^(?:5[0678]\d\d|6304|6390|67\d\d)\d{8,15}$")
            };
        }

        /// <summary>
        /// Tries the rules in list order and returns the brand name of the first match; if none
        /// matches it throws instead of returning null.
        /// </summary>
        public string BuscarBandeira()
        {
            foreach (var item in RegrasRegex)
            {
                if (System.Text.RegularExpressions.Regex.IsMatch(NumeroCartao, item.Value))
                    return item.Key;
            }
            throw new Excecoes.CartaoUtilitarioExcecao("Não foi possível encontrar a bandeira!");
        }
    }

    public static class UtilitarioLogger
    {
        /// <summary>
        /// Size above which AjustarTamanhoArquivo drops lines before the next developer log entry
        /// is written.
        /// </summary>
        private const int TAMANHO_MAXIMO = 10 * 1024 * 1024; // 10 MB
        private static readonly string CaminhoLogDev =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogsDev", "log.txt");

        /// <summary>
        /// Appends one timestamped line to diretorio\nomeArquivo, creating the folder if needed;
        /// blank arguments or any I/O exception give false instead of throwing.
        /// </summary>
        public static bool Gerar(string mensagem, string diretorio, string nomeArquivo)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(mensagem) || string.IsNullOrWhiteSpace(diretorio) || string.IsNullOrWhiteSpace(nomeArquivo))
                {
                    return false;
                }

                string caminho = diretorio + @"\" + nomeArquivo;

                if (!Directory.Exists(diretorio))
                    Directory.CreateDirectory(diretorio);

                // The time uses a 12-hour clock with an AM/PM marker and no date.
                string texto = string.Format("[{0:h:mm:ss tt}] {1}", DateTime.Now, mensagem);
                File.AppendAllText(caminho, texto + Environment.NewLine);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes a dated entry, followed by the message and inner-exception chain of ex if given,
        /// to LogsDev\log.txt under the application base folder, placing the newest entry at the
        /// top of the file.
        /// </summary>
        public static void GerarLogDev(string mensagem, Exception ex = null)
        {
            try
            {
                string pasta = Path.GetDirectoryName(CaminhoLogDev);
                if (!Directory.Exists(pasta))
                    Directory.CreateDirectory(pasta);

                // Trimming runs before the new entry is added, so the new entry is never cut.
                AjustarTamanhoArquivo();

                var sb = new System.Text.StringBuilder();
                sb.Append($"{DateTime.Now:dd/MM/yyyy HH:mm:ss} - {mensagem}{Environment.NewLine}");
                sb.Append("------------------------------------------------------" + Environment.NewLine);

                // Loop pelas exceções aninhadas
                if (ex != null)
                {
                    sb.Append($"Exceção: {ex.Message}" + Environment.NewLine + $"Stack Trace: {ex.StackTrace}" + Environment.NewLine);

                    var exceptionInterna = ex.InnerException;
                    while (exceptionInterna != null)
                    {
                        sb.Append($"Inner Exception: {exceptionInterna.Message}" + Environment.NewLine + $"Stack Trace: {exceptionInterna.StackTrace}" + Environment.NewLine);
                        exceptionInterna = exceptionInterna.InnerException;
                    }
                }

                // The whole old file is read and rewritten after the new text, which keeps
                // newest-first order at the cost of rewriting the file on every call.
                if (File.Exists(CaminhoLogDev))
                {
                    string conteudoAntigo = File.ReadAllText(CaminhoLogDev);
                    File.WriteAllText(CaminhoLogDev, sb.ToString() + conteudoAntigo);
                }
                else
                {
                    File.WriteAllText(CaminhoLogDev, sb.ToString());
                }
            }
            catch (Exception ex2)
            {
                // Any failure is rethrown as a plain Exception carrying only the original message,
                // not the original exception as inner exception.
                throw new Exception("Erro ao gravar o arquivo de log: " + ex2.Message);
            }
        }
        /// <summary>
        /// Since entries are prepended, the last lines are the oldest; once the file exceeds 10 MB,
        /// the last tenth of its lines (integer division) is removed.
        /// </summary>
        private static void AjustarTamanhoArquivo()
        {
            var info = new FileInfo(CaminhoLogDev);
            if (info.Exists && info.Length > TAMANHO_MAXIMO)
            {
                // descarta as últimas 10% linhas do arquivo (as mais antigas)
                var linhas = File.ReadAllLines(CaminhoLogDev);
                // Example: 1000 lines keep the first 900; with fewer than 10 lines, Length / 10 is
                // 0 and nothing is removed.
                if (linhas.Length > 0)
                    File.WriteAllLines(CaminhoLogDev, linhas.Take(linhas.Length - (linhas.Length / 10)));
            }
        }
    }

    public class UtilitarioMath
    {
        /// <summary>
        /// Weights the digits from right to left with 2, 3, ... up to pesoMaximo, then starts over
        /// at 2. Example "123": 3×2 + 2×3 + 1×4 = 16, 16 % 11 = 5, result 11 − 5 = 6. Characters
        /// are taken as char − '0' without checking, so non-digits add odd values.
        /// </summary>
        public static int CalcularMod11(string baseCalculo, int pesoMaximo = 9)
        {
            int soma = 0,
            peso = 2;

            for (int i = baseCalculo.Length - 1; i >= 0; i--)
            {
                soma += (baseCalculo[i] - '0') * peso++;
                if (peso > pesoMaximo) peso = 2;
            }
            int resto = soma % 11;
            // A remainder of 0 or 1 would give 11 or 10, which are not single digits, so those
            // cases return 0.
            if (resto >= 2) return 11 - resto;
            return 0;
        }
    }

    public static class UtilitarioXml
    {

        /// <summary>
        /// Segments of caminho are looked up beneath the root element, so the root name is not part
        /// of the path: "cliente/nome" reads root → cliente → nome. Each segment takes the first
        /// child with that name in the root's namespace; a missing segment returns null.
        /// </summary>
        public static string ObterValor(string caminhoArquivo, string caminho)
        {
            if (!File.Exists(caminhoArquivo))
                throw new FileNotFoundException("Arquivo XML não encontrado.", caminhoArquivo);

            var xmlDoc = System.Xml.Linq.XDocument.Load(caminhoArquivo);

            // Pegar o namespace corretamente (XDocument já contém a raiz correta)
            var ns = xmlDoc.Root?.Name.Namespace ?? (System.Xml.Linq.XNamespace)"";

            // Navegar pelo caminho fornecido (ex: Pedido/cliente/nome)
            var elemento = xmlDoc.Root;
            // Once a segment is missing, elemento becomes null and the next iteration returns
            // null; a missing last segment reaches the final line as null.
            foreach (var parte in caminho.Split('/'))
            {
                if (elemento == null) return null;
                elemento = elemento.Element(ns + parte);
            }

            // XElement.Value joins all descendant text, so a non-leaf element returns its
            // children's text run together.
            return elemento?.Value;
        }

        /// <summary>
        /// XDocument.Load reads the whole stream before the using block disposes it, so the
        /// returned document does not depend on the stream.
        /// </summary>
        public static System.Xml.Linq.XDocument CarregarXmlDeBytes(byte[] xml)
        {
            using (var ms = new MemoryStream(xml))
            {
                return System.Xml.Linq.XDocument.Load(ms);
            }
        }
    }

    public static class UtilitarioObjeto
    {
        /// <summary>
        /// Converte uma lista de um objeto generico T em um DataTable.
        /// </summary>
        /// <typeparam name="T">Tipo genérico de objeto da lista.</typeparam>
        /// <param name="listaItens">lista com os itens.</param>
        /// <param name="tipoEntidade">typeof(T)</param>
        /// <param name="filtros">List com os nomes das colunas a utilizar.</param>
        /// <returns>DataTable com os registros da lista.</returns>
        public static DataTable ConstruirDataTable<T>(List<T> listaItens, Type tipoEntidade, List<string> filtros)
        {
            // Columns and cell values are limited to property names listed in filtros; names that
            // match no property are ignored.
            DataTable tabela = CriarDataTable(tipoEntidade, filtros);
            var entidades = System.ComponentModel.TypeDescriptor.GetProperties(tipoEntidade);

            foreach (T item in listaItens)
            {
                DataRow row = tabela.NewRow();

                foreach (System.ComponentModel.PropertyDescriptor entidade in entidades)
                {
                    if (filtros.Contains(entidade.Name))
                    {
                        // Null property values become DBNull, since DataRow does not accept null.
                        row[entidade.Name] = entidade.GetValue(item) ?? DBNull.Value;
                    }
                }

                tabela.Rows.Add(row);
            }

            return tabela;
        }

        /// <summary>
        /// Faz a comparação dos valores entre os objetos.
        /// </summary>
        /// <param name="objetoAntigo">Objeto antigo.</param>
        /// <param name="objetoNovo">Objeto novo.</param>
        /// <param name="tipoEntidade">typeof(T) das entidades.</param>
        /// <param name="divergencia">Variavel inicial para sinalizar a se existe divergencia.</param>
        /// <returns>Se os objetos possuem valores diferentes entre si.</returns>
        public static bool CompararValorObjetos(dynamic objetoAntigo, dynamic objetoNovo, Type tipoEntidade, bool divergencia = true)
        {
            // Walks the properties in descriptor order and stops at the first one reported
            // divergent. With no properties the loop never runs and the incoming divergencia, true
            // by default, is returned unchanged.
            var descritor = System.ComponentModel.TypeDescriptor.GetProperties(tipoEntidade);

            foreach (System.ComponentModel.PropertyDescriptor propriedadeObj in descritor)
            {
                // Properties with more than one child property are compared by recursing with the
                // child component type; others are compared directly by their returned values.
                divergencia = (propriedadeObj.GetChildProperties().Count > 1
                                ? CompararValorObjetos(propriedadeObj.GetValue(objetoNovo), propriedadeObj.GetValue(objetoAntigo),
                                                       propriedadeObj.GetChildProperties()[0].ComponentType, divergencia)
                                : (propriedadeObj.GetValue(objetoNovo) != propriedadeObj.GetValue(objetoAntigo)));
                if (divergencia) break;
            }

            return divergencia;
        }

        /// <summary>
        /// Converte um objeto DataRow em um objeto do tipo parametrizado.
        /// </summary>
        /// <typeparam name="T">Tipo de entidade ou classe a converter.</typeparam>
        /// <param name="linha">DataRow a converter.</param>
        /// <returns>objeto do tipo parametrizado.</returns>
        public static T ParaObjeto<T>(this DataRow linha) where T : new()
        {
            // The type needs a parameterless constructor; properties with no matching column keep
            // their default values.
            T item = new T();

            foreach (DataColumn coluna in linha.Table.Columns)
            {
                PropertyInfo propriedade = ObtemPropriedade(typeof(T), coluna.ColumnName);

                // Columns with no matching property, DBNull cells and cells whose text is exactly
                // "NULL" are skipped, leaving the property at its default.
                if (propriedade == null || linha[coluna] == DBNull.Value || linha[coluna].ToString() == "NULL")
                {
                    continue;
                }

                // Values go through ChangeType so a column type that differs from the property
                // type, e.g. long into int?, is converted with Convert.ChangeType, which throws if
                // no conversion exists.
                propriedade.SetValue(item, ChangeType(linha[coluna], propriedade.PropertyType), null);
            }

            return item;
        }

        /// <summary>
        /// Busca a referencia a uma propriedade em um tipo de classe.
        /// </summary>
        /// <param name="type">Tipo da classe a pesquisar</param>
        /// <param name="attributeName">Nome da propriedade a buscar ou o DisplayName dela.</param>
        /// <returns>Referencia à propriedade.</returns>
        public static PropertyInfo ObtemPropriedade(this Type type, string attributeName)
        {
            // Exact public property name first; only if that fails are DisplayAttribute names
            // searched.
            PropertyInfo propertyInfo = type.GetProperty(attributeName);

            if (propertyInfo != null)
            {
                return propertyInfo;
            }

            // Picks the first property whose DisplayAttribute.Name equals attributeName; returns
            // null if none does.
            return type.GetProperties().Where(p => p.IsDefined(typeof(System.ComponentModel.DataAnnotations.DisplayAttribute), false)
                            && p.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.DisplayAttribute), false)
                                .Cast<System.ComponentModel.DataAnnotations.DisplayAttribute>().Single().Name == attributeName)
                       .FirstOrDefault();
        }

        /// <summary>
        /// Troca o tipo de uma propriedade.
        /// </summary>
        /// <param name="valor">Valor a ser alterado.</param>
        /// <param name="tipo">Tipo de classe para alterar a propriedade.</param>
        /// <returns>objeto do tipo passado por parametro</returns>
        public static object ChangeType(object valor, Type tipo)
        {
            // For Nullable<T>, null stays null and other values are converted to T, because
            // Convert.ChangeType cannot target Nullable<T> directly.
            if (tipo.IsGenericType && tipo.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                if (valor == null)
                {
                    return null;
                }

                return Convert.ChangeType(valor, Nullable.GetUnderlyingType(tipo));
            }

            return Convert.ChangeType(valor, tipo);
        }

        /// <summary>
        /// Wraps one value in a new single-element list.
        /// </summary>
        public static List<T> ConverterParaLista<T>(this T objeto)
        {
            return new List<T>() { objeto };
        }

        /// <summary>
        /// Cria e retorna uma DataTable a partir de uma entidade.
        /// </summary>
        /// <param name="entType">typeof(entidadeT)</param>
        /// <param name="filtros">List com os nomes das colunas a utilizar</param>
        /// <returns>DataTable com a mesma estrutura da entidade.</returns>
        private static DataTable CriarDataTable(Type entType, List<string> filtros)
        {
            // The table is named after the type; only properties listed in filtros become columns,
            // in descriptor order.
            DataTable tabela = new DataTable(entType.Name);

            try
            {
                var entidades = System.ComponentModel.TypeDescriptor.GetProperties(entType);

                foreach (System.ComponentModel.PropertyDescriptor entidade in entidades)
                {
                    if (filtros.Contains(entidade.Name))
                    {
                        if (entidade.PropertyType.IsGenericType && entidade.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                        {
                            // DataColumn cannot have a Nullable<T> type, so the underlying T is
                            // used and nulls are stored as DBNull.
                            tabela.Columns.Add(entidade.Name, entidade.PropertyType.GetGenericArguments()[0]);
                        }
                        else
                        {
                            tabela.Columns.Add(entidade.Name, entidade.PropertyType);
                        }
                    }
                }

                return tabela;
            }
            catch (Exception)
            {
                // On any exception the table is returned with whatever columns were added before
                // the failure.
                return tabela;
            }
        }
    }

    public class RegrasCalculo
    {
        public decimal ArredondamentoAbnt(decimal valor, int casasDecimais)
        {
            // Works on the pt-BR text of the value, where the comma separates decimals; integers
            // and values with no more decimals than casasDecimais come back unchanged.
            string valorAsString = valor.ToString(new System.Globalization.CultureInfo("pt-BR"));
            if (valorAsString.IndexOf(",") < 0)
                return valor;
            string valorPosVirgula = valorAsString.Substring(valorAsString.IndexOf(",") + 1);

            if (valorPosVirgula.Length <= casasDecimais)
                return valor;

            // casaDecimal is the first digit after the comma, whatever casasDecimais is;
            // ultimoDigito5Decimais is the last digit of the G29 text, which drops trailing zeros;
            // terceiraCasaDecimal is the last digit of the pt-BR text, which keeps them.
            int casaDecimal = Convert.ToInt32(valorPosVirgula.Substring(0, 1));
            int ultimoDigito5Decimais = Convert.ToInt32(valor.ToString("G29").Substring(valor.ToString("G29").Length - 1, 1));
            int terceiraCasaDecimal = Convert.ToInt32(valorAsString.Substring(valorAsString.Length - 1, 1));

            // resultado is the value truncated to casasDecimais digits, e.g. 2.645 with 2 places
            // gives 2.64.
            decimal resultado = decimal.Parse(valorAsString.Split(',')[0] + "," + valorPosVirgula.Remove(casasDecimais), new System.Globalization.CultureInfo("pt-BR"));

            // When the last digit is 5 or the scaled text ends in 0, the parity of casaDecimal
            // decides: 2.645 (6) returns 2.64, 2.345 (3) rounds to 2.35, while 5 or 0 fall through
            // to the next test.
            if (ultimoDigito5Decimais == 5 || terceiraCasaDecimal == 0)
            {
                var retorna2Casas = new List<string>() { "2", "4", "6", "8" };
                var retorna3Casas = new List<string>() { "1", "3", "7", "9" };

                if (retorna2Casas.Contains(casaDecimal.ToString()))
                    return resultado;
                else if (retorna3Casas.Contains(casaDecimal.ToString()))
                    return Math.Round(valor, casasDecimais, MidpointRounding.AwayFromZero);
            }

            // Example 2.545: casaDecimal 5 matched neither list, the last digit is 5 and not 0, so
            // it is rounded away from zero to 2.55.
            if (ultimoDigito5Decimais >= 5 || terceiraCasaDecimal >= 5)
            {
                if (terceiraCasaDecimal == 0)
                    return resultado;
                else if (terceiraCasaDecimal != 0)
                    return Math.Round(valor, casasDecimais, MidpointRounding.AwayFromZero);
            }
            else if (ultimoDigito5Decimais == terceiraCasaDecimal)
                return Math.Round(valor, casasDecimais, MidpointRounding.AwayFromZero);

            // Remaining cases with a last digit below 5, e.g. 2.341, return the truncated 2.34.
            if (terceiraCasaDecimal < 5)
                return resultado;

            return valor;
        }

        public static decimal ArredondamentoAbnt2(decimal valor, int casasDecimais)
        {
            // Invariant text uses '.', so the split gives the integer part (with any minus sign)
            // and the decimal digits, which keep trailing zeros from the decimal's scale.
            string valorAsString = valor.ToString(System.Globalization.CultureInfo.InvariantCulture);
            string[] partes = valorAsString.Split('.');

            string parteInteira = partes[0];
            string parteDecimal = partes.Length > 1 ? partes[1] : "0";

            // Se não há dígitos extras, retorna o próprio valor
            if (parteDecimal.Length <= casasDecimais)
                return valor;

            // casasDecimais must be at least 1; with 0 this would index position −1 and throw.
            int digitoDecimal = int.Parse(parteDecimal[casasDecimais - 1].ToString()); // Última casa decimal desejada
            int digitoExtra = int.Parse(parteDecimal[casasDecimais].ToString());       // A casa extra

            // Examples with 2 places: 2.344 gives 2.34 (extra digit 4); 2.345 gives 2.34 (extra 5,
            // kept digit 4 even, nothing after); 2.3451 gives 2.35 (digits after the 5); 2.355
            // gives 2.36 (kept digit odd); −2.345 gives −2.34 because truncation keeps the sign.
            decimal resultadoTruncado = decimal.Parse(parteInteira + "." + parteDecimal.Substring(0, casasDecimais), System.Globalization.CultureInfo.InvariantCulture);

            // 🎯 Regra ABNT: Se o dígito extra for menor que 5, o número permanece igual
            if (digitoExtra < 5)
                return resultadoTruncado;

            // 🎯 Se o dígito extra for 5 e o dígito anterior for PAR, o número permanece igual
            if (digitoExtra == 5 && digitoDecimal % 2 == 0 && parteDecimal.Substring(casasDecimais + 1).TrimEnd('0').Length == 0)
                return resultadoTruncado;

            // 🎯 Se o dígito extra for 5 e o dígito anterior for ÍMPAR, ou se o dígito extra for maior que 5, arredonda para cima
            return Math.Round(valor, casasDecimais, MidpointRounding.AwayFromZero);
        }
    }

    public static class UtilitarioCsv
    {
        /// <summary>
        /// Reads the file line by line, skipping the first line by default, and builds one T per
        /// line by handing its split columns to ValidaDadosPropriedades.
        /// </summary>
        public static List<T> LerArquivo<T>(string nomeArquivo, bool ignorarHeader = true, char separador = ';')
            where T : ValidacaoPropriedadeBase, new()
        {
            try
            {
                List<T> lista = new List<T>();

                using (StreamReader reader = new StreamReader(nomeArquivo))
                {
                    if (ignorarHeader)
                    {
                        reader.ReadLine();
                    }

                    string linha = string.Empty;
                    while ((linha = reader.ReadLine()) != null)
                    {
                        T novoValor = new T();
                        // A line without the chosen separator is split on commas instead; a line
                        // with neither yields one column holding the whole line, and an empty line
                        // yields one empty column.
                        string[] colunas = linha.Contains(separador.ToString()) ? linha.Split(separador) : linha.Split(',');

                        novoValor.ValidaDadosPropriedades(colunas);
                        lista.Add(novoValor);
                    }
                }

                return lista;
            }
            catch (Exception ex)
            {
                // Any failure, including a missing file, is rethrown as a plain Exception with
                // only the original message.
                throw new Exception(ex.Message);
            }
        }
    }
}
