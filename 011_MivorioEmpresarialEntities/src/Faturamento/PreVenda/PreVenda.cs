/*
 * Maps one pre-sale to TBL_PDV_PRE_VENDA through LINQ to SQL attributes and exposes it as an
 * ILancamento. Column-tagged members are loaded from the table; the members tagged only with Campo
 * have no Column attribute and stay in memory.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Mivorio.Mapper.Anotacoes.Base;

namespace Mivorio.Empresarial.Entities.Faturamento.PreVenda
{
    [Table(Name = "TBL_PDV_PRE_VENDA")]
    public class PreVenda: ILancamento
    {
        [Column(Name = "CD_PRE_VENDA", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// ValorMateriais and Valor are both bound to VL_TOTAL, so a loaded row gives them the same
        /// value.
        /// </summary>
        [Column(Name = "VL_TOTAL")]
        public decimal ValorMateriais { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }

        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }

        /// <summary>
        /// No Column attribute: never loaded or saved, so it is null on every row read from the
        /// table.
        /// </summary>
        [Campo(Ignorar = true)]
        public string Observacao { get; set; }

        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        /// <summary>
        /// Enum held in CD_STATUS as a number, so renumbering EStatusLancamento members changes how
        /// stored rows are read.
        /// </summary>
        [Column(Name = "CD_STATUS")]
        public EStatusLancamento Status { get; set; }

        [Campo(Ignorar = true)]
        public string NumeroDocumento { get; set; }

        [Column(Name = "VL_TOTAL")]
        public decimal Valor { get; set; }

        /// <summary>
        /// Named CodigoEntidade but bound to CD_VENDEDOR, so it holds the salesperson's code.
        /// </summary>
        [Column(Name = "CD_VENDEDOR")]
        public int CodigoEntidade { get; set; }

        [Campo(Ignorar = true)]
        public decimal ValorServicos { get; set; }

        /// <summary>
        /// Starts as an empty list on every instance, so it is never null unless replaced; it has
        /// no Column attribute and is not loaded from the table.
        /// </summary>
        public List<IItemEstoqueLancamento> Itens { get; set; } = new List<IItemEstoqueLancamento>();

        [Campo(Ignorar = true)]
        public OrigemPagamento OrigemLancamento { get; set; }
    }
}
