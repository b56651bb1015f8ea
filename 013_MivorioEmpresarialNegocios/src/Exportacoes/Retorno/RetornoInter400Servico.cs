using Mivorio.ArquivosBancarios.Bancos.Inter.Entidade;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using Mivorio.Empresarial.Entities.Exportacoes.Retorno;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Retorno
{
    /// <summary>
    /// Layout CNAB 400 do Banco Inter.
    /// </summary>
    public class RetornoInter400Servico : RetornoServicoBase<RegistroDetalheInterCnab400>
    {
        #region MÉTODOS PRIVADOS

        /// <summary>
        /// Maps the occurrence code to the text shown as the write-off occurrence. Any code outside
        /// 2, 3, 6 and 7 gets an empty description.
        /// </summary>
        private Dictionary<int, string> RetornarDescricoesOcorrenciaBaixa() => new()
        {
            { 2, "02. Entrada confirmada"},
            { 3, "03. Entrada rejeitada"}, 
            { 6, "06. Pago"},
            { 7, "07. Baixado"}
        };

        /// <summary>
        /// Movement descriptions keyed by the same occurrence code. Codes 5 and anything above 8
        /// have no entry, so they get an empty description.
        /// </summary>
        private Dictionary<int, string> RetornarCodigoMovimento() => new()
        {
            { 1, "Pago"},
            { 2, "Entrada confirmada"},
            { 3, "Rejeitado"},
            { 4, "Sustado judicial"},
            { 6, "Liquidado"},
            { 7, "Liquidação condicional"},
            { 8, "Sustado definitivo)"}
        };

        #endregion

        #region CONSTRUTORES

        public RetornoInter400Servico(
            IRepositorioBase repositorioBase,
            int codigoUsuario,
            int? codigoContaContabil,
            int codigoEmpresa,
            int codigoHistorico,
            int codigoConvenio,
            int codigoContaCorrente,
            string linhasArquivo)
            : base(
                repositorioBase: repositorioBase,
                codigoUsuario: codigoUsuario,
                codigoContaContabil: codigoContaContabil,
                codigoEmpresa: codigoEmpresa,
                codigoHistorico: codigoHistorico,
                codigoConvenio: codigoConvenio,
                codigoContaCorrente: codigoContaCorrente,
                linhasArquivo: linhasArquivo)
        {

        }

        #endregion

        #region MÉTODOS PROTEGID0S

        protected override DadosTituloBaixaRetorno GerarDadosTituloBaixa(RegistroDetalheInterCnab400 tituloRetorno)
        {
            // The document number is cut at the first dash and an empty one becomes "0" before
            // converting; Convert.ToInt32 still throws for any other non-integer text.
            var dados = BuscarDadosTitulo(Convert.ToInt32(tituloRetorno.NumeroDocumento != "" ? tituloRetorno.NumeroDocumento.Split('-')[0] : "0"));

            // An unmatched title still produces a result with Localizado set to false, so it can
            // be listed as not found.
            if (dados is null)
                dados = new DadosTituloBaixaRetorno { Localizado = false };
            else
                dados.Localizado = true;

            // For an unmatched title, the filter uses the default CodigoLancamento and
            // NumeroParcela of the new object.
            var tituloBaixa = _repositorioFinanceiro.ObterEntidade<Entities.Financeiro.TituloReceberBaixa>(
                $"CD_LANCAMENTO = {dados.CodigoLancamento} AND NR_PARCELA = {dados.NumeroParcela}");

            dados.NomeCliente = tituloRetorno.NomePagador;
            dados.CodigoRetorno = tituloRetorno.IdentificacaoOcorrencia;
            // Keeps only the part before the first dash; for example, "1234-2" becomes "1234". An
            // empty number becomes "0".
            dados.NumeroDocumento = tituloRetorno.NumeroDocumento != "" ? tituloRetorno.NumeroDocumento.Split('-')[0] : "0";
            dados.NossoNumero = tituloRetorno.NossoNumeroCorrespondente;
            dados.DataVencimento = tituloRetorno.DataVencimentoTitulo;
            // The credit date is filled only for the two configured date types. Otherwise, or when
            // the bank gives no date, it stays default(DateTime).
            dados.DataCredito = _convenio.TipoDataBaixaTituloRetorno == TipoDataBaixaTituloRetorno.DataCreditoCC
                || _convenio.TipoDataBaixaTituloRetorno == TipoDataBaixaTituloRetorno.DataMovimento ? tituloRetorno.DataCredito ?? default : default; // Este layout do banco inter nao contem segmento U para obter os dados sobre o valor já pago, desconto, jutos, creditos...
            // The file carries amounts in cents, so 15050 becomes 150.50.
            dados.ValorPago = tituloRetorno.ValorPago / 100M;
            // Discount and interest are not read from this layout, so they are always zero here.
            dados.ValorDesconto = 0;
            dados.ValorJuros = 0;
            dados.Descontado = false;
            dados.ValorTitulo = tituloRetorno.ValorTitulo / 100M;
            dados.DescricaoPrimeiroMotivoOcorrencia = (RetornarCodigoMovimento().TryGetValue(tituloRetorno.IdentificacaoOcorrencia, out var codigo) ? codigo : string.Empty);
            dados.DescricaoIdentificacaoOcorrencia = (RetornarDescricoesOcorrenciaBaixa().TryGetValue(tituloRetorno.IdentificacaoOcorrencia, out var descricao) ? descricao : string.Empty);
            // True only when a matching write-off already exists and was recorded from a
            // payment-slip return.
            dados.Baixado = tituloBaixa is not null && tituloBaixa.BaixadoRetornoBoleto;
            return dados;
        }

        #endregion
    }
}
