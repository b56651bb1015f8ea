/*
 * Picks the quantity discount percentage for a material subgroup from the subgroup's discount
 * bands, returning 0 when the list is null or no band fits.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Entities.Estoque.Cadastros;
using Mivorio.Empresarial.Repositorio.Estoque.Cadastros;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Cadastros
{
    public class MaterialSubGrupoDescontoQuantidadeServico
    {
        private readonly BancoContextoBase _contexto;

        public MaterialSubGrupoDescontoQuantidadeServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        public decimal ObterPercentualDescontoPorQuantidadeSubGrupo(int codigoSubGrupo, decimal totalQuantidadesNota)
        {
            var descontoPorQuantidade = default(decimal);

            var buscaMaterialServico = new BuscaMaterialServico(_contexto);

            List<MaterialSubGrupoDescontoQuantidade> listaDescontosPorQuantiade = buscaMaterialServico.BuscarSubgrupoDescontoPorQuantidade(codigoSubGrupo);
            if (listaDescontosPorQuantiade != null)
            {
                var quantidadeFinalAnterior = default(decimal);

                foreach (var desconto in listaDescontosPorQuantiade)
                {
                    // A band counts only if it starts above the previous band's end and holds the
                    // total, and later matches overwrite earlier ones. Example: bands 1–10 at 5
                    // and 11–20 at 8 with total 15: the second band passes (11 > 10, and 15 is
                    // within 11–20), so 8 is returned; had it started at 10, it would be skipped.
                    var temDescontoQuantidade = desconto.NumeroQuantidadeInicial > quantidadeFinalAnterior
                                                && totalQuantidadesNota >= desconto.NumeroQuantidadeInicial
                                                && totalQuantidadesNota <= desconto.NumeroQuantidadeFinal;
                    if (temDescontoQuantidade)
                    {
                        descontoPorQuantidade = desconto.Desconto;
                    }

                    quantidadeFinalAnterior = desconto.NumeroQuantidadeFinal; ;
                }
            }

            return descontoPorQuantidade;

        }
    }
}
