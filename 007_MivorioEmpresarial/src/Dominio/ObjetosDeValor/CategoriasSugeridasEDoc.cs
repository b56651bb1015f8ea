/*
 * Six string slots, one for each area (billing, financial, stock, purchasing, accounting and NFe),
 * and each slot starts null until it is set.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public class CategoriasSugeridasEDoc
    {
        public string categoriaFaturamento { get; set; }
        public string categoriaFinanceiro{ get; set; }
        public string categoriaEstoque { get; set; }
        public string categoriaCompras { get; set; }
        public string categoriaContabilidade { get; set; }
        public string categoriaNFe { get; set; }
    }
}
