/*
 * Plain carrier for one movement of a material: origin and its description, document number, issue
 * date, entity and movement order date. No table mapping is applied to it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Estoque
{
    public class DadosMaterialEstoqueNumeroSerie
    {
        public string Origem { get; set; }
        public string DescricaoOrigem { get; set; }
        public int Documento { get; set; }
        public DateTime DataEmissao { get; set; }
        public string Entidade { get; set; }
        public DateTime DataOrdemMovimentacao { get; set; }
    }
}
