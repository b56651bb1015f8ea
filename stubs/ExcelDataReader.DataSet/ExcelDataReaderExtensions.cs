// Stands in for the ExcelDataReader.DataSet package (not served): reads every sheet of an
// IExcelDataReader into a DataSet, one DataTable per sheet, the first row as column names when asked.
using System;
using System.Data;

namespace ExcelDataReader
{
    public class ExcelDataSetConfiguration
    {
        public Func<IExcelDataReader, ExcelDataTableConfiguration> ConfigureDataTable { get; set; }
    }

    public class ExcelDataTableConfiguration
    {
        public bool UseHeaderRow { get; set; }
    }

    public static class ExcelDataReaderExtensions
    {
        public static DataSet AsDataSet(this IExcelDataReader reader, ExcelDataSetConfiguration configuration = null)
        {
            var dataSet = new DataSet();
            reader.Reset();
            do
            {
                var tabela = new DataTable(reader.Name);
                var usarCabecalho = configuration?.ConfigureDataTable?.Invoke(reader)?.UseHeaderRow ?? false;
                var primeiraLinha = true;
                while (reader.Read())
                {
                    for (var i = tabela.Columns.Count; i < reader.FieldCount; i++)
                    {
                        var nome = usarCabecalho && primeiraLinha ? Convert.ToString(reader.GetValue(i)) : null;
                        // A header that repeats an earlier one becomes "Column" plus its index
                        // here; ExcelDataReader keeps the header name and adds a numbered suffix.
                        tabela.Columns.Add(string.IsNullOrEmpty(nome) || tabela.Columns.Contains(nome) ? "Column" + i : nome, typeof(object));
                    }

                    if (usarCabecalho && primeiraLinha)
                    {
                        primeiraLinha = false;
                        continue;
                    }

                    primeiraLinha = false;
                    var linha = tabela.NewRow();
                    for (var i = 0; i < reader.FieldCount; i++)
                        linha[i] = reader.GetValue(i) ?? DBNull.Value;
                    tabela.Rows.Add(linha);
                }

                dataSet.Tables.Add(tabela);
            } while (reader.NextResult());

            return dataSet;
        }
    }
}
