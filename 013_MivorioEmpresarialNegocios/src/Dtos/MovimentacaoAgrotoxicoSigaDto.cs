using Newtonsoft.Json;
using Mivorio.Empresarial.Utilitarios.Enums.Integracoes;
using System;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    /// <summary>
    /// Dto responsável por representar o objeto de comunicação que será passado para a API SIGA.
    /// </summary>
    public class MovimentacaoAgrotoxicoSigaDto
    {
        /// <summary>
        /// Obtém ou define o tipo de movimentação de agrotoxico.
        /// </summary>
        [JsonIgnore]
        public ETipoMovimentacaoAgrotoxicoSiga TipoMovimentacao { get; set; }

        /// <summary>
        /// Obtém ou define o código da empresa.
        /// </summary>
        [JsonIgnore]
        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// Obtém ou define o código da filial.
        /// </summary>
        [JsonIgnore]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// Obtém ou define o código do lancamento.
        /// </summary>
        [JsonIgnore]
        public int CodigoLancamento { get; set; }

        /// <summary>
        /// Obtém ou define o código do item.
        /// </summary>
        [JsonIgnore]
        public int CodigoItem { get; set; }

        /// <summary>
        /// Obtém ou define o código do usuário que efetuou o processamento.
        /// </summary>
        [JsonIgnore]
        public int CodigoUsuarioProcessamento { get; set; }

        /// <summary>
        /// Obtém ou define o cnpj do requisitante, caso trata-se de empresa, ou do proprietario da cpf do agrotóxico.
        /// </summary>
        [JsonProperty("cnpj")]
        public string CnpjTitularMovimentacao { get; set; }

        /// <summary>
        /// Obtém ou define a marca comercial do produto.
        /// </summary>
        [JsonProperty("codMarcaComercial")]
        public long CodigoMarcaComercial { get; set; }

        /// <summary>
        /// Obtém ou define a quantidade.
        /// </summary>
        [JsonProperty("quantidade")]
        public long Quantidade { get; set; }

        #region Datas

        /// <summary>
        /// Obtém ou define a data da operação.
        /// </summary>
        [JsonIgnore]
        public DateTime DataMovimentacao { get; set; }

        /// <summary>
        /// Obtém a data de operação formatada para envio a API SIGA.
        /// </summary>
        [JsonProperty("dtMovimentacao")]
        public string DataMovimentacaoFormatada => DataMovimentacao.ToString("yyyy-MM-dd");

        #endregion Datas

        /// <summary>
        /// Obtém ou define a <c>CnpjVendedor</c>.
        /// </summary>
        [JsonProperty("cnpjVendedor")]
        public string CnpjVendedor { get; set; }

        /// <summary>
        /// Obtém ou define a <c>CpfCnpjComprador</c>.
        /// </summary>
        [JsonProperty("cpfCnpjComprador")]
        public string CpfCnpjComprador { get; set; }

        /// <summary>
        /// Obtém ou define a <c>CnpjComprador</c>.
        /// </summary>
        [JsonProperty("cnpjComprador")]
        public string CnpjComprador { get; set; }

        /// <summary>
        /// Obtém ou define a <c>ChaveAcessoNotaFiscalSaida</c>.
        /// </summary>
        [JsonProperty("notaFiscalSaida")]
        public string ChaveAcessoNotaFiscalSaida { get; set; }

        /// <summary>
        /// Obtém ou define o lote do agrotóxico
        /// </summary>
        [JsonProperty("lote")]
        public string Lote { get; set; }

        /// <summary>
        /// Obtém ou define o registro do boletim de ocorrência.
        /// </summary>
        [JsonProperty("boletimOcorrencia")]
        public string RegistroBoletimOcorrencia { get; set; }

        /// <summary>
        /// Obtém ou define o código do receituário.
        /// </summary>
        [JsonProperty("codReceita")]
        public long? CodigoReceita { get; set; }

        /// <summary>
        /// Obtém ou define o fluxo da operação.
        /// </summary>
        [JsonIgnore]
        public string FluxoOperacao { get; set; }

        /// <summary>
        /// Obtém ou define o tipo da operação.
        /// </summary>
        [JsonIgnore]
        public string TipoOperacao { get; set; }

        /// <summary>
        /// Construtor do objeto.
        /// </summary>
        public MovimentacaoAgrotoxicoSigaDto(ETipoMovimentacaoAgrotoxicoSiga tipoMovimentacao, int codigoEmpresa, int codigoFilial, int codigoLancamento, int codigoItem)
        {
            // Only these five values are set here; every other field, including
            // CodigoUsuarioProcessamento, the CNPJ fields and CodigoReceita, stays at its default
            // until the caller fills it. The first five carry [JsonIgnore], so they are for local
            // bookkeeping and never reach the SIGA payload. DataMovimentacao also starts at
            // DateTime.MinValue, which would be sent as "0001-01-01" if it is never assigned.
            TipoMovimentacao = tipoMovimentacao;
            CodigoEmpresa = codigoEmpresa;
            CodigoFilial = codigoFilial;
            CodigoLancamento = codigoLancamento;
            CodigoItem = codigoItem;
        }
    }
}
