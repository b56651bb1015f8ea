/*
 * Builds, for each item of a NotaFiscal, a DadosCalcularValorItem holding the item's values and
 * taxes plus the invoice's emission date. ObterTodosDadosCalculoValorItem loads the invoice once,
 * then loads its items joined to the material's additional data. It turns the rows into a list and
 * maps each one with PopularDadosCalcularValorItem. ObterDadosCalculoValorItem reuses that full
 * list and picks one item from it.
 */
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Repositorio.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio
{
    public class NotaVendaItensRepositorio : AbstractRepositorio<NotaFiscalItens>, INotaVendaItensRepositorio
    {
        #region Construtores

        public NotaVendaItensRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        #endregion

        #region "[-- PMC --]"

        public DadosCalcularValorItem ObterDadosCalculoValorItem(int codigoLancamento, int codigoItem)
        {
            // Loads and maps every item of the invoice, then filters in memory. Returns null when
            // no item has codigoItem.
            return ObterTodosDadosCalculoValorItem(codigoLancamento).FirstOrDefault(x => x.CodigoItem == codigoItem);
        }

        public IEnumerable<DadosCalcularValorItem> ObterTodosDadosCalculoValorItem(int codigoLancamento)
        {
            // The same invoice instance is passed to every mapped item. If no invoice has this
            // code but items exist, reading nota.DataEmissao during mapping throws.
            var nota = Contexto.ObterTabela<NotaFiscal>().FirstOrDefault(x => x.Codigo == codigoLancamento);

            // DefaultIfEmpty makes this a left join: an item with no additional-data row is kept
            // with a null material. An item whose material has several such rows appears once per
            // row. The first ToList runs the SQL, so the mapping method runs in memory.
            return (from item in Tabela.Where(x => x.CodigoLancamento == codigoLancamento)
                    from material in Contexto.ObterTabela<MateriaisDadoAdicionais>().Where(x => x.CodigoMaterial == item.CodigoMaterial).DefaultIfEmpty()
                    select new { item, material })
                   .ToList()
                   .Select(x => PopularDadosCalcularValorItem(nota, x.item, x.material))
                   .ToList();
        }

        /// <summary>
        /// ValorDescontoItem comes from the item's own discount and ValorDescontoRateado from
        /// ValorDesconto. Nullable IBS, CBS and selective-tax columns become zero. For example, a
        /// null ValorCbs gives ValorCbs = 0. The retained monophasic ICMS is 0 when material is
        /// null or its value is null.
        /// </summary>
        private static DadosCalcularValorItem PopularDadosCalcularValorItem(NotaFiscal nota, NotaFiscalItens item, MateriaisDadoAdicionais material)
        {
            return new DadosCalcularValorItem()
            {
                CodigoItem = item.CodigoItem,
                ValorProduto = item.ValorTotal,
                ValorDescontoItem = item.ValorDescontoItem,
                ValorDescontoRateado = item.ValorDesconto,
                ValorFrete = item.ValorFrete,
                ValorSeguro = item.ValorSeguro,
                ValorOutrasDespesas = item.ValorOutras,
                ValorIpi = item.ValorIpi,
                ValorIcmsDesonerado = item.ValorIcmsDesonerado,
                ValorIcmsSubstituicaoTributaria = item.ValorIcmsSt,
                ValorIcmsMonofasicoRetido = material?.ValorIcmsSujeitoRetencao ?? 0,
                ValorFcpSt = item.ValorFcpSt,
                ValorIbsEstadual = item.ValorIbsEstadual ?? 0m,
                ValorIbsMunicipal = item.ValorIbsMunicipal ?? 0,
                ValorCbs = item.ValorCbs ?? 0,
                ValorImpostoSeletivo = item.ValorImpostoSeletivo ?? 0,

                DataEmissao = nota.DataEmissao
            };
        }

        #endregion
    }
}
