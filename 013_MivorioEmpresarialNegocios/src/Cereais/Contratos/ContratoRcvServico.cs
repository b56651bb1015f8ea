/*
 * Exposes RCV contract reads, writes and balance queries as thin calls into ContratosRepositorio
 * and PesagemRepositorio, both built on the repository passed in. The company and branch codes
 * given at construction scope the available and billed balance queries. The blocked-quantity query
 * passes neither code and filters only by entity, material and optional production unit. Whether a
 * contract may be cancelled is decided from its weighing tickets, not from the contract record
 * itself.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Cereais.Contratos;
using Mivorio.Empresarial.Repositorio.Cereais;
using Mivorio.Empresarial.Repositorio.Cereais.Contratos;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Cereais.Contratos
{
    public class ContratoRcvServico
    {
        private readonly PesagemRepositorio _pesagemRepositorio;
        private readonly ContratosRepositorio _contratosRepositorio;
        private readonly int _codigoEmpresa;
        private readonly int _codigoFilial;

        public ContratoRcvServico(IRepositorioBase repositorio, int codigoEmpresa, int codigoFilial)
        {
            
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _contratosRepositorio = new ContratosRepositorio(repositorio);
            _pesagemRepositorio = new PesagemRepositorio(repositorio);
        }

        public ContratoRcv ObterContratoRcv(int codigoContrato)
        {
            return _contratosRepositorio.ObterContratoRcv(codigoContrato);
        }

        public DadosContratoRcv ObterDadosContratoRcv(int codigoContrato)
        {
            return _contratosRepositorio.ObterDadosContratoRcv(codigoContrato);
        }

        public int GravarContratoRcv(ContratoRcv contrato)
        {
            return _contratosRepositorio.GravarContratoRcv(contrato);
        }

        /// <summary>
        /// Returns true whenever the repository call returns without throwing, because the
        /// repository's own result is not read.
        /// </summary>
        public bool AlterarContratoRcv(ContratoRcv contrato)
        {
            _contratosRepositorio.AlterarContratoRcv(contrato);
            return true;
        }

        /// <summary>
        /// Cancellation is allowed only when none of the contract's weighing tickets has status
        /// code 2, so a contract with no tickets at all can be cancelled.
        /// </summary>
        public bool PermiteCancelarContrato(ContratoRcv contrato)
        {
            return !_pesagemRepositorio.ObterTicketsPesagemContratoRcv(contrato.Codigo).Any(x => x.CodigoStatus == 2);
        }

        public decimal ObterSaldoProdutoDisponivel(int codigoEntidade, int codigoMaterial)
        {
            return _contratosRepositorio.ObterSaldoProdutor(_codigoEmpresa, _codigoFilial, codigoEntidade, codigoMaterial);
        }

        /// <summary>
        /// A null production unit is passed unchanged to the repository.
        /// </summary>
        public decimal ObterSaldoProdutoFaturado(int codigoEntidade, int codigoMaterial, int? unidadeProdutiva = null)
        {
            return _contratosRepositorio
                .ObterSaldoProdutoFaturado(_codigoEmpresa, _codigoFilial, codigoEntidade, codigoMaterial, unidadeProdutiva);
        }

        public decimal ObterSaldoProdutoBloqueada(int codigoEntidade, int codigoMaterial, int? unidadeProdutiva = null)
        {
            return _contratosRepositorio.ObterQuantidadeBloqueada(codigoEntidade, codigoMaterial, unidadeProdutiva);
        }

        /// <summary>
        /// True when the repository reports at least one installment for the contract; a count of
        /// zero means none were generated.
        /// </summary>
        public bool ExisteParcelasGeradasContratoRcv(int codigoContrato) => _contratosRepositorio.ObterQuantidadeParcelasContratoRcv(codigoContrato) > 0;

    }
}
