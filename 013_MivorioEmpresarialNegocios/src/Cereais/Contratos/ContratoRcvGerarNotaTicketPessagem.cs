/*
 * Turns one weighing ticket into a stored note with a single item. The operation supplies the
 * document type, series, accounting table and CME, and the material lookup supplies the
 * descriptions and unit. Everything runs from the constructor through Gerar: material, unit and
 * CME are looked up first, then the note header is written to get its code, then the item is
 * written under that code, and last any referenced fiscal note is tied to the new note. The result
 * is exposed through Nota and Item, and header and item SENAR amounts come from the same
 * contract-rate calculation.
 */
using System;
using System.Text;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Repositorio.Faturamentos.OutrasNotas;
using OutrasNotasItem = Mivorio.Empresarial.Entities.Faturamento.OutrasNotas.OutrasNotasItem;

namespace Mivorio.Empresarial.Negocios.Cereais.Contratos
{
    public class ContratoRcvGerarNotaTicketPessagem
    {
        public OutrasNotas Nota { get; private set; }
        public OutrasNotasItem Item { get; private set; }
        public Mivorio.Empresarial.Entities.Faturamento.IPagamento Pagamento { get; private set; }
        public Mivorio.Empresarial.Entities.Faturamento.INotaFiscalReferenciada NotaFiscalReferenciada { get; private set; }
        /// <summary>
        /// Public fields filled by BuscarDadosMaterial and read by GerarNota and GerarItensNota;
        /// they stay null until Gerar runs, which the constructor does.
        /// </summary>
        public Mivorio.Empresarial.Entities.Materiais.Material _material;
        public Mivorio.Empresarial.Entities.Materiais.MaterialUnidade _materialUnidade;
        public Mivorio.Empresarial.Entities.Contabilidade.Cme _cme;
        private readonly OutrasNotasRepositorio _outrasNotasRepositorio;
        private readonly Mivorio.Empresarial.Repositorio.Materiais.MaterialRepositorio _materialRepositorio;
        private readonly Mivorio.Empresarial.Repositorio.Faturamentos.FaturamentoRepositorio _repositorioFaturamento;
        private readonly Mivorio.Empresarial.Repositorio.Financeiro.FinanceiroRepositorio _financeiroRepositorio;
        private readonly Mivorio.Empresarial.Entities.Cereais.Contratos.ContratoRcv _contrato;
        private readonly Mivorio.Empresarial.Entities.Cereais.Contratos.TicketPesagem _ticketPesagem;
        private readonly Mivorio.Empresarial.Entities.Cereais.Operacao _operacao;
        private readonly Mivorio.Empresarial.Entities.Cereais.Contratos.ConfiguracaoContrato _configuracaoContrato;

        public ContratoRcvGerarNotaTicketPessagem(Mivorio.Empresarial.DBO.IRepositorioBase repositorio, Mivorio.Empresarial.Entities.Cereais.Contratos.ContratoRcv contrato, Mivorio.Empresarial.Entities.Cereais.Contratos.TicketPesagem ticketPesagem, Mivorio.Empresarial.Entities.Cereais.Operacao operacao, Mivorio.Empresarial.Entities.Cereais.Contratos.ConfiguracaoContrato configuracaoContrato, Mivorio.Empresarial.Entities.Faturamento.INotaFiscalReferenciada notaFiscalReferenciada)
        {
            _contrato = contrato;            
            _ticketPesagem = ticketPesagem;
            _operacao = operacao;
            _configuracaoContrato = configuracaoContrato;
            NotaFiscalReferenciada = notaFiscalReferenciada;

            _outrasNotasRepositorio = new OutrasNotasRepositorio(repositorio);
            _materialRepositorio = new Mivorio.Empresarial.Repositorio.Materiais.MaterialRepositorio(repositorio);
            _repositorioFaturamento = new Mivorio.Empresarial.Repositorio.Faturamentos.FaturamentoRepositorio(repositorio);
            _financeiroRepositorio = new Mivorio.Empresarial.Repositorio.Financeiro.FinanceiroRepositorio(repositorio);
            
            // All work happens here, so constructing the object writes the note and its item;
            // callers only read the results.
            Gerar();
        }

        private void Gerar()
        {
            // Order is required: GerarNota reads _cme, GerarItensNota needs the Nota.Codigo
            // returned by GravarNota, and the reference step stamps that same code.
            BuscarDadosMaterial();
            GerarNota();
            GerarItensNota();
            GerarNotaFiscalReferenciada();
        }

        private void GerarNota()
        {
            // Header values come mostly from the ticket. Null carteira and forma de pagamento
            // become 0, the posting date falls back to now when the ticket has no issue date, and
            // CodigoCereal stores the ticket's code. Freight applies only when the ticket's
            // operation equals the contract's purchase operation. The entry ticket carries
            // CodigoOperacaoCompra, so it gets ValorFrete. The exit ticket carries the return
            // operation, so it gets 0 unless both codes match. A null purchase code gives the
            // entry ticket operation 0, which never equals null, so freight is 0 then too.
            Nota = new OutrasNotas
            {                                
                CodigoTipoDocumento = _operacao.CodigoTipoDocumento,
                CodigoFilial = _ticketPesagem.CodigoFilial,
                CodigoEmpresa = _ticketPesagem.CodigoEmpresa,
                CodigoEntidade = _ticketPesagem.CodigoEntidade,
                CodigoTransportador = _ticketPesagem.CodigoTransportador,
                Status = Entities.Faturamento.Enumeradores.StatusLancamento.Aberta,
                StatusNfe = 1,
                CodigoSerieNotaFiscal = _operacao.CodigoSeriePadraoNf,
                CodigoCarteira = _ticketPesagem.CodigoCarteira ?? 0,
                CodigoFormaPagamento = _ticketPesagem.CodigoFormaPagamento ?? 0,
                CodigoUsuarioCadastrou = _ticketPesagem.CodigoUsuarioCadastrou,
                CodigoUsuarioAtualizo = _ticketPesagem.CodigoUsuarioAtualizo,
                CodigoFrete = _ticketPesagem.CodigoFrete,
                DataEmissao = _ticketPesagem.DataEmissao,
                DataLancamento = _ticketPesagem.DataEmissao ?? DateTime.Now,
                DataAtualizacao = DateTime.Now,
                DataCadastro = DateTime.Now,
                CodigoCereal = _ticketPesagem.Codigo,
                CodigoVeiculo = _ticketPesagem.CodigoVeiculo,
                CodigoTabelaContabil = _operacao.CodigoTabelaContabil,
                Observacao = GerarObservacaoNota(_ticketPesagem),
                ValorRoyaltie = _ticketPesagem.ValorRoyaltie,
                ValorSenar = _cme.Senar ? ObterCalculoSenar(_ticketPesagem.Valor) : 0,
                Valor = _ticketPesagem.Valor,
                ValorPesoBruto = _ticketPesagem.NumeroPesoTotal,
                ValorPesoLiquido = _ticketPesagem.NumeroPesoLiquido,
                Marca = _ticketPesagem.Marca,
                Especie = _ticketPesagem.Especie,
                Quantidade = _ticketPesagem.NumeroPesoLiquido,
                ValorFrete = _contrato.CodigoOperacaoCompra == _ticketPesagem.CodigoOperacao ? _contrato.ValorFrete : 0
            };            

            // GravarNota returns the new key; storing it on Nota lets the item and reference steps
            // point at this note.
            Nota.Codigo = _outrasNotasRepositorio.GravarNota(Nota);
        }

        private void BuscarDadosMaterial()
        {
            _material = _materialRepositorio.BuscarMaterial(_ticketPesagem.CodigoProduto);
            // The unit lookup reads the material found on the previous line, so a null material
            // stops here with an exception.
            _materialUnidade = _materialRepositorio.ObterMaterialUnidade(_material.CodigoUnidade);
            // The CME comes from the operation, not the material; its Senar flag decides whether
            // SENAR is charged on both the header and the item.
            _cme = _materialRepositorio.ObterNatureza(_operacao.CodigoCme);
        }        

        public void GerarItensNota()
        {
            // One item per note, numbered 1, with quantity equal to the ticket's net weight and
            // total equal to the ticket value. AliquotaRoyaltie reads the contract at this moment,
            // so the exit note's item gets 0 after ContratoRcvFaturamento zeroes that rate between
            // the two notes.
            Item = new OutrasNotasItem
            {
                CodigoLancamento = Nota.Codigo,
                CodigoItem = 1,
                CodigoVendedor = _ticketPesagem.CodigoFilial,
                CodigoMaterial = _ticketPesagem.CodigoProduto,
                CodigoCme = _operacao.CodigoCme,
                CodigoUsuarioCadastrou = _ticketPesagem.CodigoUsuarioCadastrou,
                CodigoUsuarioAtualizo = _ticketPesagem.CodigoUsuarioAtualizo,
                Material = _material.Descricao,
                Unidade = _materialUnidade.Abreviatura,
                Cme = _cme.Descricao,
                InformacaoAdicionalNfe = "",
                AliquotaFunrual = _ticketPesagem.AliqiotaFunrural,
                Quantidade = _ticketPesagem.NumeroPesoLiquido,
                ValorUnitario = _ticketPesagem.ValorUnitario,
                ValorTotal = _ticketPesagem.Valor,
                ValorRoyaltie = _ticketPesagem.ValorRoyaltie,
                DataCadastro = _ticketPesagem.DataCadastro,
                DataAtualizacao = _ticketPesagem.DataAtualizacao,
                CodigoLote = _ticketPesagem.CodigoLote,
                AliquotaSenar = _ticketPesagem.AliquotaSenar,
                ValorSenar = _cme.Senar ? ObterCalculoSenar(_ticketPesagem.Valor) : 0,
                AliquotaRoyaltie = _contrato.AliquotaRoyalties
            };

            Item.Codigo = _outrasNotasRepositorio.GravarItemNota(Item);
        }

        private void GerarNotaFiscalReferenciada()
        {
            // Without a reference object there is nothing to link, and the note and item already
            // written stay as they are.
            if (NotaFiscalReferenciada == null) return;

            // A reference is linked only when this note's operation is the configured contra-nota
            // operation or the ticket's own operation, and only for these two concrete reference
            // types; any other implementation is passed over. ContratoRcvFaturamento hands the
            // same object to both notes, so when both match, CodigoNota ends with the exit note's
            // code and the object is saved once per note.
            if ((_configuracaoContrato.CodigoOperacaoContraNota == _operacao.Codigo || _ticketPesagem.CodigoOperacao == _operacao.Codigo)
                && NotaFiscalReferenciada is Entities.Faturamento.Outras_Notas.NotaFiscalReferenciada)
            {
                ((Entities.Faturamento.Outras_Notas.NotaFiscalReferenciada)NotaFiscalReferenciada).CodigoNota = Nota.Codigo;
                // This branch sets only CodigoNota; the producer-reference branch below also keeps
                // the key returned by the repository.
                _repositorioFaturamento.GravarNotaFiscalReferenciada((Entities.Faturamento.Outras_Notas.NotaFiscalReferenciada)NotaFiscalReferenciada);
            }

            else if ((_configuracaoContrato.CodigoOperacaoContraNota == _operacao.Codigo || _ticketPesagem.CodigoOperacao == _operacao.Codigo)
                && NotaFiscalReferenciada is Entities.Faturamento.Outras_Notas.NotaFiscalProdutorReferenciado)
            {
                ((Entities.Faturamento.Outras_Notas.NotaFiscalProdutorReferenciado)NotaFiscalReferenciada).CodigoNota = Nota.Codigo;
                ((Entities.Faturamento.Outras_Notas.NotaFiscalProdutorReferenciado)NotaFiscalReferenciada).Codigo = _repositorioFaturamento.GravarNotaFiscalProdutorReferenciado((Entities.Faturamento.Outras_Notas.NotaFiscalProdutorReferenciado)NotaFiscalReferenciada);
            }
        }

        /// <summary>
        /// Returns a percentage of the given value, or zero when the contract rate is zero or
        /// negative: 10000 at rate 1.5 gives 10000 * 1.5 / 100 = 150. The rate used is the
        /// contract's, while the item's AliquotaSenar copies the ticket's; the ticket generators
        /// copy the contract rate into the ticket, so the two agree for tickets built there.
        /// </summary>
        public decimal ObterCalculoSenar(decimal valorTotalItem)
        {
            return _contrato.AliquotaSenar > 0 
                ? valorTotalItem * _contrato.AliquotaSenar / 100 : 0;
        }

        public string GerarObservacaoNota(Entities.Cereais.Contratos.TicketPesagem ticket)
        {
            // Only tickets tied to a contract get an observation; all others produce an empty
            // string.
            if (ticket == null || !ticket.CodigoContrato.HasValue) return string.Empty;

            var observacao = new StringBuilder();

            // For ticket 57 whose observations begin "RCV N. ...", the result is the header line
            // ending in 57, a line break, then those observations. Trim removes the trailing line
            // break AppendLine adds, including the one left at the end of the ticket's own text.
            observacao.AppendLine(string.Format("GERADA POR TICKET AGRICOLA - TICKET NRO.: {0}", ticket.Codigo)); 
            if (!string.IsNullOrEmpty(ticket.Observacoes))
                observacao.AppendLine(ticket.Observacoes);

            return observacao.ToString().Trim();
        }
    }
}
