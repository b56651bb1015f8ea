/*
 * Drives an LGPD data-lookup screen. It owns three child view models and relays their events: the
 * entity (CPF) input, shown through Consulta, and the results and history grids, either of which
 * is shown through Grid. A search loads the results for the entered CPF, and the two border-colour
 * properties mark which grid is showing. Most actions on the results (revoking consent,
 * anonymising, deleting, exporting) work on the rows marked Selecionado whose Detalhe is not
 * empty, then reload the search. Confirmations and long-running work go through the base class's
 * ExecutarProcessoValidacoes and DefinirProcesso, and each edit of Pesquisar re-runs the search
 * and filters the grid by text.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.BD.Tabelas.LGPD;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.Tecnologia.Entidades;
using Mivorio.Empresarial.Entities.LGPD.Eventos;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.Utilitarios;
using System;
using Mivorio.Empresarial.BD.Tabelas;
using ToastNotifications.Messages;

namespace Mivorio.Empresarial.Design.ViewModels.ConsultaDadosLgpd
{
    public class ConsultaDadosLgpdViewModel : ConsultaDadosLgpdBase
    {
        #region	Propriedades
        /// <summary>
        /// Border colours for the two tab-like panels: orange marks the grid currently shown in
        /// Grid and grey marks the other one, as set in the constructor and in OcultarGrid calls.
        /// </summary>
        private const string _colorGrey = "#D3D3D3";
        private const string _colorOrange = "#FA5A23";

        /// <summary>
        /// Backs MudarBordaResultado, the border colour of the results panel.
        /// </summary>
        private string _mudarBorda { get; set; }
        private string _mudarBordaHistorico { get; set; }
        /// <summary>
        /// Child view models are created once in the constructor and reused for the lifetime of
        /// this screen, so their data persists between tab switches.
        /// </summary>
        private readonly ConsultaDadosLgpdResultadoViewModel _consultaDadosResultado;
        private readonly ConsultaDadosLgpdEntidadeViewModel _consultaEntidade;
        private readonly ConsultaDadosLgpdHistoricoViewModel _consultaHistorico;
        private string _pesquisar;
        private object _grid { get; set; }
        private object _consulta { get; set; }

        #endregion
        #region	Metodos

        /// <summary>
        /// Raised with an entity code when the results grid asks to edit a row, letting the hosting
        /// screen open the entity's own form.
        /// </summary>
        public delegate void ChamarTelaEventHandler(int codigoEntidade);

        public event ChamarTelaEventHandler EventoChamarTela;

        /// <summary>
        /// Fired by the Pesquisar setter and handled by PesquisarGrid, so every text change
        /// triggers a reload and filter.
        /// </summary>
        public delegate void BuscarElementoEventHandler();
        public event BuscarElementoEventHandler BuscarElementoEvento;

        /// <summary>
        /// Search text bound to the view; setting it immediately runs PesquisarGrid through
        /// BuscarElementoEvento, so each keystroke queries the results again.
        /// </summary>
        public string Pesquisar
        {
            get { return _pesquisar; }
            set
            {
                _pesquisar = value;
                NotifyOfPropertyChange(() => _pesquisar);
                BuscarElementoEvento?.Invoke();
            }
        }

        public object Consulta
        {
            get { return _consulta; }
            set
            {
                _consulta = value;
                NotifyOfPropertyChange(() => Consulta);
            }
        }
        public object Grid
        {
            get { return _grid; }
            set
            {
                _grid = value;
                NotifyOfPropertyChange(() => Grid);
            }
        }
        public string MudarBordaHistorico
        {
            get { return _mudarBordaHistorico; }
            set
            {
                _mudarBordaHistorico = value;
                NotifyOfPropertyChange(() => MudarBordaHistorico);
            }
        }

        public string MudarBordaResultado
        {
            get { return _mudarBorda; }
            set
            {
                _mudarBorda = value;
                NotifyOfPropertyChange(() => MudarBordaResultado);
            }
        }

        /// <summary>
        /// Wires child events before first use: edit requests from the results grid go out through
        /// EventoChamarTela, refresh requests rerun Buscar, and CPF changes in the entity panel
        /// reload the results directly. Starts with the results grid visible (results border
        /// orange, history grey).
        /// </summary>
        public ConsultaDadosLgpdViewModel()
        {
            _consultaDadosResultado = new ConsultaDadosLgpdResultadoViewModel();
            _consultaDadosResultado.EventoEditar += ChamarTela;
            _consultaDadosResultado.EventoAtualizar += Atualizar;
            _consultaEntidade = new ConsultaDadosLgpdEntidadeViewModel();
            _consultaHistorico = new ConsultaDadosLgpdHistoricoViewModel();
            Grid = _consultaDadosResultado;
            Consulta = _consultaEntidade;
            MudarBordaHistorico = _colorGrey;
            MudarBordaResultado = _colorOrange;
            _consultaEntidade.EventoAtualizarGrid += AtualizarGrid;
            BuscarElementoEvento += PesquisarGrid;
        }


        /// <summary>
        /// Offers a three-button choice (Anonimizar, Excluir, Cancelar) for the selected rows that
        /// carry a Detalhe. The first callback anonymises and the second deletes, and each then
        /// reruns the search so the grid reflects the change; the third slot is null.
        /// </summary>
        public void RevogarConsentimento()
        {
            // No loaded results means there is nothing to act on, so the dialog is never shown.
            if (_consultaDadosResultado._dadosGridEntidades == null || _consultaDadosResultado._dadosGridEntidades?.Count <= 0)
                return;

            var mensagem = "Atenção esta ação é irreversível.\rDeseja continuar?";
            var mensagemNaoPodeExecutarPorObrigacaoLegal = "Esta ação não pode ser executada.\rExistem obrigações legais vinculadas a esta informação!";
            var lstDadosGridEntidades = _consultaDadosResultado
                ._dadosGridEntidades.Where(x => x.Selecionado && x.Detalhe != string.Empty)
                .ToList();
            ExecutarProcessoValidacoes(lstDadosGridEntidades, mensagem, mensagemNaoPodeExecutarPorObrigacaoLegal,
                (x) =>
                {
                    AnonimizarClickExcluir(x);
                    Atualizar();
                }, (x) =>
                {
                    ExclucaoDados(x);
                    Atualizar();
                }, null, true,
                new string[] { "Anonimizar", "Excluir", "Cancelar" });
        }

        /// <summary>
        /// Reloads the result rows for the CPF reported by the entity panel without switching Grid
        /// or changing the border colours, unlike Buscar.
        /// </summary>
        private void AtualizarGrid(string Cpf)
        {
            _consultaDadosResultado
                .BuscarDadosGrid(Cpf);
        }

        /// <summary>
        /// Only runs when the entity CPF is not an empty string; it loads the results, highlights
        /// the results border and puts the results grid back in Grid, so a refresh from the history
        /// tab returns to results.
        /// </summary>
        public void Buscar()
        {
            if (_consultaEntidade.Cpf != "")
            {
                _consultaDadosResultado
                    .BuscarDadosGrid(_consultaEntidade.Cpf);
                OcultarGrid(_colorGrey, _colorOrange);
                Grid = _consultaDadosResultado;
            }
        }
        /// <summary>
        /// Empties the visible results and the CPF input.
        /// </summary>
        public void Limpar()
        {
            _consultaDadosResultado.Resultados.Clear();
            _consultaEntidade.Cpf = "";
        }
        public void ResultadoBusca()
        {
            Grid = _consultaDadosResultado;
            OcultarGrid(_colorGrey, _colorOrange);
        }
        /// <summary>
        /// Switches to the history grid and highlights its border, then loads history for the
        /// CodigoEntidade of the first result row; with no results the history keeps whatever it
        /// held before.
        /// </summary>
        public void Historico()
        {
            Grid = _consultaHistorico;
            OcultarGrid(_colorOrange, _colorGrey);
            if (_consultaDadosResultado._dadosGridEntidades != null && _consultaDadosResultado._dadosGridEntidades.Count > 0)
                _consultaHistorico.BuscarHistorico(_consultaDadosResultado._dadosGridEntidades.FirstOrDefault().CodigoEntidade);
        }
        /// <summary>
        /// The first colour goes to the history border and the second to the results border; e.g.
        /// OcultarGrid(_colorOrange, _colorGrey) highlights history.
        /// </summary>
        public void OcultarGrid(string colorPrimary, string colorSecond)
        {
            MudarBordaHistorico = colorPrimary;
            MudarBordaResultado = colorSecond;
        }
        /// <summary>
        /// Refresh callback used after every destructive action; it simply repeats Buscar with the
        /// current CPF.
        /// </summary>
        public void Atualizar()
        {
            Buscar();
        }
        /// <summary>
        /// Same selection and guard as RevogarConsentimento, but only the second callback slot is
        /// supplied (anonymise, then refresh), with the flag false and no custom button labels.
        /// </summary>
        public void AnonimizarDados()
        {
            if (_consultaDadosResultado._dadosGridEntidades == null || _consultaDadosResultado._dadosGridEntidades?.Count <= 0)
                return;

            var mensagem = "Atenção esta ação é irreversível. \rDeseja realmente anonimizar estes dados?";
            var mensagemNaoPodeExecutarPorObrigacaoLegal = "Esta ação não pode ser executada. \rExistem obrigações legais vinculadas a esta informação!";

            var lstDadosGridEntidades = _consultaDadosResultado
                ._dadosGridEntidades.Where(x => x.Selecionado && x.Detalhe != string.Empty)
                .ToList();
            ExecutarProcessoValidacoes(lstDadosGridEntidades, mensagem, mensagemNaoPodeExecutarPorObrigacaoLegal, null,

            (x) =>
            {
                AnonimizacaoDados(x);
                Atualizar();
            }, null, false, null);
        }

        /// <summary>
        /// Delete-only counterpart of AnonimizarDados: the second callback deletes the selected
        /// rows with a Detalhe and then refreshes the search.
        /// </summary>
        public void ExcluirDados()
        {
            if (_consultaDadosResultado._dadosGridEntidades == null || _consultaDadosResultado._dadosGridEntidades?.Count <= 0)
                return;

            var mensagem = "Atenção esta ação é irreversível.\rDeseja realmente excluir estes dados?";
            var mensagemNaoPodeExecutarPorObrigacaoLegal = "Esta ação não pode ser executada.\rExistem obrigações legais vinculadas a esta informação!";
            var lstDadosGridEntidades = _consultaDadosResultado
                ._dadosGridEntidades.Where(x => x.Selecionado && x.Detalhe != string.Empty)
                .ToList();
            ExecutarProcessoValidacoes(lstDadosGridEntidades, mensagem,
                mensagemNaoPodeExecutarPorObrigacaoLegal, null
                , (x) =>
                {
                    ExclucaoDados(x);
                    Atualizar();
                }, null, false, null);
        }

        /// <summary>
        /// Blocking is carried out as anonymisation; it has no separate path.
        /// </summary>
        public void BloquearDados()
        {
            AnonimizarDados();
        }

        /// <summary>
        /// Opens a modal dialog listing every entity from the search service so third parties can
        /// be picked. It passes all rows marked Selecionado, regardless of Detalhe, with the flag
        /// true. This assumes results were loaded, since the row list is read without a null check.
        /// </summary>
        public void AdicionarTerceiros()
        {
            var pesquisa = new PesquisaTerceirosLgpdViewModel("Codigo",
                _consultaDadosResultado._dadosGridEntidades.Where(x => x.Selecionado).ToList(), true)
            {
                TituloJanela = "Pesquisa de Terceiros LGPD",
                ModoSelecao = "Extended"
            };

            // Column definitions map a header, a bound property name and a width; the empty-header
            // column of width 50 holds the selection checkbox.
            pesquisa.AdicionarRegistros(new List<ColunaGenerica>()
            {
                new ColunaGenerica() { Cabecalho = "", NomePropriedade = "Selecionar", LaguraColuna = 50 },
                new ColunaGenerica() { Cabecalho = "Código", NomePropriedade = "Codigo", LaguraColuna = 120 },
                new ColunaGenerica() { Cabecalho = "CPF/CNPJ", NomePropriedade = "NumeroCPFCNPJ", LaguraColuna = 200 },
                new ColunaGenerica() { Cabecalho = "Terceiro", NomePropriedade = "NomeFantasia", LaguraColuna = 800 }
            }, _buscarEntidadeServico.BuscarTodasEntidades());

            var windowManager = new WindowManager();
            windowManager.ShowDialog(pesquisa);
        }
        /// <summary>
        /// Looks up the entity behind the typed CPF and opens the same dialog with the flag false,
        /// listing only the third parties already linked to that entity's Codigo.
        /// </summary>
        public void RemoverTerceiros()
        {
            // Dots and hyphens are removed before the lookup, e.g. "123.456.789-00" becomes
            // "12345678900"; no other characters are stripped.
            var entidade = _buscarEntidadeServico.BuscarEntidadePorCpfCnpj(_consultaEntidade.Cpf.Replace(".", "").Replace("-", ""));

            if (entidade == null)
            {
                // The warning toast is raised through the application dispatcher so it is shown on
                // the UI thread.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    ToastNotifications.Messages.WarningExtensions.ShowWarning(Notificador.ObterInstancia,
                        "Entidade não encontrada!");
                });
                return;
            }

            var pesquisa = new PesquisaTerceirosLgpdViewModel("Codigo",
                _consultaDadosResultado._dadosGridEntidades.Where(x => x.Selecionado).ToList(), false)
            {
                TituloJanela = "Terceiros Relacionados à Entidade",
                ModoSelecao = "Extended"
            };

            pesquisa.AdicionarRegistros(new List<ColunaGenerica>()
            {
                new ColunaGenerica() { Cabecalho = "", NomePropriedade = "Selecionar", LaguraColuna = 50 },
                new ColunaGenerica() { Cabecalho = "Código", NomePropriedade = "Codigo", LaguraColuna = 120 },
                new ColunaGenerica() { Cabecalho = "CPF/CNPJ", NomePropriedade = "NumeroCPFCNPJ", LaguraColuna = 200 },
                new ColunaGenerica() { Cabecalho = "Terceiro", NomePropriedade = "NomeFantasia", LaguraColuna = 800 }
            }, BuscarTerceiroVinculado(entidade.Codigo));

            var windowManager = new WindowManager();
            windowManager.ShowDialog(pesquisa);
        }

        /// <summary>
        /// Handler for the results grid's EventoEditar; it forwards the code unchanged to any
        /// subscriber of EventoChamarTela.
        /// </summary>
        public void ChamarTela(int codigoEntidade)
        {
            EventoChamarTela?.Invoke(codigoEntidade);
        }

        #region Download arquivo

        /// <summary>
        /// Exports the selected rows with a Detalhe, or every loaded row when none qualify. It
        /// writes DadosClienteLgpd into the application base directory, leaving out the listed
        /// internal columns. The success toast is shown once DefinirProcesso returns and names the
        /// expected file path.
        /// </summary>
        public void GerarPdf()
        {
            if (_consultaDadosResultado._dadosGridEntidades == null || _consultaDadosResultado._dadosGridEntidades?.Count <= 0)
                return;

            var selecionados = _consultaDadosResultado
                ._dadosGridEntidades.Where(x => x.Selecionado && x.Detalhe != string.Empty)
                .ToList();

            DefinirProcesso(() =>
            {
                UtilitarioPdf.GerarPdf(selecionados.Count > 0 ? selecionados : _consultaDadosResultado._dadosGridEntidades,
                    "DadosClienteLgpd", AppDomain.CurrentDomain.BaseDirectory ?? "", true,
                    new[] { "CodigoEntidade", "Selecionado", "CampoTabela", "Tabela", "TipoDado", "Obrigatorio", "EntidadeTerceiros"});
            }, "Gerando Arquivo...");
            SuccessExtensions.ShowSuccess(Notificador.ObterInstancia, "Arquivo gerado no caminho " + AppDomain.CurrentDomain.BaseDirectory + "DadosClienteLgpd.pdf");

        }
        /// <summary>
        /// Same row choice and excluded columns as GerarPdf, written as an XLSX file. Any exception
        /// that reaches this method is shown as an error toast with its message instead of
        /// propagating.
        /// </summary>
        public void GerarXls()
        {
            try
            {
                if (_consultaDadosResultado._dadosGridEntidades == null || _consultaDadosResultado._dadosGridEntidades?.Count <= 0)
                    return;

                var selecionados = _consultaDadosResultado
                    ._dadosGridEntidades.Where(x => x.Selecionado && x.Detalhe != string.Empty)
                    .ToList();

                DefinirProcesso(() =>
                {
                    UtilitarioExcel.GerarXlsx(
                        selecionados.Count > 0 ? selecionados : _consultaDadosResultado._dadosGridEntidades,
                        "DadosClienteLgpd", AppDomain.CurrentDomain.BaseDirectory ?? "", new[] { "CodigoEntidade", "Selecionado", "CampoTabela", "Tabela", "TipoDado", "Obrigatorio", "EntidadeTerceiros" });
                }, "Gerando Arquivo...");
                SuccessExtensions.ShowSuccess(Notificador.ObterInstancia, "Arquivo gerado no caminho " + AppDomain.CurrentDomain.BaseDirectory + "DadosClienteLgpd.xlsx");
            }
            catch (Exception e)
            {
                ErrorExtensions.ShowError(Notificador.ObterInstancia, e.Message);
            }
        }

        /// <summary>
        /// Content generator handed to UtilitarioZip.ZiparArquivos: writes the PDF (flag false) and
        /// the XLSX, with no column exclusions, into a DadosClienteLgpd folder under the base
        /// directory. It has no empty check of its own; GerarZip checks the row list before this
        /// runs.
        /// </summary>
        void GerarArquivosZip()
        {
            try
            {
                var selecionados = _consultaDadosResultado
                    ._dadosGridEntidades.Where(x => x.Selecionado && x.Detalhe != string.Empty)
                    .ToList();

                UtilitarioPdf.GerarPdf(selecionados.Count > 0 ? selecionados : _consultaDadosResultado._dadosGridEntidades,
                    "DadosClienteLgpd", AppDomain.CurrentDomain.BaseDirectory+"\\DadosClienteLgpd", false,
                    new[] { "CodigoEntidade", "Selecionado", "CampoTabela", "Tabela", "TipoDado", "Obrigatorio", "EntidadeTerceiros" });
                UtilitarioExcel.GerarXlsx(selecionados.Count > 0 ? selecionados : _consultaDadosResultado._dadosGridEntidades,
                    "DadosClienteLgpd", AppDomain.CurrentDomain.BaseDirectory + "\\DadosClienteLgpd", null);
            }
            catch (Exception e)
            {
                ErrorExtensions.ShowError(Notificador.ObterInstancia, e.Message);
            }
        }
        
        /// <summary>
        /// Returns early when no rows are loaded. Otherwise it asks UtilitarioZip to run
        /// GerarArquivosZip and package the DadosClienteLgpd output as DadosClienteLgpdCompactado
        /// in the base directory, all inside DefinirProcesso.
        /// </summary>
        public void GerarZip()
        {

            if (_consultaDadosResultado._dadosGridEntidades == null || _consultaDadosResultado._dadosGridEntidades?.Count <= 0)
                return;
            DefinirProcesso(() =>
            {
                UtilitarioZip.ZiparArquivos(GerarArquivosZip, "DadosClienteLgpd", "DadosClienteLgpdCompactado",
                    AppDomain.CurrentDomain.BaseDirectory ?? "");
            }, "Gerando Arquivo...");
            SuccessExtensions.ShowSuccess(Notificador.ObterInstancia, "Arquivo gerado no caminho " + AppDomain.CurrentDomain.BaseDirectory + "DadosClienteLgpdCompactado.zip");

        }


        /// <summary>
        /// Exports the loaded history to DadosClienteLgpdHistorico.pdf, without its Codigo and
        /// CodigoEntidade columns, and does nothing when the history list is empty.
        /// </summary>
        public void GerarPdfHistorico()
        {
            if (_consultaHistorico.Historico.ToList().Count <= 0)
                return;
            DefinirProcesso(() =>
            {
                UtilitarioPdf.GerarPdf(_consultaHistorico.Historico.ToList(),
                    "DadosClienteLgpdHistorico", AppDomain.CurrentDomain.BaseDirectory ?? "", true,
                    new[] { "Codigo", "CodigoEntidade" });
            }, "Gerando Arquivo...");
            SuccessExtensions.ShowSuccess(Notificador.ObterInstancia, "Arquivo gerado no caminho " + AppDomain.CurrentDomain.BaseDirectory + "DadosClienteLgpdHistorico.pdf");
        }

        #endregion

        /// <summary>
        /// Uses the validation dialog as a format picker with the buttons PDF, XLSX and .ZIP. Only
        /// the first result row is passed for validation, while each callback ignores it and lets
        /// the chosen export pick its own rows from the current selection.
        /// </summary>
        public void Portabilidade()
        {
            if (_consultaDadosResultado._dadosGridEntidades == null || _consultaDadosResultado._dadosGridEntidades?.Count <= 0)
                return;

            var mensagem = "Gerar Arquivo?";

            var mensagemNaoPodeExecutarPorObrigacaoLegal = "Esta ação não pode ser executada.\rExistem obrigações legais vinculadas a esta informação!";

            ExecutarProcessoValidacoes(new List<DadosGridEntidade>() { _consultaDadosResultado._dadosGridEntidades.FirstOrDefault() }, mensagem, mensagemNaoPodeExecutarPorObrigacaoLegal,
                (x) =>
                {
                    GerarPdf();
                },

                (x) =>
                {
                    GerarXls();
                },
                
                (x) =>
                {
                    GerarZip();
                }, true, new string[] { "PDF", "XLSX", ".ZIP"  });
        }

        /// <summary>
        /// Reloads the full results first, so each filter starts from fresh data rather than an
        /// earlier filtered list. It then keeps the rows whose Dado contains the search text,
        /// ignoring case; e.g. "ana" matches "MARIANA". When nothing matches, the unfiltered
        /// results stay visible, and empty or null text matches every row.
        /// </summary>
        public void PesquisarGrid()
        {
            Buscar();
            var registros =
                _consultaDadosResultado.Resultados.Where(x => x.Dado.ToUpper().Contains((_pesquisar ?? string.Empty).ToUpper())).ToList();
            if (registros.Count > 0)
            {    
                _consultaDadosResultado.Resultados.Clear();
                _consultaDadosResultado.Resultados.AddRange(registros);
            }
        }

        /// <summary>
        /// Button action that runs the same reload and filter as editing Pesquisar.
        /// </summary>
        public void BotaoPesquisar()
        {
            PesquisarGrid();
        }
        #endregion
    }
}
