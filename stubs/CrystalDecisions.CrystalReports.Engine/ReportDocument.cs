// Stands in for the Crystal Reports engine (CrystalDecisions.CrystalReports.Engine, not served), a
// report renderer these machines lack: the document keeps the layout file, and the formula texts it is
// given, and its parameter values; logon, Refresh and printing do nothing, as nothing is rendered.
using System.Collections.Generic;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument
    {
        public string FileName { get; set; }

        public DataDefinition DataDefinition { get; } = new DataDefinition();

        public void Load(string filename)
        {
            FileName = filename;
        }

        public void Refresh()
        {
        }

        public void SetDatabaseLogon(string user, string password, string server, string database)
        {
        }

        private readonly Dictionary<string, object> _parametros = new Dictionary<string, object>();

        public void SetParameterValue(string name, object val)
        {
            _parametros[name] = val;
        }

        public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
        {
        }
    }

    public class DataDefinition
    {
        public FormulaFieldDefinitions FormulaFields { get; } = new FormulaFieldDefinitions();
    }

    public class FormulaFieldDefinitions
    {
        private readonly Dictionary<string, FormulaFieldDefinition> _campos = new Dictionary<string, FormulaFieldDefinition>();

        public FormulaFieldDefinition this[string fieldName]
        {
            get
            {
                if (!_campos.TryGetValue(fieldName, out var campo))
                    _campos[fieldName] = campo = new FormulaFieldDefinition { Name = fieldName };
                return campo;
            }
        }
    }

    public class FormulaFieldDefinition
    {
        public string Name { get; set; }
        public string Text { get; set; }
    }
}
