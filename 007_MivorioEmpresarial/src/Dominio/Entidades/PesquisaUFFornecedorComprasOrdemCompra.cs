/*
 * Maps rows of SEL_PESQUISA_UF_FORNECEDOR_COMPRAS_ORDEM_COMPRA, each with an order code, a state
 * string and two decimal rates. No column has IsPrimaryKey, so LINQ to SQL treats it as read-only.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "SEL_PESQUISA_UF_FORNECEDOR_COMPRAS_ORDEM_COMPRA")]
    public class PesquisaUFFornecedorComprasOrdemCompra
    {
        [Column(Name = "CD_ORDEM_COMPRA")]
        public int cdOrdemCompra { get; set; }
        [Column(Name = "DS_UF")]
        public string dsUf { get; set; }
        [Column(Name = "AL_ICMS_DENTRO")]
        public decimal alIcmsDentro { get; set; }
        [Column(Name = "AL_ICMS_FORA")]
        public decimal alIcmsFora { get; set; }


    }
}
