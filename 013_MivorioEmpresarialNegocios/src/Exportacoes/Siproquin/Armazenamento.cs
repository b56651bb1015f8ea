/*
 * Records who is responsible for storing a fiscal document's goods, for the Siproquin export.
 * GravarArmazenamentoNf first gets the document's CME nature through ObterNaturezaNfOutraNotas,
 * which picks a repository query by the runtime type of the ILancamento. It then sends the call to
 * the entry or the exit handler according to the nature's transaction code. Each handler chooses a
 * ResponsavelArmazenamento value from the nature's Movimentacao code and the
 * armazenarNaPropriaFilial flag. It then calls the repository write method that matches the
 * document type. The repository field is the only state, and every method shares it.
 */
using System;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Repositorio.Contabilidade;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.DBO.Dados;
using Mivorio.Empresarial.Repositorio.Exportacoes.Siproquin;
using Mivorio.Empresarial.Repositorio.Faturamentos.OutrasNotas;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Aberturas;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Siproquin
{
    public class Armazenamento
    {
        /// <summary>
        /// Created once per Armazenamento instance in the constructor and used for every lookup and
        /// write in this class.
        /// </summary>
        private readonly SiproquinRepositorio _siproquimRepositorio;

        public Armazenamento()
        {
            _siproquimRepositorio = new SiproquinRepositorio();
        }

        /// <summary>
        /// Handles OutrasNotas, NotaFiscal and NotaCompra despite the name, each through its own
        /// repository query keyed by lancamento.Codigo. Any other ILancamento implementation
        /// throws, so GravarArmazenamentoNf fails before anything is written.
        /// </summary>
        public Cme ObterNaturezaNfOutraNotas(ILancamento lancamento)
        {
            if(lancamento is OutrasNotas)
                return _siproquimRepositorio.ObterNaturezaNfOutraNotas(lancamento.Codigo);
            else if (lancamento is Entities.Faturamento.NotaFiscal.NotaFiscal)
                return _siproquimRepositorio.ObterNaturezaNfNotaVenda(lancamento.Codigo);
            else if (lancamento is Entities.Faturamento.NotaCompra.NotaCompra)
                return _siproquimRepositorio.ObterNaturezaNfNotaCompra(lancamento.Codigo);
            else
                throw new Exception("Rotina não implementada para esse tipo de lançamento.");
        }

        public void GravarArmazenamentoNf(ILancamento lancamento, int codigoEnderecoArmazenagem, bool armazenarNaPropriaFilial)
        {
            var naturezaLancamento = ObterNaturezaNfOutraNotas(lancamento);

            // Only the ENTRADA transaction code goes to the entry handler. Every other value,
            // including unexpected ones, is treated as an exit.
            if (naturezaLancamento.CodigoTransacao == (int)CmeTransacao.ENTRADA)
                GravarOperacaoEntradaNfOutrasNotas(naturezaLancamento, lancamento, codigoEnderecoArmazenagem, armazenarNaPropriaFilial);
            else
                GravarOperacaoSaidaNfOutrasNotas(naturezaLancamento, lancamento, codigoEnderecoArmazenagem, armazenarNaPropriaFilial);
        }

        private void GravarOperacaoEntradaNfOutrasNotas(Cme cme, ILancamento lancamento, int codigoEnderecoArmazenagem, bool armazenarNaPropriaFilial)
        {
            // The guard repeats the type check so that each final else below can assume a
            // NotaCompra.
            if (!(lancamento is OutrasNotas) && !(lancamento is Entities.Faturamento.NotaFiscal.NotaFiscal) && !(lancamento is Entities.Faturamento.NotaCompra.NotaCompra))
                throw new Exception("Rotina não implementada para esse tipo de lançamento.");
            

            // For movement code 8 the flag alone decides: true gives MATRIZ_PROPRIA and false
            // gives MATRIZ_OUTRAS.
            if (cme.Movimentacao == 8)
            {
                if (lancamento is OutrasNotas)
                {
                    _siproquimRepositorio.GravarArmazenamentoNfOutraNotas(lancamento.Codigo, codigoEnderecoArmazenagem, armazenarNaPropriaFilial ? ResponsavelArmazenamento.MATRIZ_PROPRIA : ResponsavelArmazenamento.MATRIZ_OUTRAS);
                }
                else if (lancamento is Entities.Faturamento.NotaFiscal.NotaFiscal)
                {
                    _siproquimRepositorio.GravarArmazenamentoNfNotaVenda(lancamento.Codigo, codigoEnderecoArmazenagem, armazenarNaPropriaFilial ? ResponsavelArmazenamento.MATRIZ_PROPRIA : ResponsavelArmazenamento.MATRIZ_OUTRAS);
                }
                else
                    _siproquimRepositorio.GravarArmazenamentoNfNotaCompra(lancamento.Codigo, codigoEnderecoArmazenagem, armazenarNaPropriaFilial ? ResponsavelArmazenamento.MATRIZ_PROPRIA : ResponsavelArmazenamento.MATRIZ_OUTRAS);
            }
            // se for declaração de importação
            else if (cme.Movimentacao == 9)
            {
                // Here the flag is ignored. Both lookups use lancamento.Codigo and run before the
                // type branch. The responsible party is ADQUIRENTE_DECLARANTE only when the
                // acquirer's NumeroCPFCNPJ equals the document entity's, and MATRIZ_OUTRAS
                // otherwise.
                var adquirenteImportacao = _siproquimRepositorio.ObterAdquirenteDeclaracaoImportacaoOutrasNotas(lancamento.Codigo);
                var entidadeLancamento = new OutrasNotasRepositorio().ObterEntidadeNota(lancamento.Codigo);
                if (lancamento is OutrasNotas)
                {
                    _siproquimRepositorio.GravarArmazenamentoNfOutraNotas(lancamento.Codigo, codigoEnderecoArmazenagem, adquirenteImportacao.NumeroCPFCNPJ == entidadeLancamento.NumeroCPFCNPJ ? ResponsavelArmazenamento.ADQUIRENTE_DECLARANTE : ResponsavelArmazenamento.MATRIZ_OUTRAS);
                }
                else if (lancamento is Entities.Faturamento.NotaFiscal.NotaFiscal)
                {
                    _siproquimRepositorio.GravarArmazenamentoNfNotaVenda(lancamento.Codigo, codigoEnderecoArmazenagem, adquirenteImportacao.NumeroCPFCNPJ == entidadeLancamento.NumeroCPFCNPJ ? ResponsavelArmazenamento.ADQUIRENTE_DECLARANTE : ResponsavelArmazenamento.MATRIZ_OUTRAS);
                }
                else
                    _siproquimRepositorio.GravarArmazenamentoNfNotaCompra(lancamento.Codigo, codigoEnderecoArmazenagem, adquirenteImportacao.NumeroCPFCNPJ == entidadeLancamento.NumeroCPFCNPJ ? ResponsavelArmazenamento.ADQUIRENTE_DECLARANTE : ResponsavelArmazenamento.MATRIZ_OUTRAS);
            }
            else
            {
                // Any other movement code falls here. For example, code 3 with the flag false is
                // written as ESTABELECIMENTO_DE_TERCEIRO, and with the flag true as
                // DESTINATARIO_DA_MERCADORIA.
                if (lancamento is OutrasNotas)
                {
                    _siproquimRepositorio.GravarArmazenamentoNfOutraNotas(lancamento.Codigo, codigoEnderecoArmazenagem, armazenarNaPropriaFilial ? ResponsavelArmazenamento.DESTINATARIO_DA_MERCADORIA : ResponsavelArmazenamento.ESTABELECIMENTO_DE_TERCEIRO);
                }
                else if (lancamento is Entities.Faturamento.NotaFiscal.NotaFiscal)
                {
                    _siproquimRepositorio.GravarArmazenamentoNfNotaVenda(lancamento.Codigo, codigoEnderecoArmazenagem, armazenarNaPropriaFilial ? ResponsavelArmazenamento.DESTINATARIO_DA_MERCADORIA : ResponsavelArmazenamento.ESTABELECIMENTO_DE_TERCEIRO);
                }
                else
                    _siproquimRepositorio.GravarArmazenamentoNfNotaCompra(lancamento.Codigo, codigoEnderecoArmazenagem, armazenarNaPropriaFilial ? ResponsavelArmazenamento.DESTINATARIO_DA_MERCADORIA : ResponsavelArmazenamento.ESTABELECIMENTO_DE_TERCEIRO);
            }
        }

        private void GravarOperacaoSaidaNfOutrasNotas(Cme cme, ILancamento lancamento, int codigoEnderecoArmazenagem, bool armazenarNaPropriaFilial)
        {
            if (!(lancamento is OutrasNotas) && !(lancamento is Entities.Faturamento.NotaFiscal.NotaFiscal) && !(lancamento is Entities.Faturamento.NotaCompra.NotaCompra))
                throw new Exception("Rotina não implementada para esse tipo de lançamento.");
            
            // On exit, movement codes 9 and 10 share one rule: the flag picks
            // REMETENTE_DA_MERCADORIA when true and MATRIZ_OUTRAS when false.
            if (cme.Movimentacao == 9 || cme.Movimentacao == 10)
            {
                if (lancamento is OutrasNotas)
                {
                    _siproquimRepositorio.GravarArmazenamentoNfOutraNotas(lancamento.Codigo, codigoEnderecoArmazenagem, armazenarNaPropriaFilial ? ResponsavelArmazenamento.REMETENTE_DA_MERCADORIA : ResponsavelArmazenamento.MATRIZ_OUTRAS);
                }
                else
                    _siproquimRepositorio.GravarArmazenamentoNfNotaVenda(lancamento.Codigo, codigoEnderecoArmazenagem, armazenarNaPropriaFilial ? ResponsavelArmazenamento.REMETENTE_DA_MERCADORIA : ResponsavelArmazenamento.MATRIZ_OUTRAS);
            }
            else if (lancamento is OutrasNotas)
            {
                _siproquimRepositorio.GravarArmazenamentoNfOutraNotas(lancamento.Codigo, codigoEnderecoArmazenagem, armazenarNaPropriaFilial ? ResponsavelArmazenamento.ESTABELECIMENTO_NA_MESMA_PESSOA_JURIDICA : ResponsavelArmazenamento.ESTABELECIMENTO_DE_TERCEIRO);
            }
            else
                _siproquimRepositorio.GravarArmazenamentoNfNotaVenda(lancamento.Codigo, codigoEnderecoArmazenagem, armazenarNaPropriaFilial ? ResponsavelArmazenamento.ESTABELECIMENTO_NA_MESMA_PESSOA_JURIDICA : ResponsavelArmazenamento.ESTABELECIMENTO_DE_TERCEIRO);

        }
    }
}
