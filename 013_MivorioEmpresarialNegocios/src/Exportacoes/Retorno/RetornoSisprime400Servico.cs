/*
 * Maps each CNAB 400 detail record of this layout to a DadosTituloBaixaRetorno.
 * GerarDadosTituloBaixa finds the bill by NossoNumero2 through the base lookup and picks the
 * installment's settlement row to set Baixado. It fills the customer name from the entity
 * registry, using the beneficiary's CPF or CNPJ as formatted by FormatarCpfCnpj. The remaining
 * fields come from the record, and both occurrence descriptions are taken from one fixed table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.ArquivosBancarios.Bancos.Sisprime.Entidade;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Retorno;
using Mivorio.Empresarial.Repositorio.Cadastros;
using Mivorio.Empresarial.Utilitarios;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Retorno
{
    public class RetornoSisprime400Servico : RetornoServicoBase<RegistroDetalheSisprimeCnab400>
    {
        /// <summary>
        /// Built by the field initializer, separately from the repository passed to the
        /// constructor, and used only for the name lookup by CPF or CNPJ.
        /// </summary>
        private readonly EntidadeRepositorio _entidadeRepositorio = new EntidadeRepositorio();
        public RetornoSisprime400Servico(IRepositorioBase repositorioBase, int codigoUsuario, int? codigoContaContabil,
            int codigoEmpresa, int codigoHistorico, int codigoConvenio, int codigoContaCorrente, string linhasArquivo) : base(
            repositorioBase, codigoUsuario, codigoContaContabil, codigoEmpresa, codigoHistorico, codigoConvenio, codigoContaCorrente, linhasArquivo)
        {
        }

        /// <summary>
        /// A new table is built per call. Keys are occurrence codes, and each text is prefixed with
        /// its code in two digits, e.g. 2 gives "02-Confirmacao de Entrada de Título".
        /// </summary>
        private Dictionary<int, string> RetornarDescricoesOcorrenciaBaixa()
        {
            return new Dictionary<int, string>
            {
                {2, "02-Confirmacao de Entrada de Título"},
                {3, "03-Comando recusado /ver posicao 087/088/"},
                {5, "05-Liquidado sem registro (carteira 17-tipo4)"},
                {6, "06-Liquidacao Normal"},
                {7, "07-Liquidacao por Conta"},
                {8, "08-Liquidacao por Saldo"},
                {9, "09-Baixa de Titulo"},
                {10, "10-Baixa Solicitada"},
                {11, "11-Titulos em Ser /constara somente do arquivo de existência de cobranca, fornecido mediante solicitação do cliente"},
                {12, "12-Abatimento Concedido"},
                {13, "13-Abatimento Cancelado"},
                {14, "14-Alteracao de Vencimento do título"},
                {15, "15-Liquidacao em Cartorio"},
                {16, "16-Confirmação de altyeração de juros de mora"},
                {19, "19-Confirmacao de recebimento de instruções para protesto"},
                {20, "20-Debito em Conta"},
                {21, "21-Alteracao do Nome do Sacado"},
                {22, "22-Alteracao do Endereco do Sacado"},
                {23, "23-Indicacao de encaminhamento a cartório"},
                {24, "24-Sustar Protesto"},
                {25, "25-Dispensar Juros de mora"},
                {28, "28-Manutencao de titulo vencido"},
                {31, "31-Conceder desconto"},
                {32, "32-Nao conceder desconto"},
                {33, "33-Retificar desconto"},
                {34, "34-Alterar data para desconto"},
                {35, "35-Cobrar Multa"},
                {36, "36-Dispensar Multa"},
                {37, "37-Dispensar Indexador"},
                {38, "38-Dispensar prazo limite para recebimento"},
                {39, "39-Alterar prazo limite para recebimento"},
                {44, "44-Título pago com cheque devolvido"},
                {46, "46-Título pago com cheque, aguardando compensação"},
                {72, "72-Alteracao de tipo de cobranca/específico para títulos das carteiras 11 e 17"},
                {96, "96-Despesas de Protesto"},
                {97, "97-Despesas de Sustacao de Protesto"},
                {98, "98-Debito de Custas Antecipadas"}
            };
        }

        private Dictionary<int, string> RetornarCodigoMovimento()
        {
            return new Dictionary<int, string>
            {
                {1, "Pago"},
                {2, "Entrada confirmada"},
                {3, "Rejeitado"},
                {4, "Sustado judicial"},
                {6, "Liquidado"},
                {7, "Liquidação condicional"},
                {8, "Sustado definitivo)"}
            };
        }

        protected override DadosTituloBaixaRetorno GerarDadosTituloBaixa(RegistroDetalheSisprimeCnab400 tituloRetorno)
        {
            // NossoNumero2 must hold only digits; long.Parse throws FormatException on a blank or
            // non-numeric value.
            var tituloBaixa = BuscarDadosTitulo(long.Parse(tituloRetorno.NossoNumero2));
            if (tituloBaixa == null)
            {
                // An unmatched record starts empty, so the settlement query below filters by the
                // launch default of a new DadosTituloBaixaRetorno.
                tituloBaixa = new DadosTituloBaixaRetorno
                {
                    Localizado = false
                };
            }
            else
            {
                // Any found bill counts as located, whatever its open balance.
                tituloBaixa.Localizado = true;
            }
            // The launch's settlements are narrowed to this installment, so only its own settlement
            // decides whether the bill counts as settled.
            var tituloReceber = _repositorioFinanceiro.ObterEntidades<Entities.Financeiro.TituloReceberBaixa>(
                $"CD_LANCAMENTO = {tituloBaixa.CodigoLancamento}").FirstOrDefault(baixa => baixa.NumeroParcela == tituloBaixa.NumeroParcela);
            
            // The registry is queried twice with the same formatted number, once to test for null
            // and once to read Nome. When no entity matches, the name is empty.
            tituloBaixa.NomeCliente = _entidadeRepositorio.ObterEntidadeCpfCnpj(FormatarCpfCnpj(tituloRetorno.NumeroInscricaoBeneficiario)) != null ? 
                _entidadeRepositorio.ObterEntidadeCpfCnpj(FormatarCpfCnpj(tituloRetorno.NumeroInscricaoBeneficiario)).Nome : "";
            // The return code is the occurrence code of the record.
            tituloBaixa.CodigoRetorno = tituloRetorno.CodigoOcorrencia;
            // Keeps the text before the first hyphen and removes spaces, e.g. "12 345-1" gives
            // "12345"; an empty field becomes "0".
            tituloBaixa.NumeroDocumento = tituloRetorno.NumeroDocumento != "" ? tituloRetorno.NumeroDocumento.Split('-')[0].Replace(" ", "") : "0";
            tituloBaixa.NossoNumero = tituloRetorno.NossoNumero2;
            tituloBaixa.DataVencimento = tituloRetorno.DataVencimentoTitulo;
            // Ocorrencia and Processamento modes take the record's credit date; any other mode
            // leaves DateTime.MinValue.
            tituloBaixa.DataCredito = _convenio.TipoDataBaixaTituloRetorno == Entities.Financeiro.Enumeradores.TipoDataBaixaTituloRetorno.Ocorrencia ||
                                      _convenio.TipoDataBaixaTituloRetorno == Entities.Financeiro.Enumeradores.TipoDataBaixaTituloRetorno.Processamento ? tituloRetorno.DataCredito : new DateTime();
            tituloBaixa.ValorPago = tituloRetorno.ValorPago;
            tituloBaixa.ValorDesconto = tituloRetorno.Descontos;
            tituloBaixa.ValorJuros = tituloRetorno.JurosMora;
            // Never marked as discounted in this layout.
            tituloBaixa.Descontado = false;
            tituloBaixa.ValorTitulo = tituloRetorno.ValorTitulo;
            // Both descriptions use the same table and the same code, so they always match. A code
            // not in the table throws KeyNotFoundException at the first of these two lookups.
            tituloBaixa.DescricaoPrimeiroMotivoOcorrencia = RetornarDescricoesOcorrenciaBaixa()[tituloRetorno.CodigoOcorrencia];
            tituloBaixa.DescricaoIdentificacaoOcorrencia = RetornarDescricoesOcorrenciaBaixa()[tituloRetorno.CodigoOcorrencia];
            // False when the launch has no settlement row for this installment.
            tituloBaixa.Baixado = tituloReceber != null && tituloReceber.BaixadoRetornoBoleto;
            return tituloBaixa;
        }

        /// <summary>
        /// Chooses the mask by length only: exactly 11 characters is treated as a CPF, and every
        /// other length is handed to the CNPJ formatter. A null value throws NullReferenceException
        /// at Length.
        /// </summary>
        private string FormatarCpfCnpj(string numeroInscricaoBeneficiario)
        {
            if (numeroInscricaoBeneficiario.Length == 11)
            {
                return UtilitarioTexto.FormatarCpf(numeroInscricaoBeneficiario);
            }
            return UtilitarioTexto.FormatarCnpj(numeroInscricaoBeneficiario);
        }
    }
}
