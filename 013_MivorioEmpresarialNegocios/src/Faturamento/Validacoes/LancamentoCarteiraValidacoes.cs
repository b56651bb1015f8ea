/*
 * Validates the carteira of a document. It loads the carteira into the result object, then checks
 * that the document's branch may use it, following the system-wide ValidarClientesFilial setting,
 * and throws ValidarCarteiraExcecao when the branch may not.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.Faturamento.Parametros;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.Entities.Faturamento.OrdemServico;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Repositorio.Padroes;

namespace Mivorio.Empresarial.Negocios.Faturamento.Validacoes
{
    public class LancamentoCarteiraValidacoes
    {
        private readonly IRepositorioBase _repositorioBase;
        private readonly FinanceiroRepositorio _repositorioFinaneiro;

        public LancamentoCarteiraValidacoes(IRepositorioBase repositorioBase)
        {
            _repositorioBase = repositorioBase;
            _repositorioFinaneiro = new FinanceiroRepositorio(repositorioBase);
        }

        public RetornoValidacaoCarteira ValidarCarteira(RetornoValidacaoCarteira validarCarteira)
        {
            // The carteira is loaded before the branch check; when the check throws, the caller
            // never receives the returned object.
            validarCarteira.Carteira = _repositorioFinaneiro.ObterCarteira(validarCarteira.Lancamento.CodigoCarteira);
            ValidarFiliaisCarteira(validarCarteira.Lancamento.CodigoFilial, validarCarteira.Lancamento.CodigoCarteira);
            return validarCarteira;
        }

        public void ValidarFiliaisCarteira(int codigoFilial, int codigoCarteira)
        {
            // The system default configuration is read on every call, so a change to the setting
            // takes effect on the next validation.
            var validarFiliaisClientes = new PadroesRepositorio(_repositorioBase).ObterConfiguracoesPadraoSistema().ValidarClientesFilial;
            var carteira = _repositorioFinaneiro.ObterCarteiraFilialPermitida(codigoFilial, validarFiliaisClientes, codigoCarteira);
            // A null result covers both an unknown carteira code and a carteira the branch is not
            // permitted to use under the current setting.
            if (carteira == null) throw new ValidarCarteiraExcecao("Não existe carteira com o código informado");
        }
    }
}
