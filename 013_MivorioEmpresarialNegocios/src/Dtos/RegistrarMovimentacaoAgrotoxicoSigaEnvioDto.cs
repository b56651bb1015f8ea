/*
 * Input for registering agrochemical movements with SIGA: company, branch, user and the invoice
 * entries to send. Each entry has an entry code and either an item with an operation description
 * or a list of integration origins, depending on which constructor builds it. These constructors
 * store the given lists as they are and do not replace null.
 */
using Mivorio.Empresarial.Utilitarios.Enums.Integracoes;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class RegistrarMovimentacoesAgrotoxicoSigaEnvioDto
    {
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoUsuarioLogado { get; set; }
        public List<MovimentacaoAgrotoxicoSigaEnvioNotaFiscalDto> NotasFiscais { get; set; }

        /// <summary>
        /// Leaves NotasFiscais null; assign a list before adding entries.
        /// </summary>
        public RegistrarMovimentacoesAgrotoxicoSigaEnvioDto()
        {
        }

        public RegistrarMovimentacoesAgrotoxicoSigaEnvioDto(int codigoEmpresa, int codigoFilial, int codigoUsuarioLogado, List<MovimentacaoAgrotoxicoSigaEnvioNotaFiscalDto> notasFiscais)
        {
            CodigoEmpresa = codigoEmpresa;
            CodigoFilial = codigoFilial;
            CodigoUsuarioLogado = codigoUsuarioLogado;
            NotasFiscais = notasFiscais;
        }
    }

    public class MovimentacaoAgrotoxicoSigaEnvioNotaFiscalDto
    {
        public int CodigoLancamento { get; set; }
        public int? CodigoItem { get; set; }
        public string TipoOperacaoDescricao { get; set; }
        public List<EOrigemMovimentacaoAgrotoxicoIntegracao> OrigensIntegracao { get; set; }

        public MovimentacaoAgrotoxicoSigaEnvioNotaFiscalDto()
        {

        }

        /// <summary>
        /// Starts OrigensIntegracao as an empty list; the other constructor stores the given list
        /// as is, null included, and leaves CodigoItem and TipoOperacaoDescricao unset.
        /// </summary>
        public MovimentacaoAgrotoxicoSigaEnvioNotaFiscalDto(int codigoLancamento, int codigoItem, string tipoOperacaoDescricao)
        {
            CodigoLancamento = codigoLancamento;
            CodigoItem = codigoItem;
            TipoOperacaoDescricao = tipoOperacaoDescricao;
            OrigensIntegracao = new List<EOrigemMovimentacaoAgrotoxicoIntegracao>();
        }

        public MovimentacaoAgrotoxicoSigaEnvioNotaFiscalDto(int codigoLancamento, List<EOrigemMovimentacaoAgrotoxicoIntegracao> origensIntegracao)
        {
            CodigoLancamento = codigoLancamento;
            OrigensIntegracao = origensIntegracao;
        }
    }
}
