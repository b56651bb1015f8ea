/*
 * Turns the lines of text files into objects of type T, driven by attributes: a
 * TipoRegistroArquivoAttribute on T says which lines are records, and a TipoCampoRegistroAttribute
 * on each property says where its value sits and how to format it. The public read methods resolve
 * a path to one file or a folder and pass each file to LerRegistros, which picks a line filter and
 * a mapper by layout code: fixed-width lines for 0, semicolon rows starting with 4 for 1 and 2,
 * and rows starting with 2 for 3. Each mapper fills a new T property by property, mostly through
 * ObterCampoFormatado, which slices the text and applies date, number or padding rules before
 * Convert.ChangeType sets the value.
 */
using Mivorio.Empresarial.Dominio.Atributos;
using Mivorio.Empresarial.Enumerador;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Mivorio.Empresarial.Servico.LeitorArquivo
{
    /// <summary>
    /// T needs a public parameterless constructor because each record is created with new T()
    /// before its properties are set; the class attribute is read once per reader instance and
    /// reused for every file.
    /// </summary>
    public class LeitorArquivo<T> where T : new()
    {
        /// <summary>
        /// Null when T carries no TipoRegistroArquivoAttribute; the public read methods check it
        /// and then return an empty list, and IsLerRegistro relies on that check having passed.
        /// </summary>
        private readonly TipoRegistroArquivoAttribute _tipoRegistro;

        public LeitorArquivo()
        {
            _tipoRegistro = ObterTipoRegistro();
        }

        /// <summary>
        /// A missing file is not an error here: LerRegistros checks File.Exists in each layout
        /// branch, so a bad path yields an empty list, as does an unmarked T.
        /// </summary>
        public List<T> LerArquivo(string nomeArquivo, int codigoLayout)
        {
            if (_tipoRegistro != null)
                return LerRegistros(nomeArquivo, codigoLayout);

            return new List<T>();
        }

        /// <summary>
        /// Reads only the files directly in the folder, not subfolders, and appends all .txt
        /// records before any .csv records, each group in the order GetFiles returns. The same
        /// layout code is applied to every file whatever its extension, so layout 0 also reads .csv
        /// files as fixed-width lines.
        /// </summary>
        public List<T> LerDiretorio(string caminho, int codigoLayout)
        {
            if (_tipoRegistro != null && Directory.Exists(caminho))
            {
                List<T> retorno = new List<T>();

                foreach (string arquivo in Directory.GetFiles(caminho, "*.txt"))
                    retorno.AddRange(LerRegistros(arquivo, codigoLayout));

                foreach (string arquivo in Directory.GetFiles(caminho, "*.csv"))
                    retorno.AddRange(LerRegistros(arquivo, codigoLayout));

                return retorno;
            }

            return new List<T>();
        }

        /// <summary>
        /// File.GetAttributes throws when the path does not exist, so unlike LerArquivo and
        /// LerDiretorio this entry point raises an exception for a missing path instead of
        /// returning an empty list.
        /// </summary>
        public List<T> LerArquivoOuDiretorio(string arquivoDiretorio, int codigoLayout)
        {
            if (IsDiretorio(arquivoDiretorio))
                return LerDiretorio(arquivoDiretorio, codigoLayout);

            return LerArquivo(arquivoDiretorio, codigoLayout);
        }

        private bool IsDiretorio(string arquivoDiretorio)
        {
            return File.GetAttributes(arquivoDiretorio).HasFlag(FileAttributes.Directory);
        }

        /// <summary>
        /// Matches the record-type identifier at a fixed slice of the line. A line shorter than
        /// PosicaoInicial + Tamanho, such as a blank line, does not match and is skipped.
        /// </summary>
        private bool IsLerRegistro(string linha)
        {
            // The comparison is ordinal and case-sensitive. Example: with PosicaoInicial 0,
            // Tamanho 2 and Identificador "10", the line "10ABC" matches, "1" is too short and
            // "01ABC" differs.
            return linha.Length >= _tipoRegistro.PosicaoInicial + _tipoRegistro.Tamanho && linha.Substring(_tipoRegistro.PosicaoInicial, _tipoRegistro.Tamanho).Equals(_tipoRegistro.Identificador);
        }

        /// <summary>
        /// Dispatches on codigoLayout; a code other than 0 to 3 reads nothing and returns an empty
        /// list. Each branch reads the whole file into memory with File.ReadAllLines and keeps the
        /// lines in file order, so record order follows line order.
        /// </summary>
        private List<T> LerRegistros(string nomeArquivo, int codigoLayout)
        {
            List<T> registros = new List<T>();

            // Layout 0 is fixed-width: a line becomes a record only when the attribute identifier
            // sits at its configured slice, and each field is then sliced from the full line by
            // ObterRegistro.
            if (codigoLayout == 0 && File.Exists(nomeArquivo))
            {
                // All three branches decode with UTF-7, so the layouts read the same bytes alike
                // only while these encodings stay the same.
                foreach (var linha in File.ReadAllLines(nomeArquivo, Encoding.UTF7))
                {
                    if (IsLerRegistro(linha))
                        registros.Add(ObterRegistro(linha));
                }
            }
            // Layouts 1 and 2 share one filter and one mapper; the layout code changes nothing
            // further between them.
            if (codigoLayout == 1 || codigoLayout == 2)
            {
                if (File.Exists(nomeArquivo))
                {
                    foreach (var linha in File.ReadAllLines(nomeArquivo, Encoding.UTF7))
                    {
                        // An empty line is skipped. In CSV layouts
                        // only the first character selects the row, not the attribute identifier.
                        if (linha.Length > 0 && linha[0].ToString() == "4")
                            registros.Add(ObterRegistroCSV(linha));
                    }
                }
            }
            // Layout 3 filters on a leading '2' instead of '4' and maps columns with
            // ObterRegistroCSVV4, whose column positions differ from ObterRegistroCSV.
            if (codigoLayout == 3)
            {
                if (File.Exists(nomeArquivo))
                {
                    foreach (var linha in File.ReadAllLines(nomeArquivo, Encoding.UTF7))
                    {
                        if (linha.Length > 0 && linha[0].ToString() == "2")
                            registros.Add(ObterRegistroCSVV4(linha));
                    }
                }
            }

            return registros;
        }

        /// <summary>
        /// Used by layout 0. GetProperties returns public instance properties only, and properties
        /// without a TipoCampoRegistroAttribute are left at their default. Each property is filled
        /// on its own: an exception while slicing, formatting or converting one field is swallowed
        /// by the empty catch, that property keeps its default and the loop moves on, so a partly
        /// filled record is still returned.
        /// </summary>
        private T ObterRegistro(string linha)
        {
            T registro = new T();

            foreach (PropertyInfo propriedade in registro.GetType().GetProperties())
            {
                TipoCampoRegistroAttribute tipoCampo = ObterTipoCampo(propriedade);

                if (tipoCampo != null)
                {
                    try
                    {
                        string valorCampo = ObterCampoFormatado(linha, tipoCampo);
                        // Convert.ChangeType without a provider uses the current thread culture,
                        // so text carrying a literal comma from ObterValorFormatado converts to a
                        // decimal only where the current culture reads the comma as the decimal
                        // separator.
                        propriedade.SetValue(registro, Convert.ChangeType(valorCampo, propriedade.PropertyType), null);
                    }
                    catch { }
                }
            }

            return registro;
        }

        /// <summary>
        /// Maps one semicolon-separated row of layouts 1 and 2 onto T by matching each attributed
        /// property's name to a fixed column index, so renaming a property detaches it from its
        /// column. The attribute still controls formatting, but PosicaoInicial and Tamanho now
        /// slice inside one column rather than the whole line.
        /// </summary>
        private T ObterRegistroCSV(string linha)
        {
            T registro = new T();

            // Split does not treat quotes specially, so a semicolon inside a value shifts every
            // later column. A row with fewer columns than an index used below throws for that
            // property only, and the catch leaves it at its default.
            var colunas = linha.Split(';');
            
                foreach (PropertyInfo propriedade in registro.GetType().GetProperties())
                {
                    TipoCampoRegistroAttribute tipoCampo = ObterTipoCampo(propriedade);

                    if (tipoCampo != null)
                    {
                        try
                        {
                            string valorCampo = "";
                            if (propriedade.Name.ToString() == "TipoRegistro")
                            {
                                // Example: with PosicaoInicial 0 and Tamanho 10, the column
                                // "12345" is shorter than 10, so ObterCampoFormatado takes it
                                // whole; a PosicaoInicial beyond the column's length throws and
                                // the property keeps its default.
                                valorCampo = ObterCampoFormatado(colunas[0].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "NumeroNFTS")
                            {
                                valorCampo = ObterCampoFormatado(colunas[1].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "DataEmissao")
                            {
                                // Date columns bypass ObterCampoFormatado and keep their first 10
                                // characters as written; a column shorter than 10 characters, such
                                // as an empty one, throws and leaves the property at its default.
                                valorCampo = colunas[2].Substring(0, 10).ToString();
                            }
                            if (propriedade.Name.ToString() == "TipoDocumento")
                            {
                                valorCampo = ObterCampoFormatado(colunas[3].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "Serie")
                            {
                                valorCampo = ObterCampoFormatado(colunas[4].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "NumeroDocumento")
                            {
                                valorCampo = ObterCampoFormatado(colunas[5].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "DataEmissaoItem")
                            {
                                valorCampo = colunas[6].Substring(0, 10).ToString();
                            }
                            if (propriedade.Name.ToString() == "InscricaoMunicipalTomador")
                            {
                                valorCampo = ObterCampoFormatado(colunas[7].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "TipoCpfCnpjTomador")
                            {
                                valorCampo = ObterCampoFormatado(colunas[8].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "CnpjTomador")
                            {
                                valorCampo = ObterCampoFormatado(colunas[9].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "NomeTomador")
                            {
                                valorCampo = ObterCampoFormatado(colunas[10].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "TipoEnderecoTomador")
                            {
                                valorCampo = ObterCampoFormatado(colunas[11].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "EnderecoTomador")
                            {
                                valorCampo = ObterCampoFormatado(colunas[12].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "NumeroTomador")
                            {
                                valorCampo = ObterCampoFormatado(colunas[13].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "ComplementoTomador")
                            {
                                valorCampo = ObterCampoFormatado(colunas[14].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "BairroTomador")
                            {
                                valorCampo = ObterCampoFormatado(colunas[15].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "CidadeTomador")
                            {
                                valorCampo = ObterCampoFormatado(colunas[16].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "UFTomador")
                            {
                                valorCampo = ObterCampoFormatado(colunas[17].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "CepTomador")
                            {
                                // Hyphens and dots are removed before slicing, so only the
                                // remaining characters are cut and padded to the attribute's size.
                                valorCampo = ObterCampoFormatado(colunas[18].Replace("-", "").Replace(".", "").ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "EmailTomador")
                            {
                                valorCampo = ObterCampoFormatado(colunas[19].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "RegimeTributacao")
                            {
                                valorCampo = ObterCampoFormatado(colunas[20].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "TributacaoServico")
                            {
                                valorCampo = ObterCampoFormatado(colunas[21].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "DataCancelamento")
                            {
                                valorCampo = colunas[22].Substring(0, 10).ToString();
                            }
                            if (propriedade.Name.ToString() == "NumeroGuia")
                            {
                                valorCampo = ObterCampoFormatado(colunas[23].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "DataQuitacaoGuiaVinculada")
                            {
                                valorCampo = colunas[24].Substring(0, 10).ToString();
                            }
                            if (propriedade.Name.ToString() == "ValorUnitario")
                            {
                                // Both ',' and '.' are stripped, so "1.234,56" becomes "123456"; a
                                // valor-formatted attribute with two decimal places then puts the
                                // comma back as "1234,56". The column must therefore carry exactly
                                // the decimal places the attribute expects: "12,5" would become
                                // "125" and then "1,25".
                                valorCampo = ObterCampoFormatado(colunas[25].Replace(",", "").Replace(".", "").ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "ValorDeducoes")
                            {
                                valorCampo = ObterCampoFormatado(colunas[26].Replace(",", "").Replace(".", "").ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "CodigoServicoArquivo")
                            {
                                valorCampo = ObterCampoFormatado(colunas[27].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "CodigoSubItem")
                            {
                                valorCampo = ObterCampoFormatado(colunas[28].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "AliquotaISS")
                            {
                                // Unlike the money columns, the rate keeps its separators and goes
                                // to ObterCampoFormatado as written.
                                valorCampo = ObterCampoFormatado(colunas[29].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "ValorISS")
                            {
                                valorCampo = ObterCampoFormatado(colunas[30].Replace(",", "").Replace(".", "").ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "ISSRetido")
                            {
                                valorCampo = ObterCampoFormatado(colunas[31].Replace(",", "").Replace(".", "").ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "TipoCpfCnpj")
                            {
                                valorCampo = ObterCampoFormatado(colunas[32].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "CnpjFornecedor")
                            {
                                valorCampo = ObterCampoFormatado(colunas[33].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "InscricaoMunicipal")
                            {
                                valorCampo = ObterCampoFormatado(colunas[34].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "NomeFornecedor")
                            {
                                valorCampo = ObterCampoFormatado(colunas[35].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "TipoEndereco")
                            {
                                valorCampo = ObterCampoFormatado(colunas[36].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "EnderecoFornecedor")
                            {
                                valorCampo = ObterCampoFormatado(colunas[37].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "NumeroFornecedor")
                            {
                                valorCampo = ObterCampoFormatado(colunas[38].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "ComplementoFornecedor")
                            {
                                valorCampo = ObterCampoFormatado(colunas[39].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "BairroFornecedor")
                            {
                                valorCampo = ObterCampoFormatado(colunas[40].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "CidadeFornecedor")
                            {
                                valorCampo = ObterCampoFormatado(colunas[41].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "UFFornecedor")
                            {
                                valorCampo = ObterCampoFormatado(colunas[42].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "CepFornecedor")
                            {
                                valorCampo = ObterCampoFormatado(colunas[43].Replace("-", "").Replace(".", "").ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "EmailFornecedor")
                            {
                                valorCampo = ObterCampoFormatado(colunas[44].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "TipoNFTS")
                            {
                                valorCampo = ObterCampoFormatado(colunas[45].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "DataPagamento")
                            {
                                valorCampo = colunas[46].Substring(0, 10).ToString();
                            }
                            if (propriedade.Name.ToString() == "NumeroNFTSSubstituta")
                            {
                                valorCampo = ObterCampoFormatado(colunas[47].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "ISSRecolhidoPorGuia")
                            {
                                valorCampo = ObterCampoFormatado(colunas[48].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "TipoCpfCnpjIntermediario")
                            {
                                valorCampo = ObterCampoFormatado(colunas[49].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "CnpjFornecedorIntermediário")
                            {
                                valorCampo = ObterCampoFormatado(colunas[50].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "InscricaoMunicipalIntermediário")
                            {
                                valorCampo = ObterCampoFormatado(colunas[51].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "NomeIntermediario")
                            {
                                valorCampo = ObterCampoFormatado(colunas[52].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "RepassePlanoSaude")
                            {
                                valorCampo = ObterCampoFormatado(colunas[53].ToString(), tipoCampo);
                            }
                            // Column 54 is not read by any property; MatriculaObra takes column
                            // 55.
                            if (propriedade.Name.ToString() == "MatriculaObra")
                            {
                                valorCampo = ObterCampoFormatado(colunas[55].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "CampoReservado")
                            {
                                valorCampo = ObterCampoFormatado(colunas[56].ToString(), tipoCampo);
                            }
                            if (propriedade.Name.ToString() == "Observacao")
                            {
                                valorCampo = ObterCampoFormatado(colunas[57].ToString(), tipoCampo);
                            }

                            // An empty value comes from an empty slice or from an attributed
                            // property not named above. It is written as an empty string, which
                            // only a string property accepts; for other types SetValue throws, the
                            // catch swallows it and the property keeps its default.
                            if (valorCampo != "")
                            {
                                propriedade.SetValue(registro, Convert.ChangeType(valorCampo, propriedade.PropertyType), null);
                            }
                            else
                            {
                                propriedade.SetValue(registro, "");
                            }
                            
                        }
                        catch { }
                    }
                }
            
            return registro;
        }

        /// <summary>
        /// Maps layout 3 rows like ObterRegistroCSV but with its own column positions. Several
        /// properties read the same column: DataEmissao and DataEmissaoItem use 7, TipoDocumento
        /// and TipoNFTS use 4, DataQuitacaoGuiaVinculada and DataPagamento use 25,
        /// CodigoServicoArquivo and CodigoSubItem use 28, and each Tomador field from column 33 to
        /// 46 shares its column with the matching Fornecedor field. The highest index is 72, so a
        /// row needs at least 73 columns for Observacao to be read.
        /// </summary>
        private T ObterRegistroCSVV4(string linha)
        {
            T registro = new T();
            var colunas = linha.Split(';');

            foreach (PropertyInfo propriedade in registro.GetType().GetProperties())
            {
                TipoCampoRegistroAttribute tipoCampo = ObterTipoCampo(propriedade);

                if (tipoCampo != null)
                {
                    try
                    {
                        string valorCampo = "";
                        if (propriedade.Name.ToString() == "TipoRegistro")
                        {
                            valorCampo = ObterCampoFormatado(colunas[0].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "NumeroNFTS")
                        {
                            valorCampo = ObterCampoFormatado(colunas[6].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "DataEmissao")
                        {
                            // DataEmissaoItem below reads this same column 7, so both properties
                            // get the same text in this layout.
                            valorCampo = colunas[7].Substring(0, 10).ToString();
                        }
                        if (propriedade.Name.ToString() == "TipoDocumento")
                        {
                            valorCampo = ObterCampoFormatado(colunas[4].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "Serie")
                        {
                            valorCampo = ObterCampoFormatado(colunas[5].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "NumeroDocumento")
                        {
                            valorCampo = ObterCampoFormatado(colunas[1].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "DataEmissaoItem")
                        {
                            valorCampo = colunas[7].Substring(0, 10).ToString();
                        }
                        if (propriedade.Name.ToString() == "InscricaoMunicipalTomador")
                        {
                            valorCampo = ObterCampoFormatado(colunas[35].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "TipoCpfCnpjTomador")
                        {
                            valorCampo = ObterCampoFormatado(colunas[33].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "CnpjTomador")
                        {
                            valorCampo = ObterCampoFormatado(colunas[34].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "NomeTomador")
                        {
                            valorCampo = ObterCampoFormatado(colunas[37].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "TipoEnderecoTomador")
                        {
                            valorCampo = ObterCampoFormatado(colunas[38].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "EnderecoTomador")
                        {
                            valorCampo = ObterCampoFormatado(colunas[39].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "NumeroTomador")
                        {
                            valorCampo = ObterCampoFormatado(colunas[40].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "ComplementoTomador")
                        {
                            valorCampo = ObterCampoFormatado(colunas[41].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "BairroTomador")
                        {
                            valorCampo = ObterCampoFormatado(colunas[42].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "CidadeTomador")
                        {
                            valorCampo = ObterCampoFormatado(colunas[43].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "UFTomador")
                        {
                            valorCampo = ObterCampoFormatado(colunas[44].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "CepTomador")
                        {
                            valorCampo = ObterCampoFormatado(colunas[45].Replace("-", "").Replace(".", "").ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "EmailTomador")
                        {
                            valorCampo = ObterCampoFormatado(colunas[46].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "RegimeTributacao")
                        {
                            // The tax and money columns run from 21 to 32 here; column 31 is not
                            // read, and ISSRetido takes 32.
                            valorCampo = ObterCampoFormatado(colunas[21].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "TributacaoServico")
                        {
                            valorCampo = ObterCampoFormatado(colunas[22].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "DataCancelamento")
                        {
                            valorCampo = colunas[23].Substring(0, 10).ToString();
                        }
                        if (propriedade.Name.ToString() == "NumeroGuia")
                        {
                            valorCampo = ObterCampoFormatado(colunas[24].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "DataQuitacaoGuiaVinculada")
                        {
                            valorCampo = colunas[25].Substring(0, 10).ToString();
                        }
                        if (propriedade.Name.ToString() == "ValorUnitario")
                        {
                            // Same separator stripping and decimal-places precondition as the
                            // money columns of layouts 1 and 2.
                            valorCampo = ObterCampoFormatado(colunas[26].Replace(",", "").Replace(".", "").ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "ValorDeducoes")
                        {
                            valorCampo = ObterCampoFormatado(colunas[27].Replace(",", "").Replace(".", "").ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "CodigoServicoArquivo")
                        {
                            valorCampo = ObterCampoFormatado(colunas[28].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "CodigoSubItem")
                        {
                            valorCampo = ObterCampoFormatado(colunas[28].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "AliquotaISS")
                        {
                            valorCampo = ObterCampoFormatado(colunas[29].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "ValorISS")
                        {
                            valorCampo = ObterCampoFormatado(colunas[30].Replace(",", "").Replace(".", "").ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "ISSRetido")
                        {
                            valorCampo = ObterCampoFormatado(colunas[32].Replace(",", "").Replace(".", "").ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "TipoCpfCnpj")
                        {
                            valorCampo = ObterCampoFormatado(colunas[33].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "CnpjFornecedor")
                        {
                            valorCampo = ObterCampoFormatado(colunas[34].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "InscricaoMunicipal")
                        {
                            valorCampo = ObterCampoFormatado(colunas[35].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "NomeFornecedor")
                        {
                            valorCampo = ObterCampoFormatado(colunas[37].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "TipoEndereco")
                        {
                            valorCampo = ObterCampoFormatado(colunas[38].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "EnderecoFornecedor")
                        {
                            valorCampo = ObterCampoFormatado(colunas[39].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "NumeroFornecedor")
                        {
                            valorCampo = ObterCampoFormatado(colunas[40].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "ComplementoFornecedor")
                        {
                            valorCampo = ObterCampoFormatado(colunas[41].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "BairroFornecedor")
                        {
                            valorCampo = ObterCampoFormatado(colunas[42].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "CidadeFornecedor")
                        {
                            valorCampo = ObterCampoFormatado(colunas[43].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "UFFornecedor")
                        {
                            valorCampo = ObterCampoFormatado(colunas[44].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "CepFornecedor")
                        {
                            valorCampo = ObterCampoFormatado(colunas[45].Replace("-", "").Replace(".", "").ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "EmailFornecedor")
                        {
                            valorCampo = ObterCampoFormatado(colunas[46].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "TipoNFTS")
                        {
                            valorCampo = ObterCampoFormatado(colunas[4].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "DataPagamento")
                        {
                            // DataPagamento reads column 25, the same column as
                            // DataQuitacaoGuiaVinculada, cut to its first 10 characters.
                            valorCampo = colunas[25].Substring(0, 10).ToString();
                        }
                        if (propriedade.Name.ToString() == "NumeroNFTSSubstituta")
                        {
                            valorCampo = ObterCampoFormatado(colunas[47].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "ISSRecolhidoPorGuia")
                        {
                            valorCampo = ObterCampoFormatado(colunas[48].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "TipoCpfCnpjIntermediario")
                        {
                            // Column 49 is not read; the intermediary fields take 50 to 53 and
                            // RepassePlanoSaude takes 54.
                            valorCampo = ObterCampoFormatado(colunas[50].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "CnpjFornecedorIntermediário")
                        {
                            valorCampo = ObterCampoFormatado(colunas[51].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "InscricaoMunicipalIntermediário")
                        {
                            valorCampo = ObterCampoFormatado(colunas[52].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "NomeIntermediario")
                        {
                            valorCampo = ObterCampoFormatado(colunas[53].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "RepassePlanoSaude")
                        {
                            valorCampo = ObterCampoFormatado(colunas[54].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "MatriculaObra")
                        {
                            // The last three properties jump to columns 64, 71 and 72; the columns
                            // between them are not mapped.
                            valorCampo = ObterCampoFormatado(colunas[64].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "CampoReservado")   
                        {
                            valorCampo = ObterCampoFormatado(colunas[71].ToString(), tipoCampo);
                        }
                        if (propriedade.Name.ToString() == "Observacao")
                        {
                            valorCampo = ObterCampoFormatado(colunas[72].ToString(), tipoCampo);
                        }



                        // Same empty-value rule as in ObterRegistroCSV: only a string property
                        // accepts the empty string, and other types keep their default.
                        if (valorCampo != "")
                        {
                            propriedade.SetValue(registro, Convert.ChangeType(valorCampo, propriedade.PropertyType), null);
                        }
                        else
                        {
                            propriedade.SetValue(registro, "");
                        }

                    }
                    catch { }
                }
            }

            return registro;
        }

        /// <summary>
        /// Returns null when the property has no TipoCampoRegistroAttribute, which the mappers use
        /// to skip it; GetCustomAttribute throws AmbiguousMatchException if more than one such
        /// attribute is applied.
        /// </summary>
        private TipoCampoRegistroAttribute ObterTipoCampo(PropertyInfo propriedade)
        {
            return (TipoCampoRegistroAttribute)Attribute.GetCustomAttribute(propriedade, typeof(TipoCampoRegistroAttribute));
        }

        /// <summary>
        /// Read from T itself; its identifier, start and length drive the layout 0 line filter in
        /// IsLerRegistro.
        /// </summary>
        private TipoRegistroArquivoAttribute ObterTipoRegistro()
        {
            return (TipoRegistroArquivoAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(TipoRegistroArquivoAttribute));
        }

        /// <summary>
        /// Slices the field out of the text and then normalizes it by the attribute's
        /// TipoFormatacao; the padding cases never shorten a value, they only trim the named side
        /// and pad back to Tamanho.
        /// </summary>
        private string ObterCampoFormatado(string linha, TipoCampoRegistroAttribute tipoCampo)
        {
            // When the text ends early the slice runs to its end instead of throwing. Example:
            // text "ABCDEF", PosicaoInicial 2, Tamanho 10 gives "CDEF"; a PosicaoInicial past the
            // end still throws ArgumentOutOfRangeException, which the mappers' catch absorbs.
            string valorCampo = linha.Length >= tipoCampo.PosicaoInicial + tipoCampo.Tamanho ? linha.Substring(tipoCampo.PosicaoInicial, tipoCampo.Tamanho) : linha.Substring(tipoCampo.PosicaoInicial);

            switch (tipoCampo.TipoFormatacao)
            {
                case FormatacaoCampoArquivo.data:
                    // A mask whose length differs from the trimmed value makes ObterDataFormatada
                    // throw, and the calling mapper's catch leaves the property at its default.
                    return ObterDataFormatada(valorCampo, tipoCampo);
                case FormatacaoCampoArquivo.espacosDireita:
                    // Example: with Tamanho 4, "AB  " trims to "AB" and pads back to "AB  ";
                    // leading spaces are kept.
                    return valorCampo.TrimEnd().PadRight(tipoCampo.Tamanho, ' ');
                case FormatacaoCampoArquivo.espacosEsquerda:
                    return valorCampo.TrimStart().PadLeft(tipoCampo.Tamanho, ' ');
                case FormatacaoCampoArquivo.removerEspacos:
                    // Trims both sides without padding, so the result can be shorter than Tamanho.
                    return valorCampo.Trim();
                case FormatacaoCampoArquivo.valor:
                    return ObterValorFormatado(valorCampo, tipoCampo);
                case FormatacaoCampoArquivo.zerosDireita:
                    return valorCampo.TrimEnd().PadRight(tipoCampo.Tamanho, '0');
                case FormatacaoCampoArquivo.zerosEsquerda:
                    // Example: with Tamanho 6, "  123 " loses its leading spaces to "123 " and
                    // pads to "00123 "; trailing spaces survive.
                    return valorCampo.TrimStart().PadLeft(tipoCampo.Tamanho, '0');
                // Any other TipoFormatacao returns the raw slice, whitespace included.
                default:
                    return valorCampo;
            }
        }

        /// <summary>
        /// FormatacaoOrigem is a mask read position by position against the trimmed value: each
        /// 'd', 'M' or 'y' in the mask sends the character at the same position to day, month or
        /// year, and other mask characters such as separators are ignored. The mask and the trimmed
        /// value must be the same length, or the method throws. The mask must contain all three
        /// letters, since an empty part makes ParseExact fail.
        /// </summary>
        private string ObterDataFormatada(string valorCampo, TipoCampoRegistroAttribute tipoCampo)
        {
            StringBuilder stbAno = new StringBuilder();
            StringBuilder stbDia = new StringBuilder();
            StringBuilder stbMes = new StringBuilder();
            string valorCampoFormatado = valorCampo.Trim();

            if (tipoCampo.FormatacaoOrigem.Length == valorCampoFormatado.Length)
            {
                for (int contadorCaractere = 0; contadorCaractere < tipoCampo.FormatacaoOrigem.Length; contadorCaractere++)
                {
                    char caractere = tipoCampo.FormatacaoOrigem[contadorCaractere];

                    switch (caractere)
                    {
                        case 'd':
                            stbDia.Append(valorCampoFormatado[contadorCaractere]);
                            break;
                        case 'M':
                            stbMes.Append(valorCampoFormatado[contadorCaractere]);
                            break;
                        case 'y':
                            stbAno.Append(valorCampoFormatado[contadorCaractere]);
                            break;
                    }
                }

                // A two-digit year is widened around a pivot: above 70 gets 19 in front, so 71
                // becomes 1971, while 70 and below get 20, so 70 becomes 2070.
                if (stbAno.ToString().Length == 2)
                    stbAno.Insert(0, int.Parse(stbAno.ToString()) > 70 ? "19" : "20");

                // The parts are rebuilt as day/month/year and parsed with the pt-BR short date
                // pattern, which expects a two-digit day and month; the parsed date is then
                // written out with tipoCampo.Formatacao under the current culture.
                return DateTime.ParseExact(string.Format("{0}/{1}/{2}", stbDia.ToString(), stbMes.ToString(), stbAno.ToString()), "d", CultureInfo.CreateSpecificCulture("pt-BR")).ToString(tipoCampo.Formatacao);
            }
            else
                throw new Exception("Data inválida");
        }

        /// <summary>
        /// Interprets a numeric slice in two optional steps. With
        /// NumeroCasasDecimaisAdicionarSeparador n above 0, a comma goes before the last n
        /// characters: "123456" with n 2 becomes "1234,56", and a value shorter than n throws. With
        /// a Formatacao set, the text is normalized to a comma decimal, parsed as pt-BR and
        /// rewritten with that format; without one, the text is returned as is, and any comma
        /// inserted above is left for Convert.ChangeType to read in the current culture.
        /// </summary>
        private string ObterValorFormatado(string valorCampo, TipoCampoRegistroAttribute tipoCampo)
        {
            string valorCampoFormatado = valorCampo.Trim();

            if (tipoCampo.NumeroCasasDecimaisAdicionarSeparador > 0)
                valorCampoFormatado = string.Format("{0},{1}", valorCampoFormatado.Substring(0, valorCampoFormatado.Length - tipoCampo.NumeroCasasDecimaisAdicionarSeparador), valorCampoFormatado.Substring(valorCampoFormatado.Length - tipoCampo.NumeroCasasDecimaisAdicionarSeparador, tipoCampo.NumeroCasasDecimaisAdicionarSeparador));

            if (!string.IsNullOrEmpty(tipoCampo.Formatacao))
            {
                // If a comma is already present, dots are taken as thousands separators and
                // dropped, as in "1.234,56" to "1234,56"; otherwise a dot is taken as the decimal
                // point, as in "12.5" to "12,5".
                valorCampoFormatado = valorCampoFormatado.Contains(",") ? valorCampoFormatado.Replace(".", "") : valorCampoFormatado.Replace(".", ",");

                // decimal.Parse uses the pt-BR culture, whose decimal separator is ',', to match
                // the comma normalization above.
                valorCampoFormatado = decimal.Parse(valorCampoFormatado, CultureInfo.CreateSpecificCulture("pt-BR")).ToString(tipoCampo.Formatacao);
            }

            // When Formatacao was applied, decimal.ToString ran under the current culture, so the
            // separators returned here follow it rather than pt-BR, and Convert.ChangeType reads
            // them back under that same culture.
            return valorCampoFormatado;
        }

    }
}
