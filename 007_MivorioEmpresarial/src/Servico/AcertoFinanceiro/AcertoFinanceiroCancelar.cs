/*
 * Cancels a financial settlement by undoing, in one database transaction, the rows it created or
 * changed. The constructor loads the settlement model. Cancelar then creates a repository and
 * opens a transaction. For Receber settlements it first reverses generated received cheques and
 * third-party receivables. For both types it then reverses cheque write-offs, title write-offs,
 * the credit-sale release, the generated advance and the generated daily entries. Each step reads
 * the codes it needs, runs checks that throw AcertoFinanceiroException when an item was already
 * reconciled, written off or moved, and then deletes child rows before their parents. SQL text is
 * built by interpolating the settlement's values.
 */
using Mivorio.Empresarial.Dominio.Entidades.AcertoFinanceiro;
using Mivorio.Empresarial.Dominio.Excecoes;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OrigemContasCP = Mivorio.Empresarial.Enumerador.OrigemDesdobramentoCusto;
using OrigemContasCR = Mivorio.Empresarial.Enumerador.OrigemDesdobramentoCusto;

namespace Mivorio.Empresarial.Servico.AcertoFinanceiro
{
    /// <summary>
    /// Works on one settlement, fixed at construction. All private helpers use _repositorio, which
    /// is assigned only in Cancelar, so they are meant to run only inside that call.
    /// </summary>
    public class AcertoFinanceiroCancelar
    {
        /// <summary>
        /// Loads the settlement model once through AcertoFinanceiroUtilitarios. Its code, operation
        /// type, entity, company and branch feed every query built later; no database work happens
        /// until Cancelar runs.
        /// </summary>
        public AcertoFinanceiroCancelar(int codigoAcertoFinanceiro)
        {
            _acertoFinanceiro = AcertoFinanceiroUtilitarios.ObterAcertoFinanceiro(codigoAcertoFinanceiro);
        }

        /// <summary>
        /// Reverses the advance created from the settlement's balance and, when there is one, the
        /// account transfer recorded for it. The transfer code is read first because
        /// RemoverDadosAdiantamentoGerado deletes the link row that holds it.
        /// </summary>
        private void CancelarAdiantamentoGerado()
        {
            var codigoTranferenciaAdiantamento = ObterCodigoTranferenciaAdiantamentoGerada();

            // Runs before the link rows are deleted, because its DELETE finds the advances by
            // joining through those link rows. It runs even when there is no transfer. If the
            // check below throws, the rollback in Cancelar restores these rows.
            RemoverAdiantamento();

            if (codigoTranferenciaAdiantamento.HasValue)
            {
                // The reconciliation check comes before any transfer data is deleted, so a
                // reconciled transfer stops the whole cancellation with its code in the message.
                VerificarCancelarAdiantamentoGerado(codigoTranferenciaAdiantamento.Value);
                RemoverDadosAdiantamentoGerado();
                // Accounting entries for the transfer are removed before the transfer row, keyed
                // by the transfer code and the TransferenciaContasCorrente origin.
                RemoverContabilizacaoTranferenciaAdiantamentoGerada(codigoTranferenciaAdiantamento.Value);
                RemoverTranferenciaAdiantamentoGerada(codigoTranferenciaAdiantamento.Value);
            }
        }

        /// <summary>
        /// Only the settlement's operation is checked, and the transfer counts as reconciled if either its origin
        /// side or its destination side has a reconciliation date.
        /// </summary>
        private bool IsTransferenciaAdiantamentoGeradaConciliada(int codigoTranferencia)
        {
            // A row comes back only when the transfer exists with the matching operation code and
            // has at least one reconciliation date; that single 1 is read as a bool.
            var sql = new StringBuilder();

            sql.Append("SELECT 1 ");
            sql.Append("  FROM TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS WITH (NOLOCK) ");
            sql.Append($"WHERE CD_TRANSFERENCIA = {codigoTranferencia} ");
            // This matches the same operation as the delete in
            // RemoverTranferenciaAdiantamentoGerada: 3 for Receber and 2 otherwise.
            sql.Append($"   AND CD_OPERACAO = {(_acertoFinanceiro.TipoOperacao == TipoOperacaoAcertoFinanceiro.Receber ? 3 : 2)} ");
            sql.Append("   AND (DT_CONCILIACAO_ORIGEM IS NOT NULL OR DT_CONCILIACAO_DESTINO IS NOT NULL)");

            return _repositorio.BuscarPorQuery<bool>(sql.ToString());
        }

        /// <summary>
        /// Reads the transfer code stored on the advance link row of this settlement as a nullable
        /// int. The caller runs transfer cleanup only when it has a value.
        /// </summary>
        private int? ObterCodigoTranferenciaAdiantamentoGerada()
        {
            var sql = new StringBuilder();

            sql.Append("SELECT CD_TRANSFERENCIA ");
            sql.Append("  FROM TBL_FINANCEIRO_ACERTO_FINANCEIRO_ADIANTAMENTO WITH (NOLOCK) ");
            sql.Append($"WHERE CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro}");

            return _repositorio.BuscarPorQuery<int?>(sql.ToString());
        }

        /// <summary>
        /// Deletes only the advance rows whose CD_ID appears as CD_ADIANTAMENTO in this
        /// settlement's link rows. It uses SQL Server's DELETE ... FROM ... JOIN form, so rows of
        /// the joined link table are left in place.
        /// </summary>
        private void RemoverAdiantamento()
        {
            var sql = new StringBuilder();

            sql.AppendLine("DELETE FROM TBL_ENTIDADES_ADIANTAMENTOS ");
            sql.AppendLine("FROM TBL_ENTIDADES_ADIANTAMENTOS ");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_ACERTO_FINANCEIRO_ADIANTAMENTO ON TBL_FINANCEIRO_ACERTO_FINANCEIRO_ADIANTAMENTO.CD_ADIANTAMENTO  = TBL_ENTIDADES_ADIANTAMENTOS.CD_ID AND");
            sql.AppendLine($"           CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro}");
            sql.AppendLine($"WHERE TBL_FINANCEIRO_ACERTO_FINANCEIRO_ADIANTAMENTO.CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro}");

            this._repositorio.Query(sql.ToString());
        }

        /// <summary>
        /// Uses the transfer code as CD_LANCAMENTO and restricts deletion to entries whose origin
        /// is TransferenciaContasCorrente, so accounting entries of other origins that share the
        /// same number stay.
        /// </summary>
        private void RemoverContabilizacaoTranferenciaAdiantamentoGerada(int codigoTranferencia)
        {
            var sql = new StringBuilder();

            sql.Append("DELETE FROM TBL_CONTABIL_LANCAMENTOS_CTB ");
            sql.Append($"WHERE CD_LANCAMENTO = {codigoTranferencia} ");
            sql.Append($"  AND CD_ORIGEM = {(int)OrigemContabilizacao.TransferenciaContasCorrente}");

            _repositorio.Query(sql.ToString());
        }

        /// <summary>
        /// Removes the settlement's advance link rows. This must follow RemoverAdiantamento, whose
        /// join depends on them.
        /// </summary>
        private void RemoverDadosAdiantamentoGerado()
        {
            string sql = $"DELETE FROM TBL_FINANCEIRO_ACERTO_FINANCEIRO_ADIANTAMENTO WHERE CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro}";

            _repositorio.Query(sql);
        }

        /// <summary>
        /// Uses the same operation filter as IsTransferenciaAdiantamentoGeradaConciliada, so the
        /// row that passed the check is the row deleted.
        /// </summary>
        private void RemoverTranferenciaAdiantamentoGerada(int codigoTranferencia)
        {
            var sql = new StringBuilder();

            sql.Append("DELETE FROM TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS ");
            sql.Append($"WHERE CD_TRANSFERENCIA = {codigoTranferencia} ");
            sql.Append($"  AND CD_OPERACAO = {(_acertoFinanceiro.TipoOperacao == TipoOperacaoAcertoFinanceiro.Receber ? 3 : 2)}");

            _repositorio.Query(sql.ToString());
        }

        /// <summary>
        /// Throws AcertoFinanceiroException naming the transfer when it is reconciled. Otherwise it
        /// returns without side effects.
        /// </summary>
        private void VerificarCancelarAdiantamentoGerado(int codigoTranferencia)
        {
            if (IsTransferenciaAdiantamentoGeradaConciliada(codigoTranferencia))
            {
                var mensagem = new StringBuilder();

                mensagem.Append($"A Transferência Relacionada ao Adiantamento Gerado a Partir do Saldo já Foi Conciliada.{Environment.NewLine}");
                mensagem.Append($"Impossível Realizar o Cancelamento do Acerto Financeiro!{Environment.NewLine}");
                mensagem.Append($"Código da Transferência: {codigoTranferencia}");

                throw new AcertoFinanceiroException(mensagem.ToString());
            }
        }

        /// <summary>
        /// Reverses cheque write-offs made by the settlement. Nothing runs when there are none, so
        /// the IN lists built from the codes are never empty. For cheque codes 10 and 12 the list
        /// is "10, 12". Link rows go first, then cheque movements, transfer accounting and
        /// transfers. For Receber only, credit-limit rows are removed next, and finally the cheques
        /// are marked as not written off.
        /// </summary>
        private void CancelarBaixasCheques()
        {
            var baixasCheques = ObterBaixasCheques();

            if (baixasCheques.Count() > 0)
            {
                // Built before any deletion so the same code list serves both the credit-limit
                // delete and the cheque reset.
                var listaCodigosCheques = string.Join(", ", baixasCheques.Select(baixa => baixa.CodigoLancamento));

                RemoverDadosBaixasCheques();
                RemoverMovimentacoesCheque(baixasCheques);
                RemoverContabilizacaoTranferenciaCheques(baixasCheques);
                RemoverTranferenciasCheques(baixasCheques);

                if (_acertoFinanceiro.TipoOperacao == TipoOperacaoAcertoFinanceiro.Receber)
                    RemoverLimiteCreditoBaixasChequesReceber(listaCodigosCheques);

                RemoverBaixasCheques(listaCodigosCheques);
            }
        }

        /// <summary>
        /// Reads each cheque write-off of the settlement: the cheque's lançamento, the movement
        /// item where the write-off starts, and the transfer it created, if any. Column aliases
        /// match the ChequeBaixaCancelar property names.
        /// </summary>
        private IEnumerable<ChequeBaixaCancelar> ObterBaixasCheques()
        {
            var sql = new StringBuilder();

            sql.Append("SELECT CHEQUES_BAIXA.CD_ITEM_MOVIMENTACAO AS CodigoItemMovimentacao, ");
            sql.Append("       CHEQUES_BAIXA.CD_LANCAMENTO AS CodigoLancamento, ");
            sql.Append("       CHEQUES_BAIXA.CD_TRANSFERENCIA AS CodigoTransferencia ");
            sql.Append("FROM TBL_FINANCEIRO_ACERTO_FINANCEIRO_CHEQUES_BAIXA CHEQUES_BAIXA WITH (NOLOCK) ");
            sql.Append($"WHERE CHEQUES_BAIXA.CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro}");

            return _repositorio.BuscarTodosPorQuery<ChequeBaixaCancelar>(sql.ToString());
        }

        /// <summary>
        /// Reopens the listed cheques by clearing the write-off flag, date, account and history
        /// fields. The cheque rows are kept.
        /// </summary>
        private void RemoverBaixasCheques(string listaCodigosCheques)
        {
            var sql = new StringBuilder();

            sql.Append("UPDATE dbo.TBL_FINANCEIRO_CHEQUES_RECEBIDOS ");
            sql.Append("   SET X_BAIXADO = 0, ");
            sql.Append("      DT_BAIXA = NULL, ");
            sql.Append("      CD_CONTA_CORRENTE_BAIXA = NULL, ");
            sql.Append("      CD_HISTORICO_BAIXA = NULL ");
            sql.Append($"WHERE CD_LANCAMENTO IN ({listaCodigosCheques})");

            _repositorio.Query(sql.ToString());
        }

        /// <summary>
        /// Issues one DELETE per write-off and skips write-offs whose transfer code is zero or
        /// negative, meaning no transfer was recorded.
        /// </summary>
        private void RemoverTranferenciasCheques(IEnumerable<ChequeBaixaCancelar> baixasCheques)
        {
            foreach (var baixa in baixasCheques)
            {
                if (baixa.CodigoTransferencia > 0)
                {
                    string sql = $"DELETE FROM TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS WHERE CD_TRANSFERENCIA = {baixa.CodigoTransferencia}";

                    _repositorio.Query(sql);
                }
            }
        }

        /// <summary>
        /// Joins every transfer code, zeros included; for transfers 5 and 0 the list is "5, 0". The
        /// list is non-empty whenever at least one write-off exists, and the origin filter keeps
        /// the DELETE to transfer accounting entries.
        /// </summary>
        private void RemoverContabilizacaoTranferenciaCheques(IEnumerable<ChequeBaixaCancelar> baixasCheques)
        {
            var codigosTranferencia = string.Join(", ", baixasCheques.Select(baixa => baixa.CodigoTransferencia));

            if (!string.IsNullOrEmpty(codigosTranferencia))
            {
                var sql = new StringBuilder();

                sql.Append("DELETE FROM TBL_CONTABIL_LANCAMENTOS_CTB ");
                sql.Append($"WHERE CD_LANCAMENTO IN ({codigosTranferencia}) ");
                sql.Append($"  AND CD_ORIGEM = {(int)OrigemContabilizacao.TransferenciaContasCorrente}");

                _repositorio.Query(sql.ToString());
            }
        }

        /// <summary>
        /// Removes the settlement's cheque write-off link rows. The write-off data was already
        /// loaded by ObterBaixasCheques before this runs.
        /// </summary>
        private void RemoverDadosBaixasCheques()
        {
            string sql = $"DELETE FROM TBL_FINANCEIRO_ACERTO_FINANCEIRO_CHEQUES_BAIXA WHERE CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro}";

            _repositorio.Query(sql.ToString());
        }

        /// <summary>
        /// Credit-limit rows are matched by the cheque code in CD_LANCAMENTO_CR with origin
        /// ChequesBaixa. Only the Receber path calls this.
        /// </summary>
        private void RemoverLimiteCreditoBaixasChequesReceber(string listaCodigosCheques)
        {
            var sql = new StringBuilder();

            sql.Append("DELETE FROM TBL_ENTIDADES_LIMITE_CREDITO ");
            sql.Append($"WHERE CD_LANCAMENTO_CR IN ({listaCodigosCheques}) ");
            sql.Append($"  AND CD_ORIGEM = {(int)OrigemLimiteCredito.ChequesBaixa}");

            _repositorio.Query(sql.ToString());
        }

        /// <summary>
        /// For each cheque, deletes the movement rows from the write-off's item onward. If
        /// CodigoItemMovimentacao is 3, items 3, 4, 5 and later are removed and items 1 and 2 stay,
        /// undoing only movements made from this write-off on.
        /// </summary>
        private void RemoverMovimentacoesCheque(IEnumerable<ChequeBaixaCancelar> baixasCheques)
        {
            foreach (var baixa in baixasCheques)
            {
                var sql = new StringBuilder();

                sql.Append("DELETE FROM TBL_FINANCEIRO_CHEQUES_RECEBIDOS_MOVIMENTACAO ");
                sql.Append($"WHERE CD_LANCAMENTO = {baixa.CodigoLancamento}");
                sql.Append($"  AND CD_ITEM >= {baixa.CodigoItemMovimentacao} ");

                _repositorio.Query(sql.ToString());
            }
        }

        /// <summary>
        /// Handles title write-offs for either operation type; ObterBaixasTitulos picks the
        /// receivable or payable tables. All three checks run before anything is deleted. After the
        /// link rows are removed, Receber settlements also lose credit-limit rows and TEF fee
        /// items. Then accounting entries, client or supplier advances, cost splits and finally the
        /// write-off rows themselves are deleted.
        /// </summary>
        private void CancelarBaixasTitulosReceber()
        {
            var baixasTitulos = ObterBaixasTitulos();

            if (baixasTitulos.Count() > 0)
            {
                VerificarCancelarBaixasTitulos(baixasTitulos);
                RemoverDadosBaixasTitulos();

                if (_acertoFinanceiro.TipoOperacao == TipoOperacaoAcertoFinanceiro.Receber)
                {
                    RemoverLimiteCreditoBaixasTitulosReceber(baixasTitulos);
                    RemoverTarifaAdministradoraCartaoBaixasTitulosReceber(baixasTitulos);
                }

                RemoverContabilizacaoBaixasTitulos(baixasTitulos);
                RemoverAdiantamentoSaidaClienteBaixasTitulos(baixasTitulos);
                RemoverDesdobramentoCustoBaixasTitulos(baixasTitulos);
                RemoverBaixasTitulos(baixasTitulos);
            }
        }

        /// <summary>
        /// Lists the settlement's title write-offs with the TEF fee references stored on the link
        /// row, the write-off's reconciliation date and, for Receber, the title's invoice code.
        /// Table names are built from tipoTitulo: Receber uses
        /// TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS, Pagar uses TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.
        /// </summary>
        private IEnumerable<TituloBaixaCancelar> ObterBaixasTitulos()
        {
            var sql = new StringBuilder();
            var tipoTitulo = _acertoFinanceiro.TipoOperacao == TipoOperacaoAcertoFinanceiro.Receber ? "ARECEBER" : "APAGAR";

            sql.Append("SELECT ACERTO_FINANCEIRO_BAIXAS.CD_ITEM_BAIXA AS CODIGO_ITEM_BAIXA, ");
            sql.Append("       ACERTO_FINANCEIRO_BAIXAS.CD_LANCAMENTO AS CODIGO_LANCAMENTO, ");
            sql.Append("       ACERTO_FINANCEIRO_BAIXAS.CD_LANCAMENTO_DIARIO_TARIFA_TEF AS CODIGO_LANCAMENTO_DIARIO_TARIFA_TEF, ");
            sql.Append("       ACERTO_FINANCEIRO_BAIXAS.CD_LANCAMENTO_TITULO_ARECEBER_TARIFA_TEF AS CODIGO_LANCAMENTO_TITULO_RECEBER_TARIFA_TEF, ");
            sql.Append("       ACERTO_FINANCEIRO_BAIXAS.NR_PARCELA AS NUMERO_PARCELA, ");
            sql.Append("       TITULOS_BAIXAS.DT_CONCILIACAO AS DATA_CONCILIACAO, ");
            // Payable titles have no invoice column here, so the literal 0 is selected instead.
            // RemoverContabilizacaoBaixasTitulos also checks for Receber before it uses this
            // value.
            sql.Append($"      {(_acertoFinanceiro.TipoOperacao == TipoOperacaoAcertoFinanceiro.Receber ? "TITULOS.CD_NOTA_FATURAMENTO" : "0")}  AS CODIGO_NOTA_FATURAMENTO ");
            sql.Append("FROM dbo.TBL_FINANCEIRO_ACERTO_FINANCEIRO_TITULOS_BAIXA ACERTO_FINANCEIRO_BAIXAS WITH (NOLOCK) ");
            // The write-off row is matched on lançamento, parcel and item, so each link row pairs
            // with exactly the write-off it created.
            sql.Append($"JOIN dbo.TBL_FINANCEIRO_TITULOS_{tipoTitulo}_BAIXAS TITULOS_BAIXAS WITH (NOLOCK) ON ACERTO_FINANCEIRO_BAIXAS.CD_LANCAMENTO = TITULOS_BAIXAS.CD_LANCAMENTO AND ");
            sql.Append("                                                                                         ACERTO_FINANCEIRO_BAIXAS.NR_PARCELA = TITULOS_BAIXAS.NR_PARCELA AND ");
            sql.Append("                                                                                         ACERTO_FINANCEIRO_BAIXAS.CD_ITEM_BAIXA = TITULOS_BAIXAS.CD_ITEM ");
            sql.Append($"JOIN dbo.TBL_FINANCEIRO_TITULOS_{tipoTitulo} TITULOS WITH (NOLOCK) ON ACERTO_FINANCEIRO_BAIXAS.CD_LANCAMENTO = TITULOS.CD_LANCAMENTO ");
            sql.Append($"WHERE ACERTO_FINANCEIRO_BAIXAS.CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro} ");

            return _repositorio.BuscarTodosPorQuery<TituloBaixaCancelar>(sql.ToString());
        }

        /// <summary>
        /// Reads the ids of every parcel row of one TEF fee receivable, so the parcels can be
        /// deleted one at a time before the title.
        /// </summary>
        private IEnumerable<int> ObterCodigosParcelasTituloReceberTarifaTef(int codigoTituloReceber)
        {
            var sql = $"SELECT CD_ID FROM TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS WITH (NOLOCK) WHERE CD_LANCAMENTO = {codigoTituloReceber}";

            return _repositorio.BuscarTodosPorQuery<int>(sql);
        }

        /// <summary>
        /// Returns the TEF daily-entry codes that already have a reconciliation date, joined with
        /// commas. It returns "" without querying when no write-off carries a TEF daily entry, so
        /// an empty IN list is never sent.
        /// </summary>
        private string ObterListaCodigosLancamentosDiariosTarifaAdministradoraCartaoBaixasTitulosReceberConciliados(IEnumerable<TituloBaixaCancelar> baixasTitulosReceber)
        {
            var codigosLancamentosDiarios = string.Join(", ", baixasTitulosReceber.Where(baixa => baixa.CodigoLancamentoDiarioTarifaTef.HasValue).Select(baixa => baixa.CodigoLancamentoDiarioTarifaTef));

            if (string.IsNullOrEmpty(codigosLancamentosDiarios))
                return "";

            var sql = new StringBuilder();

            sql.Append("SELECT CD_LANCAMENTO ");
            sql.Append("  FROM TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS WITH (NOLOCK) ");
            sql.Append($"WHERE CD_LANCAMENTO IN ({codigosLancamentosDiarios}) ");
            sql.Append("   AND DT_CONCILIACAO IS NOT NULL");

            return string.Join(",", _repositorio.BuscarTodosPorQuery<int>(sql.ToString()));
        }

        /// <summary>
        /// Returns the TEF fee receivables that have any write-off row at all. When none of the
        /// write-offs references a TEF receivable it returns "" and skips the query.
        /// </summary>
        private string ObterListaCodigosTitulosReceberTarifaAdministradoraCartaoBaixasTitulosReceberBaixados(IEnumerable<TituloBaixaCancelar> baixasTitulosReceber)
        {
            var codigosTitulosReceber = string.Join(", ", baixasTitulosReceber.Where(baixa => baixa.CodigoLancamentoTituloReceberTarifaTef.HasValue).Select(baixa => baixa.CodigoLancamentoTituloReceberTarifaTef));

            if (string.IsNullOrEmpty(codigosTitulosReceber))
                return "";

            var sql = new StringBuilder();

            sql.Append("SELECT CD_LANCAMENTO ");
            sql.Append("  FROM TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS WITH (NOLOCK) ");
            sql.Append($"WHERE CD_LANCAMENTO IN ({codigosTitulosReceber}) ");

            return string.Join(",", _repositorio.BuscarTodosPorQuery<int>(sql.ToString()));
        }

        /// <summary>
        /// Deletes advances generated from each write-off. Column names switch on the operation
        /// type: for a Receber write-off of title 100, item 2, parcel 1, the filter is CD_LCTO_CR =
        /// 100, CD_ITEM = 2, NR_PARCELA = 1 and X_ADTO_CLIENTE = 1. Pagar uses CD_LCTO_CP and
        /// X_ADTO_FORNECEDOR. Entity, company and branch must also match the settlement.
        /// </summary>
        private void RemoverAdiantamentoSaidaClienteBaixasTitulos(IEnumerable<TituloBaixaCancelar> baixasTitulos)
        {
            foreach (var baixa in baixasTitulos)
            {
                var sql = new StringBuilder();

                sql.Append("DELETE FROM TBL_ENTIDADES_ADIANTAMENTOS ");
                sql.Append($"WHERE CD_LCTO_{(_acertoFinanceiro.TipoOperacao == TipoOperacaoAcertoFinanceiro.Receber ? "CR" : "CP")} = {baixa.CodigoLancamento} ");
                sql.Append($"  AND CD_ITEM = {baixa.CodigoItemBaixa} ");
                sql.Append($"  AND NR_PARCELA = {baixa.NumeroParcela} ");
                sql.Append($"  AND CD_ENTIDADE = {_acertoFinanceiro.CodigoEntidade} ");
                sql.Append($"  AND CD_EMPRESA = {_acertoFinanceiro.CodigoEmpresa} ");
                sql.Append($"  AND CD_FILIAL = {_acertoFinanceiro.CodigoFilial} ");
                sql.Append($"  AND X_ADTO_{(_acertoFinanceiro.TipoOperacao == TipoOperacaoAcertoFinanceiro.Receber ? "CLIENTE" : "FORNECEDOR")} = 1");

                _repositorio.Query(sql.ToString());
            }
        }

        /// <summary>
        /// Deletes each write-off row by title, parcel and item in the title type's write-off
        /// table. It runs after every other step that keys on the same values.
        /// </summary>
        private void RemoverBaixasTitulos(IEnumerable<TituloBaixaCancelar> baixasTitulos)
        {
            var tipoTitulo = _acertoFinanceiro.TipoOperacao == TipoOperacaoAcertoFinanceiro.Receber ? "ARECEBER" : "APAGAR";

            foreach (var baixa in baixasTitulos)
            {
                var sql = new StringBuilder();

                sql.Append($"DELETE FROM dbo.TBL_FINANCEIRO_TITULOS_{tipoTitulo}_BAIXAS ");
                sql.Append($"WHERE CD_LANCAMENTO = {baixa.CodigoLancamento} ");
                sql.Append($"  AND NR_PARCELA = {baixa.NumeroParcela} ");
                sql.Append($"  AND CD_ITEM = {baixa.CodigoItemBaixa}");

                this._repositorio.Query(sql.ToString());
            }
        }

        /// <summary>
        /// Chooses the key under which a write-off's accounting was stored. For Receber, a
        /// write-off with an invoice code of 55 deletes entries with CD_LANCAMENTO 55 and origin
        /// ContasReceberNotaFaturamento. Otherwise the title code is used with BaixaTitulosAReceber
        /// or BaixaTitulosAPagar. Item and parcel narrow it to this write-off.
        /// </summary>
        private void RemoverContabilizacaoBaixasTitulos(IEnumerable<TituloBaixaCancelar> baixasTitulos)
        {
            foreach (var baixa in baixasTitulos)
            {
                int codigoLancamento;
                OrigemContabilizacao origemContabilizacao;

                if (baixa.CodigoNotaFaturamento.HasValue && _acertoFinanceiro.TipoOperacao == TipoOperacaoAcertoFinanceiro.Receber)
                {
                    codigoLancamento = baixa.CodigoNotaFaturamento.Value;
                    origemContabilizacao = OrigemContabilizacao.ContasReceberNotaFaturamento;
                }
                else
                {
                    codigoLancamento = baixa.CodigoLancamento;
                    origemContabilizacao = _acertoFinanceiro.TipoOperacao == TipoOperacaoAcertoFinanceiro.Receber ? OrigemContabilizacao.BaixaTitulosAReceber : OrigemContabilizacao.BaixaTitulosAPagar;
                }

                var sql = new StringBuilder();

                sql.Append("DELETE FROM TBL_CONTABIL_LANCAMENTOS_CTB ");
                sql.Append($"WHERE CD_LANCAMENTO = {codigoLancamento} ");
                sql.Append($"  AND CD_ITEM_PARCELA = {baixa.CodigoItemBaixa}");
                sql.Append($"  AND NR_PARCELA = {baixa.NumeroParcela}");
                sql.Append($"  AND CD_ORIGEM = {(int)origemContabilizacao}");

                _repositorio.Query(sql.ToString());
            }
        }

        /// <summary>
        /// Removes accounting entries for a TEF daily entry, restricted to the LancamentosDiarios
        /// origin.
        /// </summary>
        private void RemoverContabilizacaoLancamentoDiarioTarifaTef(int codigoLancamentoDiario)
        {
            var sql = $"DELETE FROM TBL_CONTABIL_LANCAMENTOS_CTB WHERE CD_LANCAMENTO = {codigoLancamentoDiario} AND CD_ORIGEM = {(int)OrigemContabilizacao.LancamentosDiarios}";

            _repositorio.Query(sql.ToString());
        }

        /// <summary>
        /// Removes the settlement's title write-off link rows after all checks have passed.
        /// </summary>
        private void RemoverDadosBaixasTitulos()
        {
            string sql = $"DELETE FROM TBL_FINANCEIRO_ACERTO_FINANCEIRO_TITULOS_BAIXA WHERE CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro}";

            _repositorio.Query(sql);
        }

        /// <summary>
        /// Deletes cost-split rows for each write-off, keyed by title, item, parcel and the
        /// settlement's company. The origin member follows the operation type through the two
        /// aliases of the same enum.
        /// </summary>
        private void RemoverDesdobramentoCustoBaixasTitulos(IEnumerable<TituloBaixaCancelar> baixasTitulos)
        {
            foreach (var baixa in baixasTitulos)
            {
                var sql = new StringBuilder();

                sql.Append("DELETE FROM TBL_CUSTOS_DESDOBRADOS ");
                sql.Append($"WHERE CD_LANCAMENTO = {baixa.CodigoLancamento} ");
                sql.Append($"  AND CD_ITEM_PARCELA = {baixa.CodigoItemBaixa} ");
                sql.Append($"  AND NR_PARCELA = {baixa.NumeroParcela} ");
                sql.Append($"  AND CD_ORIGEM = {(_acertoFinanceiro.TipoOperacao == TipoOperacaoAcertoFinanceiro.Receber ? (int)OrigemContasCR.BaixaTitulosAReceber : (int)OrigemContasCP.BaixaTitulosAPagar)} ");
                sql.Append($"  AND CD_EMPRESA = {_acertoFinanceiro.CodigoEmpresa} ");

                _repositorio.Query(sql.ToString());
            }
        }

        /// <summary>
        /// Removes the cost split of a TEF daily entry. It must run before
        /// RemoverLancamentoDiarioTarifaTef deletes the entry itself.
        /// </summary>
        private void RemoverDesdobramentoCustoLancamentoDiarioTarifaTef(int codigoLancamentoDiario)
        {
            var sql = $"DELETE FROM TBL_CUSTOS_DESDOBRADOS WHERE CD_LANCAMENTO = {codigoLancamentoDiario} AND CD_ORIGEM = {(int)OrigemContasCR.LancamentosDiarios}";

            _repositorio.Query(sql.ToString());
        }

        /// <summary>
        /// Deletes the TEF daily entry; called last for that entry, after its cost split and
        /// accounting are gone.
        /// </summary>
        private void RemoverLancamentoDiarioTarifaTef(int codigoLancamentoDiario)
        {
            var sql = $"DELETE FROM TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS WHERE CD_LANCAMENTO = {codigoLancamentoDiario}";

            _repositorio.Query(sql.ToString());
        }

        /// <summary>
        /// Removes credit-limit rows created by each receivable write-off, matched by title, item,
        /// parcel and the BaixaTitulosAReceber origin.
        /// </summary>
        private void RemoverLimiteCreditoBaixasTitulosReceber(IEnumerable<TituloBaixaCancelar> baixasTitulosReceber)
        {
            foreach (var baixa in baixasTitulosReceber)
            {
                var sql = new StringBuilder();

                sql.Append("DELETE FROM TBL_ENTIDADES_LIMITE_CREDITO ");
                sql.Append($"WHERE CD_LANCAMENTO_CR = {baixa.CodigoLancamento} ");
                sql.Append($"  AND CD_ITEM_BAIXA = {baixa.CodigoItemBaixa}");
                sql.Append($"  AND NR_PARCELA_BAIXA = {baixa.NumeroParcela}");
                sql.Append($"  AND CD_ORIGEM = {(int)OrigemLimiteCredito.BaixaTitulosAReceber}");

                _repositorio.Query(sql.ToString());
            }
        }

        /// <summary>
        /// Parcels are looked up first and removed by CD_ID, one statement each, so none remain
        /// when the title is deleted next.
        /// </summary>
        private void RemoverParcelasTituloReceberTarifaTef(int codigoTituloReceber)
        {
            var codigosParcelasTituloReceber = ObterCodigosParcelasTituloReceberTarifaTef(codigoTituloReceber);

            foreach (var codigo in codigosParcelasTituloReceber)
            {
                var sql = $"DELETE FROM TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS WHERE CD_ID = {codigo}";

                _repositorio.Query(sql.ToString());
            }
        }

        /// <summary>
        /// Each write-off may reference a TEF fee receivable, a TEF daily entry, both or neither.
        /// The receivable's parcels are deleted before the title. The daily entry's cost split and
        /// accounting are deleted before the entry.
        /// </summary>
        private void RemoverTarifaAdministradoraCartaoBaixasTitulosReceber(IEnumerable<TituloBaixaCancelar> baixasTitulosReceber)
        {
            foreach (var baixa in baixasTitulosReceber)
            {
                if (baixa.CodigoLancamentoTituloReceberTarifaTef.HasValue)
                {
                    RemoverParcelasTituloReceberTarifaTef(baixa.CodigoLancamentoTituloReceberTarifaTef.Value);
                    RemoverTituloReceberTarifaTef(baixa.CodigoLancamentoTituloReceberTarifaTef.Value);
                }

                if (baixa.CodigoLancamentoDiarioTarifaTef.HasValue)
                {
                    RemoverDesdobramentoCustoLancamentoDiarioTarifaTef(baixa.CodigoLancamentoDiarioTarifaTef.Value);
                    RemoverContabilizacaoLancamentoDiarioTarifaTef(baixa.CodigoLancamentoDiarioTarifaTef.Value);
                    RemoverLancamentoDiarioTarifaTef(baixa.CodigoLancamentoDiarioTarifaTef.Value);
                }
            }
        }

        /// <summary>
        /// Deletes the TEF fee receivable itself. Its parcels were removed just before by
        /// RemoverParcelasTituloReceberTarifaTef.
        /// </summary>
        private void RemoverTituloReceberTarifaTef(int codigoTituloReceber)
        {
            var sql = $"DELETE FROM TBL_FINANCEIRO_TITULOS_ARECEBER WHERE CD_LANCAMENTO = {codigoTituloReceber}";

            _repositorio.Query(sql.ToString());
        }

        /// <summary>
        /// Runs three checks in order and throws on the first that finds anything, before any data
        /// is touched. First come reconciled write-offs, then TEF fee receivables that have
        /// write-offs, then reconciled TEF daily entries. Title codes are de-duplicated: reconciled
        /// write-offs on titles 100, 100 and 205 give "100, 205".
        /// </summary>
        private void VerificarCancelarBaixasTitulos(IEnumerable<TituloBaixaCancelar> baixasTitulos)
        {
            var codigosTitulos = string.Join(", ", baixasTitulos
                .Where(baixa => baixa.DataConciliacao.HasValue)
                .Select(baixa => baixa.CodigoLancamento)
                .Distinct());

            if (!string.IsNullOrEmpty(codigosTitulos))
            {
                // A comma in the joined list means more than one code, so "s" is added to make the
                // message plural; "100" stays singular and "100, 205" becomes plural.
                var plural = codigosTitulos.Contains(",") ? "s" : "";

                var mensagem = new StringBuilder();

                mensagem.Append($"Existem uma ou mais Baixas de Titulos r que já Foram Conciliadas.{Environment.NewLine}");
                mensagem.Append($"Impossível Realizar o Cancelamento do Acerto Financeiro!{Environment.NewLine}");
                mensagem.Append($"Número do{plural} Título{plural}: {codigosTitulos}");

                throw new AcertoFinanceiroException(mensagem.ToString());
            }

            // Runs only after the first check passes; its query result decides the second failure.
            var codigosTitulosTarifaTef = ObterListaCodigosTitulosReceberTarifaAdministradoraCartaoBaixasTitulosReceberBaixados(baixasTitulos);

            if (!string.IsNullOrEmpty(codigosTitulosTarifaTef))
            {
                var plural = codigosTitulosTarifaTef.Contains(",") ? "s" : "";

                var mensagem = new StringBuilder();

                mensagem.Append($"Existem uma ou mais Parcelas de Títulos a Receber Relacionados a Tarifa TEF que já foram Baixadas.{Environment.NewLine}");
                mensagem.Append($"Impossível Realizar o Cancelamento do Acerto Financeiro!{Environment.NewLine}");
                mensagem.Append($"Número do{plural} Título{plural}: {codigosTitulosTarifaTef}");

                throw new AcertoFinanceiroException(mensagem.ToString());
            }

            // The last check; if it also passes, the method returns and the caller begins
            // deleting.
            var codigosLancamentosTarifaTef = ObterListaCodigosLancamentosDiariosTarifaAdministradoraCartaoBaixasTitulosReceberConciliados(baixasTitulos);

            if (!string.IsNullOrEmpty(codigosLancamentosTarifaTef))
            {
                var plural = codigosLancamentosTarifaTef.Contains(",") ? "s" : "";

                var mensagem = new StringBuilder();

                mensagem.Append($"Existem uma ou mais Lançamentos Diários Relacionados a Tarifa TEF que já foram Conciliados.{Environment.NewLine}");
                mensagem.Append($"Impossível Realizar o Cancelamento do Acerto Financeiro!{Environment.NewLine}");
                mensagem.Append($"Código do{plural} Lançamento{plural} Diário{plural}: {codigosLancamentosTarifaTef}");

                throw new AcertoFinanceiroException(mensagem.ToString());
            }
        }

        /// <summary>
        /// Reverses cheques created by a Receber settlement. An empty code string means none were
        /// generated and nothing is done. Otherwise the checks run first, then the settlement rows
        /// stop pointing at the cheques, then the cheques are deleted.
        /// </summary>
        private void CancelarChequesRecebidos()
        {
            var codigosChequesRecebidos = ObterListaCodigosChequesRecebidosGerados();

            if (!string.IsNullOrEmpty(codigosChequesRecebidos))
            {
                VerificarCancelarChequesRecebidos(codigosChequesRecebidos);
                // The generated-cheque reference on the settlement rows is cleared, and the rows
                // themselves are kept, before the referenced cheques are deleted.
                RemoverCodigosChequesRecebidosGerados();
                RemoverChequesRecebidosGerados(codigosChequesRecebidos);
            }
        }

        /// <summary>
        /// Null generated codes are filtered out in SQL. The codes are joined with "," and no
        /// space, so "" means the settlement generated no cheques.
        /// </summary>
        private string ObterListaCodigosChequesRecebidosGerados()
        {
            var sql = new StringBuilder();

            sql.Append("SELECT CD_LANCAMENTO_GERADO ");
            sql.Append("  FROM TBL_FINANCEIRO_ACERTO_FINANCEIRO_CHEQUES_RECEBIDOS WITH (NOLOCK) ");
            sql.Append($"WHERE CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro} AND CD_LANCAMENTO_GERADO is not null");

            return string.Join(",", _repositorio.BuscarTodosPorQuery<int>(sql.ToString()));
        }

        /// <summary>
        /// Maps an operation code to its type. Code 0 returns Receber without querying. Otherwise a
        /// true X_TIPO gives Receber and false gives Pagar. It queries through a new
        /// RepositorioBase of its own, not _repositorio.
        /// </summary>
        private TipoOperacaoAcertoFinanceiro ObterTipoOperacaoAcerto(int codigoOperacao)
        {
            var sql = new StringBuilder();
            var repositorio = new RepositorioBase();

            sql.Append($"SELECT X_TIPO FROM TBL_FINANCEIRO_ACERTO_FINANCEIRO_OPERACAO WHERE CD_OPERACAO = {codigoOperacao}");

            if (codigoOperacao == 0)
                return TipoOperacaoAcertoFinanceiro.Receber;

            return !repositorio.BuscarPorQuery<bool>(sql.ToString()) ? TipoOperacaoAcertoFinanceiro.Pagar : TipoOperacaoAcertoFinanceiro.Receber;
        }

        /// <summary>
        /// Returns the generated cheques already flagged X_BAIXADO = 1, joined with ", " for the
        /// error message.
        /// </summary>
        private string ObterListaCodigosChequesRecebidosGeradosBaixados(string listaCodigosChequesRecebidos)
        {
            var sql = new StringBuilder();

            sql.Append("SELECT CD_LANCAMENTO ");
            sql.Append("  FROM TBL_FINANCEIRO_CHEQUES_RECEBIDOS WITH (NOLOCK) ");
            sql.Append($"WHERE CD_LANCAMENTO IN ({listaCodigosChequesRecebidos}) ");
            sql.Append("   AND X_BAIXADO = 1");

            return string.Join(", ", _repositorio.BuscarTodosPorQuery<int>(sql.ToString()));
        }

        /// <summary>
        /// Any movement row for a generated cheque counts; DISTINCT lists each cheque once even
        /// when it moved several times.
        /// </summary>
        private string ObterListaCodigosChequesRecebidosGeradosMovimentados(string listaCodigosChequesRecebidos)
        {
            var sql = new StringBuilder();

            sql.Append("SELECT DISTINCT CD_LANCAMENTO ");
            sql.Append("  FROM TBL_FINANCEIRO_CHEQUES_RECEBIDOS_MOVIMENTACAO WITH (NOLOCK) ");
            sql.Append($"WHERE CD_LANCAMENTO IN ({listaCodigosChequesRecebidos})");

            return string.Join(", ", _repositorio.BuscarTodosPorQuery<int>(sql.ToString()));
        }

        /// <summary>
        /// Keeps the settlement's received-cheque rows but sets their generated code to NULL.
        /// </summary>
        private void RemoverCodigosChequesRecebidosGerados()
        {
            var sql = new StringBuilder();

            sql.Append("UPDATE TBL_FINANCEIRO_ACERTO_FINANCEIRO_CHEQUES_RECEBIDOS ");
            sql.Append("   SET CD_LANCAMENTO_GERADO = NULL ");
            sql.Append($"WHERE CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro}");

            _repositorio.Query(sql.ToString());
        }

        /// <summary>
        /// Deletes the generated cheques themselves, after both checks passed and the references
        /// were cleared.
        /// </summary>
        private void RemoverChequesRecebidosGerados(string listaCodigosChequesRecebidos)
        {
            var sql = new StringBuilder();

            sql.Append("DELETE FROM TBL_FINANCEIRO_CHEQUES_RECEBIDOS ");
            sql.Append($"WHERE CD_LANCAMENTO IN ({listaCodigosChequesRecebidos}) ");

            _repositorio.Query(sql.ToString());
        }

        /// <summary>
        /// Checks written-off cheques first and moved cheques second; the first non-empty list
        /// throws with the cheque numbers.
        /// </summary>
        private void VerificarCancelarChequesRecebidos(string listaCodigosChequesRecebidos)
        {
            var codigosChequesRecebidosBaixados = ObterListaCodigosChequesRecebidosGeradosBaixados(listaCodigosChequesRecebidos);

            if (!string.IsNullOrEmpty(codigosChequesRecebidosBaixados))
            {
                var plural = codigosChequesRecebidosBaixados.Contains(",") ? "s" : "";

                var mensagem = new StringBuilder();

                mensagem.Append($"Existem um ou mais Cheques Recebidos que já Foram Baixados.{Environment.NewLine}");
                mensagem.Append($"Impossível Realizar o Cancelamento do Acerto Financeiro!{Environment.NewLine}");
                mensagem.Append($"Número do{plural} Cheque{plural}: {codigosChequesRecebidosBaixados}");

                throw new AcertoFinanceiroException(mensagem.ToString());
            }

            var codigosChequesRecebidosMovimentados = ObterListaCodigosChequesRecebidosGeradosMovimentados(listaCodigosChequesRecebidos);

            if (!string.IsNullOrEmpty(codigosChequesRecebidosMovimentados))
            {
                var plural = codigosChequesRecebidosMovimentados.Contains(",") ? "s" : "";

                var mensagem = new StringBuilder();

                mensagem.Append($"Existem um ou mais Cheques Recebidos que já Foram Movimentados.{Environment.NewLine}");
                mensagem.Append($"Impossível Realizar o Cancelamento do Acerto Financeiro!{Environment.NewLine}");
                mensagem.Append($"Número do{plural} Cheque{plural}: {codigosChequesRecebidosMovimentados}");

                throw new AcertoFinanceiroException(mensagem.ToString());
            }
        }

        /// <summary>
        /// Sets the client's invoicing-blocked flag on the settlement's entity row.
        /// </summary>
        private void BloquearVendasAPrazoCliente()
        {
            string sql = $"UPDATE dbo.TBL_ENTIDADES SET X_FATURAMENTO_BLOQUEADO = 1 WHERE CD_ENTIDADE = {_acertoFinanceiro.CodigoEntidade}";

            _repositorio.Query(sql);
        }

        /// <summary>
        /// Runs for both operation types. Only when the settlement had released credit sales does
        /// it block the client again and clear the release flag, so a second cancellation finds the
        /// flag off and leaves the client alone.
        /// </summary>
        private void CancelarLiberacaoVendasAPrazoClienteBloqueado()
        {
            if (IsVendasAPrazoLiberadaAcertoFinanceiro())
            {
                BloquearVendasAPrazoCliente();
                RemoverLiberacaoVendasAPrazo();
            }
        }

        /// <summary>
        /// Reads the settlement's own X_FATURAMENTO_LIBERADO flag as a bool.
        /// </summary>
        private bool IsVendasAPrazoLiberadaAcertoFinanceiro()
        {
            string sql = $"SELECT X_FATURAMENTO_LIBERADO FROM dbo.TBL_FINANCEIRO_ACERTO_FINANCEIRO WITH (NOLOCK) WHERE CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro}";

            return _repositorio.BuscarPorQuery<bool>(sql);
        }

        /// <summary>
        /// Clears the release flag so the settlement no longer records that it freed the client's
        /// credit sales.
        /// </summary>
        private void RemoverLiberacaoVendasAPrazo()
        {
            string sql = $"UPDATE dbo.TBL_FINANCEIRO_ACERTO_FINANCEIRO SET X_FATURAMENTO_LIBERADO = 0 WHERE CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro}";

            _repositorio.Query(sql);
        }

        /// <summary>
        /// Reverses receivables created from third-party titles for a Receber settlement. Codes are
        /// joined without spaces, e.g. "40,41". After the parcel check, the link is cleared, then
        /// the titles' accounting entries (TituloTerceiro origin) and credit-limit rows
        /// (TitulosAReceber origin) are deleted. Parcels go next and the titles last.
        /// </summary>
        private void CancelarTitulosTerceiros()
        {
            var codigosTitulosReceberGerados = ObterCodigosTitulosReceberGerados();

            if (codigosTitulosReceberGerados.Count() > 0)
            {
                var listaCodigosTitulosReceber = string.Join(",", codigosTitulosReceberGerados);

                VerificarCancelarTitulosTerceiros(listaCodigosTitulosReceber);
                RemoverCodigosTitulosReceberGerados();
                RemoverContabilizacaoTitulosReceberGerados(listaCodigosTitulosReceber);
                RemoverLimiteCreditoTitulosReceberGerados(listaCodigosTitulosReceber);
                RemoverParcelasTitulosReceberGerados(listaCodigosTitulosReceber);
                RemoverTitulosReceberGerados(codigosTitulosReceberGerados);
            }
        }

        /// <summary>
        /// Reads every parcel id of the listed receivables so RemoverParcelasTitulosReceberGerados
        /// can delete them one by one.
        /// </summary>
        private IEnumerable<int> ObterCodigosParcelasTitulosReceberGerados(string listaCodigosTitulosReceber)
        {
            var sql = new StringBuilder();

            sql.Append("SELECT CD_ID ");
            sql.Append("  FROM TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS WITH (NOLOCK) ");
            sql.Append($"WHERE CD_LANCAMENTO IN ({listaCodigosTitulosReceber})");

            return _repositorio.BuscarTodosPorQuery<int>(sql.ToString());
        }

        /// <summary>
        /// ISNULL turns a missing generated code into 0, so every third-party row of the settlement
        /// yields a value. A settlement with one such row and no generated title gives [0], Count
        /// is 1, and the steps run with the list "0".
        /// </summary>
        private IEnumerable<int> ObterCodigosTitulosReceberGerados()
        {
            var sql = new StringBuilder();

            sql.Append("SELECT ISNULL(CD_LANCAMENTO_GERADO,0) as CD_LANCAMENTO_GERADO ");
            sql.Append("  FROM TBL_FINANCEIRO_ACERTO_FINANCEIRO_TITULOS_TERCEIROS WITH (NOLOCK) ");
            sql.Append($"WHERE CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro}");

            return _repositorio.BuscarTodosPorQuery<int>(sql.ToString());
        }

        /// <summary>
        /// A receivable counts as written off when any of its parcels has a matching write-off row
        /// on lançamento and parcel number. DISTINCT gives one code per title.
        /// </summary>
        private string ObterListaCodigosTitulosReceberGeradosParcelasBaixadas(string listaCodigosTitulosReceber)
        {
            var sql = new StringBuilder();

            sql.Append("SELECT DISTINCT PARCELAS.CD_LANCAMENTO ");
            sql.Append("  FROM TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS PARCELAS WITH (NOLOCK) ");
            sql.Append("  JOIN TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS BAIXAS WITH (NOLOCK) ");
            sql.Append("    ON PARCELAS.CD_LANCAMENTO = BAIXAS.CD_LANCAMENTO ");
            sql.Append("   AND PARCELAS.NR_PARCELA = BAIXAS.NR_PARCELA ");
            sql.Append($"WHERE PARCELAS.CD_LANCAMENTO IN ({listaCodigosTitulosReceber})");

            return string.Join(", ", _repositorio.BuscarTodosPorQuery<int>(sql.ToString()));
        }

        /// <summary>
        /// Nulls the generated receivable code on the settlement's third-party rows; the rows
        /// themselves stay.
        /// </summary>
        private void RemoverCodigosTitulosReceberGerados()
        {
            var sql = new StringBuilder();

            sql.Append("UPDATE TBL_FINANCEIRO_ACERTO_FINANCEIRO_TITULOS_TERCEIROS ");
            sql.Append("   SET CD_LANCAMENTO_GERADO = NULL ");
            sql.Append($"WHERE CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro}");

            _repositorio.Query(sql.ToString());
        }

        /// <summary>
        /// Deletes accounting entries for the generated receivables, restricted to the
        /// TituloTerceiro origin.
        /// </summary>
        private void RemoverContabilizacaoTitulosReceberGerados(string listaCodigosTitulosReceber)
        {
            var sql = new StringBuilder();

            sql.Append("DELETE FROM TBL_CONTABIL_LANCAMENTOS_CTB ");
            sql.Append($"WHERE CD_LANCAMENTO IN ({listaCodigosTitulosReceber}) ");
            sql.Append($"  AND CD_ORIGEM = {(int)OrigemContabilizacao.TituloTerceiro}");

            _repositorio.Query(sql.ToString());
        }

        /// <summary>
        /// Deletes credit-limit rows tied to the generated receivables, restricted to the
        /// TitulosAReceber origin.
        /// </summary>
        private void RemoverLimiteCreditoTitulosReceberGerados(string listaCodigosTitulosReceber)
        {
            var sql = new StringBuilder();

            sql.Append("DELETE FROM TBL_ENTIDADES_LIMITE_CREDITO ");
            sql.Append($"WHERE CD_LANCAMENTO_CR IN ({listaCodigosTitulosReceber}) ");
            sql.Append($"  AND CD_ORIGEM = {(int)OrigemLimiteCredito.TitulosAReceber}");

            _repositorio.Query(sql.ToString());
        }

        /// <summary>
        /// Parcels are removed by CD_ID before RemoverTitulosReceberGerados deletes their titles.
        /// </summary>
        private void RemoverParcelasTitulosReceberGerados(string listaCodigosTitulosReceber)
        {
            var codigosParcelasTituloReceber = ObterCodigosParcelasTitulosReceberGerados(listaCodigosTitulosReceber);

            foreach (var codigo in codigosParcelasTituloReceber)
            {
                var sql = $"DELETE FROM TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS WHERE CD_ID = {codigo}";

                _repositorio.Query(sql);
            }
        }

        /// <summary>
        /// Deletes each generated receivable with its own statement, using the codes as read before
        /// the link was cleared.
        /// </summary>
        private void RemoverTitulosReceberGerados(IEnumerable<int> codigosTitulosReceber)
        {
            foreach (var codigosTituloReceber in codigosTitulosReceber)
            {
                string sql = $"DELETE FROM TBL_FINANCEIRO_TITULOS_ARECEBER WHERE CD_LANCAMENTO = {codigosTituloReceber}";

                _repositorio.Query(sql);
            }
        }

        /// <summary>
        /// Stops the cancellation when any generated receivable already has a written-off parcel;
        /// the message lists the title codes with the plural form chosen by the comma test.
        /// </summary>
        private void VerificarCancelarTitulosTerceiros(string listaCodigosTitulosReceber)
        {
            var codigosTitulosReceberGeradosParcelasBaixadas = ObterListaCodigosTitulosReceberGeradosParcelasBaixadas(listaCodigosTitulosReceber);

            if (!string.IsNullOrEmpty(codigosTitulosReceberGeradosParcelasBaixadas))
            {
                var plural = codigosTitulosReceberGeradosParcelasBaixadas.Contains(",") ? "s" : "";

                var mensagem = new StringBuilder();

                mensagem.Append($"Existem um ou mais Titulos de Terceiros com Parcelas que já Foram Baixadas.{Environment.NewLine}");
                mensagem.Append($"Impossível Realizar o Cancelamento do Acerto Financeiro!{Environment.NewLine}");
                mensagem.Append($"Número do{plural} Título{plural}: {codigosTitulosReceberGeradosParcelasBaixadas}");

                throw new AcertoFinanceiroException(mensagem.ToString());
            }
        }

        /// <summary>
        /// Collects the daily entries linked to the settlement before deleting the change and
        /// daily-entry link rows that hold them. Each entry is then checked for reconciliation, and
        /// its accounting is removed before the entry. A reconciled entry throws partway through,
        /// and the rollback in Cancelar restores the rows deleted so far.
        /// </summary>
        private void CancelarLancamentosDiarios()
        {
            var codigosLancamentosDiarios = ObterCodigoLancamentoDiarioTroco();

            RemoverDadosTrocoGerado();
            RemoverDadosLancamentosDiariosGerados();

            foreach (var codigoLancamentoDiario in codigosLancamentosDiarios)
            {
                VerificarCancelarLancamentoDiario(codigoLancamentoDiario);
                RemoverContabilizacaoLancamentoDiarioTrocoGerado(codigoLancamentoDiario);
                RemoverLancamentoDiarioTroco(codigoLancamentoDiario);
            }
        }

        /// <summary>
        /// The query yields 1 only when the entry exists with a reconciliation date; that result is
        /// read as a bool.
        /// </summary>
        private bool IsLancamentoDiarioGeradoConciliado(int codigoLancamentoDiario)
        {
            var sql = new StringBuilder();

            sql.Append("SELECT 1 ");
            sql.Append("  FROM TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS WITH (NOLOCK) ");
            sql.Append($"WHERE CD_LANCAMENTO = {codigoLancamentoDiario} ");
            sql.Append("   AND DT_CONCILIACAO IS NOT NULL");

            return _repositorio.BuscarPorQuery<bool>(sql.ToString());
        }

        /// <summary>
        /// Merges three sources with UNION: the change entry and the entry-side change entry from
        /// the change table, plus the settlement's own daily entries. UNION removes duplicates, so
        /// a code such as 50 found in two sources is processed once.
        /// </summary>
        private IEnumerable<int> ObterCodigoLancamentoDiarioTroco()
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT CD_LANCAMENTO_DIARIO ");
            sql.AppendLine("FROM TBL_FINANCEIRO_ACERTO_FINANCEIRO_TROCO");
            sql.AppendLine($"WHERE CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro}");
            sql.AppendLine("UNION");
            sql.AppendLine("SELECT CD_LANCAMENTO");
            sql.AppendLine("FROM TBL_FINANCEIRO_ACERTO_FINANCEIRO_LANCAMENTOS_DIARIOS");
            sql.AppendLine($"WHERE CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro}");
            sql.AppendLine("UNION");
            sql.AppendLine("SELECT CD_LANCAMENTO_DIARIO_ENTRADA ");
            sql.AppendLine("FROM TBL_FINANCEIRO_ACERTO_FINANCEIRO_TROCO");
            sql.AppendLine($"WHERE CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro}");


            return _repositorio.BuscarTodosPorQuery<int>(sql.ToString());
        }

        /// <summary>
        /// Removes the entry's accounting under the LancamentosDiarios origin before the entry
        /// itself is deleted.
        /// </summary>
        private void RemoverContabilizacaoLancamentoDiarioTrocoGerado(int codigoLancamentoDiario)
        {
            var sql = new StringBuilder();

            sql.Append("DELETE FROM TBL_CONTABIL_LANCAMENTOS_CTB ");
            sql.Append($"WHERE CD_LANCAMENTO = {codigoLancamentoDiario} ");
            sql.Append($"  AND CD_ORIGEM = {(int)OrigemContabilizacao.LancamentosDiarios}");

            _repositorio.Query(sql.ToString());
        }

        /// <summary>
        /// Deletes the settlement's change rows after their daily-entry codes were read by
        /// ObterCodigoLancamentoDiarioTroco.
        /// </summary>
        private void RemoverDadosTrocoGerado()
        {
            string sql = $"DELETE FROM TBL_FINANCEIRO_ACERTO_FINANCEIRO_TROCO WHERE CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro}";

            _repositorio.Query(sql.ToString());
        }

        /// <summary>
        /// Deletes the settlement's daily-entry link rows; the entries they point to are deleted
        /// later, one by one.
        /// </summary>
        private void RemoverDadosLancamentosDiariosGerados()
        {
            string sql = $"DELETE FROM TBL_FINANCEIRO_ACERTO_FINANCEIRO_LANCAMENTOS_DIARIOS WHERE CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro}";

            _repositorio.Query(sql.ToString());
        }

        /// <summary>
        /// Deletes one daily entry from the account's daily-entry table; called only after that
        /// entry passed the reconciliation check.
        /// </summary>
        private void RemoverLancamentoDiarioTroco(int codigoLancamentoDiario)
        {
            var sql = new StringBuilder();

            sql.Append("DELETE FROM TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS ");
            sql.Append($"WHERE CD_LANCAMENTO = {codigoLancamentoDiario} ");

            _repositorio.Query(sql.ToString());
        }

        /// <summary>
        /// Throws with the entry's code when it is reconciled; otherwise it changes nothing.
        /// </summary>
        private void VerificarCancelarLancamentoDiario(int codigoLancamentoDiario)
        {
            if (IsLancamentoDiarioGeradoConciliado(codigoLancamentoDiario))
            {
                var mensagemErro = new StringBuilder();

                mensagemErro.Append($"Existem lançamentos diarios já conciliados.{Environment.NewLine}");
                mensagemErro.Append($"Impossível Realizar o Cancelamento do Acerto Financeiro!{Environment.NewLine}");
                mensagemErro.Append($"Código do Lançamento Diário: {codigoLancamentoDiario}");

                throw new AcertoFinanceiroException(mensagemErro.ToString());
            }
        }

        /// <summary>
        /// Entry point. Each call creates a new repository, opens a transaction, runs the steps in
        /// fixed order and commits only if none threw. Any exception triggers RollBack and is
        /// rethrown, and the repository is disposed in every case. The cheque and third-party
        /// receivable steps run only for Receber.
        /// </summary>
        public void Cancelar()
        {
            // Every private helper reads _repositorio; before this assignment it is null, which is
            // why the helpers are only reached from here.
            _repositorio = new RepositorioBase();

            try
            {
                _repositorio.AbrirTransacao();

                if (_acertoFinanceiro.TipoOperacao == TipoOperacaoAcertoFinanceiro.Receber)
                {
                    CancelarChequesRecebidos();
                    CancelarTitulosTerceiros();
                }

                CancelarBaixasCheques();
                CancelarBaixasTitulosReceber();
                CancelarLiberacaoVendasAPrazoClienteBloqueado();
                CancelarAdiantamentoGerado();
                CancelarLancamentosDiarios();

                // Commit is reached only after every step and check finished without throwing.
                _repositorio.Commit();
            }
            catch
            {
                // The bare throw rethrows the same exception, so the caller still receives the
                // AcertoFinanceiroException message or the original database error.
                _repositorio.RollBack();
                throw;
            }
            finally
            {
                // Runs after both commit and rollback, so the repository is released on every
                // path.
                _repositorio.Dispose();
            }
        }

        /// <summary>
        /// Assigned at the start of each Cancelar call and shared by every helper during it.
        /// </summary>
        private RepositorioBase _repositorio;
        /// <summary>
        /// Settlement loaded in the constructor; it supplies the code, operation type, entity,
        /// company and branch used in every query.
        /// </summary>
        private readonly AcertoFinanceiroModel _acertoFinanceiro;
    }
}
