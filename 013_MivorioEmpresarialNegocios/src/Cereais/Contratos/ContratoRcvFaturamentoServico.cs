/*
 * Bills an RCV contract entirely from its constructor. It loads the contract and the
 * company/branch contract configuration, looks up the purchase and return operations, generates an
 * entry and an exit weighing ticket, builds one note for each ticket, then sets both tickets to
 * status code 2 and saves them. The shared _contrato object is changed along the way, so the order
 * of steps matters: the entry note is built before the royalty rate is zeroed for the exit note.
 * The resulting tickets and notes are exposed through read-only properties.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Cereais;
using Mivorio.Empresarial.Entities.Cereais.Abstratas;
using Mivorio.Empresarial.Entities.Cereais.Contratos;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Repositorio.Cereais;
using Mivorio.Empresarial.Repositorio.Cereais.Contratos;

namespace Mivorio.Empresarial.Negocios.Cereais.Contratos
{
    public class ContratoRcvFaturamentoServico
    {
        public TicketPesagem TicketEntrada { get; private set; }
        public TicketPesagem TicketSaida { get; private set; }
        public Mivorio.Empresarial.Entities.Faturamento.OutrasNotas.OutrasNotas NotaEntrada { get; private set; }
        public Mivorio.Empresarial.Entities.Faturamento.OutrasNotas.OutrasNotas NotaSaida { get; private set; }

        private readonly ContratoRcv _contrato;
        private readonly INotaFiscalReferenciada _notaFiscalReferenciada;
        private readonly PesagemRepositorio _pesagemRepositorio;
        private readonly ContratosRepositorio _contratosRepositorio;
        private readonly ConfiguracaoContrato _configuracaoContrato;
        private readonly IRepositorioBase _repositorio;

        private Operacao _operacaoSaida;
        private Operacao _operacaoEntrada;

        /// <summary>
        /// All the work runs here, and each step needs the fields set before it: BuscarOperacoes
        /// reads _contrato, and FaturarContrato needs the operations and the configuration already
        /// loaded.
        /// </summary>
        public ContratoRcvFaturamentoServico(IRepositorioBase repositorio, int codigoContratoRcv, INotaFiscalReferenciada notaFiscalReferenciada, int codigoEmpresa, int codigoFilial)
        {

            _notaFiscalReferenciada = notaFiscalReferenciada;
            _repositorio = repositorio;
            _pesagemRepositorio = new PesagemRepositorio(_repositorio);
            _contratosRepositorio = new ContratosRepositorio(_repositorio);

            _contrato = new ContratoRcvServico(repositorio, codigoEmpresa, codigoFilial).ObterContratoRcv(codigoContratoRcv);

            // A Monsanto number of 0 is replaced by null, so the ticket and note services below
            // receive no value instead of zero.
            if(_contrato.NumeroMonsantoSoja == 0)
                _contrato.NumeroMonsantoSoja = null;
            if(_contrato.NumeroMonsantoResultadoTeste == 0)
                _contrato.NumeroMonsantoResultadoTeste = null;
            _configuracaoContrato = _contratosRepositorio.ObterConfiguracaoContrato(codigoEmpresa, codigoFilial);

            BuscarOperacoes();
            FaturarContrato();
        }

        private void BuscarOperacoes()
        {
            // Both operation codes are read through .Value, so a contract missing either code
            // fails here, before any ticket is generated.
            _operacaoEntrada = _contratosRepositorio.ObterOperacaoCereal(_contrato.CodigoOperacaoCompra.Value);
            _operacaoSaida = _contratosRepositorio.ObterOperacaoCereal(_contrato.CodigoOperacaoDevolucao.Value);
        }

        private void FaturarContrato()
        {
            TicketEntrada = new ContratoRcvGerarTicketEntradaServico(_repositorio, _contrato, _configuracaoContrato).GerarTicket();

            TicketSaida = new ContratoRcvGerarTicketSaidaServico(_repositorio, _contrato, _configuracaoContrato, _operacaoSaida).GerarTicket();

            // The exit ticket's royalty value is cleared after the ticket is generated and before
            // the notes are built, so the exit note is built from a ticket with no royalty.
            TicketSaida.ValorRoyaltie = decimal.Zero;
            GerarNotaTicketPessagem();

            FaturarTicketEntrada();
            FaturarTicketSaida();
        }

        private void GerarNotaTicketPessagem()
        {
            NotaEntrada = new ContratoRcvGerarNotaTicketPessagemServico(
                    _repositorio,
                    _contrato,
                    TicketEntrada,
                    _operacaoEntrada,
                    _configuracaoContrato,
                    _notaFiscalReferenciada).Nota;

            // Zeroing the rate on the shared contract after the entry note is built keeps the
            // original rate on the entry note, while the exit note and any later use of _contrato
            // see 0.
            _contrato.AliquotaRoyalties = 0;
            NotaSaida = new ContratoRcvGerarNotaTicketPessagemServico(
                    _repositorio,
                    _contrato,
                    TicketSaida,
                    _operacaoSaida,
                    _configuracaoContrato,
                    _notaFiscalReferenciada).Nota;
        }

        private void FaturarTicketEntrada()
        {
            // Status code 2 is the value ContratoRcvServico.PermiteCancelarContrato checks when it
            // decides whether a contract may be cancelled.
            TicketEntrada.CodigoStatus = 2;
            _pesagemRepositorio.AlterarTicket(TicketEntrada);
        }

        private void FaturarTicketSaida()
        {
            TicketSaida.CodigoStatus = 2;
            _pesagemRepositorio.AlterarTicket(TicketSaida);
        }
    }
}
