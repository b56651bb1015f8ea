/*
 * Input for cancelling agronomic prescriptions with SIGA, reusing the invoice-entry type from the
 * registration request.
 */
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class CancelarReceituarioAgronomicoSigaEnvioDto
    {
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public List<ReceituarioAgronomicoSigaEnvioNotaFiscalDto> NotasFiscais { get; set; }

        public CancelarReceituarioAgronomicoSigaEnvioDto(int codigoEmpresa, int codigoFilial, List<ReceituarioAgronomicoSigaEnvioNotaFiscalDto> receituarios)
        {
            CodigoEmpresa = codigoEmpresa;
            CodigoFilial = codigoFilial;
            // The receituarios argument fills NotasFiscais; a null argument becomes an empty list.
            NotasFiscais = receituarios ?? new List<ReceituarioAgronomicoSigaEnvioNotaFiscalDto>();
        }
    }
}
