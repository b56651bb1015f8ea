/*
 * Outcome of one SIGA integration per invoice entry: the entry code, optionally its item, material
 * and origin, and either an integration id or an error message.
 */
using Mivorio.Empresarial.Utilitarios.Enums;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class IntegracaoSigaRetornoDto
    {
        public int CodigoLancamento { get; set; }
        public int? CodigoItem { get; set; }
        public int? CodigoMaterial { get; set; }
        public long? IdIntegracao { get; set; }
        public string MensagemErro { get; set; }
        /// <summary>
        /// Any non-blank message means failure even if IdIntegracao is set; passing only
        /// codigoLancamento yields success with no id.
        /// </summary>
        public bool IsSucesso => string.IsNullOrWhiteSpace(MensagemErro);
        public EOrigemNotaFiscalIntegracaoReceituario? Origem { get; set; }

        public IntegracaoSigaRetornoDto(int codigoLancamento, int? codigoItem = null, int? codigoMaterial = null, long? idIntegracao = null, string mensagemErro = null, EOrigemNotaFiscalIntegracaoReceituario? origem = null)
        {
            CodigoLancamento = codigoLancamento;
            CodigoItem = codigoItem;
            CodigoMaterial = codigoMaterial;
            IdIntegracao = idIntegracao;
            MensagemErro = mensagemErro;
            Origem = origem;
        }
    }
}
