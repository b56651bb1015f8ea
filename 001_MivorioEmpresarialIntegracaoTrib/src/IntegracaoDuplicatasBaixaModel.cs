/*
 * Configures a write-off integration for payable or receivable duplicates. The constructor derives
 * the integration type and an ENT or SAI suffix from the origin, then fills the list of note
 * origins to process. The dictionaries let each note origin, or each payable or receivable side,
 * be turned into table and column names. _tabelasBaixa and _camposIdentificacao only define Pagar
 * and Receber.
 */
using Mivorio.Empresarial.Repositorio;
using System.Collections.Generic;

namespace Mivorio.Empresarial.IntegracaoTributario
{
    public class IntegracaoDuplicatasBaixaModel : IntegracaoModel
    {
        /// <summary>
        /// Set once in the constructor: "ENT" for Pagar, "SAI" for any other origin.
        /// </summary>
        protected string _sufixoTributario;
        public OrigemDuplicata OrigemDuplicata;

        /// <summary>
        /// Filled only by SelecionarOrigensIntegrar; after construction it holds exactly two
        /// entries, with OutrasNotas first.
        /// </summary>
        protected List<OrigemDuplicataBaixa> _origensBaixas = new List<OrigemDuplicataBaixa>();
        /// <summary>
        /// Note table per note origin. _camposLancamentos and _camposLancamentosBaixas use the same
        /// three keys, so one origin gives a table name and two column names.
        /// </summary>
        protected Dictionary<OrigemDuplicataBaixa, string> _tabelasLancamentos = new Dictionary<OrigemDuplicataBaixa, string>()
        {
            { OrigemDuplicataBaixa.NotaEntrada, "TBL_COMPRAS_NOTAFISCAL_ENTRADA" },
            { OrigemDuplicataBaixa.NotaSaida, "TBL_NOTAS_FATURAMENTO" },
            { OrigemDuplicataBaixa.OutrasNotas, "TBL_NOTAS_EMITIDAS" }
        };

        protected Dictionary<OrigemDuplicataBaixa, string> _camposLancamentos = new Dictionary<OrigemDuplicataBaixa, string>()
        {
            { OrigemDuplicataBaixa.NotaEntrada, "CD_ENTRADA" },
            { OrigemDuplicataBaixa.NotaSaida, "CD_LANCAMENTO" },
            { OrigemDuplicataBaixa.OutrasNotas, "CD_NOTA" }
        };

        protected Dictionary<OrigemDuplicataBaixa, string> _camposLancamentosBaixas = new Dictionary<OrigemDuplicataBaixa, string>()
        {
            { OrigemDuplicataBaixa.NotaEntrada, "CD_ENTRADA_COMPRA" },
            { OrigemDuplicataBaixa.NotaSaida, "CD_NOTA_FATURAMENTO" },
            { OrigemDuplicataBaixa.OutrasNotas, "CD_NOTA_EMITIDA" }
        };

        protected Dictionary<OrigemDuplicata, string> _tabelasBaixa = new Dictionary<OrigemDuplicata, string>()
        {
            { OrigemDuplicata.Pagar, "TBL_FINANCEIRO_TITULOS_APAGAR" },
            { OrigemDuplicata.Receber, "TBL_FINANCEIRO_TITULOS_ARECEBER" }
        };

        protected Dictionary<OrigemDuplicata, string> _camposIdentificacao = new Dictionary<OrigemDuplicata, string>()
        {
            { OrigemDuplicata.Pagar, "CD_FORNECEDOR" },
            { OrigemDuplicata.Receber, "CD_CLIENTE" }
        };

        /// <summary>
        /// Any origin other than Pagar, including grouped origins, is treated as the receivable
        /// side: it gets DuplicatasReceberBaixas and the "SAI" suffix.
        /// </summary>
        public IntegracaoDuplicatasBaixaModel(int codigoEmpresa, int codigoFilial, int codigoUsuario, string codigoSessao, OrigemDuplicata origem, int? codigoConexao = null)
            : base(codigoEmpresa, codigoFilial, codigoUsuario, codigoSessao, origem == OrigemDuplicata.Pagar ? TipoIntegracao.DuplicatasPagarBaixas : TipoIntegracao.DuplicatasReceberBaixas, codigoConexao)
        {
            this._sufixoTributario = origem == OrigemDuplicata.Pagar ? "ENT" : "SAI";
            this.OrigemDuplicata = origem;

            // Must run after OrigemDuplicata is assigned, because it reads that field to choose
            // the second note origin.
            this.SelecionarOrigensIntegrar();
        }

        private void SelecionarOrigensIntegrar()
        {
            this._origensBaixas.Add(OrigemDuplicataBaixa.OutrasNotas);
            // Example: Pagar gives [OutrasNotas, NotaEntrada]; Receber gives [OutrasNotas,
            // NotaSaida].
            this._origensBaixas.Add(this.OrigemDuplicata == OrigemDuplicata.Pagar ? OrigemDuplicataBaixa.NotaEntrada : OrigemDuplicataBaixa.NotaSaida);
        }
    }
}
