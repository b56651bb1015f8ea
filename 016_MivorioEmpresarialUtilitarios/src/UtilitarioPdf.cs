using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Tables;
using MigraDoc.Rendering;
using PdfSharp.Pdf;
using Mivorio.Empresarial.Utilitarios.Extensions;

namespace Mivorio.Empresarial.Utilitarios
{
    public static class UtilitarioPdf
    {
        /// <summary>
        /// O método gera um pdf. Precisa: 
        /// <paramref name="listaDados"/> é a lista de dados que virará uma planilha. 
        /// muito importante passar esta propriedade vazia com: "string.Empty"
        /// Podemos passar uma string (aqui como variavel separada) com os campos do list que não deverão compor a planilha.
        /// Bastando passar os nomes para "colunasRemovidas". Exemplo:  "string.Empty, "Ativo", "UserName" ou em outra string
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="listaDados"></param>
        /// <param name="nomeArquivo"></param>
        /// <param name="caminhoArquivo"></param>
        /// <param name="gerarArquivo"></param>
        /// <param name="colunasRemovidas"></param>
        /// <returns></returns>
        public static bool GerarPdf<T>(List<T> listaDados, string nomeArquivo, string caminhoArquivo = "", bool gerarArquivo = true, string[] colunasRemovidas = null)
        {
            try
            {
                // Returns false for an empty list, an empty name, a folder that does not exist, or
                // any exception. No error is ever thrown to the caller.
                if (listaDados.Count > 0 && !string.IsNullOrEmpty(nomeArquivo))
                {
                    if (string.IsNullOrEmpty(caminhoArquivo) || !string.IsNullOrEmpty(caminhoArquivo) && Directory.Exists(caminhoArquivo))
                    {
                        //Pegando os campos que são objetos do list
                        List<PropertyInfo> listaPropriedades = typeof(T).GetProperties().ToList();

                        //Quando necessitar retirar propriedades da geração do pdf, o método poderá vir colunasRemovidas com valores preenchidos
                        //Se caso seja passado, faya o LINQ e retira os nomes de propriedades que não deverão estar no gerado
                        List<PropertyInfo> listaPropriedadesGerar = (colunasRemovidas != null) ? listaPropriedades.Where(x => !colunasRemovidas.Contains(x.Name)).ToList() : listaPropriedades;

                        //Cria, instancia e prepara o documento principal do pdf a ser gerado
                        Document pdf = new Document();
                        // The empty paragraph adds spacing above the table; LastSection below
                        // relies on this section existing.
                        pdf.AddSection().AddParagraph();

                        //Cria a tabela e suas propriedades
                        Table tabela = new Table();
                        // The border width is in points, so every cell gets a 0.5 pt border.
                        tabela.Borders.Width = 0.5;

                        //Adiciona as colunas da tabela
                        AdicionarColunas(ref tabela, listaPropriedadesGerar);

                        //Adiciona o conteúdo dentro da tabela
                        Row linha = tabela.AddRow();

                        //Gera o cabeçalho das colunas dentro da linha
                        GerarCabecalho(null, ref linha, listaPropriedadesGerar);

                        //Percorre e preenche os dados na tabela
                        foreach (var item in listaDados)
                        {
                            //Inicia a contagem das colunas em 0 para ser o seletor de posição da tabela
                            int coluna = 0;

                            //Cria a nova linha
                            linha = tabela.AddRow();

                            //Percorre as propriedades para preencher os valores da tabela
                            for (int i = 0; i < listaPropriedadesGerar.Count(); i++)
                            {
                                //Fixa a coluna. Esse valor incrementa ao final
                                var celula = linha.Cells[coluna];

                                //Preenche o valor
                                celula.AddParagraph(typeof(T).GetProperty(listaPropriedadesGerar[i].Name).GetValue(item)?.ToString() ?? string.Empty);
                                // Data cells are set bold just like the header, so the two look
                                // the same.
                                celula.Format.Font.Bold = true;

                                //Incrementa o seletor de posição a cada linha adicionada
                                coluna++;
                            }
                        }//Fim foreach

                        //Seta tabela dentro do pdf
                        pdf.LastSection.Add(tabela);

                        //Configura o renderizador do documento
                        PdfDocumentRenderer pdfRen = new PdfDocumentRenderer(false)
                        {
                            Document = pdf
                        };

                        //Renderiza o arquivo
                        pdfRen.RenderDocument();

                        //Seta o nome do arquivo
                        string nomeArquivoFinal = (!string.IsNullOrEmpty(caminhoArquivo) ? caminhoArquivo + "\\" : "") + nomeArquivo + ".pdf";

                        //Salva o arquivo a ser gerado
                        pdfRen.PdfDocument.Save(nomeArquivoFinal);

                        //Abre o pdf gerado como processo
                        if (gerarArquivo) Process.Start(new ProcessStartInfo
                        {
                            FileName = nomeArquivoFinal
                        });

                        return true;
                    }
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }//Fim GerarPdf

        /// <summary>
        /// Checks only that the data starts with the "%PDF" signature. It needs more than 4 bytes,
        /// and a null array throws.
        /// </summary>
        public static bool EhPdf(byte[] pdfBytes)
        {
            return pdfBytes.Length > 4 &&
                   pdfBytes[0] == 0x25 && // %
                   pdfBytes[1] == 0x50 && // P
                   pdfBytes[2] == 0x44 && // D
                   pdfBytes[3] == 0x46;   // F
        }

        #region Métodos privados
        /// <summary>
        /// Método para criação das colunas da 'grid' no pdf
        /// </summary>
        /// <param name="tabela"></param>
        private static void AdicionarColunas(ref Table tabela, List<PropertyInfo> listaPropriedades)
        {
            //Criando os campos de header da tabela do pdf
            foreach (var item in listaPropriedades)
            {
                // Every column is a fixed 4 cm wide, so a table with many properties runs past the
                // page width.
                var column = tabela.AddColumn(Unit.FromCentimeter(4));
                column.Format.Alignment = ParagraphAlignment.Left;
            }
        }//Fim AdicionarColunas

        /// <summary>
        /// Gerar o cabeçalho da tabela do pdf
        /// </summary>
        /// <param name="celula"></param>
        /// <param name="linha"></param>
        private static void GerarCabecalho(this Cell coluna, ref Row linha, List<PropertyInfo> listaPropriedades)
        {
            //Criando os campos de header da tabela do pdf
            for (int i = 0; i < listaPropriedades.Count; i++)
            {
                // The coluna parameter is replaced on each pass, so the value passed in is never
                // used.
                coluna = linha.Cells[i];
                coluna.AddParagraph(listaPropriedades[i].Name);
                coluna.Format.Font.Bold = true;
            }
        }//Fim GerarCabecalho
        #endregion
    }//Fim classe
}//Fim namespace
