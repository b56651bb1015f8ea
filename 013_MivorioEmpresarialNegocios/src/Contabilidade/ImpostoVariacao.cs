/*
 * Finds the tax variation for a supplier, carteira and payment form in two steps:
 * EmpresaRepositorio returns the retained-tax settings, and their CodigoImpostoRetido keys the
 * query to ImpostoVariacaoRepositorio. Both repositories share a supplied IRepositorioBase or both
 * use their default constructors.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Contabilidade.Complementares;
using Mivorio.Empresarial.Repositorio.Contabilidade;
using Mivorio.Empresarial.Repositorio.Empresa;

namespace Mivorio.Empresarial.Negocios.Contabilidade
{
    public class ImpostoVariacao
    {
        private ImpostoVariacaoRepositorio _impostoVariacaoRepositorio;
        private EmpresaRepositorio _empresaRepositorio;

        public ImpostoVariacao(IRepositorioBase repositorioBase)
        {
            _impostoVariacaoRepositorio = new ImpostoVariacaoRepositorio(repositorioBase);
            _empresaRepositorio = new EmpresaRepositorio(repositorioBase);
        }
        
        public ImpostoVariacao()
        {
            _impostoVariacaoRepositorio = new ImpostoVariacaoRepositorio();
            _empresaRepositorio = new EmpresaRepositorio();
        }
        
        /// <summary>
        /// The return type is fully qualified because this business class has the same name as the
        /// entity it returns.
        /// </summary>
        public Entities.Contabilidade.Complementares.ImpostoVariacao ObterImpostoVariacao(int codigoFornecedor, int codigoCarteira, int codigoFormaPagamento)
        {
            var configuracoesImpostoRetido = _empresaRepositorio.ObterConfiguracoesImpostoRetido(codigoFornecedor, codigoCarteira, codigoFormaPagamento);
            // When no retained-tax settings exist for the combination, null is returned and the
            // second query is not made.
            return configuracoesImpostoRetido != null ? _impostoVariacaoRepositorio.ObterImpostoVariacao(configuracoesImpostoRetido.CodigoImpostoRetido) : null;
        }
    }
}
