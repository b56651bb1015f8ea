/*
 * Maps a SIGA response for a recorded agrochemical movement: entry id, brand, quantity, movement
 * date, entry status and a list of error messages.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class ApiSigaMovimentacaoAgrotoxicoSucessoDto
    {
        [JsonProperty("idLancamento")]
        public long IdLancamento { get; set; }

        [JsonProperty("marcaComercial")]
        public string MarcaComercial { get; set; }

        [JsonProperty("quantidade")]
        public long Quantidade { get; set; }

        [JsonProperty("dtMovimentacao")]
        public DateTime DataMovimentacao { get; set; }

        [JsonProperty("situacaoLancamento")]
        public string SituacaoLancamento { get; set; }

        /// <summary>
        /// Null when the JSON has no "listaErro", so guard before iterating.
        /// </summary>
        [JsonProperty("listaErro")]
        public List<string> ListaMensagemErro { get; set; }
    }
}
