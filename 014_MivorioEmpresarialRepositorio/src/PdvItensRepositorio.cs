/*
 * Gathers the input for an item value calculation on a point-of-sale entry. It reads the entry
 * header and one item, left-joins the item's additional material data, and maps the amounts into a
 * DadosCalcularValorItem.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System.Linq;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.Entities.Faturamento;

namespace Mivorio.Empresarial.Repositorio
{
    public class PdvItensRepositorio : AbstractRepositorio<LancamentoPdvItens>, IPdvItensRepositorio
    {
        public PdvItensRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        #region "[-- PMC --]"

        public DadosCalcularValorItem ObterDadosCalculoValorItem(int codigoLancamento, int codigoItem)
        {
            // The header is loaded separately so its DataEmissao can be copied into the result. It
            // must exist whenever the item does, because the mapper reads pdv.DataEmissao
            // directly.
            var pdv = Contexto.ObterTabela<LancamentoPdv>().FirstOrDefault(x => x.CodigoPdv == codigoLancamento);

            return (from item in Tabela.Where(x => x.CodigoPdv == codigoLancamento && x.SequenciaItem == codigoItem)
                    from material in Contexto.ObterTabela<MateriaisDadoAdicionais>().Where(x => x.CodigoMaterial == item.CodigoMaterial).DefaultIfEmpty()
                    select new { item, material })
                   .ToList()
                   .Select(x => PopularDadosCalcularValorItem(pdv, x.item, x.material))
                   .FirstOrDefault();
        }

        /// <summary>
        /// Nullable taxes become zero; for example, a null ValorCbs gives 0, and a null material
        /// gives a ValorIcmsMonofasicoRetido of 0.
        /// </summary>
        private static DadosCalcularValorItem PopularDadosCalcularValorItem(LancamentoPdv pdv, LancamentoPdvItens item, MateriaisDadoAdicionais material)
        {
            return new DadosCalcularValorItem()
            {
                CodigoItem = item.SequenciaItem,
                ValorProduto = item.ValorTotal,
                ValorDescontoItem = item.ValorDescontoItem,
                ValorDescontoRateado = item.ValorDescontoRateado,
                ValorFrete = item.ValorFreteRateado,
                ValorIpi = item.ValorIpi,
                ValorIcmsSubstituicaoTributaria = item.ValorIcmsSubstituicao,
                ValorIcmsMonofasicoRetido = material?.ValorIcmsSujeitoRetencao ?? 0,
                ValorIbsEstadual = item.ValorIbsEstadual ?? 0m,
                ValorIbsMunicipal = item.ValorIbsMunicipal ?? 0m,
                ValorCbs = item.ValorCbs ?? 0,
                ValorImpostoSeletivo = item.ValorImpostoSeletivo ?? 0,

                DataEmissao = pdv.DataEmissao
            };
        }

        #endregion
    }
}
