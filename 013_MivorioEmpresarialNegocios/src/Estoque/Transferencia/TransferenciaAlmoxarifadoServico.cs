/*
 * Scopes pending almoxarifado transfer lookups to the empresa and filial fixed at construction.
 * The query itself is delegated to a BuscarTransferenciaAlmoxarifadoServico built over the given
 * context.
 */
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Transferencia;
using Mivorio.Empresarial.Repositorio.Estoque.Transferencia;

namespace Mivorio.Empresarial.Negocios.Estoque.Transferencia
{
    public class TransferenciaAlmoxarifadoServico
    {
        private readonly int _codigoFilial;
        private readonly int _codigoEmpresa;
        private readonly BuscarTransferenciaAlmoxarifadoServico _buscarTransferenciaAlmoxarifadoServico;

        public TransferenciaAlmoxarifadoServico(BancoContextoBase contexto, int codigoEmpresa, int codigoFilial)
        {
            _codigoFilial = codigoFilial;
            _codigoEmpresa = codigoEmpresa;
            _buscarTransferenciaAlmoxarifadoServico = new BuscarTransferenciaAlmoxarifadoServico(contexto);
        }

        /// <summary>
        /// Only the product code varies per call. The result is an IQueryable, so callers can
        /// compose further filters on it.
        /// </summary>
        public IQueryable<TransferenciaMaterialAlmoxarifadoItens> BuscarTodasTransferenciasPendentes(int codigoProduto)
        {
            return _buscarTransferenciaAlmoxarifadoServico.BuscarTodasTransferenciasEstoquePendentes(
                codigoProduto, _codigoEmpresa, _codigoFilial);
        }
    }
}
