/*
 * Builds settlement records from a CNAB 240 return file of this layout, where each bill is a T
 * segment followed by a U segment. The base 240 service parses the U segments into _registrosU,
 * and GerarDadosTituloBaixa pairs each T with its U by sequence number. The bill is looked up by
 * nosso número, bank code and company, falling back to nosso número alone. Amounts and dates come
 * mostly from the U segment, and AjustarNumeroDocumentoParcela settles the document and
 * installment numbers.
 */
using System;
using System.Collections.Generic;
using Mivorio.ArquivosBancarios;
using Mivorio.ArquivosBancarios.Bancos.Unicred.Entidade;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Retorno;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Negocios.Exportacoes.Retorno;
using Mivorio.Empresarial.Repositorio;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Retorno
{
    public class RetornoUnicred240Servico : Retorno240ServicoBase<RegistroDetalheUnicredCnab240T, RegistroDetalheUnicredCnab240U>
    {
        public RetornoUnicred240Servico(IRepositorioBase repositorioBase, int codigoUsuario, int? codigoContaContabil,
            int codigoEmpresa, int codigoHistorico, int codigoConvenio, int codigoContaCorrente, string linhasArquivo) : base(
            repositorioBase, codigoUsuario, codigoContaContabil, codigoEmpresa, codigoHistorico, codigoConvenio, codigoContaCorrente, linhasArquivo)
        {
        }

        /// <summary>
        /// Fills the installment and document number from the T segment's SeuNumeroTitulo in one of
        /// three ways. A document number already set on the bill is always kept, because each
        /// branch assigns it only through ??.
        /// </summary>
        private DadosTituloBaixaRetorno AjustarNumeroDocumentoParcela(DadosTituloBaixaRetorno tituloBaixa, RegistroDetalheUnicredCnab240T tituloRetorno)
        {
            // When the record has no installment, the bill gets installment 1 and the full
            // SeuNumeroTitulo as its document number.
            if (string.IsNullOrEmpty(tituloRetorno.NumeroParcela))
            {
                tituloBaixa.NumeroParcela = 1;
                tituloBaixa.NumeroDocumento = tituloBaixa.NumeroDocumento ?? tituloRetorno.SeuNumeroTitulo;
            }
            else if (tituloRetorno.SeuNumeroTitulo.Contains("/") == false)
            {
                // Without a slash, the installment comes from the database by nosso número and
                // launch, and is 0 when NossoNumero is null or the repository returns null. The
                // document number drops the last 3 characters and leading zeros, e.g. "000123001"
                // gives "123".
                tituloBaixa.NumeroParcela = tituloBaixa.NossoNumero == null
                   ? 0
                   : _repositorioFinanceiro.BuscarNumeroParcela(long.Parse(tituloBaixa.NossoNumero), tituloBaixa.CodigoLancamento) ?? 0;
                tituloBaixa.NumeroDocumento = tituloBaixa.NumeroDocumento ?? tituloRetorno.SeuNumeroTitulo.Substring(0, tituloRetorno.SeuNumeroTitulo.Length - 3).TrimStart('0');
            }
            else
            {
                // With a slash, the installment is parsed from the record and the last 4
                // characters are dropped, e.g. "000123/001" gives "123". int.Parse throws
                // FormatException on a non-numeric installment.
                tituloBaixa.NumeroParcela = int.Parse(tituloRetorno.NumeroParcela);
                tituloBaixa.NumeroDocumento = tituloBaixa.NumeroDocumento ?? tituloRetorno.SeuNumeroTitulo.Substring(0, tituloRetorno.SeuNumeroTitulo.Length - 4).TrimStart('0');
            }
            return tituloBaixa;
        }
        /// <summary>
        /// Keys are the T segment's movement codes, and each text carries its code in two digits.
        /// Codes such as 5 or 9 have no entry and get an empty description.
        /// </summary>
        private Dictionary<int, string> RetornarCodigoMovimentoTU()
        {
            return new Dictionary<int, string>
            {
                {1, "01 - Pago"},
                {2, "02 - Entrada confirmada"},
                {3, "03 - Rejeitado"},
                {4, "04 - Sustado judicial"},
                {6, "06 - Liquidado"},
                {7, "07 - Liquidação condicional"},
                {8, "08 - Sustado definitivo"},
                {10, "10 - Protesto solicitado"},
                {11, "11 - Protesto Em cartório"}
            };
        }

        /// <summary>
        /// Keys are two-character strings, letters included, e.g. "A5", and "00" maps to the text
        /// "0". The table is read with the indexer, so an unlisted complement throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<string, string> RetornarCodigoComplementoMovimentoT()
        {
            return new Dictionary<string, string>
            {
                {"00", "0"},
                {"01", "Código do Banco Inválido"},
                {"04", "Código de Movimento não permitido para a carteira"},
                {"05", "Código de Movimento Inválido"},
                {"06", "Número de Inscrição do Beneficiário Inválido"},
                {"07", "Agência - Conta Inválida"},
                {"08", "Nosso Número Inválido"},
                {"09", "Nosso Número Duplicado"},
                {"10", "Carteira inválida"},
                {"12", "Tipo de Documento Inválido"},
                {"15", "Data de Vencimento inferior a 5 dias uteis para remessa gráfica"},
                {"16", "Data de Vencimento Inválida"},
                {"17", "Data de Vencimento Anterior à Data de Emissão"},
                {"18", "Vencimento fora do Prazo de Operação"},
                {"20", "Valor do Título Inválido"},
                {"24", "Data de Emissão Inválida"},
                {"25", "Data de Emissão Posterior à data de Entrega"},
                {"26", "Código de juros inválido"},
                {"27", "Valor de juros inválido"},
                {"28", "Código de Desconto inválido"},
                {"29", "Valor de Desconto inválido"},
                {"30", "Alteração de Dados Rejeitada"},
                {"33", "Valor de Abatimento Inválido"},
                {"34", "Valor do Abatimento Maior ou Igual ao Valor do título"},
                {"37", "Código para Protesto Inválido"},
                {"38", "Prazo para Protesto Inválido"},
                {"39", "Pedido de Protesto Não Permitido para o Título"},
                {"40", "Título com Ordem de Protesto Emitida"},
                {"41", "Pedido de Cancelamento/ Sustação para Títulos sem Instrução de Protesto"},
                {"45", "Nome do Pagador não informado"},
                {"46", "Número de Inscrição do Pagador Inválido"},
                {"47", "Endereço do Pagador Não Informado"},
                {"48", "CEP Inválido"},
                {"52", "Unidade Federativa Inválida"},
                {"57", "Código de Multa inválido"},
                {"58", "Data de Multa inválido"},
                {"59", "Valor / percentual de Multa inválido"},
                {"60", "Movimento para Título não Cadastrado"},
                {"63", "Entrada para Título já Cadastrado"},
                {"79", "Data de Juros inválida"},
                {"80", "Data de Desconto inválida"},
                {"86", "Seu Número Inválido"},
                {"A5", "Título Liquidado"},
                {"A8", "Valor do Abatimento Inválido para Cancelamento"},
                {"C0", "Sistema Intermitente – Entre em contato com sua Cooperativa"},
                {"C1", "Situação do título Aberto"},
                {"C3", "Status do Borderô Inválido"},
                {"C4", "Nome do Beneficiário Inválido"},
                {"C5", "Documento Inválido"},
                {"C6", "Instrução não Atualiza Cadastro do Título"},
                {"C7", "Título não registrado na CIP"},
                {"C8", "Situação do Borderô inválida"},
                {"C9", "Título inválido conforme situação CIP"},
                {"E0", "CEP indicado para o endereço do Pagador não compatível com os Correios"},
                {"E1", "Logradouro para o endereço do Pagador não compatível com os Correios, para o CEP indicado"},
                {"E2", "Tipo de logradouro para o endereço do Pagador não compatível com os Correios, para o CEP indicado"},
                {"E3", "Bairro para o endereço do Pagador não compatível com os Correios, para o CEP indicado"},
                {"E4", "Cidade para o endereço do Pagador não compatível com os Correios, para o CEP indicado"},
                {"E5", "UF para o endereço do Pagador não compatível com os Correios, para o CEP indicado"},
                {"E6", "Dados do segmento / registro opcional de endereço do pagador, incompletos no arquivo remessa."},
            };
        }

        protected override DadosTituloBaixaRetorno GerarDadosTituloBaixa(RegistroDetalheUnicredCnab240T tituloRetorno)
        {
            // The U segment belonging to this T carries the next sequence number, e.g. T 5 pairs
            // with U 6. Find returns null when none matches, and the first read of the U values
            // below then throws NullReferenceException.
            var tituloRetornoUArquivo = _registrosU.Find(x =>
                x.NumeroSequencialRegistroLote - 1 == tituloRetorno.NumeroSequencialRegistroLote);

            // The first lookup narrows by the first three characters of CodigoBanco and by the
            // company. Only when it finds nothing is the bill searched by nosso número alone.
            var tituloBaixa = BuscarDadosTitulo(tituloRetorno.NossoNumero, tituloRetorno.CodigoBanco.Substring(0, 3), _codigoEmpresa);
            if (tituloBaixa == null)
            {
                tituloBaixa = BuscarDadosTitulo(tituloRetorno.NossoNumero);
            }
            if (tituloBaixa == null)
            {
                tituloBaixa = new DadosTituloBaixaRetorno
                {
                    Localizado = false
                };
            }
            else
            {
                // Any found bill counts as located, whatever its balance.
                tituloBaixa.Localizado = true;
            }
            // Runs before AjustarNumeroDocumentoParcela, so it uses the installment from the
            // lookup, not the adjusted one. Its result only sets Baixado.
            var tituloReceber = _repositorioFinanceiro.ObterEntidade<TituloReceberBaixa>($"CD_LANCAMENTO = {tituloBaixa.CodigoLancamento} AND NR_PARCELA = {tituloBaixa.NumeroParcela}");

            // The return code is the U segment's movement code, while the description below uses
            // the T segment's CodigoMovimento.
            tituloBaixa.CodigoRetorno = tituloRetornoUArquivo.CodigoMovimentacao;
            tituloBaixa.NossoNumero = tituloRetorno.NossoNumero.ToString();
            // Must follow the NossoNumero assignment, since the no-slash branch parses that field.
            tituloBaixa = AjustarNumeroDocumentoParcela(tituloBaixa, tituloRetorno);
            tituloBaixa.DataVencimento = tituloRetorno.DataVencimento;
            // Fees come from the T segment; paid, discount and interest amounts come from the U
            // segment.
            tituloBaixa.ValorDespesas = tituloRetorno.ValorTarifaCustas;
            tituloBaixa.ValorPago = tituloRetornoUArquivo.ValorPago;
            tituloBaixa.ValorDesconto = tituloRetornoUArquivo.ValorDesconto;
            tituloBaixa.ValorJuros = tituloRetornoUArquivo.ValorJurosMultasEncargos;
            tituloBaixa.ValorTitulo = tituloRetorno.ValorNominalTitulo;
            tituloBaixa.DescricaoIdentificacaoOcorrencia = RetornarCodigoMovimentoTU().TryGetValue(tituloRetorno.CodigoMovimento, out var descricaoMovimento) ? descricaoMovimento : string.Empty;
            tituloBaixa.DescricaoPrimeiroMotivoOcorrencia = RetornarCodigoComplementoMovimentoT()[tituloRetorno.ComplementeMovimento];
            tituloBaixa.Baixado = tituloReceber != null && tituloReceber.BaixadoRetornoBoleto;
            // For a confirmed entry (code 2), the repasse date is used, falling back to the
            // occurrence date when it is empty. Other codes follow the agreement's date mode, with
            // the same fallback.
            if (tituloRetorno.CodigoMovimento == 2)
            {
                // An empty repasse date equals default(DateTime).Date, which is DateTime.MinValue,
                // and in that case the occurrence date is used instead.
                tituloBaixa.DataCredito = tituloRetornoUArquivo.DataRepasse == default(DateTime).Date  ? tituloRetornoUArquivo.DataOcorrencia : tituloRetornoUArquivo.DataRepasse;
            }
            else
            {
                // Ocorrencia mode takes the occurrence date even when a repasse date exists. Any
                // other mode takes the repasse date unless it is empty, e.g. Processamento with a
                // set repasse date uses that date.
                tituloBaixa.DataCredito = _convenio.TipoDataBaixaTituloRetorno == Entities.Financeiro.Enumeradores.TipoDataBaixaTituloRetorno.Ocorrencia || tituloRetornoUArquivo.DataRepasse == default(DateTime).Date
                                         ? tituloRetornoUArquivo.DataOcorrencia : tituloRetornoUArquivo.DataRepasse;
            }

            return tituloBaixa;
        }
    }
}
