namespace Mivorio.Empresarial.Utilitarios
{
    using MigraDoc.DocumentObjectModel;
    using MigraDoc.DocumentObjectModel.Tables;
    using MigraDoc.Rendering;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Classe auxiliar criada para a exportação
    /// de um objeto para os respectivos arquivos
    /// suportados pelo utilitário.
    /// </summary>
    public static class UtilitariosGeracaoPdfDados
    {
        /// <summary>
        /// Método para auxiliar na exportação
        /// de um objeto para o formato de arquivo
        /// .pdf.
        /// </summary>
        /// <typeparam name="T">Generics de origem</typeparam>
        /// <param name="listaDados">Lista de dados de origem</param>
        /// <param name="nomeArquivo">Nome do destino</param>
        /// <param name="caminhoArquivo">Caminho do destino</param>
        /// <param name="gerarArquivo">Indicador de abertura do arquivo</param>
        /// <param name="colunasRemovidas">Colunas a ser removidas da listagem do relatório</param>
        /// <returns>Retornar true (sucesso) ou false (falha)</returns>
        public static bool ExportarPdf<T>(List<T> listaDados, string nomeArquivo, string caminhoArquivo = "", bool gerarArquivo = true, string[] colunasRemovidas = null)
        {
            try
            {
                // Same rule as the spreadsheet export: empty list, empty name or missing folder
                // return false.
                if (listaDados.Count > 0 && !string.IsNullOrEmpty(nomeArquivo) && (string.IsNullOrEmpty(caminhoArquivo) || (!string.IsNullOrEmpty(caminhoArquivo) && Directory.Exists(caminhoArquivo))))
                {
                    List<PropertyInfo> colunas = typeof(T).GetProperties().ToList();
                    List<PropertyInfo> colunasFormatadas = colunasRemovidas != null ? colunas.Where(x => !colunasRemovidas.Contains(x.Name)).ToList() : colunas;

                    Document documento = new Document();
                    documento.AddSection().AddParagraph();

                    Table tabela = new Table
                    {
                        Borders =
                        {
                            Width = 0.5
                        }
                    };

                    // Columns must exist before rows are added, since each row gets one cell per
                    // column.
                    AdicionarColunas(ref tabela, colunasFormatadas);

                    Row linha = tabela.AddRow();

                    // The first row holds the property names as the header.
                    GerarCabecalho(null, ref linha, colunasFormatadas);

                    foreach (var item in listaDados)
                    {
                        var coluna = 0;

                        linha = tabela.AddRow();

                        // Cell index follows the column order, matching the header built from the
                        // same list.
                        for (int i = 0; i < colunasFormatadas.Count; i++)
                        {
                            var cell = linha.Cells[coluna];
                            // Null values become empty text so every cell gets a paragraph.
                            cell.AddParagraph(typeof(T).GetProperty(colunasFormatadas[i].Name).GetValue(item, null)?.ToString() ?? string.Empty);
                            cell.Format.Font.Bold = true;
                            coluna++;
                        }
                    }

                    documento.LastSection.Add(tabela);

                    // unicode false renders with ANSI encoding of the text.
                    PdfDocumentRenderer renderizador = new PdfDocumentRenderer(unicode: false) { Document = documento };

                    renderizador.RenderDocument();

                    string arquivoSalvar = (!string.IsNullOrEmpty(caminhoArquivo) ? caminhoArquivo + "\\" : "") + nomeArquivo + ".pdf";

                    renderizador.PdfDocument.Save(arquivoSalvar);

                    // When gerarArquivo is true the saved file is opened with the default
                    // application for .pdf.
                    if (gerarArquivo)
                    {
                        Process.Start(new ProcessStartInfo { FileName = arquivoSalvar });
                    }

                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                // Every failure, including rendering and saving, returns false.
                return false;
            }
        }

        /// <summary>
        /// Método para adicionar as colunas do documento
        /// </summary>
        /// <param name="tabela">Tabela do PDF</param>
        /// <param name="listaPropriedades">Lista de colunas do relatório</param>
        private static void AdicionarColunas(ref Table tabela, List<PropertyInfo> listaPropriedades)
        {
            foreach (var item in listaPropriedades)
            {
                // Every column has a fixed 4 cm width regardless of content.
                tabela.AddColumn(Unit.FromCentimeter(4)).Format.Alignment = ParagraphAlignment.Left;
            }
        }

        /// <summary>
        /// Método para gerar o prefixo no conteúdo geral
        /// no documento
        /// </summary>
        /// <param name="coluna">Célula da tabela</param>
        /// <param name="linha">Linha correspondente</param>
        /// <param name="listaPropriedades">Lista de colunas do relatório</param>
        private static void GerarCabecalho(this Cell coluna, ref Row linha, List<PropertyInfo> listaPropriedades)
        {
            // listaPropriedades must not have more items than the row has cells, or Cells[i]
            // fails.
            for (int i = 0; i < listaPropriedades.Count; i++)
            {
                coluna = linha.Cells[i];
                coluna.AddParagraph(listaPropriedades[i].Name);
                coluna.Format.Font.Bold = true;
            }
        }
    }
}
