/*
 * Builds a query for the items of open almoxarifado transfers of one material within one company
 * and branch.
 */
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Transferencia;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;

namespace Mivorio.Empresarial.Repositorio.Estoque.Transferencia
{
    public class BuscarTransferenciaAlmoxarifadoServico
    {
        readonly BancoContextoBase _contextoIoc;

        public BuscarTransferenciaAlmoxarifadoServico(BancoContextoBase contexto)
        {
            _contextoIoc = contexto;
        }

        public IQueryable<TransferenciaMaterialAlmoxarifadoItens> BuscarTodasTransferenciasEstoquePendentes(int codigoProduto, int codigoEmpresa, int codigoFilial)
        {
            // Returns an IQueryable, so nothing runs until the caller enumerates it, and further
            // filters join the same query; each header is joined to its items by
            // CodigoTransferencia, company, branch and Aberto status are checked on the header,
            // and the material on the item.
            return (from transferenciaAlmoxarifado in _contextoIoc.TransferenciasMateriaisAlmoxarifados
                    join transferenciaAlmoxarifadoItens in _contextoIoc.TransferenciasMateriaisAlmoxarifadosItens on transferenciaAlmoxarifado.CodigoTransferencia equals transferenciaAlmoxarifadoItens.CodigoTransferencia
                    where transferenciaAlmoxarifadoItens.CodigoMaterial == codigoProduto 
                    && transferenciaAlmoxarifado.CodigoEmpresa == codigoEmpresa 
                    && transferenciaAlmoxarifado.CodigoFilial == codigoFilial                    
                    && transferenciaAlmoxarifado.CodigoStatus == (int)EStatusLancamento.Aberto
                    select transferenciaAlmoxarifadoItens);
        }
    }
}
