/*
 * Input for a stock recalculation: company and branch, the origin of the request, the batch,
 * entry, item and material codes, and the entry date.
 */
using System;
using Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque.Enumeradores;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class RecalcularEstoqueDadosDto
    {
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public OrigemRecalculo Origem { get; set; }
        public int NumeroLote { get; set; }
        public int CodigoLancamento { get; set; }
        public int IdItem { get; set; }
        public int CodigoMaterial { get; set; }
        public DateTime DataLancamento { get; set; }
    }
}
