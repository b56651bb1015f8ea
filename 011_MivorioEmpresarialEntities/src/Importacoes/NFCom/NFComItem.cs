/*
 * One NFCom line item with its own tax block. Amounts are nullable, so an absent value differs
 * from zero.
 */
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
namespace Mivorio.Empresarial.Entities.Importacoes.NFCom
{
    public class NFComItem
    {
        public string CodigoProduto { get; set; }
        public string DescricaoProduto { get; set; }

        /// <summary>
        /// A non-nullable enum, so an unset item reports the enum's zero value.
        /// </summary>
        public EUnidadeMedidaNFCom UnidadeMedida { get; set; }
        public string CFOP { get; set; }
        public decimal? QuantidadeFaturada { get; set; }
        public decimal? ValorUnitario { get; set; }
        public decimal? ValorDesconto { get; set; }
        public decimal? ValorOutro { get; set; }
        public decimal? ValorTotal { get; set; }
        public NFComItemImpostos Impostos { get; set; } = new NFComItemImpostos();
    }
}
