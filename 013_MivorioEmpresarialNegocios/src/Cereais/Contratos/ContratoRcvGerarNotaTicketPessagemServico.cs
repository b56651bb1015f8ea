/*
 * Builds and saves the fiscal document for one TicketPesagem under a ContratoRcv during
 * construction: the constructor stores its inputs and calls Gerar. Gerar loads material, unit and
 * CME data, writes the OutrasNotas header, then its single item, then links the referenced
 * document. Compared with a plain entry note, the header also carries weights, brand, species,
 * freight and productive unit, and its accounting table may come from the ticket's document type.
 * The referenced document is saved only when the operation in use is the contract's counter-note
 * operation or the ticket's own operation. Each step after the header relies on the key returned
 * into Nota.Codigo.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Cereais;
using Mivorio.Empresarial.Entities.Cereais.Contratos;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Outras_Notas;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Repositorio.Cereais;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Faturamentos.OutrasNotas;
using Mivorio.Empresarial.Repositorio.Materiais;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using System;
using System.Text;
namespace Mivorio.Empresarial.Negocios.Cereais.Contratos
{
    public class ContratoRcvGerarNotaTicketPessagemServico
    {
        /// <summary>
        /// All four repositories are created in the constructor over the one IRepositorioBase
        /// passed in.
        /// </summary>
        private readonly PesagemRepositorio _pesagemRepositorio;
        private readonly OutrasNotasRepositorio _outrasNotasRepositorio;
        private readonly MaterialRepositorio _materialRepositorio;
        private readonly FaturamentoRepositorio _repositorioFaturamento;

        private readonly ContratoRcv _contrato;
        private readonly TicketPesagem _ticketPesagem;
        private readonly Operacao _operacao;
        /// <summary>
        /// Supplies CodigoOperacaoContraNota, which together with the ticket's operation decides
        /// whether the referenced document is saved.
        /// </summary>
        private readonly ConfiguracaoContrato _configuracaoContrato;
        private Material _material;
        private MaterialUnidade _materialUnidade;
        /// <summary>
        /// Filled by BuscarDadosMaterial before the header and item are built, since both read _cme
        /// and the item reads the material and unit.
        /// </summary>
        private Cme _cme;

        public OutrasNotas Nota { get; private set; }  // Header do doc Fiscal 
        public OutrasNotasItem Item { get; private set; } // Item Doc. Fiscal
        public IPagamento Pagamento { get; private set; } // Pagamento 
        public INotaFiscalReferenciada NotaFiscalReferenciada { get; private set; } // Numero Doacumento referenciado no envio do documento fiscal no Cabeçalho DOC.fiscal

        /// <summary>
        /// Everything is written before the constructor returns. Unlike the series, the referenced
        /// document here may be null; GerarNotaFiscalReferenciada then does nothing.
        /// </summary>
        public ContratoRcvGerarNotaTicketPessagemServico(IRepositorioBase repositorio, ContratoRcv contrato, TicketPesagem ticketPesagem, Operacao operacao, ConfiguracaoContrato configuracaoContrato, INotaFiscalReferenciada notaFiscalReferenciada)
        {
            _contrato = contrato;
            _ticketPesagem = ticketPesagem;
            _operacao = operacao;
            _configuracaoContrato = configuracaoContrato;
            NotaFiscalReferenciada = notaFiscalReferenciada;

            _outrasNotasRepositorio = new OutrasNotasRepositorio(repositorio);
            _materialRepositorio = new MaterialRepositorio(repositorio);
            _repositorioFaturamento = new FaturamentoRepositorio(repositorio);
            _pesagemRepositorio = new PesagemRepositorio(repositorio);
            Gerar();
        }
        /// <summary>
        /// The order matters: material data first, then the header whose saved key the item and
        /// referenced document need.
        /// </summary>
        private void Gerar()
        {
            BuscarDadosMaterial();
            GerarNota();
            GerarItensNota();
            GerarNotaFiscalReferenciada();
        }
        private void GerarNota()
        {
            var _nota = new OutrasNotas
            {
                CodigoTipoDocumento = _operacao.CodigoTipoDocumento,
                CodigoFilial = _ticketPesagem.CodigoFilial,
                CodigoEmpresa = _ticketPesagem.CodigoEmpresa,
                CodigoEntidade = _ticketPesagem.CodigoEntidade,
                CodigoTransportador = _ticketPesagem.CodigoTransportador,
                Status = Mivorio.Empresarial.Utilitarios.Enums.Faturamento.EStatusLancamento.Confirmado,
                StatusNfe = 1,
                CodigoSerie = _operacao.CodigoSeriePadraoNf
            };

            // A missing wallet or payment form becomes 0 on the header.
            _nota.CodigoCarteira = _ticketPesagem.CodigoCarteira ?? 0;
            _nota.CodigoFormaPagamento = _ticketPesagem.CodigoFormaPagamento ?? 0;
            _nota.CodigoUsuario = _ticketPesagem.CodigoUsuario;
            _nota.CodigoUsuarioAtualizou = _ticketPesagem.CodigoUsuarioAtualizou;
            _nota.CodigoFrete = _ticketPesagem.CodigoFrete;
            _nota.DataEmissao = _ticketPesagem.DataEmissao;
            // DataLancamento falls back to the current time when the ticket has no emission date,
            // while DataEmissao may stay null.
            _nota.DataLancamento = _ticketPesagem.DataEmissao.HasValue ? _ticketPesagem.DataEmissao.Value : DateTime.Now;
            _nota.DataAtualizacao = DateTime.Now;
            _nota.DataCadastro = DateTime.Now;
            _nota.CodigoCereal = _ticketPesagem.Codigo;
            _nota.CodigoVeiculo = _ticketPesagem.CodigoVeiculo;
            // The repository's table for the ticket's document type wins. Only when it returns
            // null does the operation's table apply.
            _nota.CodigoTabelaContabil = _pesagemRepositorio.ObterCodigoTabelaContabilTipoDocumentoTicket(_ticketPesagem) ??  _operacao.CodigoTabelaContabil;
            _nota.Observacao = GerarObservacaoNota(_ticketPesagem);
            _nota.ValorRoyaltie = _ticketPesagem.ValorRoyaltie;
            // As in the item, ValorSenar takes the calculated amount.
            _nota.ValorSenar = _cme.Senar ? ObterCalculoSenar(_ticketPesagem.Valor) : 0;
            _nota.Valor = _ticketPesagem.Valor;
            // Gross weight is NumeroPesoTotal, while net weight and Quantidade both take
            // NumeroPesoLiquido.
            _nota.ValorPesoBruto = _ticketPesagem.NumeroPesoTotal;
            _nota.ValorPesoLiquido = _ticketPesagem.NumeroPesoLiquido;
            _nota.Marca = _ticketPesagem.Marca;
            _nota.Especie = _ticketPesagem.Especie;
            _nota.Quantidade = _ticketPesagem.NumeroPesoLiquido;
            // Freight applies only when the ticket was made under the contract's purchase
            // operation; for example, contract operation 12 and ticket operation 12 give the
            // contract's ValorFrete, and ticket operation 15 gives 0.
            _nota.ValorFrete = _contrato.CodigoOperacaoCompra == _ticketPesagem.CodigoOperacao ? _contrato.ValorFrete : 0;
            _nota.CodigoUnidadeProdutiva = _contrato.CodigoUnidadeProdutiva;
         
            Nota = _nota;

            // GravarNota returns the stored key, which the item and referenced document use to
            // link to this header.
            Nota.Codigo = _outrasNotasRepositorio.GravarNota(Nota);

        }
        private void BuscarDadosMaterial()
        {
            _material = _materialRepositorio.BuscarMaterial(_ticketPesagem.CodigoProduto);
            _materialUnidade = _materialRepositorio.ObterMaterialUnidade(_material.CodigoUnidade);
            // The CME comes from the operation, and its Senar flag controls SENAR on both header
            // and item.
            _cme = _materialRepositorio.ObterNatureza(_operacao.CodigoCme);
        }
        /// <summary>
        /// Writes one item numbered 1 with the ticket's net weight and value. The royalty rate
        /// comes from the contract, while the SENAR rate field comes from the ticket. It needs
        /// Nota.Codigo, so it runs after GerarNota.
        /// </summary>
        public void GerarItensNota()
        {
            var _item = new OutrasNotasItem
            {
                CodigoLancamento = Nota.Codigo,
                CodigoItem = 1,
                CodigoVendedor = _ticketPesagem.CodigoFilial,
                CodigoMaterial = _ticketPesagem.CodigoProduto,
                CodigoCme = _operacao.CodigoCme,
                CodigoUsuario = _ticketPesagem.CodigoUsuario,
                CodigoUsuarioAtualizou = _ticketPesagem.CodigoUsuarioAtualizou,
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

            Item = _item;

            // The key returned by GravarItemNota is kept on Item for callers.
            Item.Codigo = _outrasNotasRepositorio.GravarItemNota(Item);
        }
        /// <summary>
        /// Saves the referenced document only when the current operation is either the configured
        /// counter-note operation or the ticket's own operation.
        /// </summary>
        private void GerarNotaFiscalReferenciada()
        {
            if(NotaFiscalReferenciada == null)
            {
                return;
            }
            if(_configuracaoContrato.CodigoOperacaoContraNota == _operacao.Codigo || _ticketPesagem.CodigoOperacao == _operacao.Codigo )
            {
                // A plain NotaFiscalReferenciada is linked to the header and saved, and the method
                // returns at once. Its returned key is not written back.
                if (NotaFiscalReferenciada is Mivorio.Empresarial.Entities.Faturamento.Outras_Notas.NotaFiscalReferenciada)
                {
                    ((Mivorio.Empresarial.Entities.Faturamento.Outras_Notas.NotaFiscalReferenciada)NotaFiscalReferenciada).CodigoNota = Nota.Codigo;
                    _repositorioFaturamento.GravarNotaFiscalReferenciada((Mivorio.Empresarial.Entities.Faturamento.Outras_Notas.NotaFiscalReferenciada)NotaFiscalReferenciada);
                    return;
                }
            }

           

            if(_configuracaoContrato.CodigoOperacaoContraNota == _operacao.Codigo || _ticketPesagem.CodigoOperacao == _operacao.Codigo)
            {
                // A producer referenced note is linked and saved, and its new key is stored on the
                // same object. Any other type, or a non-matching operation, saves nothing.
                if (NotaFiscalReferenciada is NotaFiscalProdutorReferenciado)
                {
                    ((NotaFiscalProdutorReferenciado)NotaFiscalReferenciada).CodigoNota = Nota.Codigo;
                    ((NotaFiscalProdutorReferenciado)NotaFiscalReferenciada).Codigo = _repositorioFaturamento.GravarNotaFiscalProdutorReferenciado((NotaFiscalProdutorReferenciado)NotaFiscalReferenciada);
                } 
            }                             
        }
        /// <summary>
        /// SENAR equals value times the contract's percentage rate; for example, 5000 at 0.2 gives
        /// 10. A rate of zero or less yields 0.
        /// </summary>
        public decimal ObterCalculoSenar(decimal valorTotalItem)
        {
            return _contrato.AliquotaSenar > 0 ? (valorTotalItem * _contrato.AliquotaSenar / 100) : 0;
        }
        /// <summary>
        /// Empty for a null ticket or one without a contract. Otherwise it gives the fixed "GERADA
        /// POR TICKET AGRICOLA" line with the ticket number, plus the ticket's remarks on the next
        /// line when present.
        /// </summary>
        public string GerarObservacaoNota(TicketPesagem ticket)
        {
            if (ticket == null || !ticket.CodigoContrato.HasValue)
            {
                return string.Empty;
            }

            var observacao = new StringBuilder();
            observacao.AppendLine(string.Format("GERADA POR TICKET AGRICOLA - TICKET NRO.: {0}", ticket.Codigo));

            if (!string.IsNullOrEmpty(ticket.Observacoes))
            {
                observacao.AppendLine(ticket.Observacoes);
            }

            // Trim removes the final newline left by AppendLine.
            return observacao.ToString().Trim();
        }
    }
}
