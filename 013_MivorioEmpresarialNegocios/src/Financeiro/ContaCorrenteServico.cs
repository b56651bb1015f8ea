/*
 * Reads bank accounts, wallets and central bank data from a database context. The context is
 * resolved through the Ninject kernel when the service is built. Looking up an account by code is
 * limited to the company and branch given to the constructor. Each query returns null when nothing
 * matches.
 */
using System.Linq;
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Finaceiro;

namespace Mivorio.Empresarial.Negocios.Financeiro
{
    public class ContaCorrenteServico
    {
        #region Variaveis
        private readonly BancoContextoBase _contexto;
        private int _codigoEmpresa;
        private int _codigoFilial;
        #endregion

        #region Construtor

        public ContaCorrenteServico(int codigoEmpresa, int codigoFilial)
        {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _contexto = IoC.Kernel.Get<BancoContexto>();
        }
        #endregion

        #region Busca

        /// <summary>
        /// An account from another branch still matches when its XExibirTodasFiliais flag is set.
        /// </summary>
        public ContaCorrente BuscarContaCorrente(long codigoContaCorrente) =>
            _contexto.ContasCorrente
            .Where(contaCorrente => contaCorrente.Codigo == codigoContaCorrente)
            .Where(contaCorrente => contaCorrente.CodigoEmpresa == _codigoEmpresa)
            .Where(contaCorrente => contaCorrente.CodigoFilial == _codigoFilial || contaCorrente.XExibirTodasFiliais)
            .FirstOrDefault();

        /// <summary>
        /// Follows the wallet's CodigoContaCorrenteDda to the account with that code. Unlike
        /// BuscarContaCorrente, this lookup applies no company or branch filter.
        /// </summary>
        public ContaCorrente BuscarContaCorrentePorCarteira(long codigoCarteira) =>
            _contexto.Carteiras
            .Where(carteira => carteira.Codigo == codigoCarteira)
            .Join(_contexto.ContasCorrente, carteira => carteira.CodigoContaCorrenteDda, contaCorrente => contaCorrente.Codigo, (carteira, contaCorrente) => contaCorrente)
            .FirstOrDefault();

        public DadosBacen BuscarDadosBacenPorCodigoBanco(long codigoBanco) =>
            _contexto.BancoBacen
            .Where(bancoBacen => bancoBacen.Codigo == codigoBanco)
            .FirstOrDefault();
        #endregion
    }
}
