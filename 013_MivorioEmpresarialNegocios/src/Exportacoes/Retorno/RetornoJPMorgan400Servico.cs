/*
 * Maps each CNAB 400 detail record of this layout to a DadosTituloBaixaRetorno.
 * GerarDadosTituloBaixa splits the document number into a bill number and an installment for the
 * base lookup. It then reads the receivable settlement row of that launch and installment to tell
 * whether the bill is already settled. Dates, amounts and the payer name are copied from the
 * record, and one occurrence code is described through two code tables.
 */
using System;
using System.Collections.Generic;
using Mivorio.ArquivosBancarios.Bancos.JPMorgan.Entidade;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Retorno;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Retorno
{
    public class RetornoJPMorgan400Servico : RetornoServicoBase<RegistroDetalheJPMorganCnab400>
    {
        public RetornoJPMorgan400Servico(IRepositorioBase repositorioBase, int codigoUsuario, int? codigoContaContabil,
            int codigoEmpresa, int codigoHistorico, int codigoConvenio, int codigoContaCorrente, string linhasArquivo) : base(
            repositorioBase, codigoUsuario, codigoContaContabil, codigoEmpresa, codigoHistorico, codigoConvenio, codigoContaCorrente, linhasArquivo)
        {
        }

        /// <summary>
        /// A new table is built per call. Keys are occurrence codes, and each text begins with its
        /// code in two digits, e.g. 9 gives "09-Baixa de Titulo". Unlike the movement table, this
        /// table has no entries for codes 1 and 4.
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

        /// <summary>
        /// Movement descriptions. Only codes 1 to 4 and 6 to 8 are keys, so any other occurrence
        /// code gets an empty description below.
        /// </summary>
        private Dictionary<int, string> RetornarCodigoMovimento()
        {
            // Texts carry no numeric prefix, unlike the occurrence table.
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

        protected override DadosTituloBaixaRetorno GerarDadosTituloBaixa(RegistroDetalheJPMorganCnab400 tituloRetorno)
        {
            // The first 7 characters of NumeroDocumento are the bill number and the next 3 are the
            // installment, e.g. "0004567002" gives 4567 and installment 2. A value shorter than 10
            // characters makes Substring throw ArgumentOutOfRangeException, and non-digits make
            // Parse throw FormatException.
            var tituloBaixa = BuscarDadosTitulo(long.Parse(tituloRetorno.NumeroDocumento.Substring(0, 7)), int.Parse(tituloRetorno.NumeroDocumento.Substring(7, 3)));
            if (tituloBaixa == null)
            {
                // An unmatched record starts empty, so the settlement query below runs with the
                // launch and installment defaults of a new DadosTituloBaixaRetorno.
                tituloBaixa = new DadosTituloBaixaRetorno
                {
                    Localizado = false,
                };
            }
            else
            {
                // Any found bill counts as located, whatever its open balance.
                tituloBaixa.Localizado = true;
            }
            // The result is used only for Baixado at the end, and is null when no settlement row
            // matches.
            var tituloReceber = _repositorioFinanceiro.ObterEntidade <Entities.Financeiro.TituloReceberBaixa> ($"CD_LANCAMENTO = {tituloBaixa.CodigoLancamento} AND NR_PARCELA = {tituloBaixa.NumeroParcela}");

            tituloBaixa.NomeCliente = tituloRetorno.NomePagador;
            // The return code is taken from NossoNumeroCorrespondente, not from the occurrence
            // code.
            tituloBaixa.CodigoRetorno = tituloRetorno.NossoNumeroCorrespondente;
            // Keeps the text before the first hyphen, and an empty field becomes "0". The bill
            // lookup above used the raw field instead.
            tituloBaixa.NumeroDocumento = tituloRetorno.NumeroDocumento != "" ? tituloRetorno.NumeroDocumento.Split('-')[0] : "0";
            tituloBaixa.NossoNumero = tituloRetorno.NossoNumero;
            tituloBaixa.DataVencimento = tituloRetorno.DataVencimentoTitulo;
            // Ocorrencia and Processamento modes take the record's credit date. Any other mode,
            // Credito included, leaves DateTime.MinValue, which is the value of new DateTime().
            tituloBaixa.DataCredito = _convenio.TipoDataBaixaTituloRetorno == Entities.Financeiro.Enumeradores.TipoDataBaixaTituloRetorno.Ocorrencia ||
                                      _convenio.TipoDataBaixaTituloRetorno == Entities.Financeiro.Enumeradores.TipoDataBaixaTituloRetorno.Processamento ? tituloRetorno.DataCredito : new DateTime();
            tituloBaixa.ValorPago = tituloRetorno.ValorPago;
            tituloBaixa.ValorDesconto = tituloRetorno.Descontos;
            tituloBaixa.ValorJuros = tituloRetorno.JurosMora;
            // This layout never marks a bill as discounted.
            tituloBaixa.Descontado = false;
            tituloBaixa.ValorTitulo = tituloRetorno.ValorTitulo;
            // Both lookups use the same occurrence code against different tables. A code that is
            // missing from the movement table gives an empty description; one missing from the
            // occurrence table raises KeyNotFoundException.
            tituloBaixa.DescricaoPrimeiroMotivoOcorrencia = RetornarCodigoMovimento().TryGetValue(tituloRetorno.CodigoOcorrencia, out var descricaoMovimento) ? descricaoMovimento : string.Empty;
            tituloBaixa.DescricaoIdentificacaoOcorrencia = RetornarDescricoesOcorrenciaBaixa()[tituloRetorno.CodigoOcorrencia];
            // False when no settlement row exists for the launch and installment.
            tituloBaixa.Baixado = tituloReceber != null ? tituloReceber.BaixadoRetornoBoleto : false;
            return tituloBaixa;
        }

    }
}
