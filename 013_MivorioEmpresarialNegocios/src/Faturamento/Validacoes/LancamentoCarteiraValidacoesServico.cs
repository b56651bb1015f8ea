/*
 * Checks that a wallet code is allowed for a branch, using the system-wide setting on whether
 * clients are checked per branch. It throws ValidarCarteiraExcecao when the repository finds no
 * matching wallet.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Repositorio.Padroes;

namespace Mivorio.Empresarial.Negocios.Faturamento.Validacoes
{
    public class LancamentoCarteiraValidacoesServico
    {
        private readonly IRepositorioBase _repositorioBase;
        private readonly FinanceiroRepositorio _repositorioFinaneiro;

        public LancamentoCarteiraValidacoesServico(IRepositorioBase repositorioBase)
        {
            _repositorioBase = repositorioBase;
            _repositorioFinaneiro = new FinanceiroRepositorio(repositorioBase);
        }

        public void ValidarFiliaisCarteira(int codigoFilial, int codigoCarteira)
        {
            // The default settings are read again on every call, so a changed flag applies at
            // once.
            var validarCliente = new PadroesRepositorio(_repositorioBase).ObterConfiguracoesPadraoSistema().ValidarClientesFilial;

            //Valida se o cliente é uma filial e se possui validação de filiais cliente vs. carteira
            var carteira = _repositorioFinaneiro.ObterCarteiraFilialPermitida(codigoFilial, validarCliente, codigoCarteira);
            // A null result covers any case where the repository finds no wallet for this code,
            // branch and flag.
            if (carteira == null)
            {
                throw new ValidarCarteiraExcecao("Não existe carteira com o código informado");
            }
        }
    }
}
