/*
 * Reads and writes purchase orders and the department permission rows tied to them through one
 * injected context. Permission rows are looked up by order, company and branch, optionally
 * narrowed to the user who authorized, and orders are returned as an unexecuted query.
 */
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Compras;

namespace Mivorio.Empresarial.Repositorio.Faturamentos.Cadastros
{
    public class BuscarOrdemCompraServico
    {
        private readonly BancoContextoBase _contextoIoc;

        public BuscarOrdemCompraServico(BancoContextoBase contexto)
        {
            _contextoIoc = contexto;
        }

        public void AtualizarRegistro(OrdemCompra objeto)
        {
            _contextoIoc.Atualizar<OrdemCompra>(objeto);
        }

        public void InserirNovoRegistro(OrdemCompraPermissaoDepartamento objeto)
        {
            _contextoIoc.Inserir<OrdemCompraPermissaoDepartamento>(objeto);
        }

        public OrdemCompraPermissaoDepartamento BuscarPermissaoDepartamentoOrdemCompra(int codigoOrdemCompra, int codigoUsuarioAutorizou, int codigoEmpresa, int codigoFilial)
        {
            // The four where clauses combine as AND, so a row must match order, user, company and
            // branch. If the same order was authorized by users 5 and 7, passing 7 returns only
            // that user's row, and null comes back when no row matches.
            return (from permissaoDepartamento in _contextoIoc.OrdensComprasPermissoesDepartamentos where permissaoDepartamento.CodigoOrdemCompra == codigoOrdemCompra 
                                                                                                      where permissaoDepartamento.CodigoUsuarioAutorizacao == codigoUsuarioAutorizou
                                                                                                        where permissaoDepartamento.CodigoEmpresa == codigoEmpresa                                                                                                            where permissaoDepartamento.CodigoFilial == codigoFilial 
                                                                                                          select permissaoDepartamento).FirstOrDefault();
        }
         public System.Collections.Generic.List<OrdemCompraPermissaoDepartamento> BuscarListaRegistrosPermissaoDepartamento(int codigoOrdemCompra, int codigoEmpresa, int codigoFilial)
        {
            // The filters are the same without the user, so every authorizing user's row for the
            // order comes back. The list is empty, not null, when none match.
            return (from permissaoDepartamento in _contextoIoc.OrdensComprasPermissoesDepartamentos where permissaoDepartamento.CodigoOrdemCompra == codigoOrdemCompra 
                                                                                                        where permissaoDepartamento.CodigoEmpresa == codigoEmpresa                                                                                                            where permissaoDepartamento.CodigoFilial == codigoFilial 
                                                                                                          select permissaoDepartamento).ToList();
        }   
        public IQueryable<OrdemCompra> BuscarTodasOrdensCompras()
        {
            // Nothing runs here. The query executes when the caller enumerates it, so any filters
            // added before that become part of the SQL.
            return from ordemCompra in _contextoIoc.OrdensCompras select ordemCompra;
        }
    }
}
