/*
 * AdicionarRegistros stores the items as dynamic in _itensGrid, builds one grid column per
 * ColunaGenerica and maps each header to its property. Pesquisar narrows _itensGridPesquisados,
 * and AtualizarQuantidadeRegistros turns the grid height into a page size, rebuilds the page
 * numbers and sets PaginaSelecionada to 0. Each set of PaginaSelecionada runs CarregarRegistros,
 * which first saves the ticks of the page being left and then builds a DataView of the new page,
 * re-ticking rows whose key is in _itensMarcados. Ticks are kept as int keys, so they survive page
 * changes and filtering.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.Tecnologia.Entidades;
using Mivorio.Empresarial.Utilitarios;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Mivorio.Empresarial.Design.ViewModels.Padrao.TelaPesquisaGenerica
{
    /// <summary>
    /// Generic search dialog: shows the given items in pages, filters them by one column (equal or
    /// containing) and returns either the row double-clicked or every ticked row, keyed by the
    /// filtroPrincipal property. PesquisaTerceirosLgpdViewModel is the LGPD copy of this screen.
    /// </summary>
    public class TelaPesquisaViewModel : Screen
    {
        /// <summary>
        /// Holds the page numbers 1..n shown to the user, while PaginaSelecionada is a zero-based
        /// index into them.
        /// </summary>
        private ObservableCollection<int> _contadorPaginas = new ObservableCollection<int>();
        private ObservableCollection<string> _filtrosGrid = new ObservableCollection<string>();
        private int _filtroSelecionado;
        private readonly string _filtroPrincipal;
        private DataRowView _itemSelecionado;
        private string _textoFiltro;
        private string _tituloJanela;
        private string _modoSelecao;
        private int _paginaSelecionada;
        /// <summary>
        /// Key values (the _filtroPrincipal property, converted to int) of every ticked item,
        /// across all pages and filters.
        /// </summary>
        private readonly List<int> _itensMarcados = new List<int>();
        private int _tipoFiltroSelecionado;
        private WindowState _estadoJanela;
        private double _alturaTela;
        private Type _tipagemRegistros;
        /// <summary>
        /// The full item list; Pesquisar never removes from it, so clearing the filter restores
        /// everything.
        /// </summary>
        private readonly List<dynamic> _itensGrid = new List<dynamic>();
        /// <summary>
        /// Either the same list instance as _itensGrid (no filter) or a FindAll result; paging
        /// always reads from this one.
        /// </summary>
        private List<dynamic> _itensGridPesquisados = new List<dynamic>();
        /// <summary>
        /// Header text to property name, so headers must be unique: Dictionary.Add throws on a
        /// repeated header.
        /// </summary>
        private readonly Dictionary<string, string> _propriedadesGrid = new Dictionary<string, string>();
        private readonly List<string> _filtrosPropriedades = new List<string>();
        private DataView _registros;
        private int _quantidadeRegistros;

        public ComandosDelegados<DataRowView> MouseDuploClickComando { get; private set; }
        public ComandosDelegados<DataRowView> SelecionarComando { get; private set; }

        /// <summary>
        /// True when the dialog was closed by a double click on a row.
        /// </summary>
        public bool DuploClick { get; private set; }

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

        /// <summary>
        /// Index 0 is an exact match, any other index a partial match.
        /// </summary>
        public ObservableCollection<string> TipoFiltro { get; } = new ObservableCollection<string> { "Igual", "Contendo" };

        public string ModoSelecao
        {
            get => _modoSelecao;
            set
            {
                _modoSelecao = value;
                NotifyOfPropertyChange(() => ModoSelecao);
            }
        }

        public int PaginaSelecionada
        {
            get => _paginaSelecionada;
            set
            {
                _paginaSelecionada = value;
                NotifyOfPropertyChange(() => PaginaSelecionada);
                // Runs on every set, even with the same value, so resetting to 0 also reloads the
                // page.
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
                // Each change of the text re-filters at once and sends the user back to page 0.
                Pesquisar();
            }
        }

        public double AlturaTela
        {
            get => _alturaTela;
            set
            {
                _alturaTela = value;
                // Before AdicionarRegistros this does nothing, because _tipagemRegistros is still
                // null.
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
                // Page size is recomputed because the row height used in
                // AtualizarQuantidadeRegistros depends on whether the window is maximized.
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

        public ObservableCollection<DataGridColumn> Colunas { get; } = new ObservableCollection<DataGridColumn>();

        public TelaPesquisaViewModel(string filtroPrincipal)
        {
            _filtroPrincipal = filtroPrincipal;
            // Set in the constructor, where AtualizarQuantidadeRegistros returns early since
            // AlturaTela is 0 and no items exist yet.
            EstadoJanela = WindowState.Maximized;
            // A single click only remembers the row; DuploClick stays false, so
            // BuscarItemSelecionado can return a row that was never double-clicked.
            SelecionarComando = new ComandosDelegados<DataRowView>(item => _itemSelecionado = item);
            MouseDuploClickComando = new ComandosDelegados<DataRowView>(item =>
            {
                _itemSelecionado = item;
                DuploClick = true;
                TryClose();
            });
        }

        /// <summary>
        /// Saves the ticks of the rows now shown into _itensMarcados, keyed by the _filtroPrincipal
        /// column.
        /// </summary>
        private void MarcarRegistros()
        {
            // Walks the DataTable behind the current page, so only rows of that page change:
            // ticked and unlisted keys are added, unticked and listed keys removed, and keys from
            // other pages stay as they were.
            if (_registros != null && !string.IsNullOrEmpty(_filtroPrincipal))
            {
                foreach (DataRow item in _registros.Table.AsEnumerable())
                {
                    var codigo = Convert.ToInt32(item[_filtroPrincipal]);
                    if (Convert.ToBoolean(item["Selecionar"]) && !_itensMarcados.Contains(codigo))
                        _itensMarcados.Add(codigo);
                    else if (!Convert.ToBoolean(item["Selecionar"]) && _itensMarcados.Contains(codigo))
                        _itensMarcados.Remove(codigo);
                }
            }
        }

        private void CarregarRegistros()
        {
            // Must run before Registros is replaced, or the ticks made on the page being left
            // would be lost.
            MarcarRegistros();
            // With 15 rows per page, page index 2 skips 30 items and takes the next 15.
            var itensGrid = _itensGridPesquisados.Skip(PaginaSelecionada * _quantidadeRegistros).Take(_quantidadeRegistros).ToList();
            // On an empty page Registros is not reassigned and keeps its last value.
            if (itensGrid.Count > 0)
            {
                if (!string.IsNullOrEmpty(_filtroPrincipal))
                {
                    // The Selecionar flag on the item objects is reset and then set from
                    // _itensMarcados, so the objects follow the saved keys; every item type needs
                    // a settable Selecionar property.
                    itensGrid.ForEach(x => x.Selecionar = false);
                    foreach (var item in itensGrid.Where(x => _itensMarcados.Contains(Convert.ToInt32(UtilitarioObjeto.ObtemPropriedade(_tipagemRegistros, _filtroPrincipal).GetValue(x)))))
                        item.Selecionar = true;
                }
                // The table is built from the page items with the property names collected in
                // AdicionarRegistros.
                Registros = UtilitarioObjeto.ConstruirDataTable(itensGrid, _tipagemRegistros, _filtrosPropriedades).DefaultView;
            }
        }

        private void AtualizarQuantidadeRegistros(double alturaGrid)
        {
            // Skips heights not yet laid out (0, negative or NaN) and calls made before any items
            // were added.
            if (alturaGrid <= 0 || double.IsNaN(alturaGrid) || _tipagemRegistros == null)
                return;

            // Height 500, not maximized: 20.5 per row gives 24 rows; height 900 maximized: 20.5
            // gives 43, and not maximized: 20.1 gives 44.
            double tamanhoLinha = (alturaGrid >= 363 && alturaGrid < 800) || EstadoJanela == WindowState.Maximized ? 20.5 : 20.1;
            // Below 363 the divisor is 22: height 300 gives 13 rows per page.
            _quantidadeRegistros = (int)(alturaGrid / (alturaGrid < 363 ? 22 : tamanhoLinha));
            // The divisor is kept at least 1 so the page count never divides by zero.
            var divisor = _quantidadeRegistros == 0 ? 1 : _quantidadeRegistros;
            // Rounds up: 50 items at 13 per page is 3 full pages plus 1 partial, so 4 pages.
            var qtdPaginas = (_itensGridPesquisados.Count / divisor) + (_itensGridPesquisados.Count % divisor > 0 ? 1 : 0);
            ContadorPaginas = new ObservableCollection<int>(Enumerable.Range(1, qtdPaginas));
            // Going back to the first page also loads it through the PaginaSelecionada setter.
            PaginaSelecionada = 0;
        }

        public void AvancarPagina()
        {
            // The last index is Count - 1 because pages are zero-based while ContadorPaginas holds
            // 1..n.
            if (PaginaSelecionada < (ContadorPaginas.Count - 1))
                PaginaSelecionada++;
        }

        public void VoltarPagina()
        {
            if (PaginaSelecionada > 0)
                PaginaSelecionada--;
        }

        /// <summary>
        /// ModoSelecao must be set before this call: only in "Extended" mode is Selecionar an
        /// editable checkbox.
        /// </summary>
        public void AdicionarRegistros<T>(List<ColunaGenerica> dadosColunas, List<T> itens) where T : new()
        {
            // Each call appends items and columns to those already there, and the typing of the
            // last call is used for reflection on all items.
            _tipagemRegistros = typeof(T);
            itens.ForEach(x => _itensGrid.Add(x));
            // Aliases the full list, so until a filter is applied paging shows every item.
            _itensGridPesquisados = _itensGrid;
            foreach (var item in dadosColunas)
            {
                var binding = new Binding(item.NomePropriedade) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
                if (!string.IsNullOrEmpty(item.Formatacao))
                    binding.StringFormat = item.Formatacao;
                // A width of 0 or less becomes Auto; a positive double converts implicitly to a
                // pixel DataGridLength.
                var largura = item.LaguraColuna > 0 ? item.LaguraColuna : new DataGridLength(0, DataGridLengthUnitType.Auto);

                // In any other mode a "Selecionar" column is read-only text, so ticks can only be
                // made in Extended mode.
                if (item.NomePropriedade == "Selecionar" && _modoSelecao == "Extended")
                    Colunas.Add(new DataGridCheckBoxColumn { Header = item.Cabecalho, Binding = binding, Width = largura, IsReadOnly = false });
                else
                    Colunas.Add(new DataGridTextColumn { Header = item.Cabecalho, Binding = binding, Width = largura, IsReadOnly = true });

                // These three collections are filled in the same order, so FiltroSelecionado
                // indexes a header whose property is found in _propriedadesGrid.
                FiltrosGrid.Add(item.Cabecalho);
                _filtrosPropriedades.Add(item.NomePropriedade);
                _propriedadesGrid.Add(item.Cabecalho, item.NomePropriedade);
            }
        }

        public void Pesquisar()
        {
            if (!string.IsNullOrEmpty(TextoFiltro))
            {
                // The property is found by reflection on each item's runtime type.
                var propriedade = _propriedadesGrid[FiltrosGrid[FiltroSelecionado]];
                // Index 0 compares uppercased strings, so "ana" matches "ANA" but not "Ana Paula";
                // any other index matches both through a case-insensitive IndexOf.
                _itensGridPesquisados = TipoFiltroSelecionado == 0
                    ? _itensGrid.FindAll(x => Convert.ToString(x.GetType().GetProperty(propriedade).GetValue(x)).ToUpper().Equals(TextoFiltro.ToUpper()))
                    : _itensGrid.FindAll(x => Convert.ToString(x.GetType().GetProperty(propriedade).GetValue(x)).IndexOf(TextoFiltro, StringComparison.OrdinalIgnoreCase) >= 0);
            }
            else
            {
                _itensGridPesquisados = _itensGrid;
            }
            // Page count and page size follow the new result, and the view returns to page 0.
            AtualizarQuantidadeRegistros(AlturaTela);
        }

        /// <summary>
        /// The row double-clicked, or null when none was.
        /// </summary>
        public List<I> BuscarItemSelecionado<I>() where I : new()
        {
            if (_itemSelecionado == null)
                return null;

            return new List<I> { UtilitarioObjeto.ParaObjeto<I>(_itemSelecionado.Row) };
        }

        /// <summary>
        /// Every ticked item, from the whole list, so ticks hidden by the current filter count too.
        /// </summary>
        public List<T> BuscarItensSelecionados<T>() where T : new()
        {
            // Saves the ticks of the visible page first, since they are otherwise only stored on a
            // page change.
            MarcarRegistros();
            // Returns the original objects, cast from dynamic to T, in their _itensGrid order.
            return _itensGrid.Where(x => _itensMarcados.Contains(Convert.ToInt32(UtilitarioObjeto.ObtemPropriedade(_tipagemRegistros, _filtroPrincipal).GetValue(x))))
                             .Select(x => (T)x).ToList();
        }

        public void Gravar()
        {
            // Saves the visible ticks before closing, so BuscarItensSelecionados afterwards sees
            // them.
            MarcarRegistros();
            TryClose();
        }
    }
}
