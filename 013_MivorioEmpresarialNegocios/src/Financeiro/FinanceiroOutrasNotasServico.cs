/*
 * Builds or removes the payables side of an "other notes" entry. The entry's document type, loaded
 * once in the constructor, decides what GerarFinanceiro does: it creates payables, defers to the
 * inherited receivables generation, or does nothing. Payables are built from the entry's stored
 * payments of type Outros. Each payment becomes one TituloPagar, and each of its instalments
 * becomes one TituloPagarParcela. Deletion is refused with TituloBaixadoExcecao once any payable
 * of the entry has been settled. Otherwise the inherited deletion runs, then transfers,
 * instalments and titles are removed in that order.
 */
using System.Linq;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Financeiro.Faturamento;
using Mivorio.Empresarial.Repositorio.Faturamentos;

namespace Mivorio.Empresarial.Negocios.Financeiro
{
    public class FinanceiroOutrasNotasServico : FinanceiroLancamentoFiscal
    {
        #region Propriedades
        /// <summary>
        /// Read in the constructor and only read afterwards. Its two flags drive GerarFinanceiro.
        /// </summary>
        private readonly TipoDocumento _tipoDocumento;
        #endregion

        #region Construtores
        public FinanceiroOutrasNotasServico(IRepositorioBase repositorio, int codigoLancamento) : base(repositorio, OrigemPagamento.OutrasNotas, codigoLancamento)
        {
            // Requires the loaded entry to be an OutrasNotas with a document type code. A
            // different entry type makes the cast yield null and the access fail, and a missing
            // code makes .Value throw InvalidOperationException.
            _tipoDocumento = _repositorioFaturamento.BuscarTipoDocumento((_lancamentoFiscal as OutrasNotas).CodigoTipoDocumento.Value);
        }
        #endregion

        #region Métodos Privados
        /// <summary>
        /// Copies company, branch, entity, user, document number, notes and wallet from the fiscal
        /// entry. It takes the payment method and amount from the payment. The entry must have an
        /// emission date, because DataLancamento reads DataEmissao.Value. Especie stays null when
        /// no series is loaded.
        /// </summary>
        private TituloPagar CriarTituloPagar(Pagamento pagamento)
        {
            var titulopagar = new TituloPagar()
            {
                CodigoEmpresa = _lancamentoFiscal.CodigoEmpresa
                , CodigoFilial = _lancamentoFiscal.CodigoFilial
                , CodigoFormaPagamento = pagamento.CodigoFormaPagamento
                , CodigoEntidade = _lancamentoFiscal.CodigoEntidade
                , CodigoOrigemDados = 15
                , CodigoOutrasNotas = _lancamentoFiscal.Codigo
                , CodigoUsuarioAtualizou = _lancamentoFiscal.CodigoUsuario
                , CodigoUsuario = _lancamentoFiscal.CodigoUsuario
                , DataAtualizacao = System.DateTime.Now
                , DataCadastro = System.DateTime.Now
                , DataEmissao = _lancamentoFiscal.DataEmissao
                , DataLancamento = _lancamentoFiscal.DataEmissao.Value
                , Especie = _serie?.Especie
                , NumeroDocumento = _lancamentoFiscal.NumeroDocumento
                , Observacao = _lancamentoFiscal.Observacao
                , Valor = pagamento.Valor
                , CodigoCarteira = _lancamentoFiscal.CodigoCarteira
            };

            return titulopagar;
        }

        private void GerarTituloAPagar(Pagamento pagamento)
        {
            var tituloPagar = CriarTituloPagar(pagamento);
            // The title is stored first so the code returned by the repository can be stamped on
            // every instalment in the next step.
            tituloPagar.Codigo = _repositorioFinanceiro.CadastrarEntidade(tituloPagar); ;
            GerarParcelasTitulosAPagar(pagamento, tituloPagar.Codigo);
        }

        private void GerarParcelasTitulosAPagar(Pagamento pagamento, int codigoTituloPagar)
        {
            // One TituloPagarParcela is stored per instalment, in the payment's list order. A
            // payment with no instalments leaves a title without parcels.
            pagamento.Parcelas.ForEach(parcela => _repositorioFinanceiro.CadastrarEntidade(CriarParcelarTituloPagar(parcela, codigoTituloPagar)));
        }

        private TituloPagarParcela CriarParcelarTituloPagar(IPagamentoParcela pagamentoParcela, int codigoTituloPagar)
        {
            // Due date, number and value come from the payment instalment. CodigoLancamento links
            // the instalment to its TituloPagar. Both user fields take the entry's
            // CodigoUsuarioAtualizou.
            var tituloPagarParcela = new TituloPagarParcela()
            {
                CodigoLancamento = codigoTituloPagar
                ,CodigoUsuarioAtualizou = _lancamentoFiscal.CodigoUsuarioAtualizou
                ,CodigoUsuario = _lancamentoFiscal.CodigoUsuarioAtualizou
                ,DataAtualizacao = System.DateTime.Now
                ,DataVencimento = pagamentoParcela.DataVencimento
                ,DataCadastro = System.DateTime.Now
                ,Numero = pagamentoParcela.NumeroParcela
                ,ValorParcela = pagamentoParcela.Valor
            };

            return tituloPagarParcela;
        }

        private void GerarFinanceiroAPagar()
        {
            //Verifica quantitade de contas a pagar ligado a lancamento
            var quantidadeContasPagar = _repositorioFinanceiro.ObterQuantidadeContasPagarOutrasNotas(_lancamentoFiscal.Codigo);

            //Caso nao exista contas a pagar vinculado ao lancamento, entao sera possivel gerar
            if(quantidadeContasPagar <= 0)
            {
                var pagamentos = _repositorioFaturamento.BuscarPagamentos(OrigemPagamento.OutrasNotas, TipoPagamento.Outros, _lancamentoFiscal.Codigo);
                // Instalments are loaded and attached to every payment before any title is
                // written. GerarTituloAPagar then reads them from pagamento.Parcelas.
                pagamentos.ForEach(x => _repositorioFaturamento.ObterParcelasPagamento<PagamentoParcelaOutrasNotas>(x.Codigo).ToList().ForEach(y => x.AdicionarParcela(y)));
                pagamentos.ForEach(x => GerarTituloAPagar(x));
            }
        }
        #endregion

        #region Métodos Públicos
        public override bool ExcluirLancamentosFinanceiro()
        {
            //Verifica quantitade de contas pagas ligado a lancamento
            var quantidadeBaixasContasPagar = _repositorioFinanceiro.ObterQuantidadeBaixasContasAPagarOutrasNotas(_lancamentoFiscal.Codigo);

            //Só faz exclusão do Financeiro, se a lancamento não tem baixas em Contas Pagar, caso contrario terei que excluir a baixa primeiro
            if (quantidadeBaixasContasPagar <= 0)
            {
                base.ExcluirLancamentosFinanceiro();
                _repositorioFinanceiro.ExcluirTransferenciaAdiantamentoOutrasNotas(_lancamentoFiscal.Codigo);
                _repositorioFinanceiro.ExcluirTransferenciasEntreContasOutrasNotas(_lancamentoFiscal.Codigo);
                _repositorioFinanceiro.ExcluirParcelasTitulosPagarOutrasNotas(_lancamentoFiscal.Codigo);
                _repositorioFinanceiro.ExcluirTitulosPagarOutrasNotas(_lancamentoFiscal.Codigo);
                return true;
            }

            // Reached only when at least one settlement exists, so nothing is deleted and the
            // caller must cancel the settlement before retrying.
            throw new TituloBaixadoExcecao("Atenção! Titulo á pagar já baixado pelo Financeiro! Para cancelar cancele a baixa do titulo.");
        }

        public override void GerarFinanceiro(bool movimentarLimiteCredito)
        {
            // Payables take precedence. When both flags are set only payables are generated, and
            // when neither is set the call does nothing. movimentarLimiteCredito is used only on
            // the receivables path.
            if (_tipoDocumento.GerarFinanceiroContasPagar)
            {
                GerarFinanceiroAPagar();
            }
            else if (_tipoDocumento.GerarFinanceiroContasReceber)
            {
                base.GerarFinanceiro(movimentarLimiteCredito);
            }
        }

        #endregion
    }
}
