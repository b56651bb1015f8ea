/*
 * Shows third-party records in a WPF grid that is paged, can be filtered, and has check boxes, and
 * links or unlinks them against LGPD entities. A caller builds it with a key property name, a list
 * of entities and an adding flag, then calls AdicionarRegistros to supply the record type, columns
 * and items. Changes to the filter text, grid height or window state flow through Pesquisar, then
 * AtualizarQuantidadeRegistros, then CarregarRegistros, which rebuilds the Registros view for one
 * page. Checked rows are remembered across pages in _itensMarcados, keyed by each record's key
 * value. MarcarRegistros gathers them before every page swap and on close or save, and
 * BuscarItensSelecionados returns them.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.Tecnologia.Entidades;
using Mivorio.Empresarial.Design.Tecnologia.Views;
using Mivorio.Empresarial.Design.ViewModels.ConsultaDados;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Mivorio.Empresarial.BD.Tabelas.LGPD;
using Mivorio.Empresarial.Utilitarios;

namespace Mivorio.Empresarial.Design.ViewModels.ConsultaDadosLgpd
{
    public class PesquisaTerceirosLgpdViewModel : ConsultaDadosLgpdBase
    {
        private ObservableCollection<int> _contadorPaginas;
        private ObservableCollection<string> _filtrosGrid;
        private ObservableCollection<string> _tipoFiltro;
        private int _filtroSelecionado;
        private string _filtroPrincipal;
        private DataRowView _itemSelecionado;
        private string _textoFiltro;
        private string _tituloJanela;
        private string _modoSelecao;
        private int _paginaSelecionada;
        /// <summary>
        /// Key values (the _filtroPrincipal property, converted to int) of checked records, kept
        /// across page changes and filters.
        /// </summary>
        private List<int> _itensMarcados;
        private int _tipoFiltroSelecionado;
        private WindowState _estadoJanela;
        private double _alturaTela;
        private Type _tipagemRegistros;
        /// <summary>
        /// All records handed to AdicionarRegistros, held as dynamic so Selecionar and Codigo are
        /// resolved at run time.
        /// </summary>
        private readonly List<dynamic> _itensGrid;
        /// <summary>
        /// The filtered subset that paging works on; it is the same list as _itensGrid when the
        /// filter text is empty.
        /// </summary>
        private List<dynamic> _itensGridPesquisados;
        /// <summary>
        /// Maps each column header to its property name, so Pesquisar can turn the chosen filter
        /// header into a property; a repeated header makes Add throw.
        /// </summary>
        private readonly Dictionary<string, string> _propriedadesGrid;
        private DataView _registros;
        /// <summary>
        /// Rows per page, derived from the grid height in AtualizarQuantidadeRegistros.
        /// </summary>
        private int _quantidadeRegistros;
        private double _tamanhoTelaCheia;
        private bool _selecionar;
        private List<string> _filtrosPropriedades;
        private readonly ConsultaDadosLgpdResultadoViewModel _consultaDadosResultado;
        private List<DadosGridEntidade> _dadosGridEntidades;
        private bool _adicionando;

        #region Comandos

        public ComandosDelegados<DataRowView> MouseDuploClickComando { get; private set; }

        public ComandosDelegados<DataRowView> SelecionarComando { get; private set; }

        #endregion

        #region Propriedades

        public ObservableCollection<int> ContadorPaginas
        {
            get => _contadorPaginas;
            set
            {
                _contadorPaginas = value;
                NotifyOfPropertyChange(() => ContadorPaginas);
            }
        }

        public ObservableCollection<string> FiltrosGrid
        {
            get => _filtrosGrid;
            set
            {
                _filtrosGrid = value;
                NotifyOfPropertyChange(() => FiltrosGrid);
            }
        }

        public ObservableCollection<string> TipoFiltro
        {
            get => _tipoFiltro;
            set
            {
                _tipoFiltro = value;
                // Notifies FiltrosGrid rather than TipoFiltro, so a binding to TipoFiltro is not
                // told when it is replaced.
                NotifyOfPropertyChange(() => FiltrosGrid);
            }
        }

        public string ModoSelecao
        {
            get => _modoSelecao;
            set
            {
                _modoSelecao = value;
                NotifyOfPropertyChange(() => ModoSelecao);
            }
        }

        public bool Selecionar
        {
            get => _selecionar;
            set
            {
                _selecionar = value;
                NotifyOfPropertyChange(() => Selecionar);
            }
        }

        public int PaginaSelecionada
        {
            get => _paginaSelecionada;
            set
            {
                _paginaSelecionada = value;
                NotifyOfPropertyChange(() => PaginaSelecionada);
                // Every page change, including the arrow buttons and the reset to 0 after
                // resizing, reloads the visible page straight away.
                CarregarRegistros();
            }
        }

        public int FiltroSelecionado
        {
            get => _filtroSelecionado;
            set
            {
                _filtroSelecionado = value;
                NotifyOfPropertyChange(() => FiltroSelecionado);
            }
        }

        public int TipoFiltroSelecionado
        {
            get => _tipoFiltroSelecionado;
            set
            {
                _tipoFiltroSelecionado = value;
                NotifyOfPropertyChange(() => TipoFiltroSelecionado);
            }
        }

        public string TextoFiltro
        {
            get => _textoFiltro;
            set
            {
                _textoFiltro = value;
                NotifyOfPropertyChange(() => TextoFiltro);
                // Filters on every change to the text, so typing re-pages the grid as each key is
                // pressed.
                Pesquisar();
            }
        }

        public double AlturaTela
        {
            get => _alturaTela;
            set
            {
                _alturaTela = value;
                // Page size is recomputed before the change is announced.
                AtualizarQuantidadeRegistros(value);
                NotifyOfPropertyChange(() => AlturaTela);
            }
        }

        public DataView Registros
        {
            get => _registros;
            set
            {
                _registros = value;
                NotifyOfPropertyChange(() => Registros);
            }
        }

        public WindowState EstadoJanela
        {
            get => _estadoJanela;
            set
            {
                _estadoJanela = value;
                NotifyOfPropertyChange(() => EstadoJanela);
                // Page size depends on the window state (Maximized forces the 20.5 row height), so
                // it is recomputed with the current height.
                AtualizarQuantidadeRegistros(AlturaTela);
            }
        }

        public string TituloJanela
        {
            get => _tituloJanela;
            set
            {
                _tituloJanela = value;
                NotifyOfPropertyChange(() => TituloJanela);
            }
        }

        public ObservableCollection<DataGridColumn> Colunas { get; private set; }
        #endregion

        #region Construtores

        public PesquisaTerceirosLgpdViewModel(string filtroPrincipal, List<DadosGridEntidade> dadosGridEntidades, bool adicionando)
        {
            Colunas = new ObservableCollection<DataGridColumn>();
            _contadorPaginas = new ObservableCollection<int>();
            _filtrosGrid = new ObservableCollection<string>();
            _tipoFiltro = new ObservableCollection<string>();
            _propriedadesGrid = new Dictionary<string, string>();
            _itensMarcados = new List<int>();
            _itensGrid = new List<dynamic>();
            _itensGridPesquisados = new List<dynamic>();
            _filtrosPropriedades = new List<string>();

            // The order matters: index 0 ("Igual") is the exact match in Pesquisar, and any other
            // index does a substring match.
            _tipoFiltro.Add("Igual");
            _tipoFiltro.Add("Contendo");
            // Runs the setter, but paging returns early here because no record type has been set
            // yet.
            EstadoJanela = WindowState.Maximized;
            SelecionarComando = new ComandosDelegados<DataRowView>(SelecionarEvento);
            _consultaDadosResultado = new ConsultaDadosLgpdResultadoViewModel();
            _dadosGridEntidades = dadosGridEntidades;
            _filtroPrincipal = filtroPrincipal;
            _adicionando = adicionando;
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Copies the check-box state of the page now shown into _itensMarcados; it must run before
        /// Registros is replaced, because edits exist only in the current DataView's table.
        /// Unchecked rows are removed only when _adicionando is true, so in the other mode a mark,
        /// once set, stays. Nothing happens when no page is loaded or no key property is set.
        /// </summary>
        private void MarcarRegistros()
        {
            if (_registros != null && !string.IsNullOrEmpty(_filtroPrincipal))
            {
                foreach (DataRow item in _registros.Table.AsEnumerable())
                {
                    if (Convert.ToBoolean(item["Selecionar"]) && !_itensMarcados.Contains(Convert.ToInt32(item[_filtroPrincipal])))
                    {
                        _itensMarcados.Add(Convert.ToInt32(item[_filtroPrincipal]));
                    }
                    else if (!Convert.ToBoolean(item["Selecionar"]) && _itensMarcados.Contains(Convert.ToInt32(item[_filtroPrincipal])) && _adicionando)
                    {
                        _itensMarcados.Remove(Convert.ToInt32(item[_filtroPrincipal]));
                    }
                }
            }
        }

        private void CarregarRegistros()
        {
            // Saves the marks of the outgoing page first, so they are not lost when Registros is
            // rebuilt.
            MarcarRegistros();

            // Page p covers items p*n to p*n+n-1 of the filtered list; with n=20, page 2 gives
            // items 40 to 59.
            var itensGrid = _itensGridPesquisados.Skip(PaginaSelecionada * _quantidadeRegistros).Take(_quantidadeRegistros).ToList();

            // An empty slice (past the end, or n=0) leaves the previous Registros in place.
            if (itensGrid.Count > 0)
            {
                if (!string.IsNullOrEmpty(_filtroPrincipal))
                {
                    // Check flags are reset and then set again from _itensMarcados, so each page
                    // shows the marks kept across pages rather than stale flags on the shared
                    // objects.
                    itensGrid.ForEach(x => x.Selecionar = false);

                    foreach (var item in itensGrid.Where(x => _itensMarcados.Contains(Convert.ToInt32(_tipagemRegistros.ObtemPropriedade(_filtroPrincipal).GetValue(x)))))
                    {
                        item.Selecionar = true;
                    }
                }

                Registros = UtilitarioObjeto.ConstruirDataTable(itensGrid, _tipagemRegistros, _filtrosPropriedades).DefaultView;

                // When not adding, every record shown is marked by its Codigo, so all loaded
                // records count as selected unless unchecked.
                if (!_adicionando)
                {
                    for (int i = 0; i < itensGrid.Count; i++)
                    {
                        _itensMarcados.Add(itensGrid[i].Codigo);
                    }
                }
            }
        }

        /// <summary>
        /// Works out how many rows fit in the given grid height and rebuilds the page list. Heights
        /// of zero or less, NaN, or a call before AdicionarRegistros change nothing.
        /// </summary>
        private void AtualizarQuantidadeRegistros(double alturaGrid)
        {
            if (alturaGrid <= 0 || alturaGrid.ToString().Equals("NaN") || _tipagemRegistros == null)
            {
                return;
            }

            // Keeps the largest height seen so far.
            _tamanhoTelaCheia = alturaGrid > _tamanhoTelaCheia ? alturaGrid : _tamanhoTelaCheia;

            // Example: a height of 410 that is not maximized uses 20.5, giving 20 rows; 900 not
            // maximized uses 20.1, giving 44 rows; a height under 363 always divides by 22, so 300
            // gives 13 rows.
            double tamanhoLinha = (alturaGrid >= 363 && alturaGrid < 800) || EstadoJanela == WindowState.Maximized ? 20.5 : 20.1;

            _quantidadeRegistros = (int)(alturaGrid / (alturaGrid < 363 ? 22 : tamanhoLinha));

            ContadorPaginas.Clear();
            // A height under 22 gives 0 rows per page, so the divisor falls back to 1 to avoid
            // dividing by zero.
            var divisor = _quantidadeRegistros == 0 ? 1 : _quantidadeRegistros;
            var paginasRestantes = _itensGridPesquisados.Count % divisor > 0 ? 1 : 0;
            // Rounds up: 45 records at 20 per page gives 2 full pages plus 1 for the remainder, so
            // 3 pages.
            var qtdPaginas = (_itensGridPesquisados.Count / divisor) + paginasRestantes;

            ContadorPaginas = new ObservableCollection<int>(Enumerable.Range(1, qtdPaginas));
            // Through the setter this already reloads page 0, so the next line loads it a second
            // time.
            PaginaSelecionada = 0;
            CarregarRegistros();
        }

        public void AvancarPagina()
        {
            // Stops at the last page, whose index is ContadorPaginas.Count - 1.
            if (PaginaSelecionada < (ContadorPaginas.Count - 1))
            {
                PaginaSelecionada++;
            }
        }

        public void VoltarPagina()
        {
            if (PaginaSelecionada > 0)
            {
                PaginaSelecionada--;
            }
        }

        /// <summary>
        /// Called when the view loads; with no filter text it shows every record and sets up
        /// paging.
        /// </summary>
        public void CarregarTela(ActionExecutionContext context)
        {
            Pesquisar();
        }

        /// <summary>
        /// Must run before paging can work, since it sets the record type that
        /// AtualizarQuantidadeRegistros and CarregarRegistros need. Items are added to any already
        /// held. Every column adds its header to FiltrosGrid, so each column can be filtered.
        /// </summary>
        public void AdicionarRegistros<T>(List<ColunaGenerica> dadosColunas, List<T> itens)
            where T : new()
        {
            _tipagemRegistros = typeof(T);
            itens.ForEach(x => _itensGrid.Add(x));
            foreach (var item in dadosColunas)
            {
                var binding = new Binding(item.NomePropriedade);

                if (!string.IsNullOrEmpty(item.Formatacao))
                {
                    binding.StringFormat = item.Formatacao;
                }

                binding.Mode = BindingMode.TwoWay;
                binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

                // Only the Selecionar column in Extended selection mode becomes an editable check
                // box; every other column, including Selecionar in other modes, is read-only text.
                if (item.NomePropriedade == "Selecionar" && _modoSelecao == "Extended")
                {
                    Colunas.Add(new DataGridCheckBoxColumn
                    {
                        Header = item.Cabecalho,
                        Binding = binding,
                        Width = item.LaguraColuna > 0 ? item.LaguraColuna : new DataGridLength(value: 0, DataGridLengthUnitType.Auto),
                        IsReadOnly = false,
                    });
                }
                else
                {
                    Colunas.Add(new DataGridTextColumn
                    {
                        Header = item.Cabecalho,
                        Binding = binding,
                        Width = item.LaguraColuna > 0 ? item.LaguraColuna : new DataGridLength(value: 0, DataGridLengthUnitType.Auto),
                        IsReadOnly = true
                    });
                }

                FiltrosGrid.Add(item.Cabecalho);
                _filtrosPropriedades.Add(item.NomePropriedade);
                _propriedadesGrid.Add(item.Cabecalho, item.NomePropriedade);
            }
        }

        /// <summary>
        /// Returns null when no row has been chosen, or else a one-item list built from the chosen
        /// DataRow.
        /// </summary>
        public List<I> BuscarItemSelecionado<I>()
            where I : new()
        {
            if (_itemSelecionado == null)
            {
                return null;
            }

            return new List<I> { UtilitarioObjeto.ParaObjeto<I>(_itemSelecionado.Row) };
        }

        /// <summary>
        /// Filters the full record set by the property behind the chosen filter column, then
        /// re-pages from page 0.
        /// </summary>
        public void Pesquisar()
        {
            if (!string.IsNullOrEmpty(TextoFiltro))
            {
                string textoFiltroComparacao = TextoFiltro.ToUpper();

                // FiltroSelecionado indexes FiltrosGrid, so it must point at an existing column.
                // Each property value is read as text, with an empty value read as an empty string.
                _itensGridPesquisados = (TipoFiltroSelecionado == 0 ? _itensGrid.FindAll(x => Convert.ToString((object)x.GetType().GetProperty(_propriedadesGrid[FiltrosGrid[FiltroSelecionado]])
                                                                                                     .GetValue(x)).ToUpper().Equals(textoFiltroComparacao)) :
                                                                      _itensGrid.FindAll(x => Convert.ToString((object)x.GetType().GetProperty(_propriedadesGrid[FiltrosGrid[FiltroSelecionado]])
                                                                                                     .GetValue(x)).IndexOf(TextoFiltro, StringComparison.OrdinalIgnoreCase) >= 0));
            }
            else
            {
                _itensGridPesquisados = _itensGrid;
            }

            AtualizarQuantidadeRegistros(AlturaTela);
        }

        /// <summary>
        /// The row's first value is used as the record code and its fourth as the check flag, so
        /// the column layout must keep those positions. For each entity flagged Selecionado, a
        /// checked row links the record and an unchecked row unlinks it; an empty entity list does
        /// nothing.
        /// </summary>
        public void SelecionarEvento(DataRowView item)
        {
            _itemSelecionado = item;

            var valor = item.Row.ItemArray[0];
            if (_dadosGridEntidades.Count > 0)
            {
                var dadosSelecionados = _dadosGridEntidades.Where(x => x.Selecionado).ToList();
                if (Convert.ToBoolean(item.Row.ItemArray[3]))
                {
                    foreach (var entidade in dadosSelecionados)
                    {
                        AdicionarLgpdTerceiros(entidade.CodigoEntidade, Convert.ToInt32(valor), entidade.CampoTabela);
                    }
                }
                else
                {
                    foreach (var entidade in dadosSelecionados)
                    {
                        ExcluirLgpdTerceiros(entidade.CodigoEntidade, Convert.ToInt32(valor), entidade.CampoTabela);
                    }
                }
            }
        }

        /// <summary>
        /// Searches the full record set, not just the filtered one, so marks made under an earlier
        /// filter are still returned, in the order of _itensGrid; each item is converted from
        /// dynamic to T at run time.
        /// </summary>
        public List<T> BuscarItensSelecionados<T>()
            where T : new()
        {
            var itens = new List<T>();

            if (_itensMarcados.Count > 0)
            {
                _itensGrid.Where(x => _itensMarcados.Contains(Convert.ToInt32(_tipagemRegistros.ObtemPropriedade(_filtroPrincipal).GetValue(x)))).ToList()
                          .ForEach(i => itens.Add(i));
            }

            return itens;
        }

        /// <summary>
        /// Gathers the marks on the current page before the screen closes, so the last page's edits
        /// are counted.
        /// </summary>
        public void FecharTela(ActionExecutionContext context)
        {
            MarcarRegistros();
        }

        /// <summary>
        /// Does only what closing does: it gathers the current page's marks into _itensMarcados.
        /// </summary>
        public void Gravar()
        {
            MarcarRegistros();
        }

        #endregion
    }
}
