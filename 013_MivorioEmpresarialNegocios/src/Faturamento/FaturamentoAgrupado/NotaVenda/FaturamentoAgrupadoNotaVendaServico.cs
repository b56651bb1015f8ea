/*
 * Bills and transmits sales invoices for the rows checked in a Windows Forms grid. Most of the
 * work is delegated to methods of a form class that is loaded by reflection from an executable in
 * the working directory, and service invoices for some configurations go to dedicated provider
 * services instead. The constructor loads that type, creates an instance and copies matching field
 * values from the supplied dictionaries into it. GerarNota then bills each checked row (or accepts
 * it if already billed), transmits it, and writes the returned status back into the row. Separate
 * entry points open a cash register history and fill a temporary slip table for printing.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Linq;
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.FaturamentoAgrupado.NotaVenda.Interface;
using Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Negocios.Contabilidade;
using Mivorio.Empresarial.Negocios.Integracoes.NotaFacil;
using Mivorio.Empresarial.Negocios.Integracoes.MivorioDocFiscais;
using Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Repositorio.Financeiro;

namespace Mivorio.Empresarial.Negocios.Faturamento.FaturamentoAgrupado.NotaVenda
{
    /// <summary>
    /// Every reflected call depends on both _metodosClasseDll and _instanciaExecutarMetodoDll
    /// having been set by the constructor.
    /// </summary>
    public class FaturamentoAgrupadoNotaVendaServico
    {
        /// <summary>
        /// Supplies the data context, repository, company, branch and logged-user codes, and the
        /// message box used for every prompt and error.
        /// </summary>
        private readonly IDadosFiltrosFaturamentoAgrupado _filtros;
        /// <summary>
        /// Stays null when filtros is null or no user has the logged-in code.
        /// </summary>
        private readonly Usuario _usuarioLogado;
        /// <summary>
        /// Each dictionary maps a field name to a value. Dictionaries are applied in list order, so
        /// for a name present in several of them the last non-null value wins.
        /// </summary>
        private readonly List<Dictionary<string, object>> _propriedadesDeClasseOrigem;
        /// <summary>
        /// Null when the type could not be loaded, instantiated or filled.
        /// </summary>
        private readonly object _instanciaExecutarMetodoDll;
        /// <summary>
        /// Not readonly because it is assigned inside ObterInstanciaExecutarMetodoDll, and a
        /// readonly field can only be assigned directly in the constructor.
        /// </summary>
        private Type _metodosClasseDll;

        /// <summary>
        /// Assignment order matters: _propriedadesDeClasseOrigem is set before the reflected
        /// instance is built, because building it reads those dictionaries.
        /// </summary>
        public FaturamentoAgrupadoNotaVendaServico(IDadosFiltrosFaturamentoAgrupado filtros, List<Dictionary<string, object>> propriedadesInstancia)
        {
            _filtros = filtros;
            // The null-conditional operator skips the whole query when filtros is null, leaving
            // the user null.
            _usuarioLogado = _filtros?.ContextoLinq
                .BuscarTodosRegistros<Usuario>(x => x.Codigo == _filtros.CodigoUsuarioLogado)
                .FirstOrDefault();
            _propriedadesDeClasseOrigem = propriedadesInstancia;
            _instanciaExecutarMetodoDll = ObterInstanciaExecutarMetodoDll("nMivorioEmpresarial.exe", "frm_Notas_Faturamento_Dinamico");
        }

        /// <summary>
        /// Counts billed and transmitted rows. Example: three checked rows where one customer is
        /// blocked and not yet billed, and one of the two billed rows fails to transmit, gives
        /// "Faturados: 2" and "Transmitidos: 1".
        /// </summary>
        public void GerarNota(ref DataGridView grid, ref Label lblCodigoLancamentoNotaVenda, ref Label lblSerieNotaVenda, bool ajustarDataHora = false)
        {
            try
            {
                // Returns without any message when the grid is empty or the reflected type or
                // instance is unavailable.
                if (grid.RowCount <= 0 || _instanciaExecutarMetodoDll == null || _metodosClasseDll == null)
                    return;

                // The column must exist in the grid, otherwise the indexer throws and the outer
                // catch shows the error.
                grid.Columns["BTN_VISUALIZAR_FALHA_VALIDACAO"].Visible = true;

                var notasFaturadas = 0;
                var notasTransmitidas = 0;

                for (var i = 0; i <= grid.RowCount - 1; i++)
                {
                    // Convert.ToBoolean turns a null cell into false, so rows whose checkbox was
                    // never set are skipped.
                    if (!System.Convert.ToBoolean(grid.Rows[i].Cells["X_TRANSMITIR"].Value))
                        continue;

                    // The row is selected only while it is processed. An exception escaping to the
                    // outer catch leaves it selected and stops the remaining rows.
                    grid.Rows[i].Selected = true;

                    // Because of short-circuit evaluation, the already-billed check runs only when
                    // billing returned false, so a previously billed row is still transmitted.
                    if (FaturarLancamentoSelecionado(grid.Rows[i], ajustarDataHora) || ValidarNotaJaFaturada(grid.Rows[i]))
                    {
                        notasFaturadas++;

                        if (TransmitirLancamentoSelecionado(grid.Rows[i], lblCodigoLancamentoNotaVenda, lblSerieNotaVenda))
                            notasTransmitidas++;
                    }

                    grid.Rows[i].Selected = false;
                }

                // The summary is shown even when no row was checked, in which case both counts are
                // zero.
                _filtros.MensagemBox($"Faturados: {notasFaturadas}\nTransmitidos: {notasTransmitidas}\nOperação Finalizada!",
                    "Sucesso", MessageBoxIcon.Information, MessageBoxButtons.OK);
            }
            catch (Exception ex)
            {
                // Only exceptions not caught per row reach here, for example one from
                // ValidarNotaJaFaturada.
                _filtros.MensagemBox(ex.Message ?? "", "Erro", MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
        }

        //Abertura do caixa
        public void ValidarCadastroHistoricoCaixa()
        {
            // Only users with a positive current-account code are checked. An open history is one
            // of the logged user's records with no closing date. Any exception, including one from
            // the insert, is discarded without a message.
            try
            {
                if (_usuarioLogado != null && _usuarioLogado.CodigoContaCorrente != null &&
                    _usuarioLogado.CodigoContaCorrente > 0)
                {
                    var historicoCaixa = _filtros.ContextoLinq.BuscarTodosRegistros<HistoricoCaixa>(x =>
                            x.CodigoUsuario == _filtros.CodigoUsuarioLogado && x.DataFechamento == null).FirstOrDefault();
                    // The question is asked only when no open history exists, and a new one is
                    // inserted only on Yes.
                    if (historicoCaixa == null && _filtros.MensagemBox("Não foi encontrado um Caixa em Aberto\nDeseja realizar a Abertura do Caixa?",
                            "Abertura de Caixa", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        _filtros.ContextoLinq.Inserir(GerarHistoricoCaixa());
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Returns true only when the user answers Yes and executing the INSERT…SELECT returns a
        /// value above zero. No and exceptions both return false.
        /// </summary>
        public bool GerarDadosImpressaoNotaFiscalSemBoleto(int cdLancamento)
        {
            try
            {
                if (DialogResult.Yes == _filtros.MensagemBox("Deseja Imprimir Nota Fiscal sem boleto gerado?", "Sucesso",
                        MessageBoxIcon.Question, MessageBoxButtons.YesNo))
                    return _filtros.ContextoLinq.ExecutarComando(GerarSelectImpressaoNotaFiscal(cdLancamento)) > 0;

                return false;
            }
            catch (Exception ex)
            {
                _filtros.MensagemBox(ex.Message ?? "", "Erro", MessageBoxIcon.Error, MessageBoxButtons.OK);
                return false;
            }
        }

        /// <summary>
        /// Not wrapped in a try, so a failure here propagates out of the GerarNota loop.
        /// </summary>
        private bool ValidarNotaJaFaturada(DataGridViewRow linhaGrid) =>
            Convert.ToBoolean(ExecutarMetodoDll("VerificarNotaJaFaturada", new object[] { Convert.ToInt32(linhaGrid.Cells["CD_LANCAMENTO"].Value) }));

        /// <summary>
        /// Returns false whenever an exception occurs. msgError is passed by reference to Gera_NFe,
        /// so any text that method appends to it takes precedence over the exception message in the
        /// warning.
        /// </summary>
        private bool TransmitirLancamentoSelecionado(DataGridViewRow linhaGrid, Label lblCodigoLancamentoNotaVenda, Label lblSerieNotaVenda)
        {
            var transmitido = false;
            var cdLancamento = Convert.ToInt32(linhaGrid.Cells["CD_LANCAMENTO"].Value);
            var msgError = new StringBuilder();

            try
            {
                // The labels are updated with the launch code and series before any transmission
                // is attempted.
                lblCodigoLancamentoNotaVenda.Text = cdLancamento.ToString();
                lblSerieNotaVenda.Text = linhaGrid.Cells["CD_SERIE_NF"].Value.ToString();

                var codigoEntidadeNotaVenda = Convert.ToInt32(linhaGrid.Cells["CD_CLIENTE"].Value);
                var dataEmissao = Convert.ToDateTime(linhaGrid.Cells["DT_EMISSAO"].Value);
                var numeroDocumento = BuscarNumeroDocumentoLacamentoNotaVenda(linhaGrid);
                var especie = linhaGrid.Cells["DS_ESPECIE_NF"].Value.ToString();

                // A missing configuration makes every UtilizaApi comparison below false, which
                // routes the row to the Gera_NFe branch.
                var configuracaoNfse = _filtros.ContextoLinq.BuscarTodosRegistros<ConfiguracaoNfse>(x =>
                    x.CodigoFilial == _filtros.CodigoFilial && x.CodigoEmpresa == _filtros.CodigoEmpresa).FirstOrDefault();

                // One if/else-if chain handles providers 2, 3 and 5. For any other case the
                // Gera_NFe branch is evaluated when a document number exists and the species is
                // listed.
                if (especie == "NFSE" && configuracaoNfse?.UtilizaApi == 2)
                    transmitido = FaturarLancamentoPorNotaFacil(configuracaoNfse, cdLancamento);

                else if (especie == "NFSE" && configuracaoNfse?.UtilizaApi == 3)
                    transmitido = TransmitirLancamentoTecnoSpeed(linhaGrid, cdLancamento, _filtros);

                else if (especie == "NFSE" && configuracaoNfse?.UtilizaApi == 5)
                    transmitido = FaturarLancamentoMivorioDocFiscais(configuracaoNfse, cdLancamento);

                else if (!string.IsNullOrEmpty(numeroDocumento) && new List<string>() { "NFE", "NFSE", "NF/NFE" }.Contains(especie))
                    transmitido = Convert.ToBoolean(ExecutarMetodoDll("Gera_NFe", new object[]
                    {
                        numeroDocumento, cdLancamento.ToString(), false, msgError, linhaGrid
                    }));

                // Runs after every branch, including when no branch matched (an unlisted species
                // or no document number), in which case transmitido stays false.
                AtualizarDadosLinhaGrid(linhaGrid, cdLancamento);
            }
            catch (Exception ex)
            {
                if (!string.IsNullOrEmpty(msgError.ToString()))
                    _filtros.MensagemBox($"Transmissão Lcto: {cdLancamento} - {msgError}", "Atenção", MessageBoxIcon.Warning, MessageBoxButtons.OK);
                else
                    _filtros.MensagemBox($"Transmissão Lcto: {cdLancamento} - {ex.Message}", "Atenção", MessageBoxIcon.Warning, MessageBoxButtons.OK);
            }

            return transmitido;
        }

        /// <summary>
        /// Registers the row's customer as the service taker first, then issues the invoice.
        /// Returns true only when both calls return without throwing.
        /// </summary>
        private bool TransmitirLancamentoTecnoSpeed(DataGridViewRow linhasGrid, int codigoLancamentoNotaVenda,
            IDadosFiltrosFaturamentoAgrupado filtros)
        {
            try
            {
                var tecnoSpeedServico = new TecnoSpeedServico(RepositorioBaseEmpresarial.ObterInstancia, filtros.CodigoEmpresa, filtros.CodigoFilial, IoC.Kernel.Get<BancoContexto>());

                tecnoSpeedServico.CriarTecnoSpeedTomadorRequisicoes()
                    .CadastrarTomador(Convert.ToInt32(linhasGrid.Cells["CD_CLIENTE"].Value));

                tecnoSpeedServico.CriarTecnoSpeedNfseRequisicoes()
                    .EmitirNotaFiscal(codigoLancamentoNotaVenda, true);

                return true;
            }
            catch (Exception e)
            {
                // Only the message is carried into the new exception;
                // TransmitirLancamentoSelecionado's catch then displays it.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Copies the returned status text, status code and electronic key into the row, replacing
        /// nulls with an empty string or 0. A NotaFiscal with this code is expected to exist.
        /// </summary>
        private void AtualizarDadosLinhaGrid(DataGridViewRow linhaGrid, int codigoLancamentoNotaVenda)
        {
            var dadosNotaFiscal = _filtros.ContextoLinq.BuscarTodosRegistros<NotaFiscal>(x => x.Codigo == codigoLancamentoNotaVenda)
                .FirstOrDefault();

            linhaGrid.Cells["DS_STATUS_NFE_RETORNO"].Value = dadosNotaFiscal.DescricaoStatusRetornoNfe == null ? string.Empty : dadosNotaFiscal.DescricaoStatusRetornoNfe;
            linhaGrid.Cells["CD_STATUS_NFE_RETORNO"].Value = (dadosNotaFiscal.CodigoStatusNfeRetorno == null) ? 0 : dadosNotaFiscal.CodigoStatusNfeRetorno;
            linhaGrid.Cells["NR_CHAVE_NFE"].Value = dadosNotaFiscal.ChaveEletronica == null ? string.Empty : dadosNotaFiscal.ChaveEletronica;

        }

        /// <summary>
        /// Takes the grid value first and falls back to the stored NotaFiscal number, so the result
        /// can be null. Example: a cell holding "0" or DBNull triggers the database lookup, while
        /// "1234" is returned as is.
        /// </summary>
        private string BuscarNumeroDocumentoLacamentoNotaVenda(DataGridViewRow linhaGrid)
        {
            var numeroDocumento = ValidarDadoExistente(linhaGrid.Cells["NR_DOCUMENTO"].Value) ? linhaGrid.Cells["NR_DOCUMENTO"].Value.ToString() : null;
            if (string.IsNullOrEmpty(numeroDocumento))
            {
                numeroDocumento = _filtros.ContextoLinq.BuscarTodosRegistros<NotaFiscal>(x => x.Codigo == Convert.ToInt32(linhaGrid.Cells["CD_LANCAMENTO"].Value))
                    .FirstOrDefault()?.NumeroDocumento;
            }
            return numeroDocumento;
        }

        /// <summary>
        /// Blocks until emission finishes. Running the async call through Task.Run with
        /// ConfigureAwait(false) keeps its continuations off the UI thread's synchronization
        /// context, so the blocking GetResult call on that thread cannot wait on itself.
        /// </summary>
        private bool FaturarLancamentoMivorioDocFiscais(ConfiguracaoNfse configuracaoNfse, int codigoLancamentoNotaVenda)
        {
            try
            {
                bool isTransmitido = false;

                var nfseServico = new MivorioDocFiscaisServico(configuracaoNfse.CodigoEmpresa, configuracaoNfse.CodigoFilial);

                Task.Run(async () => 
                {
                    // GetResult rethrows the original exception rather than an AggregateException,
                    // and the catch below then re-wraps its message.
                    bool result = await nfseServico.EmitirNotaServico(codigoLancamentoNotaVenda, true).ConfigureAwait(false);
                    isTransmitido = result;
                }).GetAwaiter().GetResult();

                return isTransmitido;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

        }

        /// <summary>
        /// The invoice is registered before it is emitted. Returns true only if both steps succeed.
        /// Exceptions are swallowed here, so a failure with this provider shows no warning and
        /// simply counts as not transmitted.
        /// </summary>
        private bool FaturarLancamentoPorNotaFacil(ConfiguracaoNfse configuracaoNfse, int codigoLancamentoNotaVenda)
        {
            bool isTransmitido = false;
            try
            {
                var notaFiscalEmissaoServico = new NotaFiscalEmissaoServico(_filtros.ContextoRepositorio, _filtros.CodigoEmpresa, _filtros.CodigoFilial, configuracaoNfse);

                notaFiscalEmissaoServico.CadastrarNotaFiscal(codigoLancamentoNotaVenda);

                notaFiscalEmissaoServico.EmitirNotaFiscal(codigoLancamentoNotaVenda);
                isTransmitido = true;
            }
            catch (Exception e)
            {
                // ignored
            }

            return isTransmitido;
        }

        /// <summary>
        /// Returns true only when Documento_Fatura reports success. A customer flagged
        /// BloquearNfVenda returns false with no message, and other failures are shown as a warning
        /// and also return false.
        /// </summary>
        private bool FaturarLancamentoSelecionado(DataGridViewRow linhaGrid, bool ajustarDataHora = false)
        {
            var transmitido = false;
            var codigoLancamentoNotaVenda = Convert.ToInt32(linhaGrid.Cells["CD_LANCAMENTO"].Value);

            try
            {
                var codigoEntidadeNotaVenda = Convert.ToInt32(linhaGrid.Cells["CD_CLIENTE"].Value);
                var entidadeNotaVenda = _filtros.ContextoLinq.BuscarTodosRegistros<Entidade>(x => x.Codigo == codigoEntidadeNotaVenda)
                    .FirstOrDefault();

                // If no entity matches, dereferencing the null result throws and the catch below
                // shows a warning.
                if (entidadeNotaVenda.BloquearNfVenda)
                {
                    return false;
                }

                // With ajustarDataHora the current time replaces the grid's emission date.
                var dataEmissao = ajustarDataHora ? DateTime.Now : Convert.ToDateTime(linhaGrid.Cells["DT_EMISSAO"].Value);
                var numeroDocumento = BuscarNumeroDocumentoLacamentoNotaVenda(linhaGrid);
                // The launch's accumulated retained taxes are removed before Documento_Fatura
                // runs, and they stay removed even if billing then fails.
                ExcluirImpostosAcumuladosNotaVenda(codigoLancamentoNotaVenda);
                var especie = Convert.ToString(linhaGrid.Cells["DS_ESPECIE_NF"].Value);

                // The two flags come from the species: "NFE" gives true/false, "NFSE" gives
                // false/true, and "NF/NFE" gives false for both. The date is passed as a string in
                // the current culture's format.
                transmitido = Convert.ToBoolean(ExecutarMetodoDll("Documento_Fatura", new object[]
                {
                    Convert.ToByte(1),
                    especie == "NFE",
                    especie == "NFSE",
                    codigoLancamentoNotaVenda.ToString(),
                    codigoEntidadeNotaVenda,
                    dataEmissao.ToString(),
                    numeroDocumento
                }));

                // Re-reading keeps a non-empty grid value; otherwise it picks up the number stored
                // for the launch after billing.
                linhaGrid.Cells["NR_DOCUMENTO"].Value = BuscarNumeroDocumentoLacamentoNotaVenda(linhaGrid);
            }
            catch (Exception ex)
            {
                _filtros.MensagemBox($"Faturamento Lcto: {codigoLancamentoNotaVenda} - {ex.Message}", "Atenção", MessageBoxIcon.Warning, MessageBoxButtons.OK);
            }
            return transmitido;
        }

        /// <summary>
        /// GetMethod resolves by name only. Exceptions thrown by the invoked method arrive wrapped
        /// in TargetInvocationException.
        /// </summary>
        private object ExecutarMetodoDll(string nomeMetodo, object[] parametros) =>
            _metodosClasseDll.GetMethod(nomeMetodo).Invoke(_instanciaExecutarMetodoDll, parametros);

        /// <summary>
        /// The path is built from the process's current working directory. The result is the first
        /// exported type with that simple name, or null.
        /// </summary>
        private Type ObterMetodosClasseDll(string nomeDll, string nomeClasse) =>
            Assembly.LoadFile($"{System.IO.Directory.GetCurrentDirectory()}\\{nomeDll}").GetExportedTypes()
                .FirstOrDefault(x => x.Name == nomeClasse);

        /// <summary>
        /// Copies dictionary values into the new instance's fields, matched by exact field name,
        /// through GetRuntimeFields. Example: dictionaries [{A:1},{A:2}] leave field A at 2, while
        /// {A:null} leaves it untouched. Any failure, such as a value of the wrong type or a null
        /// list, returns null, though _metodosClasseDll may already be set.
        /// </summary>
        private object ObterInstanciaExecutarMetodoDll(string nomeDll, string nomeClasse)
        {
            try
            {
                _metodosClasseDll = ObterMetodosClasseDll(nomeDll, nomeClasse);
                var instanciaClasseDll = Activator.CreateInstance(_metodosClasseDll);
                foreach (var propriedade in instanciaClasseDll.GetType().GetRuntimeFields())
                    foreach (var propriedadesClasseOrigem in _propriedadesDeClasseOrigem)
                    {
                        // When the key is absent, FirstOrDefault yields a default pair whose Value
                        // is null, so the field is skipped.
                        var propriedadeClasseOrigem = propriedadesClasseOrigem.FirstOrDefault(x => x.Key == propriedade.Name);
                        if (propriedadeClasseOrigem.Value != null)
                            propriedade.SetValue(instanciaClasseDll, propriedadeClasseOrigem.Value);
                    }

                return instanciaClasseDll;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Treats null, whitespace-only text and the string "0" as missing. Example: DBNull.Value
        /// converts to an empty string and returns false.
        /// </summary>
        private bool ValidarDadoExistente<T>(T dado) where T : class
        {
            return dado != null && !string.IsNullOrWhiteSpace(dado.ToString()) && !string.IsNullOrEmpty(dado.ToString()) &&
                   !(dado.ToString() == "0");
        }

        /// <summary>
        /// The new record is open (no closing date), starts now, and takes its opening amount from
        /// the financial repository.
        /// </summary>
        private HistoricoCaixa GerarHistoricoCaixa()
        {
            return new HistoricoCaixa()
            {
                CodigoUsuario = _filtros.CodigoUsuarioLogado,
                DataAbertura = DateTime.Now,
                DataFechamento = null,
                ValorAbertura = BuscarValorAberturaCaixa(),
                ValorFechamento = 0
            };
        }

        /// <summary>
        /// Scoped to the current company and the given launch.
        /// </summary>
        private void ExcluirImpostosAcumuladosNotaVenda(int codigoLancamento)
        {
            new RetencaoImpostosAcumulativosServico(_filtros.ContextoRepositorio, _filtros.CodigoEmpresa)
                .ExcluirImpostosAcumuladosNota(codigoLancamento);
        }

        //Abertura do caixa
        private decimal BuscarValorAberturaCaixa() =>
            new FinanceiroRepositorio(_filtros.ContextoRepositorio).ObterValorAberturaCaixa(_filtros.CodigoUsuarioLogado);

        /// <summary>
        /// Builds an INSERT…SELECT that copies one row per receivable installment of the billed
        /// note into TMP_BOLETOS. Column order in the SELECT must match the INSERT list.
        /// </summary>
        private string GerarSelectImpressaoNotaFiscal(int cdLancamento)
        {
            var stbInsertImpressaoNotaFiscal = new StringBuilder();

            stbInsertImpressaoNotaFiscal.AppendLine("INSERT INTO DBO.TMP_BOLETOS (CD_LANCAMENTO,CD_USUARIO,CD_CEDENTE,DS_CEDENTE,CD_SACADO,DS_SACADO,NR_DDD_SACADO,NR_TELEFONE_SACADO,NR_CPFCNPJ_SACADO,DS_ENDERECO_SACADO,DS_BAIRRO_SACADO,DS_LETRA_SACADO,NR_CEP_SACADO,NR_NUMERO_SACADO,DS_COMPLEMENTO_SACADO,DS_CIDADE_SACADO,DS_UF_SACADO,NR_PARCELA,NR_DOCUMENTO,VL_PARCELA,DT_VENCIMENTO,DT_EMISSAO,DS_OBS,DS_REFERENTE,PR_MULTA_BOLETO,PR_JUROS_BOLETO,PR_DESC_BOLETO,NR_DIAS_DESCONTO_BOLETO,CD_AVALISTA,DS_AVALISTA,NR_CPFCNPJ_AVALISTA,DS_ENDERECO_CEDENTE,DS_BAIRRO_CEDENTE,DS_LETRA_CEDENTE,NR_NUMERO_CEDENTE,DS_COMPLEMENTO_CEDENTE,NR_CPFCNPJ_CEDENTE,DS_CIDADE_CEDENTE,DS_UF_CEDENTE,NR_MODALIDADE_COBRANCA,X_CEDENTE_AVALISTA,NR_PREFIXO_BANCO_CORRESPONDENTE,NR_CARTEIRA,VL_ACREC_BOLETO)");
            stbInsertImpressaoNotaFiscal.AppendLine("SELECT TBL_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_FINANCEIRO_TITULOS_ARECEBER.CD_USUARIO,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_FINANCEIRO_TITULOS_ARECEBER.CD_FILIAL AS CD_CEDENTE,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_EMPRESAS_FILIAIS.DS_FILIAL AS DS_CEDENTE,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_FINANCEIRO_TITULOS_ARECEBER.CD_CLIENTE AS CD_SACADO,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_ENTIDADES.DS_ENTIDADE AS DS_SACADO,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_ENTIDADES.NR_DDD AS NR_DDD_SACADO,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_ENTIDADES.NR_TELEFONE AS NR_TELEFONE_SACADO,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_ENTIDADES.NR_CPFCNPJ AS NR_CPFCNPJ_SACADO,");
            // Billing-address fields fall back to the customer's main address when null.
            stbInsertImpressaoNotaFiscal.AppendLine("        ISNULL(TBL_ENTIDADES.DS_ENDERECO_COBRANCA, TBL_ENTIDADES.DS_ENDERECO) AS DS_ENDERECO_SACADO,");
            stbInsertImpressaoNotaFiscal.AppendLine("        ISNULL(TBL_ENTIDADES.DS_BAIRRO_COBRANCA, TBL_ENTIDADES.DS_BAIRRO) AS DS_BAIRRO_SACADO,");
            stbInsertImpressaoNotaFiscal.AppendLine("        ISNULL(TBL_ENTIDADES.DS_LETRA_COBRANCA, TBL_ENTIDADES.DS_LETRA) AS DS_LETRA_SACADO,");
            stbInsertImpressaoNotaFiscal.AppendLine("        ISNULL(TBL_ENTIDADES.NR_CEP_COBRANCA, TBL_ENTIDADES.NR_CEP) AS NR_CEP_SACADO,");
            stbInsertImpressaoNotaFiscal.AppendLine("        ISNULL(TBL_ENTIDADES.NR_NUMERO_COBRANCA, TBL_ENTIDADES.NR_NUMERO) AS NR_NUMERO_SACADO,");
            stbInsertImpressaoNotaFiscal.AppendLine("        ISNULL(TBL_ENTIDADES.DS_COMPLEMENTO_COBRANCA, TBL_ENTIDADES.DS_COMPLEMENTO) AS DS_COMPLEMENTO_SACADO,");
            // City and state come from the billing city when present, otherwise from the
            // customer's main city.
            stbInsertImpressaoNotaFiscal.AppendLine("        ISNULL(TBL_ENDERECO_CIDADES_1.DS_CIDADE, TBL_ENDERECO_CIDADES_3.DS_CIDADE) AS DS_CIDADE_SACADO,");
            stbInsertImpressaoNotaFiscal.AppendLine("        ISNULL(TBL_ENDERECO_CIDADES_1.DS_UF, TBL_ENDERECO_CIDADES_3.DS_UF) AS DS_UF_SACADO,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.NR_PARCELA,");
            // A service invoice number, when present, is used instead of the document number.
            stbInsertImpressaoNotaFiscal.AppendLine("        ISNULL(TBL_FINANCEIRO_TITULOS_ARECEBER.NR_NUMERO_NFSE, TBL_FINANCEIRO_TITULOS_ARECEBER.NR_DOCUMENTO) AS NR_DOCUMENTO,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.VL_PARCELA,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.DT_VENCIMENTO,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_FINANCEIRO_TITULOS_ARECEBER.DT_EMISSAO,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_FINANCEIRO_TITULOS_ARECEBER.DS_OBS,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_FINANCEIRO_TITULOS_ARECEBER.DS_REFERENTE,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_ENTIDADES.PR_MULTA_BOLETO,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_ENTIDADES.PR_JUROS_BOLETO,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_ENTIDADES.PR_DESC_BOLETO,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_ENTIDADES.NR_DIAS_DESCONTO_BOLETO,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_FINANCEIRO_TITULOS_ARECEBER.CD_AVALISTA,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_ENTIDADES_1.DS_ENTIDADE AS DS_AVALISTA,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_ENTIDADES_1.NR_CPFCNPJ AS NR_CPFCNPJ_AVALISTA,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_ENTIDADES_2.DS_ENDERECO AS DS_ENDERECO_CEDENTE,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_ENTIDADES_2.DS_BAIRRO AS DS_BAIRRO_CEDENTE,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_ENTIDADES_2.DS_LETRA AS DS_LETRA_CEDENTE,");
            stbInsertImpressaoNotaFiscal.AppendLine("        ISNULL(TBL_ENTIDADES_2.NR_NUMERO, 0) AS NR_NUMERO_CEDENTE,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_ENTIDADES_2.DS_COMPLEMENTO AS DS_COMPLEMENTO_CEDENTE,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_ENTIDADES_2.NR_CPFCNPJ AS NR_CPFCNPJ_CEDENTE,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_ENDERECO_CIDADES_2.DS_CIDADE AS DS_CIDADE_CEDENTE,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_ENDERECO_CIDADES_2.DS_UF AS DS_UF_CEDENTE,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_FINANCEIRO_BOLETOS_CONVENIOS.NR_MODALIDADE_COBRANCA,");
            stbInsertImpressaoNotaFiscal.AppendLine("        ISNULL(TBL_FINANCEIRO_BOLETOS_CONVENIOS.X_CEDENTE_AVALISTA, 0) AS X_CEDENTE_AVALISTA,");
            stbInsertImpressaoNotaFiscal.AppendLine("        TBL_FINANCEIRO_BOLETOS_CONVENIOS.NR_PREFIXO_BANCO_CORRESPONDENTE,");
            // Carteira and surcharge are always written as zero.
            stbInsertImpressaoNotaFiscal.AppendLine("        0 AS NR_CARTEIRA,");
            stbInsertImpressaoNotaFiscal.AppendLine("        0 AS VL_ACREC_BOLETO");
            stbInsertImpressaoNotaFiscal.AppendLine("FROM TBL_FINANCEIRO_CARTEIRA AS TBL_FINANCEIRO_CARTEIRA_1 WITH(NOLOCK)");
            // These joins use SQL Server's nested syntax: the ON clauses for this join and the
            // next one appear later, on the ENTIDADES_2 join and the CIDADES_3 join respectively.
            stbInsertImpressaoNotaFiscal.AppendLine("RIGHT OUTER JOIN TBL_ENDERECO_CIDADES AS TBL_ENDERECO_CIDADES_2 WITH(NOLOCK)");
            stbInsertImpressaoNotaFiscal.AppendLine("INNER JOIN TBL_FINANCEIRO_CARTEIRA WITH(NOLOCK)");
            stbInsertImpressaoNotaFiscal.AppendLine("INNER JOIN TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS WITH(NOLOCK)");
            stbInsertImpressaoNotaFiscal.AppendLine("INNER JOIN TBL_FINANCEIRO_TITULOS_ARECEBER WITH(NOLOCK) ON TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.CD_LANCAMENTO = TBL_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO");
            stbInsertImpressaoNotaFiscal.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS WITH(NOLOCK) ON TBL_FINANCEIRO_TITULOS_ARECEBER.CD_FILIAL = TBL_EMPRESAS_FILIAIS.CD_FILIAL AND TBL_FINANCEIRO_TITULOS_ARECEBER.CD_EMPRESA = TBL_EMPRESAS_FILIAIS.CD_EMPRESA");
            stbInsertImpressaoNotaFiscal.AppendLine("INNER JOIN TBL_ENTIDADES WITH(NOLOCK) ON TBL_FINANCEIRO_TITULOS_ARECEBER.CD_CLIENTE = TBL_ENTIDADES.CD_ENTIDADE");
            stbInsertImpressaoNotaFiscal.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES AS TBL_ENDERECO_CIDADES_3 WITH(NOLOCK) ON TBL_ENTIDADES.CD_CIDADE = TBL_ENDERECO_CIDADES_3.CD_CIDADE ON TBL_FINANCEIRO_CARTEIRA.CD_CARTEIRA = TBL_FINANCEIRO_TITULOS_ARECEBER.CD_CARTEIRA");
            stbInsertImpressaoNotaFiscal.AppendLine("INNER JOIN TBL_ENTIDADES AS TBL_ENTIDADES_2 WITH(NOLOCK) ON TBL_EMPRESAS_FILIAIS.CD_ENTIDADE = TBL_ENTIDADES_2.CD_ENTIDADE ON TBL_ENDERECO_CIDADES_2.CD_CIDADE = TBL_ENTIDADES_2.CD_CIDADE");
            stbInsertImpressaoNotaFiscal.AppendLine("LEFT OUTER JOIN TBL_FINANCEIRO_BOLETOS_CONVENIOS WITH(NOLOCK) ON TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.CD_CONVENIO = TBL_FINANCEIRO_BOLETOS_CONVENIOS.CD_CONVENIO");
            stbInsertImpressaoNotaFiscal.AppendLine("LEFT OUTER JOIN TBL_ENTIDADES AS TBL_ENTIDADES_1 WITH(NOLOCK) ON TBL_FINANCEIRO_TITULOS_ARECEBER.CD_AVALISTA = TBL_ENTIDADES_1.CD_ENTIDADE");
            // The trailing ON clause belongs to the first table, CARTEIRA_1, and joins it by the
            // installment's carteira.
            stbInsertImpressaoNotaFiscal.AppendLine("LEFT OUTER JOIN TBL_ENTIDADES AS TBL_ENTIDADES_3 WITH(NOLOCK) ON TBL_FINANCEIRO_TITULOS_ARECEBER.CD_VENDEDOR = TBL_ENTIDADES_3.CD_ENTIDADE ON TBL_FINANCEIRO_CARTEIRA_1.CD_CARTEIRA = TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.CD_CARTEIRA");
            stbInsertImpressaoNotaFiscal.AppendLine("LEFT OUTER JOIN TBL_ENDERECO_CIDADES AS TBL_ENDERECO_CIDADES_1 WITH(NOLOCK) ON TBL_ENTIDADES.CD_CIDADE_COBRANCA = TBL_ENDERECO_CIDADES_1.CD_CIDADE");
            // cdLancamento is an int, so only digits can enter the statement.
            stbInsertImpressaoNotaFiscal.AppendLine($"WHERE (CD_NOTA_FATURAMENTO = {cdLancamento})");

            return stbInsertImpressaoNotaFiscal.ToString();
        }
    }
}
