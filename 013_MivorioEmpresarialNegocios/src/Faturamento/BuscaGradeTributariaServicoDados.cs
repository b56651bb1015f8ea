using System.Linq;
using LinqToDB;
using Mivorio.Empresarial.Entities.Faturamento;

namespace Mivorio.Empresarial.Negocios.Faturamento
{
    public partial class BuscaGradeTributariaServico
    {
        /// <summary>
        /// The customer's UF and classification. The supplier classification counts instead of the
        /// customer one when it is marked to use the tax grid (as MaterialRepositorio.BuscarCodigoClassificacao).
        /// </summary>
        private void BuscarDadosEntidade()
        {
            var dados = (from entidade in _contexto.Entidades
                         from cidade in _contexto.Cidades.Where(x => x.Codigo == entidade.CodigoCidade)
                         from classificacao in _contexto.EntidadesClassificacao.Where(x => x.Codigo == entidade.CodigoClassificacao).DefaultIfEmpty()
                         from fornecedor in _contexto.EntidadesClassificacao.Where(x => x.Codigo == entidade.CodigoClassificacaoFornecedor).DefaultIfEmpty()
                         where entidade.Codigo == _lancamento.CodigoEntidade
                         select new
                         {
                             cidade.Uf,
                             CodigoClassificacao = (int?)classificacao.Codigo,
                             CodigoFornecedor = (int?)fornecedor.Codigo,
                             FornecedorUsaGrade = fornecedor.UsaGradeTributaria
                         }).FirstOrDefault();

            _ufCliente = dados?.Uf;
            _codigoClassificacao = dados?.FornecedorUsaGrade == true ? dados.CodigoFornecedor : dados?.CodigoClassificacao;
        }

        /// <summary>
        /// The grid row of the entry's company and branch for the customer's UF, the product's grid
        /// (any grid when the product has none) and the customer's classification (rows without one
        /// when the customer has none); null when no row matches.
        /// </summary>
        private DadosGradeTributariaItem BuscarDados()
        {
            var codigoEmpresa = _lancamento.CodigoEmpresa;
            var codigoFilial = _lancamento.CodigoFilial;
            var codigoGrade = _codigoGradeTributaria;
            var codigoClassificacao = _codigoClassificacao ?? 0;
            var ufCliente = _ufCliente;

            var itens = _contexto.GradesTributariasItem.Where(RetornarFiltrosGradeItem())
                .Where(x => x.CodigoEmpresa == codigoEmpresa && x.CodigoFilial == codigoFilial);

            if (codigoGrade.HasValue)
                itens = itens.Where(x => x.CodigoGrade == codigoGrade.Value);

            itens = codigoClassificacao == 0
                ? itens.Where(x => x.CodigoClassificacao == null)
                : itens.Where(x => x.CodigoClassificacao == codigoClassificacao);

            var dados = (from item in itens
                         from estado in _contexto.Estados.Where(x => x.Codigo == item.CodigoEstado)
                         from simplesRemessa in _contexto.NaturezasMateriais.Where(x => x.Codigo == item.CodigoNaturezaSimplesRemessa).DefaultIfEmpty()
                         from entrada in _contexto.NaturezasMateriais.Where(x => x.Codigo == item.CodigoNaturezaEntrada).DefaultIfEmpty()
                         from saida in _contexto.NaturezasMateriais.Where(x => x.Codigo == item.CodigoNaturezaSaida).DefaultIfEmpty()
                         where estado.Uf == ufCliente
                         select new { item, estado, simplesRemessa, entrada, saida }).FirstOrDefault();

            return dados == null ? null : PopularBuscarDados(dados.item, dados.estado, dados.simplesRemessa, dados.entrada, dados.saida);
        }
    }
}
