/*
 * Turns one TicketPesagem under a ContratoRcv into a confirmed OutrasNotas record with one item, a
 * cash payment and, when applicable, a saved producer referenced note, all during construction.
 * The constructor stores its inputs and calls Gerar. Gerar first loads the material, unit and CME
 * data, then writes the header, then the item, then the payment, and last the referenced note.
 * Every step after the header needs the key that GravarNota puts into Nota.Codigo, and both header
 * and item read _cme, so that order must be kept. Callers read the results through Nota, Item,
 * Pagamento and NotaFiscalReferenciada.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Cereais;
using Mivorio.Empresarial.Entities.Cereais.Contratos;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Outras_Notas;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Negocios.Contabilidade;
using Mivorio.Empresarial.Negocios.Faturamento;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Faturamentos.OutrasNotas;
using Mivorio.Empresarial.Repositorio.Materiais;
using Mivorio.Empresarial.Utilitarios.Enums;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using System;
using System.Text;

namespace Mivorio.Empresarial.Negocios.Cereais.Contratos
{
    public class ContratoRcvGerarNotaTicketPessagemEntrada
    {
        /// <summary>
        /// Both repositories are built in the constructor over the same IRepositorioBase. The
        /// payment and referenced-note writes later reuse that same base.
        /// </summary>
        private readonly OutrasNotasRepositorio _outrasNotasRepositorio;
        private readonly MaterialRepositorio _materialRepositorio;
        private readonly IRepositorioBase _repositorioBase;

        private readonly ContratoRcv _contrato;
        private readonly TicketPesagem _ticketPesagem;
        private readonly Operacao _operacao;
        /// <summary>
        /// Set only by BuscarDadosMaterial, which runs first. GerarNota and GerarItensNota read
        /// _cme, and the item reads _material and _materialUnidade, so none of them may run before
        /// it.
        /// </summary>
        private Material _material;
        private MaterialUnidade _materialUnidade;
        private Cme _cme;

        public OutrasNotas Nota { get; private set; }
        public OutrasNotasItem Item { get; private set; }
        public IPagamento Pagamento { get; private set; }
        public INotaFiscalReferenciada NotaFiscalReferenciada { get; private set; }


        /// <summary>
        /// All writing happens inside this constructor, so a new instance means the records are
        /// already saved. notaFiscalReferenciada must not be null, because GerarNota reads its
        /// Serie unconditionally.
        /// </summary>
        public ContratoRcvGerarNotaTicketPessagemEntrada(IRepositorioBase repositorio, ContratoRcv contrato, TicketPesagem ticketPesagem, Operacao operacao, INotaFiscalReferenciada notaFiscalReferenciada)
        {
            _contrato = contrato;
            _ticketPesagem = ticketPesagem;
            _operacao = operacao;
            _repositorioBase = repositorio;

            NotaFiscalReferenciada = notaFiscalReferenciada;

            _outrasNotasRepositorio = new OutrasNotasRepositorio(repositorio);
            _materialRepositorio = new MaterialRepositorio(repositorio);

            Gerar();
        }
        /// <summary>
        /// The order is required: material data feeds the header and item, and the item, payment
        /// and referenced note all carry the key the header receives when saved.
        /// </summary>
        private void Gerar()
        {
            BuscarDadosMaterial();
            GerarNota();
            GerarItensNota();
            GerarPagamento();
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
                StatusNfe = 1
            };

            int _serie;
            // The referenced document's series is used when it parses as an int, for example "3"
            // gives 3. Otherwise, for example "A1", empty or null, the operation's default NF
            // series applies.
            _nota.CodigoSerie = int.TryParse(NotaFiscalReferenciada.Serie, out _serie) ? int.Parse(NotaFiscalReferenciada.Serie) : _operacao.CodigoSeriePadraoNf;

            // A ticket without a wallet or payment form yields 0 on the header rather than null.
            _nota.CodigoCarteira = _ticketPesagem.CodigoCarteira ?? 0;
            _nota.CodigoFormaPagamento = _ticketPesagem.CodigoFormaPagamento ?? 0;
            _nota.CodigoUsuario = _ticketPesagem.CodigoUsuario;
            _nota.CodigoUsuarioAtualizou = _ticketPesagem.CodigoUsuarioAtualizou;
            _nota.CodigoFrete = _ticketPesagem.CodigoFrete;
            _nota.DataEmissao = _ticketPesagem.DataEmissao;
            // DataEmissao may stay null, but DataLancamento always gets a value and falls back to
            // the current time.
            _nota.DataLancamento = _ticketPesagem.DataEmissao.HasValue ? _ticketPesagem.DataEmissao.Value : DateTime.Now;
            _nota.DataAtualizacao = DateTime.Now;
            _nota.DataCadastro = DateTime.Now;
            // CodigoCereal holds the ticket's own Codigo, which is how the note points back to the
            // ticket.
            _nota.CodigoCereal = _ticketPesagem.Codigo;
            _nota.CodigoVeiculo = _ticketPesagem.CodigoVeiculo;
            _nota.CodigoTabelaContabil = _operacao.CodigoTabelaContabil;
            _nota.Observacao = GerarObservacaoNota(_ticketPesagem);
            _nota.ValorRoyaltie = _ticketPesagem.ValorRoyaltie;
            // As in the item, ValorSenar takes the calculated amount.
            _nota.ValorSenar = _cme.Senar ? ObterCalculoSenar(_ticketPesagem.Valor) : 0;
            _nota.Valor = _ticketPesagem.Valor;

            Nota = _nota;

            // GravarNota returns the stored key. Writing it back into Nota.Codigo is what lets the
            // item, payment and referenced note link to this header.
            Nota.Codigo = _outrasNotasRepositorio.GravarNota(Nota);

        }
        private void BuscarDadosMaterial()
        {
            // The product comes from the ticket, while the unit is reached through the material's
            // CodigoUnidade.
            _material = _materialRepositorio.BuscarMaterial(_ticketPesagem.CodigoProduto);
            _materialUnidade = _materialRepositorio.ObterMaterialUnidade(_material.CodigoUnidade);
            // The CME is taken from the operation, not from the material, and its Senar flag
            // decides whether SENAR is charged.
            _cme = _materialRepositorio.ObterNatureza(_operacao.CodigoCme);
        }
        /// <summary>
        /// Writes a single item numbered 1, using the ticket's net weight as quantity and the
        /// ticket's Valor as total. It reads Nota.Codigo, so GerarNota must have run first.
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
                ValorSenar = _cme.Senar ? ObterCalculoSenar(_ticketPesagem.Valor) : 0
            };

            Item = _item;

            // GravarItemNota returns the item's key, which is stored on Item for callers.
            Item.Codigo = _outrasNotasRepositorio.GravarItemNota(Item);
        }

        private void GerarPagamento()
        {
            // The new payment is passed to PagamentoLancamento with origin OutrasNotas.
            // GravarPagamento writes it, and the returned payment is then exposed through
            // Pagamento.
            var _pagamentoNota = new PagamentoLancamento(OrigemPagamento.OutrasNotas, _repositorioBase, GerarNovoPagamento());
            _pagamentoNota.GravarPagamento();
            Pagamento = _pagamentoNota.RetornarPagamento();
        }

        private Pagamento GerarNovoPagamento()
        {
            // The payment is always cash (AVista), covers the full ticket value and is linked to
            // the header by Nota.Codigo.
            return new Pagamento()
            {
                TipoPagamento = Mivorio.Empresarial.Entities.Faturamento.Enumeradores.TipoPagamento.AVista,
                DataAtualizacao = DateTime.Now,
                DataCadastro = DateTime.Now,
                CodigoUsuarioAtualizou = _ticketPesagem.CodigoUsuarioAtualizou,
                CodigoUsuario = _ticketPesagem.CodigoUsuario,
                CodigoLancamento = Nota.Codigo,
                Valor = _ticketPesagem.Valor,
                CodigoFormaPagamento = _ticketPesagem.CodigoFormaPagamento.HasValue ? _ticketPesagem.CodigoFormaPagamento.Value : 0,
                CodigoCarteira = _ticketPesagem.CodigoCarteira
            };
        }

        private void GerarNotaFiscalReferenciada()
        {
            // Only a NotaFiscalProdutorReferenciado is linked and saved. Any other implementation,
            // including null, is left as it came in.
            if (!(NotaFiscalReferenciada is NotaFiscalProdutorReferenciado))
            {
                return;
            }
            ((NotaFiscalProdutorReferenciado)NotaFiscalReferenciada).CodigoNota = Nota.Codigo;
            ((NotaFiscalProdutorReferenciado)NotaFiscalReferenciada).Codigo = new FaturamentoRepositorio(_repositorioBase).GravarNotaFiscalProdutorReferenciado((NotaFiscalProdutorReferenciado)NotaFiscalReferenciada);
        }

        /// <summary>
        /// The rate is the contract's AliquotaSenar in percent; for example, 10000 with a rate of
        /// 0.2 gives 10000 * 0.2 / 100 = 20. A rate of zero or less gives 0.
        /// </summary>
        public decimal ObterCalculoSenar(decimal valorTotalItem)
        {
            return _contrato.AliquotaSenar > 0 ? (valorTotalItem * _contrato.AliquotaSenar / 100) : 0;
        }
        /// <summary>
        /// Returns empty text when the ticket is null or has no contract. Otherwise it builds a
        /// line such as "GERADA POR TICKET AGRICOLA - TICKET NRO.: 345", followed by the ticket's
        /// own remarks on a new line when present.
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

            // Trim drops the trailing newline that AppendLine leaves after the last line.
            return observacao.ToString().Trim();
        }
    }
}
