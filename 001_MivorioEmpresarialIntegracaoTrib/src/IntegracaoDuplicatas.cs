/*
 * Copies the tax system's duplicatas of one company and branch into business-system titles, with
 * their parcels, choosing the payable or receivable side by the suffix the base class derives from
 * the integration type. Building the object already reads the last finish time and puts this run
 * in the automated queue. ExecutarIntegracaoCompleta reads the configured payment form and wallet
 * once, fetches the duplicatas and hands each to IntegrarDuplicata, which resolves the entity and
 * parcels and then inserts a new title or updates the existing one. Its finally block marks the
 * queue row finished, so construction and this method bracket one queue entry.
 */
using Mivorio.Empresarial.IntegracaoTributario.Entidades;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.IntegracaoTributario
{
    /// <summary>
    /// Integra as duplicatas do tributário (DUPLICATAENT para contas a pagar, DUPLICATASAI para
    /// contas a receber) como títulos do sistema empresarial, com as suas parcelas. Uma duplicata já
    /// integrada (mesma chave e origem) tem o valor atualizado.
    /// </summary>
    public class IntegracaoDuplicatas : IntegracaoDuplicatasModel, IIntegracao
    {
        public IntegracaoDuplicatas(int codigoEmpresa, int codigoFilial, int codigoUsuario, string codigoSessao, TipoIntegracao tipoIntegracao, int? codigoConexao = null)
            : base(codigoEmpresa, codigoFilial, codigoUsuario, codigoSessao, tipoIntegracao, codigoConexao)
        { }

        /// <summary>
        /// ENT maps to Pagar and every other suffix to Receber; the value is written to
        /// NR_ORIGEM_INTEGRACAO and used to find titles already integrated.
        /// </summary>
        private OrigemDuplicata Origem => _sufixoTributario == "ENT" ? OrigemDuplicata.Pagar : OrigemDuplicata.Receber;

        public ResultadoIntegracao ExecutarIntegracaoCompleta(DateTime? dataInicial = null, DateTime? dataFinal = null)
        {
            // Starts as full success; any failure, per duplicata or overall, turns it false.
            var retorno = new ResultadoIntegracao { SucessoTotal = true };
            try
            {
                // Read once per run. When the company has no configuration row, or the join finds
                // no payment form, this is null and every duplicata then fails in
                // IntegrarDuplicata with the same message, one log entry each.
                var configuracao = _repositorioEmpresarial.BuscarTodosPorQuery<TituloDuplicata>(RetornarSqlPesquisaConfiguracao(),
                    new { CodigoEmpresa = _codigoEmpresa, CodigoFilial = _codigoFilial }).FirstOrDefault();
                // Without a date range, DataPadrao is the last finish time minus ten minutes,
                // compared to the launch date and time: a run that last finished at 14:30 fetches
                // duplicatas from 14:20. Those fetched again are found by their key and updated,
                // not inserted twice.
                var titulos = _repositorioFirebird.BuscarTodosPorQuery<TituloDuplicata>(RetornarSqlPesquisaDuplicatas(dataInicial, dataFinal),
                    new { CodigoEmpresa = _codigoEmpresaTributario, CodigoFilial = _codigoFilialTributario, DataInicial = dataInicial?.Date, DataFinal = dataFinal?.Date, DataPadrao = _dataInicialPadrao?.AddMinutes(-10) }).ToList();
                // TotalAIntegrar counts every duplicata found; TotalSucesso counts only those that
                // did not throw, so the difference is the number logged as failed.
                retorno.TotalAIntegrar = titulos.Count;

                foreach (var titulo in titulos)
                {
                    try
                    {
                        IntegrarDuplicata(titulo, configuracao);
                        retorno.TotalSucesso++;
                    }
                    catch (Exception ex)
                    {
                        // A failing duplicata is logged and skipped; the loop goes on with the
                        // next one.
                        IntegracaoException.GravarLog($"[IDU] Falha ao integrar duplicata {titulo.CodigoLancamento}", ex);
                        retorno.SucessoTotal = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only when the configuration or duplicata query itself fails, before the
                // loop starts, so TotalAIntegrar and TotalSucesso stay 0.
                retorno.SucessoTotal = false;
                IntegracaoException.GravarLog("[IDU] Falha ao integrar duplicatas", ex);
            }
            finally
            {
                // Runs on success and failure alike, setting the finish time that the next run
                // without dates starts from.
                RetirarIntegracaoFila();
            }
            return retorno;
        }

        private void IntegrarDuplicata(TituloDuplicata titulo, TituloDuplicata configuracao)
        {
            // Checked before any lookup, so a missing configuration costs no query per duplicata.
            if (configuracao == null || configuracao.CodigoFormaPagamento == 0 || configuracao.CodigoCarteira == 0)
                throw new IntegracaoException("Forma de pagamento das duplicatas integradas não configurada ou sem carteira vinculada");

            // The entity is matched only by CPF/CNPJ; a missing one throws, and that duplicata is
            // logged, not integrated.
            titulo.CodigoEntidade = _repositorioEmpresarial.BuscarTodosPorQuery<int?>("SELECT CD_ENTIDADE FROM TBL_ENTIDADES WHERE NR_CPFCNPJ = @Inscricao",
                new { Inscricao = titulo.IncricaoFederalEntidade }).FirstOrDefault()
                ?? throw new IntegracaoException($"Entidade de inscrição {titulo.IncricaoFederalEntidade} não cadastrada");
            titulo.CodigoFormaPagamento = configuracao.CodigoFormaPagamento;
            titulo.CodigoCarteira = configuracao.CodigoCarteira;
            titulo.Especie = "DUPLI";
            titulo.Referente = $"Duplicata a {(Origem == OrigemDuplicata.Pagar ? "pagar" : "receber")}, importada via integração";
            // Parcels come from the matching DUPLICATAENTPARCELA or DUPLICATASAIPARCELA table,
            // ordered by number. Their numbers are strings that insert and update parse as
            // integers, so a non-numeric one makes this duplicata fail.
            titulo.Parcelas = _repositorioFirebird.BuscarTodosPorQuery<TituloParcela>(
                $"SELECT NUMEROPARCELA as NumeroParcela, DATAVENCIMENTO as DataVencimento, VALORPARCELA as Valor FROM DUPLICATA{_sufixoTributario}PARCELA " +
                $"WHERE CODIGOEMPRESA = @CodigoEmpresa AND CHAVEDUPLICATA{_sufixoTributario} = @Chave ORDER BY NUMEROPARCELA",
                new { CodigoEmpresa = _codigoEmpresaTributario, Chave = titulo.CodigoLancamento }).ToList();
            // The title value is the sum of the parcels, e.g. 100.00 and 50.50 give 150.50; with
            // no parcels it is 0.
            titulo.ValorTitulo = titulo.Parcelas.Sum(x => x.Valor);

            // An existing title is the one with this duplicata key, the same origin and the
            // company, in the payable or receivable table picked by the suffix.
            var codigoLancamento = _repositorioEmpresarial.BuscarTodosPorQuery<int?>(
                $"SELECT CD_LANCAMENTO FROM {TabelaTitulos} WHERE CD_REGISTRO_INTEGRACAO = @Chave AND NR_ORIGEM_INTEGRACAO = @Origem AND CD_EMPRESA = @CodigoEmpresa",
                new { Chave = titulo.CodigoLancamento, Origem = (int)Origem, CodigoEmpresa = _codigoEmpresa }).FirstOrDefault();

            // New keys are inserted with their parcels; known ones only have the title value and
            // the matching parcels updated, so entity, observation and the other fields keep their
            // first values.
            if (codigoLancamento == null)
                CadastrarDuplicata(titulo, Origem);
            else
                AtualizarDuplicata(codigoLancamento.Value, titulo);
        }

        /// <summary>
        /// Forma de pagamento das duplicatas a pagar ou a receber da empresa e a carteira que ela usa.
        /// </summary>
        private string RetornarSqlPesquisaConfiguracao()
        {
            // Pagar and Receber keep separate payment form columns; the join then fetches the
            // wallet of that form.
            var coluna = Origem == OrigemDuplicata.Pagar ? "CD_FORMA_PAGAMENTO_DUPLICATA_PAGAR" : "CD_FORMA_PAGAMENTO_DUPLICATA_RECEBER";
            var sql = new StringBuilder();
            sql.AppendLine($"SELECT {coluna} as CodigoFormaPagamento,");
            sql.AppendLine("       TBL_FINANCEIRO_FORMAS_PAGAMENTO.CD_CARTEIRA_PDV as CodigoCarteira");
            sql.AppendLine("FROM TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO");
            // An inner join: a null or unknown payment form yields no row, which IntegrarDuplicata
            // treats as not configured.
            sql.AppendLine($"INNER JOIN TBL_FINANCEIRO_FORMAS_PAGAMENTO ON TBL_FINANCEIRO_FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO = {coluna}");
            sql.AppendLine("WHERE TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO.CD_EMPRESA = @CodigoEmpresa AND TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO.CD_FILIAL = @CodigoFilial");
            return sql.ToString();
        }

        /// <summary>
        /// Duplicatas do período (as duas datas) ou, sem período, as lançadas desde a última
        /// integração, com a inscrição federal da pessoa para achar a entidade.
        /// </summary>
        private string RetornarSqlPesquisaDuplicatas(DateTime? dataInicial, DateTime? dataFinal)
        {
            // A range is used only when both dates are given; one date alone falls back to the
            // last finish time, and on a first run with no dates every duplicata of the company
            // and branch is fetched.
            var sql = new StringBuilder();
            sql.AppendLine($"SELECT DUPLICATA{_sufixoTributario}.CHAVEDUPLICATA{_sufixoTributario} as CodigoLancamento,");
            sql.AppendLine($"       CAST(DUPLICATA{_sufixoTributario}.NUMERODUPLICATA{_sufixoTributario} AS INTEGER) as CodigoDocumentoFiscal,");
            sql.AppendLine($"       DUPLICATA{_sufixoTributario}.DATALCTOFIS as DataLancamento,");
            // Emission and launch dates both come from DATALCTOFIS.
            sql.AppendLine($"       DUPLICATA{_sufixoTributario}.DATALCTOFIS as DataEmissao,");
            sql.AppendLine($"       DUPLICATA{_sufixoTributario}.OBSERVDUPLICATA as Observacao,");
            sql.AppendLine("       PESSOA.INSCRFEDERAL as IncricaoFederalEntidade");
            sql.AppendLine($"FROM DUPLICATA{_sufixoTributario}");
            sql.AppendLine($"INNER JOIN PESSOA ON PESSOA.CODIGOPESSOA = DUPLICATA{_sufixoTributario}.CODIGOPESSOA");
            sql.AppendLine($"WHERE DUPLICATA{_sufixoTributario}.CODIGOEMPRESA = @CodigoEmpresa AND DUPLICATA{_sufixoTributario}.CODIGOESTAB = @CodigoFilial");
            if (dataInicial.HasValue && dataFinal.HasValue)
                sql.AppendLine($"  AND DUPLICATA{_sufixoTributario}.DATALCTOFIS >= @DataInicial AND DUPLICATA{_sufixoTributario}.DATALCTOFIS <= @DataFinal");
            else if (_dataInicialPadrao.HasValue)
                sql.AppendLine($"  AND DUPLICATA{_sufixoTributario}.DATAHORALCTOFIS >= @DataPadrao");
            return sql.ToString();
        }
    }
}
