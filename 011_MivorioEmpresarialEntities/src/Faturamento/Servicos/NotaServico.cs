
/*
 * Gives a second, smaller LINQ to SQL mapping of the same TBL_NOTAS_FATURAMENTO_SERVICOS table,
 * with four columns and no IEntidadeBase.
 */
namespace Mivorio.Empresarial.Entities.Faturamento.Servicos
{
    using System.Data.Linq.Mapping;


    using System.Data.Linq;



    [global::System.Data.Linq.Mapping.TableAttribute(Name = "TBL_NOTAS_FATURAMENTO_SERVICOS")]
    public class NotaServico
    {
        /// <summary>
        /// Codigo is bound to CD_PEDIDO_COMISSAO, a column that NotaFiscalServico does not map.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_PEDIDO_COMISSAO")]
        public int Codigo { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_SERVICO")]
        public int CodigoServico { get; set; }
    }
}
