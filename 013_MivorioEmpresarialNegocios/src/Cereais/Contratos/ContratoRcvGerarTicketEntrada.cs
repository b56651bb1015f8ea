/*
 * Builds and stores the entry weighing ticket for an RCV contract, setting every weight to the
 * contract quantity and the operation to the contract's purchase operation. Marca and Especie come
 * from the billing configuration of the company and branch in the contract configuration. The
 * observation records the contract number and today's date. GerarTicket writes the ticket and
 * returns it with its new code; the constructor writes nothing.
 */
using System;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Cereais.Contratos;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Repositorio.Faturamentos;

namespace Mivorio.Empresarial.Negocios.Cereais.Contratos
{
    public class ContratoRcvGerarTicketEntrada
    {
        private readonly ContratoRcv _contrato;
        private readonly ConfiguracaoContrato _configuracaoContrato;
        private readonly Repositorio.Cereais.PesagemRepositorio _pesagemRepositorio;
        private readonly IRepositorioBase _repositorioBase;

        public ContratoRcvGerarTicketEntrada(IRepositorioBase repositorio ,ContratoRcv contrato, ConfiguracaoContrato configuracao)
        {
            _contrato = contrato;
            _configuracaoContrato = configuracao;
            _repositorioBase = repositorio;
            _pesagemRepositorio = new Repositorio.Cereais.PesagemRepositorio(repositorio);
        }
        
        /// <summary>
        /// Responsável por gerar o tickdet de entrada do contrato
        /// </summary>
        /// <returns>Retorna ticket de entrada do contrato</returns>
        public TicketPesagem GerarTicket()
        {
            // Looked up on each call using the contract configuration's company and branch, not
            // the contract's; if it returns null, reading DescricaoMarca below throws.
            FaturamentoConfiguracao faturamentoConfiguracao = new FaturamentoRepositorio(_repositorioBase).ObterConfiguracao(_configuracaoContrato.CodigoEmpresa, _configuracaoContrato.CodigoFilial);
            
            // Issue and entry dates are today at midnight, while the update, creation and
            // entry-hour fields keep the current time. When the quantity has a fraction,
            // Convert.ToInt32 rounds to the nearest whole number with halves to even, so 1000.5
            // becomes 1000 and 1001.5 becomes 1002, and all three weights take that value. Valor
            // still copies the contract total and is not recomputed from the rounded weight. A
            // null productive-unit code is looked up as 0, and a missing result leaves the
            // description null.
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
                DataEmissao = DateTime.Now.Date,
                DataEntrada = DateTime.Now.Date,
                HoraEntrada = DateTime.Now,
                AliqiotaFunrural = _contrato.AliquotaFunrural,
                AliquotaSenar = _contrato.AliquotaSenar,
                CodigoOperacao = _contrato.CodigoOperacaoCompra.GetValueOrDefault(),
                NumeroPesoLiquido = Convert.ToInt32(_contrato.Quantidade),
                NumeroPesoEntrada = Convert.ToInt32(_contrato.Quantidade),
                CodigoEntidade = _contrato.CodigoEntidade,
                CodigoEmpresa = _configuracaoContrato.CodigoEmpresa,
                CodigoFilial = _configuracaoContrato.CodigoFilial,
                ValorFunrural = _contrato.ValorFunrural,
                ValorRoyaltie = _contrato.ValorRoyalties,
                ValorUnitario = _contrato.ValorUnitario ?? 0,
                Valor = _contrato.Valor,
                CodigoFrete = _contrato.CodigoFrete,
                CodigoSafra = _contrato.CodigoSafra,
                Observacoes = ObterObservacaoTicketGerado(),
                NumeroPesoTotal = Convert.ToInt32(_contrato.Quantidade),
                Marca = faturamentoConfiguracao.DescricaoMarca,
                Especie = faturamentoConfiguracao.DescricaoEspecie
            };

            // GravarTicket returns the new key; the notes built later store it as CodigoCereal and
            // print it in their observation.
            ticket.Codigo = _pesagemRepositorio.GravarTicket(ticket);

            return ticket;
        }

        public string ObterObservacaoTicketGerado()
        {
            var observacao = new System.Text.StringBuilder();

            // The date is formatted explicitly as day/month/year, so the text does not follow the
            // current culture. AppendLine leaves a trailing line break, which is kept here and
            // only trimmed later by the note's observation builder.
            observacao.AppendLine(string.Format("RCV N. {0} Data: {1}", _contrato.Codigo, DateTime.Now.ToString("dd/MM/yyyy")));
            if (!string.IsNullOrEmpty(_contrato?.Observacao))
                observacao.AppendLine(_contrato.Observacao.Trim());

            return observacao.ToString();
        }
    }
}
