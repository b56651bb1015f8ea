/*
 * Builds an exit weighing ticket for a contract return and saves it. The operation passed to the
 * constructor can override the contract's CodigoCarteira and CodigoFormaPagamento. The operation
 * code comes from the contract's return operation, and Valor is recomputed from the return unit
 * price rather than copied. GerarTicket then follows the same order as the entry service: it reads
 * the billing configuration first, takes notes from ObterObservacaoTicketGerado and stores the
 * code GravarTicket returns.
 */
namespace Mivorio.Empresarial.Negocios.Cereais.Contratos
{
    using System;
    using System.Text;

    using Mivorio.Empresarial.Entities.Cereais;
    using Mivorio.Empresarial.Entities.Cereais.Contratos;
    using Mivorio.Empresarial.Entities.Faturamento;
    using Mivorio.Empresarial.DBO;
    using Mivorio.Empresarial.Repositorio.Cereais;
    using Mivorio.Empresarial.Repositorio.Faturamentos;

    public class ContratoRcvGerarTicketSaidaServico
    {
        private readonly ContratoRcv _contrato;
        private readonly ConfiguracaoContrato _configuracaoContrato;
        private readonly PesagemRepositorio _pesagemRepositorio;

        /// <summary>
        /// Its CodigoCarteira and CodigoFormaPagamento take precedence over the contract's. It is
        /// dereferenced in GerarTicket, so a null operation throws there.
        /// </summary>
        private readonly Operacao _operacao;
        private readonly IRepositorioBase _repositorioBase;

        public ContratoRcvGerarTicketSaidaServico(IRepositorioBase repositorio, ContratoRcv contrato, ConfiguracaoContrato configuracao, Operacao operacao)
        {
            this._contrato = contrato;
            this._configuracaoContrato = configuracao;
            this._repositorioBase = repositorio;
            this._pesagemRepositorio = new PesagemRepositorio(repositorio);
            this._operacao = operacao;
        }

        public TicketPesagem GerarTicket()
        {
            var config = new FaturamentoRepositorio(this._repositorioBase).ObterConfiguracao(this._configuracaoContrato.CodigoEmpresa, this._configuracaoContrato.CodigoFilial);

            var ticket = new TicketPesagem
            {
                CodigoContrato = this._contrato.Codigo,
                CodigoProduto = this._contrato.CodigoMaterial,
                CodigoCarteira = this._operacao.CodigoCarteira ?? this._contrato.CodigoCarteira,
                CodigoFormaPagamento = this._operacao.CodigoFormaPagamento ?? this._contrato.CodigoFormaPagamento,
                CodigoStatus = 1,
                CodigoUnidadeProdutiva = this._contrato.CodigoUnidadeProdutiva,
            };

            ticket.DescricaoUnidadeProdutiva = this._pesagemRepositorio.ObterClienteInscricaoProdutor(this._contrato.CodigoUnidadeProdutiva.GetValueOrDefault())?.Descricao;
            ticket.DataAtualizacao = DateTime.Now;
            ticket.DataCadastro = DateTime.Now;
            // Formatting today as a short date and parsing it back with the current culture yields
            // today at midnight. Emission, exit and entry dates therefore carry no time, while
            // HoraSaida and HoraEntrada keep the full current time.
            ticket.DataEmissao = DateTime.Parse(DateTime.Now.ToShortDateString());
            ticket.DataSaida = DateTime.Parse(DateTime.Now.ToShortDateString());
            ticket.HoraSaida = DateTime.Now;
            ticket.DataEntrada = DateTime.Parse(DateTime.Now.ToShortDateString());
            ticket.HoraEntrada = DateTime.Now;
            ticket.AliqiotaFunrural = this._contrato.AliquotaFunrural;
            ticket.AliquotaSenar = this._contrato.AliquotaSenar;
            // Reading Value throws InvalidOperationException when the contract has no return
            // operation code.
            ticket.CodigoOperacao = this._contrato.CodigoOperacaoDevolucao.Value;
            // Liquid, exit and total weights all get the quantity truncated toward zero.
            // NumeroPesoEntrada is left unset on this ticket.
            ticket.NumeroPesoLiquido = decimal.ToInt32(this._contrato.Quantidade);
            ticket.NumeroPesoSaida = decimal.ToInt32(this._contrato.Quantidade);
            ticket.CodigoEntidade = this._contrato.CodigoEntidade;
            ticket.CodigoEmpresa = this._configuracaoContrato.CodigoEmpresa;
            ticket.CodigoFilial = this._configuracaoContrato.CodigoFilial;
            ticket.ValorFunrural = this._contrato.ValorFunrural;
            ticket.ValorRoyaltie = this._contrato.ValorRoyalties;
            ticket.ValorUnitario = this._contrato.ValorUnitarioDevolucao;
            // Uses the truncated quantity. A return unit price of 2.50 with a quantity of 1000.9
            // gives 2.50 × 1000 = 2500.
            ticket.Valor = (this._contrato.ValorUnitarioDevolucao * decimal.ToInt32(this._contrato.Quantidade));
            ticket.Observacoes = ObterObservacaoTicketGerado();
            ticket.Marca = config.DescricaoMarca;
            ticket.Especie = config.DescricaoEspecie;

            ticket.CodigoSafra = this._contrato.CodigoSafra;
            ticket.CodigoFrete = this._contrato.CodigoFrete;
            ticket.NumeroPesoTotal = decimal.ToInt32(this._contrato.Quantidade);
            ticket.NumeroMonsantoSoja = this._contrato.NumeroMonsantoSoja;
            ticket.NumeroMonsantoResultadoTeste = this._contrato.NumeroMonsantoResultadoTeste;
            ticket.CodigoMonsantoOutroRecebedor = this._contrato.CodigoMonsantoOutroRecebedor;

            // The returned ticket is the same instance passed to GravarTicket, now carrying the
            // code it returned.
            ticket.Codigo = this._pesagemRepositorio.GravarTicket(ticket);

            return ticket;
        }

        /// <summary>
        /// The first line holds the contract code and today's date as dd/MM/yyyy. A second line
        /// follows only when the contract note is not null or empty, and that line is trimmed.
        /// </summary>
        public string ObterObservacaoTicketGerado()
        {
            var observacao = new StringBuilder();
            observacao.AppendLine($"RCV N. {this._contrato.Codigo} Data: {DateTime.Now.ToString("dd/MM/yyyy")}");

            if (!string.IsNullOrEmpty(this._contrato.Observacao))
            {
                observacao.AppendLine(this._contrato.Observacao.Trim());
            }

            return observacao.ToString();
        }
    }
}
