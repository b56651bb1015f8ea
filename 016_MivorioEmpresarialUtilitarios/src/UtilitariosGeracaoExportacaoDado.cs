namespace Mivorio.Empresarial.Utilitarios
{
    using ClosedXML.Excel;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Classe auxiliar criada para a exportação
    /// de um objeto para os respectivos arquivos
    /// suportados pelo utilitário.
    /// </summary>
    public static class UtilitariosGeracaoExportacaoDado
    {
        /// <summary>
        /// Método para auxiliar na exportação
        /// de um objeto para o formato de arquivo
        /// .xlsx.
        /// </summary>
        /// <typeparam name="T">Generics de origem</typeparam>
        /// <param name="listaDados">Lista de dados de origem</param>
        /// <param name="nomeArquivo">Nome do destino</param>
        /// <param name="caminhoArquivo">Caminho do destino</param>
        /// <param name="colunasRemovidas">Colunas a ser removidas da listagem do relatório</param>
        /// <returns>Retornar true (sucesso) ou false (falha)</returns>
        public static bool ExportarXlsx<T>(List<T> listaDados, string nomeArquivo, string caminhoArquivo = "", string[] colunasRemovidas = null) where T : class
        {
            try
            {
                // Only a non-empty list, a non-empty name and an empty or existing folder lead to
                // a file; otherwise false is returned. A null list throws inside the try.
                if (listaDados.Count > 0 && !string.IsNullOrEmpty(nomeArquivo) && (string.IsNullOrEmpty(caminhoArquivo) || (!string.IsNullOrEmpty(caminhoArquivo) && Directory.Exists(caminhoArquivo))))
                {
                    List<PropertyInfo> colunas = typeof(T).GetProperties().ToList();
                    // Names in colunasRemovidas are matched exactly against property names, case
                    // included.
                    List<PropertyInfo> colunasFormatadas = colunasRemovidas != null ? colunas.Where(x => !colunasRemovidas.Contains(x.Name)).ToList() : colunas;

                    XLWorkbook arquivo = new XLWorkbook();
                    IXLWorksheet planilha = arquivo.Worksheets.Add("Registros");

                    // The header fills row 1, so data rows start at row 2.
                    planilha.GerarCabecalho(colunasFormatadas);

                    int linha = 2;

                    foreach (var item in listaDados)
                    {
                        var coluna = 1;

                        foreach (var header in colunasFormatadas)
                        {
                            // Each value is written as its ToString text, so numbers and dates
                            // land as strings; null values give empty cells.
                            planilha.Cell(linha, coluna).SetValue(typeof(T).GetProperty(header.Name).GetValue(item, null)?.ToString());
                            coluna++;
                        }

                        linha++;
                    }

                    // Borders and column widths are applied over the used range, so this must run
                    // after all cells are filled.
                    planilha.FormatarArquivo();

                    // An empty path saves relative to the current directory; otherwise the folder
                    // and name are joined with a backslash.
                    arquivo.SaveAs((!string.IsNullOrEmpty(caminhoArquivo) ? caminhoArquivo + "\\" : "") + nomeArquivo + ".xlsx");
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception carrying only the message.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Método para auxiliar na exportação
        /// de logs
        /// </summary>
        /// <param name="text">Dados do txt a ser exportado</param>
        /// <param name="path">Caminho do destino</param>
        /// <param name="folderName">Nome do arquivo</param>
        /// <returns>Retornar true (sucesso) ou false (falha)</returns>
        public static bool ExportarArquivoLogTxt(string text, string path, string folderName)
        {
            try
            {
                // Null, empty or whitespace-only arguments all return false without touching the
                // disk.
                if (string.IsNullOrEmpty(text) || string.IsNullOrWhiteSpace(text) || string.IsNullOrEmpty(path) || string.IsNullOrWhiteSpace(path) || string.IsNullOrEmpty(folderName) || string.IsNullOrWhiteSpace(folderName))
                {
                    return false;
                }

                // folderName is used as the file name inside path.
                string file = path + "\\" + folderName;

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                if (!File.Exists(file))
                {
                    // The handle from File.Create is closed at once so AppendAllText can open the
                    // file.
                    File.Create(file).Close();
                }

                // The stamp holds only the 12-hour time, e.g. "[3:07:45 PM] texto", with no date.
                string messageWithTime = $"[{DateTime.Now:h:mm:ss tt}] {text}";

                File.AppendAllText(file, messageWithTime + Environment.NewLine);

                return true;
            }
            catch
            {
                // Any IO failure is swallowed and reported as false.
                return false;
            }
        }

        /// <summary>
        /// Método para gerar o prefixo do cabeçalho 
        /// do arquivo de planilha
        /// </summary>
        /// <param name="arquivo">Planilha</param>
        /// <param name="listaPropriedades">Lista de colunas do relatório</param>
        private static void GerarCabecalho(this IXLWorksheet arquivo, List<PropertyInfo> listaPropriedades)
        {
            int coluna = 1;

            foreach (var item in listaPropriedades)
            {
                arquivo.Cell(1, coluna).SetValue(item.Name.ToUpper());
                coluna++;
            }

            // Styles only the header row, from column A to the last header column.
            arquivo.FormatarArquivo(1, 1, coluna - 1, 1);
        }

        /// <summary>
        /// Método para formatar o arquivo de planilha
        /// </summary>
        /// <param name="arquivo">Planilha</param>
        /// <param name="colunaInicial">Coluna inicial</param>
        /// <param name="linhaInicial">Linha inicial</param>
        /// <param name="colunaFinal">Coluna final</param>
        /// <param name="linhaFinal">Linha final</param>
        private static void FormatarArquivo(this IXLWorksheet arquivo, int colunaInicial, int linhaInicial, int colunaFinal, int linhaFinal)
        {
            // Columns are converted to letters, e.g. 1 to 4 gives the range "A1:D1".
            var range = arquivo.Range($"{BuscarLetraAlfabetica(colunaInicial)}{linhaInicial}", $"{BuscarLetraAlfabetica(colunaFinal)}{linhaFinal}");
            range.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            range.Style.Font.Bold = true;
            range.Style.Fill.BackgroundColor = XLColor.LightGray;
        }

        /// <summary>
        /// Método para formatar o arquivo de planilha
        /// </summary>
        /// <param name="arquivo">Planilha</param>
        private static void FormatarArquivo(this IXLWorksheet arquivo)
        {
            // FirstCellUsed and LastCellUsed cover header and data together.
            var range = arquivo.Range(arquivo.FirstCellUsed(), arquivo.LastCellUsed());
            range.Style.Border.OutsideBorder = XLBorderStyleValues.Hair;
            range.Style.Border.InsideBorder = XLBorderStyleValues.Hair;
            arquivo.ColumnsUsed().AdjustToContents();
        }

        /// <summary>
        /// Método para buscar a letra alfabética
        /// pelo o índice da coluna
        /// </summary>
        /// <param name="posicao">Número da posição da coluna</param>
        /// <returns>Caractere correspondente ao índice do parâmetro posição</returns>
        public static string BuscarLetraAlfabetica(int posicao)
        {
            // Handles one- and two-letter columns: 27 gives quantidade 1 and numero 1, so "AA"; 52
            // gives quantidade 2 and numero 0, so "AZ".
            if (posicao > 26)
            {
                var quantidade = Math.Abs(posicao / 26);
                var numero = posicao - (quantidade * 26);

                // A multiple of 26 ends in Z and belongs to the previous first letter, hence
                // quantidade - 2.
                if (numero == 0)
                {
                    return Convert.ToChar(65 + (quantidade - 2)) + Convert.ToChar(90).ToString();
                }

                return Convert.ToChar(65 + (quantidade - 1)) + Convert.ToChar(65 + (numero - 1)).ToString();
            }

            // Values 1 to 26 map straight to A to Z.
            return Convert.ToChar(65 + (posicao - 1)).ToString();
        }
    }
}
