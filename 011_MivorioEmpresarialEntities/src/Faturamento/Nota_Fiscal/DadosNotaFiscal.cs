/*
 * Plain summary of an invoice, holding origin text, entry code, document number, issue date, CPF
 * or CNPJ and name, with no mapping or logic.
 */
using System;

namespace Mivorio.Empresarial.Entities.Faturamento.Nota_Fiscal
{
    public class DadosNotaFiscal
    {
        public string Origem { get; set; }

        public int CodigoLancamento { get; set; }

        public int NumeroDocumento { get; set; }

        public DateTime DataEmissao { get; set; }

        public string NumeroCpfCnpj { get; set; }

        public string Nome { get; set; }
    }
}
