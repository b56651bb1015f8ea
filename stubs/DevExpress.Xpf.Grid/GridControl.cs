// Stands in for the DevExpress WPF data grid (DevExpress.Xpf.Grid, not served): a GridControl that
// shows its ItemsSource through its View, and a TableView whose columns follow the items' properties.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]

namespace DevExpress.Xpf.Grid
{
    public class GridControl : ContentControl
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(GridControl),
                new PropertyMetadata(null, (d, e) => ((GridControl)d).Mostrar()));

        public static readonly DependencyProperty ViewProperty =
            DependencyProperty.Register(nameof(View), typeof(TableView), typeof(GridControl),
                new PropertyMetadata(null, (d, e) => ((GridControl)d).Mostrar()));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public TableView View
        {
            get => (TableView)GetValue(ViewProperty);
            set => SetValue(ViewProperty, value);
        }

        private void Mostrar()
        {
            var view = View ?? (View = new TableView());
            view.ItemsSource = ItemsSource;
            Content = view;
        }
    }

    public class TableView : DataGrid
    {
        public TableView()
        {
            AutoGenerateColumns = true;
            // Cells are read-only in this stub, unlike the DevExpress TableView, whose cells can
            // be edited by default.
            IsReadOnly = true;
        }

        public bool AutoWidth
        {
            get => ColumnWidth.IsStar;
            set => ColumnWidth = value ? new DataGridLength(1, DataGridLengthUnitType.Star) : DataGridLength.Auto;
        }
    }
}
