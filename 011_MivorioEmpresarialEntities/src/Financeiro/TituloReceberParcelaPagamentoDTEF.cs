/*
 * A plain data holder with no Table or Column attributes, so LINQ to SQL does not map it. It only
 * bundles the values that ILancamento, ILancamentoCarteira, ILancamentoEntidade, ILancamentoBase
 * and IMovimentacao require. Nothing here computes totals from ValorServicos, ValorMateriais or
 * ValorDesconto; Valor holds whatever the caller sets.
 */
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    public class TituloReceberParcelaPagamentoDTEF : ILancamento, ILancamentoCarteira, ILancamentoEntidade, ILancamentoBase, IMovimentacao
    {
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public EStatusLancamento Status { get; set; }
        public string NumeroDocumento { get; set; }
        public string Observacao { get; set; }
        public int CodigoFormaPagamento { get; set; }
        public decimal ValorDesconto { get; set; }
        /// <summary>
        /// Itens starts as null, so callers must assign a list before adding items.
        /// </summary>
        public List<IItemEstoqueLancamento> Itens { get; set; }
        public decimal ValorMateriais { get; set; }
        public OrigemPagamento OrigemLancamento { get; set; }
        public int CodigoCarteira { get; set; }
        public int CodigoEntidade { get; set; }
        public DateTime? DataEmissao { get; set; }
        public decimal Valor { get; set; }
        public int Codigo { get; set; }
        public decimal ValorServicos { get; set; }
    }
}
