/*
 * Answers stock questions for the one company and branch fixed at construction. It reports whether
 * the current user should see a minimum-stock warning, and how much of a product is available
 * overall, per lot or per warehouse, optionally net of quantity tied up in sales. Lot, warehouse
 * and sales figures come from LoteServico, and branch-wide figures come from BuscaEstoqueServico.
 * Both services are built from the same context and company codes.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Estoque;
using Mivorio.Empresarial.BD.Tabelas.EventosAcoes;
using Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using Mivorio.Empresarial.Bibliotecas.Camada;
using Mivorio.Empresarial.Bibliotecas.ExtensoesHelper;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.EventosAcoes.Vo;
using Mivorio.Empresarial.Entities.Ordens.Ordem;
using Mivorio.Empresarial.Negocios.Fcp.Enum;
using Mivorio.Empresarial.Negocios.Ordens.DTO;
using Mivorio.Empresarial.Repositorio.Administracao;
using Mivorio.Empresarial.Repositorio.Estoque;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.LayoutsComuns;
using Mivorio.Empresarial.Repositorio.Materiais;
using Mivorio.Empresarial.Repositorio.Ordens;
using Mivorio.Empresarial.Repositorio.Pedidos.Entidades;
using Mivorio.Empresarial.Repositorio.Pedidos.VendaPedido;
using Mivorio.Empresarial.Repositorio.Producao.DTO;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Estoque
{
    public class EstoqueServico
    {
        private readonly BuscaEstoqueServico _buscaEstoqueServico;
        private readonly BuscaFaturamentoServico _buscaFaturamentoServico;
        private readonly Usuario _usuario;
        private readonly LoteServico _loteServico;
        private readonly int _codigoEmpresa;
        private readonly int _codigoFilial;
        private readonly OrigemLancamento? _origemLancamento;

        public EstoqueServico(BancoContexto contexto, IRepositorioBase repositorio, int codigoEmpresa, int codigoFilial, int codigoUsuario, OrigemLancamento origemLancamento)
        {
            _buscaEstoqueServico = new BuscaEstoqueServico(contexto);
            _buscaFaturamentoServico = new BuscaFaturamentoServico(contexto);

            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;

            // The user is loaded once here, and ExisteEstoqueMinimo relies on its warning
            // preference for every later call.
            _usuario = contexto.BuscarTodosRegistros<Usuario>(x => x.Codigo == codigoUsuario).FirstOrDefault();
            _loteServico = new LoteServico(contexto, repositorio, codigoEmpresa, codigoFilial, origemLancamento);
            _origemLancamento = origemLancamento;
        }

        public bool ExisteEstoqueMinimo()
        {
            #region Local

            // Users who turned the minimum-stock warning off get false before any stock query
            // runs.
            if (!_usuario.ExibirAvisoEstoqueMinimo)
                return false;

            var materiaisMinimoFilial = _buscaEstoqueServico.ObterMateriaisAbaixoEstoqueMinimoFilial(_codigoEmpresa, _codigoFilial);
            var materiaisMinimo = _buscaEstoqueServico.ObterMateriaisAbaixoEstoqueMinimo();

            // True when either the branch-scoped list or the general list holds at least one
            // material below its minimum.
            return materiaisMinimoFilial.Count > 0 || materiaisMinimo.Count > 0;

            #endregion
        }

        /// <summary>
        /// Reads the available figure from the company and branch stock record without any lot
        /// handling. This is the same value ObterEstoqueDisponivel returns when no lot applies.
        /// </summary>
        public decimal ObterEstoqueTotal(int codigoProduto)
        {
            return _buscaEstoqueServico.ObterEstoqueMaterial(codigoProduto, _codigoEmpresa, _codigoFilial).NumeroEstoqueDisponivel;
        }

        public decimal ObterEstoqueDisponivel(int codigoProduto, int codigoLote = 0)
        {
            // Non-positive product codes return 0 without querying anything.
            if (codigoProduto <= 0)
            {
                return 0;
            }

            // The lot figure is used only when the product is lot-controlled and a lot above 0 is
            // given. Lot 0, or a product without lot control, falls through to the branch-wide
            // available stock.
            if (_loteServico.UsaControleLote(codigoProduto) && codigoLote > 0)
            {
                return _loteServico.ObterEstoqueDisponivel(codigoProduto, codigoLote);
            }

            return _buscaEstoqueServico.ObterEstoqueMaterial(codigoProduto, _codigoEmpresa, _codigoFilial).NumeroEstoqueDisponivel;
        }

        public decimal ObterEstoqueDisponivelComVendasAbertas(int codigoProduto, int codigoLote = 0, int codigoAlmoxarifado = 0)
        {
            if (codigoProduto <= 0)
            {
                return 0;
            }

            // Quantity already committed in sales is fetched with the same product, lot and
            // warehouse filters, then subtracted from the base figure. A base of 10 with 4
            // committed gives 6, and the result can go below zero.
            var estoqueUtilizado = _loteServico.ObterEstoqueUtilizadoEmVendas(codigoProduto, codigoLote, codigoAlmoxarifado);

            // A warehouse code above 0 makes that warehouse's stock for the given lot the base.
            // Otherwise the lot service's available stock is used, with codigoLote passed as
            // given, including 0.
            if (codigoAlmoxarifado > 0)
            {
                return _loteServico.BuscarEstoqueAlmoxarifadoLote(codigoProduto, codigoAlmoxarifado, codigoLote) - estoqueUtilizado;
            }

            return _loteServico.ObterEstoqueDisponivel(codigoProduto, codigoLote) - estoqueUtilizado;
        }
    }
}
