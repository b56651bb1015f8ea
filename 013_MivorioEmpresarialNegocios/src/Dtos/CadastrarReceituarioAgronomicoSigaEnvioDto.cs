/*
 * Input for registering agronomic prescriptions with SIGA: company, branch and user, plus the
 * invoice entries to process. Each entry carries an entry code and origin, and optionally a
 * prescription number and material code. Both constructors of the outer type leave NotasFiscais as
 * a list rather than null, so callers can add to it directly.
 */
using Mivorio.Empresarial.Utilitarios.Enums;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class CadastrarReceituariosAgronomicoSigaEnvioDto
    {
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoUsuarioLogado { get; set; }
        public List<ReceituarioAgronomicoSigaEnvioNotaFiscalDto> NotasFiscais { get; set; }

        public CadastrarReceituariosAgronomicoSigaEnvioDto()
        {
            NotasFiscais = new List<ReceituarioAgronomicoSigaEnvioNotaFiscalDto>();
        }

        public CadastrarReceituariosAgronomicoSigaEnvioDto(int codigoEmpresa, int codigoFilial, int codigoUsuarioLogado, List<ReceituarioAgronomicoSigaEnvioNotaFiscalDto> notasFiscais = null)
        {
            CodigoEmpresa = codigoEmpresa;
            CodigoFilial = codigoFilial;
            CodigoUsuarioLogado = codigoUsuarioLogado;
            // A null argument becomes an empty list; a passed list is kept by reference, so later
            // changes made by the caller appear here.
            NotasFiscais = notasFiscais ?? new List<ReceituarioAgronomicoSigaEnvioNotaFiscalDto>();
        }
    }

    public class ReceituarioAgronomicoSigaEnvioNotaFiscalDto
    {
        public int CodigoLancamento { get; set; }
        /// <summary>
        /// Nullable because the two-argument constructor leaves these unset, while the
        /// four-argument one always fills both.
        /// </summary>
        public long? NumeroReceituario { get; set; }
        public int? CodigoMaterial { get; set; }
        public EOrigemNotaFiscalIntegracaoReceituario Origem { get; set; }

        public ReceituarioAgronomicoSigaEnvioNotaFiscalDto()
        {

        }

        public ReceituarioAgronomicoSigaEnvioNotaFiscalDto(int codigoLancamento, long numeroReceituario, int codigoMaterial, EOrigemNotaFiscalIntegracaoReceituario origem)
        {
            CodigoLancamento = codigoLancamento;
            NumeroReceituario = numeroReceituario;
            CodigoMaterial = codigoMaterial;
            Origem = origem;
        }

        public ReceituarioAgronomicoSigaEnvioNotaFiscalDto(int codigoLancamento, EOrigemNotaFiscalIntegracaoReceituario origem)
        {
            CodigoLancamento = codigoLancamento;
            Origem = origem;
        }
    }
}
