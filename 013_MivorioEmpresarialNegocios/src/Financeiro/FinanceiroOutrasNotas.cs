/*
 * Creates and removes payables for an "outras notas" document. It builds on
 * FinanceiroLancamentoFiscal, which supplies _lancamentoFiscal, _serie and both repositories. The
 * constructor loads the document's TipoDocumento, and GerarFinanceiro uses its flags to choose a
 * path. Payables produce one TituloPagar per stored payment and one TituloPagarParcela per
 * installment, while receivables go to the base class. ExcluirLancamentosFinanceiro deletes the
 * base entries and the payables only when no payable has been settled.
 */
using System;
using System.Linq;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Financeiro.Faturamento;
using Mivorio.Empresarial.Entities.Excecoes;

namespace Mivorio.Empresarial.Negocios.Financeiro
{
    public class FinanceiroOutrasNotas : FinanceiroLancamentoFiscal
    {
        private readonly TipoDocumento _tipoDocumento;

        public FinanceiroOutrasNotas(IRepositorioBase repositorio, int codigoLancamento) : base(repositorio, OrigemPagamento.OutrasNotas, codigoLancamento)
        {
            // This relies on the base constructor having loaded _lancamentoFiscal. It throws if
            // that object is not an OutrasNotas or if CodigoTipoDocumento is null, because .Value
            // is read on an empty nullable.
            _tipoDocumento = _repositorioFaturamento.BuscarTipoDocumento((_lancamentoFiscal as Entities.Faturamento.OutrasNotas.OutrasNotas).CodigoTipoDocumento.Value);
        }

        private TituloPagar CriarTituloPagar(Pagamento pagamento)
        {
            // The supplier is the document's entity, and both user fields take
            // CodigoUsuarioCadastrou. DataEmissao.Value throws when the emission date is null.
            // int.Parse throws on a non-numeric document number. Especie stays null when there is
            // no series.
            return new TituloPagar
            {
                CodigoEmpresa = _lancamentoFiscal.CodigoEmpresa,
                CodigoFilial = _lancamentoFiscal.CodigoFilial,
                CodigoFormaPagamento = pagamento.CodigoFormaPagamento,
                CodigoFornecedor = _lancamentoFiscal.CodigoEntidade,
                CodigoOrigemDados = (int)OrigemDadosLancamentoBaseFinanceiro.OUTRAS_NOTAS,
                CodigoOutrasNotas = _lancamentoFiscal.Codigo,
                CodigoUsuarioAtualizo = _lancamentoFiscal.CodigoUsuarioCadastrou,
                CodigoUsuarioCadastrou = _lancamentoFiscal.CodigoUsuarioCadastrou,
                DataAtualizacao = DateTime.Now,
                DataCadastro = DateTime.Now,
                DataEmissao = _lancamentoFiscal.DataEmissao,
                DataLancamento = _lancamentoFiscal.DataEmissao.Value,
                Especie = _serie?.Especie,
                NumeroDocumento = int.Parse(_lancamentoFiscal.NumeroDocumento),
                Observacao = _lancamentoFiscal.Observacao, 
                Valor = pagamento.Valor,
                CodigoCarteira = _lancamentoFiscal.CodigoCarteira
            };
        }

        private void GerarTituloAPagar(Pagamento pagamento)
        {
            // The header must be inserted first, because its generated code becomes the
            // CodigoLancamento of every installment.
            var tituloPagar = CriarTituloPagar(pagamento);
            tituloPagar.Codigo = _repositorioFinanceiro.CadastrarEntidade(tituloPagar);
            GerarParcelasTitulosAPagar(pagamento, tituloPagar.Codigo);
        }

        private void GerarParcelasTitulosAPagar(Pagamento pagamento, int codigoTituloPagar)
        {
            // Inserts one installment per parcel, in list order, each linked to the title just
            // saved.
            pagamento.Parcelas.ForEach(parcela => _repositorioFinanceiro.CadastrarEntidade(CriarParcelarTituloPagar(parcela, codigoTituloPagar)));
        }

        private TituloPagarParcela CriarParcelarTituloPagar(IPagamentoParcela pagamentoParcela, int codigoTituloPagar)
        {
            return new TituloPagarParcela
            {
                CodigoLancamento = codigoTituloPagar,
                CodigoUsuarioAtualizo = _lancamentoFiscal.CodigoUsuarioAtualizo,
                CodigoUsuarioCadastrou = _lancamentoFiscal.CodigoUsuarioAtualizo,
                DataAtualizacao = DateTime.Now,
                DataVencimento = pagamentoParcela.DataVencimento,
                DataCadastro = DateTime.Now,
                Numero = pagamentoParcela.NumeroParcela,
                ValorParcela = pagamentoParcela.Valor
            };
        }

        private void GerarFinanceiroAPagar()
        {
            // Generation is skipped when any payable already exists for this document, so repeated
            // calls do not create duplicates.
            if (_repositorioFinanceiro.ObterQuantidadeContasPagarOutrasNotas(_lancamentoFiscal.Codigo) <= 0)
            {
                var pagamentos = _repositorioFaturamento.BuscarPagamentos(OrigemPagamento.OutrasNotas, Entities.Faturamento.Enumeradores.TipoPagamento.CONTAS_A_PAGAR, _lancamentoFiscal.Codigo);
                // Installments are attached to each payment before any title is built. For
                // example, two payments with 3 and 1 parcels give 2 titles and 4 installments.
                pagamentos.ForEach(x => _repositorioFaturamento.ObterParcelasPagamento<PagamentoParcelaOutrasNotas>(x.Codigo).ToList().ForEach(y => x.AdicionarParcela(y)));
                pagamentos.ForEach(x => GerarTituloAPagar(x));
            }
        }

        public override bool ExcluirLancamentosFinanceiro()
        {
            // Deletion runs only when the settled count is zero. Otherwise it throws
            // TituloBaixadoExcecao, so the method never returns false. Installments are removed
            // before the titles they point to.
            if (_repositorioFinanceiro.ObterQuantidadeBaixasContasAPagarOutrasNotas(_lancamentoFiscal.Codigo) <= 0)
            {
                base.ExcluirLancamentosFinanceiro();
                _repositorioFinanceiro.ExcluirTransferenciaAdiantamentoOutrasNotas(_lancamentoFiscal.Codigo);
                _repositorioFinanceiro.ExcluirTransferenciasEntreContasOutrasNotas(_lancamentoFiscal.Codigo);
                _repositorioFinanceiro.ExcluirParcelasTitulosPagarOutrasNotas(_lancamentoFiscal.Codigo);
                _repositorioFinanceiro.ExcluirTitulosPagarOutrasNotas(_lancamentoFiscal.Codigo);
                return true;
            }
            else
            {
                throw new TituloBaixadoExcecao("Atenção! Titulo á pagar já baixado pelo Financeiro! Para cancelar cancele a baixa do titulo.");
            }
        }

        public override void GerarFinanceiro(Boolean movimentarLimiteCredito)
        {
            // Payables take priority when both flags are set. When neither flag is set nothing is
            // generated, and movimentarLimiteCredito is used only on the receivables path.
            if (_tipoDocumento.GerarFinanceiroContasPagar)
            {
                GerarFinanceiroAPagar();
            }
            else if (_tipoDocumento.GerarFinanceiroContasReceber)
            {
                base.GerarFinanceiro(movimentarLimiteCredito);
            }
        }
    }
}   
