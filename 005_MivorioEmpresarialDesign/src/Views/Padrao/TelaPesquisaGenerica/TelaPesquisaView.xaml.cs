/*
 * Connects the search DataGrid named Grade to a TelaPesquisaViewModel in DataContext. When
 * DataContext changes, the grid's columns are replaced with the model's Colunas. Every size change
 * reports the grid's actual height to AlturaTela. A changed selection and a double click each pass
 * the selected DataRowView to SelecionarComando and MouseDuploClickComando respectively.
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Mivorio.Empresarial.Design.ViewModels.Padrao.TelaPesquisaGenerica;

namespace Mivorio.Empresarial.Design.Views.Padrao.TelaPesquisaGenerica
{
    public partial class TelaPesquisaView : UserControl
    {
        public TelaPesquisaView()
        {
            InitializeComponent();
        }

        private TelaPesquisaViewModel Tela => DataContext as TelaPesquisaViewModel;

        // The grid's columns are built by the screen from the columns it was given.
        private void TelaPesquisaView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The columns are cleared first, so a new DataContext replaces the previous screen's
            // columns instead of adding to them.
            Grade.Columns.Clear();
            // Without a TelaPesquisaViewModel, an empty collection is walked, which leaves the
            // grid with no columns at all.
            foreach (var coluna in Tela?.Colunas ?? new System.Collections.ObjectModel.ObservableCollection<DataGridColumn>())
                Grade.Columns.Add(coluna);
        }

        // The screen pages its rows by the height the grid has.
        private void Grade_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The height is sent only when a view model is bound; size changes before binding are
            // lost until the next resize.
            if (Tela != null)
                Tela.AlturaTela = Grade.ActualHeight;
        }

        private void Grade_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a DataRowView is forwarded. A cleared selection, where SelectedItem is null,
            // sends nothing to the command.
            if (Grade.SelectedItem is DataRowView linha)
                Tela?.SelecionarComando.Execute(linha);
        }

        private void Grade_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double click with no row selected does nothing, because the command needs a
            // DataRowView.
            if (Grade.SelectedItem is DataRowView linha)
                Tela?.MouseDuploClickComando.Execute(linha);
        }
    }
}
