/*
 * Input for cancelling agrochemical movements with SIGA: company, branch and the invoice entries
 * affected.
 */
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class CancelarMovimentacaoAgrotoxicoSigaEnvioDto
    {
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public List<MovimentacaoAgrotoxicoSigaEnvioNotaFiscalDto> NotasFiscais { get; set; }

        public CancelarMovimentacaoAgrotoxicoSigaEnvioDto(int codigoEmpresa, int codigoFilial, List<MovimentacaoAgrotoxicoSigaEnvioNotaFiscalDto> notasFiscais)
        {
            CodigoEmpresa = codigoEmpresa;
            CodigoFilial = codigoFilial;
            // Null is replaced by an empty list, so NotasFiscais is non-null right after
            // construction.
            NotasFiscais = notasFiscais ?? new List<MovimentacaoAgrotoxicoSigaEnvioNotaFiscalDto>();
        }
    }
}
