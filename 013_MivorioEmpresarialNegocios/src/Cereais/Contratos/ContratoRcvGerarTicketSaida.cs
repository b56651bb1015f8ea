/*
 * Builds and stores the exit weighing ticket that returns an RCV contract's quantity, using the
 * contract's return operation and return unit price. It follows the entry ticket generator but
 * fills the exit weight, date and hour as well as the entry ones, and derives the value from the
 * return price. GerarTicket looks up the billing configuration for Marca and Especie, writes the
 * ticket, and returns it with its new code.
 */
using System;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Cereais.Contratos;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Repositorio.Faturamentos;

namespace Mivorio.Empresarial.Negocios.Cereais.Contratos
{
    public class ContratoRcvGerarTicketSaida
    {
        private readonly ContratoRcv _contrato;
        private readonly ConfiguracaoContrato _configuracaoContrato;
        private readonly Repositorio.Cereais.PesagemRepositorio _pesagemRepositorio;
        private readonly IRepositorioBase _repositorioBase;

        public ContratoRcvGerarTicketSaida(IRepositorioBase repositorio, ContratoRcv contrato, ConfiguracaoContrato configuracao)
        {
            _contrato = contrato;
            _configuracaoContrato = configuracao;
            _repositorioBase = repositorio;
            _pesagemRepositorio = new Repositorio.Cereais.PesagemRepositorio(repositorio);
        }

        public TicketPesagem GerarTicket()
        {
            // Same company and branch lookup as the entry ticket, repeated on every call; a null
            // result throws when DescricaoMarca is read.
            FaturamentoConfiguracao faturamentoConfiguracao = new FaturamentoRepositorio(_repositorioBase).ObterConfiguracao(_configuracaoContrato.CodigoEmpresa, _configuracaoContrato.CodigoFilial);
            
            // DateTime.Parse of ToShortDateString round-trips today through the current culture's
            // short date pattern, giving midnight today. Valor is the return unit price times the
            // rounded quantity: price 2.50 and quantity 1000.4 give 2.50 * 1000 = 2500.
            // ValorRoyaltie copies the contract's royalty, and ContratoRcvFaturamento sets it to 0
            // after this ticket is written. A null return operation code becomes operation 0.
            var ticket = new TicketPesagem
            {
                CodigoContrato = _contrato.Codigo,
                CodigoProduto = _contrato.CodigoMaterial,
                CodigoCarteira = _contrato.CodigoCarteira,
                CodigoFormaPagamento = _contrato.CodigoFormaPagamento,
                CodigoStatus = 1,
                CodigoUnidadeProdutiva = _contrato.CodigoUnidadeProdutiva,
                DescricaoUnidadeProdutiva = _pesagemRepositorio.ObterClienteInscricaoProdutor(_contrato.CodigoUnidadeProdutiva ?? 0)?.Descricao,
                DataAtualizacao = DateTime.Now,
                DataCadastro = DateTime.Now,
                DataEmissao = DateTime.Parse(DateTime.Now.ToShortDateString()),
                DataSaida = DateTime.Parse(DateTime.Now.ToShortDateString()),
                HoraSaida = DateTime.Now,
                DataEntrada = DateTime.Parse(DateTime.Now.ToShortDateString()),
                HoraEntrada = DateTime.Now,
                AliqiotaFunrural = _contrato.AliquotaFunrural,
                AliquotaSenar = _contrato.AliquotaSenar,
                CodigoOperacao = _contrato.CodigoOperacaoDevolucao.GetValueOrDefault(),
                NumeroPesoLiquido = Convert.ToInt32(_contrato.Quantidade),
                NumeroPesoSaida = Convert.ToInt32(_contrato.Quantidade),
                CodigoEntidade = _contrato.CodigoEntidade,
                CodigoEmpresa = _configuracaoContrato.CodigoEmpresa,
                CodigoFilial = _configuracaoContrato.CodigoFilial,
                ValorFunrural = _contrato.ValorFunrural,
                ValorRoyaltie = _contrato.ValorRoyalties,
                ValorUnitario = _contrato.ValorUnitarioDevolucao,
                Valor = _contrato.ValorUnitarioDevolucao * Convert.ToInt32(_contrato.Quantidade),
                Observacoes = ObterObservacaoTicketGerado(),
                Marca = faturamentoConfiguracao.DescricaoMarca,
                Especie = faturamentoConfiguracao.DescricaoEspecie,
                CodigoSafra = _contrato.CodigoSafra,
                CodigoFrete = _contrato.CodigoFrete,
                NumeroPesoTotal = Convert.ToInt32(_contrato.Quantidade)
            };

            // The key returned by GravarTicket identifies the ticket that FaturarTicketSaida later
            // writes back with AlterarTicket.
            ticket.Codigo = _pesagemRepositorio.GravarTicket(ticket);

            return ticket;
        }

        public string ObterObservacaoTicketGerado()
        {
            var observacao = new System.Text.StringBuilder();

            // Same text as the entry ticket: the contract number, today's date as day/month/year,
            // and then the trimmed contract observation when present, with the trailing line break
            // left in place.
            observacao.AppendLine(string.Format("RCV N. {0} Data: {1}", _contrato.Codigo, DateTime.Now.ToString("dd/MM/yyyy")));
            if (!string.IsNullOrEmpty(_contrato.Observacao))
                observacao.AppendLine(_contrato.Observacao.Trim());

            return observacao.ToString();
        }
    }
}
