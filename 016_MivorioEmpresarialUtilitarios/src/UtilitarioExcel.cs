using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using ClosedXML.Excel;
using ExcelDataReader;

namespace Mivorio.Empresarial.Utilitarios
{
    public static class UtilitarioExcel
    {
        public static DataTable LerArquivo(string caminhoArquivo)
        {
            var conf = new ExcelDataSetConfiguration
            {
                ConfigureDataTable = _ => new ExcelDataTableConfiguration
                {
                    UseHeaderRow = true
                }
            };

            using (var stream = File.Open(caminhoArquivo, FileMode.Open, FileAccess.Read))
            {
                using (var reader = ExcelReaderFactory.CreateReader(stream))
                {
                    // Only the first sheet is read. Its first row becomes the column names, and
                    // every later row is data.
                    return reader.AsDataSet(conf).Tables[0];
                }
            }
        }

        /// <summary>
        /// O método gera um xlsx. Precisa: 
        /// <paramref name="listaDados"/> é a lista de dados que virará uma planilha. 
        /// muito importante passar esta propriedade vazia com: "string.Empty"
        /// Podemos passar uma string (aqui como variavel separada) com os campos do list que não deverão compor a planilha.
        /// Bastando passar os nomes para "colunasRemovidas". Exemplo:  "string.Empty, "Ativo", "UserName" ou em outra string
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="listaDados"></param>
        /// <param name="nomeArquivo"></param>
        /// <param name="caminhoArquivo"></param>
        /// <param name="colunasRemovidas"></param>
        /// <returns></returns>
        public static bool GerarXlsx<T>(List<T> listaDados, string nomeArquivo, string caminhoArquivo = "", string[] colunasRemovidas = null) where T : class
        {
            try
            {
                // An empty list or empty name returns false without creating a file.
                if (listaDados.Count > 0 && !string.IsNullOrEmpty(nomeArquivo))
                {
                    // An empty path saves relative to the current working directory. A path that
                    // does not exist returns false rather than creating it.
                    if (string.IsNullOrEmpty(caminhoArquivo) || !string.IsNullOrEmpty(caminhoArquivo) && Directory.Exists(caminhoArquivo))
                    {
                        //Pegando os campos que são objetos do list
                        List<PropertyInfo> listaPropriedades = typeof(T).GetProperties().ToList();

                        //Quando necessitar retirar propriedades da geração da planilha, o método poderá vir colunasRemovidas com valores preenchidos
                        //Se caso seja passado, faya o LINQ e retira os nomes de propriedades que não deverão estar no gerado
                        List<PropertyInfo> listaPropriedadesGerar = (colunasRemovidas != null) ? listaPropriedades.Where(x => !colunasRemovidas.Contains(x.Name)).ToList() : listaPropriedades;

                        //Instanciando um novo workbook para criação do excel
                        var outWb = new XLWorkbook();

                        //Adiciona uma aba (worksheet) e preenche ela com o cabeçalho e linhas da planilha
                        var outWs = outWb.Worksheets.Add("Registros");

                        //Gera cabeçalho do arquivo
                        outWs.GerarCabecalho(listaPropriedadesGerar);

                        //Inicia o preenchimento das linhas, iniciando pela linha 2 do arquivo
                        int linhaPlanilha = 2;

                        //Percorre cada dado passado e preenche a linha
                        foreach (var item in listaDados)
                        {
                            // ClosedXML cells start at 1, so the columns here are 1-based while
                            // the data starts at row 2 below the header.
                            int precoluna = 1;

                            //Percorre cada coluna e preenche os valores
                            foreach (var prop in listaPropriedadesGerar)
                            {
                                //Seta o valor da propriedade no campo
                                outWs.Cell(linhaPlanilha, precoluna).SetValue(typeof(T).GetProperty(prop.Name).GetValue(item)?.ToString());

                                //Incrementa a coluna atual
                                precoluna++;
                            }//Fim For de colunas

                            //Incrementa a linha atual
                            linhaPlanilha++;
                        }//Fim foreach de linhas

                        //Formata o conteúdo
                        outWs.FormatarArquivo();

                        //Salva o arquivo
                        outWb.SaveAs((!string.IsNullOrEmpty(caminhoArquivo) ? caminhoArquivo + "\\" : "") + nomeArquivo + ".xlsx");

                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                // Only the message is rethrown, so the original exception type and stack trace are
                // lost.
                throw new Exception(ex.Message);
            }
        }//Fim de GerarXlsx

        /// <summary>
        /// Método para gerar o cabeçalho ao criar o excel
        /// </summary>
        private static void GerarCabecalho(this IXLWorksheet arquivo, List<PropertyInfo> listaPropriedades)
        {
            //Inicia o contador da coluna
            int coluna = 1;

            //Percorre a lista de propriedades pegando os nomes das informações. Exemplo UsuarioId, Chassi, etc..
            foreach (PropertyInfo cabecalho in listaPropriedades)
            {
                //Seta o valor do cabeçalho
                arquivo.Cell(1, coluna).SetValue(cabecalho.Name.ToUpper());

                //Incrementa a coluna atual
                coluna++;
            }//fim percorrer Dados

            //Formatando o cabeçalho
            arquivo.FormatarArquivo(1, 1, coluna - 1, 1);
        }//Fim GerarCabecalho

        private static void FormatarArquivo(this IXLWorksheet arquivo, int colunaInicial, int linhaInicial, int colunaFinal, int linhaFinal)
        {
            // Formatação do cabeçalho da planilha
            var rangeFormatarCelula = arquivo.Range($"{BuscarLetraAlfabetica(colunaInicial)}{linhaInicial}", $"{BuscarLetraAlfabetica(colunaFinal)}{linhaFinal}");
            // The header format is applied only to row 1, from the first column to the last.
            rangeFormatarCelula.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            rangeFormatarCelula.Style.Font.Bold = true;
            rangeFormatarCelula.Style.Fill.BackgroundColor = XLColor.LightGray;
        }//Fim FormatarArquivo

        private static void FormatarArquivo(this IXLWorksheet arquivo)
        {
            // Formatação das cédulas XLSX
            var rangeFormatarCelula = arquivo.Range(arquivo.FirstCellUsed(), arquivo.LastCellUsed());
            
            //Seta borda dos títulos
            rangeFormatarCelula.Style.Border.OutsideBorder = XLBorderStyleValues.Hair;

            //Seta as lkinhas da tabela
            rangeFormatarCelula.Style.Border.InsideBorder = XLBorderStyleValues.Hair;

            //Autoajusta o tamanho da linha pelo conteúdo
            arquivo.ColumnsUsed().AdjustToContents();
        }//Fim FormatarArquivo

        /// <summary>
        /// Turns a 1-based column number into letters, up to two letters only. Example: 28 gives
        /// quotient 1 and remainder 2, which is "AB". 52 gives remainder 0, which is "AZ".
        /// </summary>
        public static string BuscarLetraAlfabetica(int posicao)
        {
            if (posicao > 26)
            {
                int quociente = Math.Abs(posicao / 26);
                int resto = posicao - quociente * 26;

                // A remainder of 0 means the last column of the previous letter group, so the
                // first letter goes back one and the second is Z.
                if (resto == 0)
                    return Convert.ToChar((65 + quociente) - 2) + "" + Convert.ToChar(90);
                else
                    return Convert.ToChar((65 + quociente) - 1) + "" + Convert.ToChar(65 + resto - 1);
            }
            else
                return Convert.ToChar(65 + posicao - 1).ToString();
        }
    }//Fim classe
}//Fim Namespace
