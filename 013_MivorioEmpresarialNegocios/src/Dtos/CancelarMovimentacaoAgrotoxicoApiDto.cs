/*
 * Defines the payload for cancelling movements. Each entry carries local launch and item codes
 * plus an optional integration id, and the envelope groups entries under a company and branch
 * code.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class CancelarMovimentacaoAgrotoxicoApiDto
    {
        /// <summary>
        /// Both local codes are left out of serialized JSON, so the integration id is the only
        /// field each entry sends.
        /// </summary>
        [JsonIgnore]
        public int CodigoLancamento { get; set; }

        [JsonIgnore]
        public int CodigoItem { get; set; }

        /// <summary>
        /// Serialized under the key "idLancamento" and is null unless the caller passes an id.
        /// </summary>
        [JsonProperty("idLancamento")]
        public long? IdIntegracao { get; set; }

        public CancelarMovimentacaoAgrotoxicoApiDto(int codigoLancamento, int codigoItem, long? idIntegracao = null)
        {
            CodigoLancamento = codigoLancamento;
            CodigoItem = codigoItem;
            IdIntegracao = idIntegracao;
        }
    }

    public class CancelarMovimentacaoAgrotoxicoEnvioDto
    {
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public List<CancelarMovimentacaoAgrotoxicoApiDto> Movimentacoes { get; set; }

        public CancelarMovimentacaoAgrotoxicoEnvioDto(int codigoEmpresa, int codigoFilial, List<CancelarMovimentacaoAgrotoxicoApiDto> movimentacoes)
        {
            CodigoEmpresa = codigoEmpresa;
            CodigoFilial = codigoFilial;
            // A null list becomes empty, so Movimentacoes can be iterated without a null check.
            Movimentacoes = movimentacoes ?? new List<CancelarMovimentacaoAgrotoxicoApiDto>();
        }
    }
}
