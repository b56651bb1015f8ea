/*
 * Query filter for movement lookups: company, branch, logged user, integration type, an optional
 * date range, and optional lists of entry codes, operation types and origins. Both full
 * constructors turn a null list argument into an empty list, so code reading a filter built
 * through them can test Count without a null check. The parameterless constructor only initializes
 * CodigosLancamentos and leaves the other two lists null.
 */
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Utilitarios.Enums.Integracoes;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Repositorio.Classes
{
    public class ObterMovimentacoesAgrotoxicoIntegracaoFiltro
    {
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoUsuarioLogado { get; set; }
        public DateTime? DataInicio { get; set; }
        public DateTime? DataFim { get; set; }
        public CidascTipoExportacao TipoIntegracao { get; set; }
        /// <summary>
        /// The initializer runs before every constructor body, so this list is empty rather than
        /// null even after the parameterless constructor.
        /// </summary>
        public List<int> CodigosLancamentos { get; set; } = new List<int>();
        public List<string> TiposOperacoes { get; set; }
        public List<EOrigemMovimentacaoAgrotoxicoIntegracao> OrigensMovimentacoes { get; set; }

        public ObterMovimentacoesAgrotoxicoIntegracaoFiltro()
        {
        }

        /// <summary>
        /// Leaves DataInicio and DataFim at null. A sixth positional argument of type
        /// List&lt;string&gt; binds here, while a DateTime? sixth argument binds to the next
        /// overload.
        /// </summary>
        public ObterMovimentacoesAgrotoxicoIntegracaoFiltro(
            int codigoEmpresa,
            int codigoFilial,
            int codigoUsuarioLogado,
            CidascTipoExportacao tipoIntegracao,
            List<int> codigosLancamentos = null,
            List<string> tiposOperacoes = null,
            List<EOrigemMovimentacaoAgrotoxicoIntegracao> origensMovimentacoes = null
        )
        {
            CodigoEmpresa = codigoEmpresa;
            CodigoFilial = codigoFilial;
            CodigoUsuarioLogado = codigoUsuarioLogado;
            TipoIntegracao = tipoIntegracao;
            CodigosLancamentos = codigosLancamentos ?? new List<int>();
            TiposOperacoes = tiposOperacoes ?? new List<string>();
            OrigensMovimentacoes = origensMovimentacoes ?? new List<EOrigemMovimentacaoAgrotoxicoIntegracao>();
        }

        /// <summary>
        /// This is the only overload that sets the date range, and naming dataInicio or dataFim in
        /// a call selects it.
        /// </summary>
        public ObterMovimentacoesAgrotoxicoIntegracaoFiltro(
            int codigoEmpresa,
            int codigoFilial,
            int codigoUsuarioLogado,
            CidascTipoExportacao tipoIntegracao,
            List<int> codigosLancamentos = null,
            DateTime? dataInicio = null,
            DateTime? dataFim = null,
            List<string> tiposOperacoes = null,
            List<EOrigemMovimentacaoAgrotoxicoIntegracao> origensMovimentacoes = null
        )
        {
            CodigoEmpresa = codigoEmpresa;
            CodigoFilial = codigoFilial;
            CodigoUsuarioLogado = codigoUsuarioLogado;
            DataInicio = dataInicio;
            DataFim = dataFim;
            TipoIntegracao = tipoIntegracao;
            CodigosLancamentos = codigosLancamentos ?? new List<int>();
            TiposOperacoes = tiposOperacoes ?? new List<string>();
            OrigensMovimentacoes = origensMovimentacoes ?? new List<EOrigemMovimentacaoAgrotoxicoIntegracao>();
        }
    }
}
