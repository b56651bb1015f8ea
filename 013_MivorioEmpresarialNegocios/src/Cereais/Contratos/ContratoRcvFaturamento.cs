/*
 * Bills an RCV contract entirely from its constructor. It loads the contract, the company/branch
 * contract configuration and the purchase and return operations. It then creates an entry and an
 * exit weighing ticket, builds one note per ticket, and writes both tickets back with status 2.
 * The ticket, note and status steps share the contract object and configuration loaded here, so
 * each step relies on the earlier ones having run. Callers read the outcome from the four public
 * properties once construction returns.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Cereais.Contratos;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Repositorio.Cereais;
using Mivorio.Empresarial.Repositorio.Cereais.Contratos;
using Mivorio.Empresarial.Repositorio.Faturamentos;

namespace Mivorio.Empresarial.Negocios.Cereais.Contratos
{
    public class ContratoRcvFaturamento
    {
        public TicketPesagem TicketEntrada { get; private set; }
        public TicketPesagem TicketSaida { get; private set; }
        public OutrasNotas NotaEntrada { get; private set; }
        public OutrasNotas NotaSaida { get; private set; }
        
        private readonly int _codigoEmpresa;
        private readonly int _codigoFilial;
        private readonly ContratoRcv _contrato;
        private readonly INotaFiscalReferenciada _notaFiscalReferenciada;
        private readonly PesagemRepositorio _pesagemRepositorio;
        private readonly ContratosRepositorio _contratosRepositorio;
        private readonly ContratoRcvServico _contratoRcvServico;
        /// <summary>
        /// Not readonly because BuscarOperacoes assigns these outside the constructor body, where a
        /// readonly field could not be set.
        /// </summary>
        private Operacao _operacaoSaida;
        private Operacao _operacaoEntrada;
        private readonly ConfiguracaoContrato _configuracaoContrato;
        private readonly IRepositorioBase _repositorio;
        
        public ContratoRcvFaturamento(IRepositorioBase repositorio, int codigoContratoRcv, INotaFiscalReferenciada notaFiscalReferenciada, int codigoEmpresa, int codigoFilial)
        {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _notaFiscalReferenciada = notaFiscalReferenciada;
            _repositorio = repositorio;

            _contratoRcvServico = new ContratoRcvServico(repositorio, codigoEmpresa, codigoFilial);
            _pesagemRepositorio = new PesagemRepositorio(_repositorio);
            _contratosRepositorio = new ContratosRepositorio(_repositorio);
            _contrato = _contratoRcvServico.ObterContratoRcv(codigoContratoRcv);
            _configuracaoContrato = _contratosRepositorio.ObterConfiguracaoContrato(_codigoEmpresa, _codigoFilial);

            // Order matters: FaturarContrato passes _operacaoEntrada and _operacaoSaida to the
            // note generators, so they must be loaded first.
            BuscarOperacoes();
            FaturarContrato();
        }

        private void BuscarOperacoes()
        {
            _operacaoEntrada = _contratosRepositorio.ObterOperacaoCereal(_contrato.CodigoOperacaoCompra);
            _operacaoSaida = _contratosRepositorio.ObterOperacaoCereal(_contrato.CodigoOperacaoDevolucao);
        }

        private void FaturarContrato()
        {
            try
            {
                TicketEntrada = new ContratoRcvGerarTicketEntrada(_repositorio, _contrato, _configuracaoContrato).GerarTicket();
                TicketSaida = new ContratoRcvGerarTicketSaida(_repositorio, _contrato, _configuracaoContrato).GerarTicket();
                // GerarTicket has already written this ticket, so this zero exists only on the
                // in-memory object. The exit note built next reads it, and FaturarTicketSaida
                // later passes the same object to AlterarTicket.
                TicketSaida.ValorRoyaltie = 0; //valor de royaltie o unico valor que o ticket de saida não tem vinculo            

                // Notes are built before the status updates, so a failure while building a note
                // happens before AlterarTicket runs for either ticket.
                GerarNotaTicketPessagem();
                FaturarTicketEntrada();
                FaturarTicketSaida();
            }
            catch (ContratoRcvExcecao x)
            {
                throw x;
            }
        }

        private void GerarNotaTicketPessagem()
        {
            NotaEntrada = new ContratoRcvGerarNotaTicketPessagem(_repositorio, _contrato, TicketEntrada, _operacaoEntrada, _configuracaoContrato, _notaFiscalReferenciada).Nota;
            // Zeroing the contract's royalty rate between the two notes gives the exit note's item
            // rate 0 while the entry note keeps the contract's rate. It changes the shared
            // contract object, so anything that reads _contrato afterwards also sees 0.
            _contrato.AliquotaRoyalties = 0;
            NotaSaida = new ContratoRcvGerarNotaTicketPessagem(_repositorio, _contrato, TicketSaida, _operacaoSaida, _configuracaoContrato, _notaFiscalReferenciada).Nota;
        }

        private void FaturarTicketEntrada()
        {
            // The generators create tickets with status 1. This sets 2 and passes the whole ticket
            // object back to the repository.
            TicketEntrada.CodigoStatus = 2;
            _pesagemRepositorio.AlterarTicket(TicketEntrada);
        }

        private void FaturarTicketSaida()
        {
            // Same status change for the exit ticket; the object passed here still carries the
            // royalty value zeroed before the notes were built.
            TicketSaida.CodigoStatus = 2;
            _pesagemRepositorio.AlterarTicket(TicketSaida);
        }
    }
}
