/*
 * Builds an entry weighing ticket from a purchase contract and its company/branch configuration,
 * then saves it. The constructor only stores its inputs. GerarTicket does the work: it reads the
 * billing configuration, copies contract codes and amounts onto a new TicketPesagem, takes its
 * notes from ObterObservacaoTicketGerado and persists it through the weighing repository.
 */
namespace Mivorio.Empresarial.Negocios.Cereais.Contratos
{
    using System;
    using System.Text;

    using Mivorio.Empresarial.Entities.Cereais.Contratos;
    using Mivorio.Empresarial.Entities.Faturamento;
    using Mivorio.Empresarial.DBO;
    using Mivorio.Empresarial.Repositorio.Cereais;
    using Mivorio.Empresarial.Repositorio.Faturamentos;

    public class ContratoRcvGerarTicketEntradaServico
    {
        private readonly ContratoRcv _contrato;
        private readonly ConfiguracaoContrato _configuracaoContrato;
        private readonly PesagemRepositorio _pesagemRepositorio;
        private readonly IRepositorioBase _repositorioBase;

        /// <summary>
        /// The weighing repository built here and the billing repository created in GerarTicket
        /// both use this same IRepositorioBase instance.
        /// </summary>
        public ContratoRcvGerarTicketEntradaServico(IRepositorioBase repositorio, ContratoRcv contrato, ConfiguracaoContrato configuracao)
        {
            this._contrato = contrato;
            this._configuracaoContrato = configuracao;
            this._repositorioBase = repositorio;
            this._pesagemRepositorio = new PesagemRepositorio(repositorio);
        }

        /// <summary>
        /// Returns the saved ticket with Codigo set to what GravarTicket returns; if any earlier
        /// step throws, nothing is written.
        /// </summary>
        public TicketPesagem GerarTicket()
        {
            var config = new FaturamentoRepositorio(this._repositorioBase).ObterConfiguracao(this._configuracaoContrato.CodigoEmpresa, this._configuracaoContrato.CodigoFilial);

            var ticket = new TicketPesagem
            {
                CodigoContrato = this._contrato.Codigo,
                CodigoProduto = this._contrato.CodigoMaterial,
                CodigoCarteira = this._contrato.CodigoCarteira,
                CodigoFormaPagamento = this._contrato.CodigoFormaPagamento,
                CodigoStatus = 1,
                CodigoUnidadeProdutiva = this._contrato.CodigoUnidadeProdutiva
            };

            // A missing unit code is looked up as 0, and a null lookup result leaves the
            // description null instead of throwing.
            ticket.DescricaoUnidadeProdutiva = this._pesagemRepositorio.ObterClienteInscricaoProdutor(this._contrato.CodigoUnidadeProdutiva.GetValueOrDefault())?.Descricao;
            ticket.DataAtualizacao = DateTime.Now;
            ticket.DataCadastro = DateTime.Now;
            // Emission and entry dates hold only today's date at midnight, while HoraEntrada keeps
            // the full current time.
            ticket.DataEmissao = DateTime.Now.Date;
            ticket.DataEntrada = DateTime.Now.Date;
            ticket.HoraEntrada = DateTime.Now;
            ticket.AliqiotaFunrural = this._contrato.AliquotaFunrural;
            ticket.AliquotaSenar = this._contrato.AliquotaSenar;
            // Reading Value throws InvalidOperationException when the contract has no purchase
            // operation code, before anything is saved.
            ticket.CodigoOperacao = this._contrato.CodigoOperacaoCompra.Value;
            // decimal.ToInt32 truncates toward zero, so a quantity of 1500.75 gives 1500 here and
            // in the entry and total weights. A quantity outside Int32 range throws
            // OverflowException.
            ticket.NumeroPesoLiquido = decimal.ToInt32(this._contrato.Quantidade);
            ticket.NumeroPesoEntrada = decimal.ToInt32(this._contrato.Quantidade);
            ticket.CodigoEntidade = this._contrato.CodigoEntidade;
            ticket.CodigoEmpresa = this._configuracaoContrato.CodigoEmpresa;
            ticket.CodigoFilial = this._configuracaoContrato.CodigoFilial;
            ticket.ValorFunrural = this._contrato.ValorFunrural;
            ticket.ValorRoyaltie = this._contrato.ValorRoyalties;
            ticket.ValorUnitario = this._contrato.ValorUnitario.GetValueOrDefault();
            ticket.Valor = this._contrato.Valor;
            ticket.CodigoFrete = this._contrato.CodigoFrete;
            ticket.CodigoSafra = this._contrato.CodigoSafra;
            ticket.Observacoes = ObterObservacaoTicketGerado();
            ticket.NumeroPesoTotal = decimal.ToInt32(this._contrato.Quantidade);

            ticket.Marca = config.DescricaoMarca;
            ticket.Especie = config.DescricaoEspecie;

            ticket.NumeroMonsantoSoja = this._contrato.NumeroMonsantoSoja;
            ticket.NumeroMonsantoResultadoTeste = this._contrato.NumeroMonsantoResultadoTeste;
            ticket.CodigoMonsantoOutroRecebedor = this._contrato.CodigoMonsantoOutroRecebedor;

            ticket.Codigo = this._pesagemRepositorio.GravarTicket(ticket);

            return ticket;
        }

        /// <summary>
        /// Produces a header line "RCV N. &lt;contract code&gt; Data: &lt;today as dd/MM/yyyy&gt;",
        /// then the contract's own note trimmed, when it has one. Each line ends with the newline
        /// AppendLine adds.
        /// </summary>
        public string ObterObservacaoTicketGerado() {
            var observacao = new StringBuilder();
            observacao.AppendLine($"RCV N. {this._contrato.Codigo} Data: {DateTime.Now.ToString("dd/MM/yyyy") }");

            // A note made only of spaces passes this check and adds an empty line after Trim.
            if (!string.IsNullOrEmpty(this._contrato?.Observacao))
            {
                observacao.AppendLine(this._contrato.Observacao.Trim());
            }

            return observacao.ToString();
        }
    }
}
