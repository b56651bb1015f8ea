/*
 * Describes one stock entry to recalculate: CodigoLancamento and material codes, two rule strings,
 * a converted unit value, and the company, branch and entry date. It has no table mapping.
 */
using System;

namespace Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque
{
    public class DadosRecalculoEstoque
    {
        public int CodigoLancamento { get; set; }
        public string RegraCustoFinal { get; set; }
        public string RegraCustoOperacao { get; set; }
        public int CodigoMaterial { get; set; }
        public int Codigo { get; set; }
        public decimal ValorUnitarioConvertido { get; set; }
        public int CodigoEmpresa { get; set; }
        public DateTime DataLancamento { get; set; }
        public int CodigoFilial { get; set; }
    }
}
