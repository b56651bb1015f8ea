/*
 * Looks up a single Filial record, matching both the branch code and the company code so that the
 * same branch code under another company is never returned.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio.ConfiguracoesEmpresa
{
    public class BuscarFilialServico
    {
        private readonly BancoContexto _contexto;
        public BuscarFilialServico(BancoContexto contexto)
        {
            _contexto = contexto;
        }

        /// <summary>
        /// Returns null when no row matches both codes.
        /// </summary>
        public Filial BuscarFilialById(int codigoFilial, int codigoEmpresa)
        {
            var filialEncontrada = _contexto.Filiais.Where(filial => 
                    filial.Codigo == codigoFilial &&
                    filial.CodigoEmpresa == codigoEmpresa
                ).FirstOrDefault();

            return filialEncontrada;
        }
    }
}
