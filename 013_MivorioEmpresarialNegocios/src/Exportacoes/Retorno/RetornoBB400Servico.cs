/*
 * Maps each CNAB 400 detail record of this layout to a DadosTituloBaixaRetorno for settlement.
 * GerarDadosTituloBaixa starts from the bill that the base lookup finds by nosso número. It
 * overwrites that bill with the record's dates, amounts and codes, and adds an occurrence
 * description from a fixed table. The agreement loaded by the base service decides which date
 * becomes the credit date.
 */
using System;
using Mivorio.ArquivosBancarios.Entidades.Retornos.BancoBrasilCnab400;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Retorno;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Retorno
{
    public class RetornoBB400Servico : RetornoServicoBase<RegistroDetalheBancoBrasilCnab400>
    {
        public RetornoBB400Servico(IRepositorioBase repositorioBase, int codigoUsuario, int? codigoContaContabil, int codigoEmpresa, 
            int codigoHistorico, int codigoConvenio, int codigoContaCorrente, string linhasArquivo) : base(repositorioBase, 
                codigoUsuario, codigoContaContabil, codigoEmpresa, codigoHistorico, codigoConvenio, codigoContaCorrente, linhasArquivo)
        {
        }

        /// <summary>
        /// Builds a new table on every call. Keys are occurrence codes as integers, and each text
        /// starts with the same code padded to two digits, e.g. key 6 gives "06-Liquidacao Normal".
        /// Codes such as 1, 4 or 17 have no entry.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, string> RetornarDescricoesOcorrenciaBaixa()
        {
            return new System.Collections.Generic.Dictionary<int, string>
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
        /// long.Parse of NossoNumero throws FormatException when the field is blank or holds
        /// non-digits, so such a record fails before any field is copied.
        /// </summary>
        protected override DadosTituloBaixaRetorno GerarDadosTituloBaixa(RegistroDetalheBancoBrasilCnab400 tituloRetorno)
        {
            // An unmatched NossoNumero goes on with an empty record, whose zero balance leaves it
            // not located below, so it can be listed as not found.
            var tituloBaixa = BuscarDadosTitulo(long.Parse(tituloRetorno.NossoNumero)) ?? new DadosTituloBaixaRetorno();
            // The return code comes from the receipt-nature field, while the occurrence
            // description below is looked up with a different field, CodigoOcorrenciaBaixa.
            tituloBaixa.CodigoRetorno = tituloRetorno.CodigoNaturezaRecebimento;
            // Keeps the text before the first hyphen, e.g. "4567-2" gives "4567"; an empty field
            // becomes "0".
            tituloBaixa.NumeroDocumento = tituloRetorno.NumeroDocumento != "" ? tituloRetorno.NumeroDocumento.Split('-')[0] : "0";
            tituloBaixa.DescricaoIdentificaoTitulo = tituloRetorno.Brancos;
            tituloBaixa.NossoNumero = tituloRetorno.NossoNumero;
            // Calling .Value throws if the due date is missing. In Credito mode a record without a
            // credit date takes the settlement date.
            tituloBaixa.DataVencimento = tituloRetorno.DadaVencimento.Value;
            // Only Credito mode prefers the credit date. Every other mode takes the settlement
            // date, even when a credit date is present.
            tituloBaixa.DataCredito = _convenio.TipoDataBaixaTituloRetorno == Entities.Financeiro.Enumeradores.TipoDataBaixaTituloRetorno.Credito ?
                tituloRetorno.DataCredito ?? tituloRetorno.DataLiquidacao : tituloRetorno.DataLiquidacao;
            tituloBaixa.ValorDespesas = tituloRetorno.ValorTarifa;
            tituloBaixa.ValorPago = tituloRetorno.ValorTitulo;
            tituloBaixa.ValorDesconto = tituloRetorno.ValorDesconto;
            // Other charges are added into interest, e.g. 1.50 of interest plus 0.50 of others
            // gives 2.00.
            tituloBaixa.ValorJuros = tituloRetorno.ValorJuros + tituloRetorno.ValorOutros;
            // True only for the cheque-discount charge type.
            tituloBaixa.Descontado = tituloRetorno.TipoCobranca == ArquivosBancarios.Bancos.BancoBrasilCnab400.Entidade.TipoCobrancaBB400.DescontoCheque;
            // ValorSaldo comes from the bill found in the database, not from the return record. So
            // a found bill whose open balance is already 0 is also marked as not located.
            tituloBaixa.Localizado = tituloBaixa.ValorSaldo > 0;
            // A code missing from the table raises KeyNotFoundException, which leaves this method
            // without returning a record.
            tituloBaixa.DescricaoIdentificacaoOcorrencia = RetornarDescricoesOcorrenciaBaixa()[tituloRetorno.CodigoOcorrenciaBaixa];
            return tituloBaixa;
        }
    }
}
