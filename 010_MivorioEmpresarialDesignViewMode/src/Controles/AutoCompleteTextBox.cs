using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Mivorio.Empresarial.Controles
{
    /// <summary>
    /// Text box that picks, from its ItemsSource, the item whose text (its DisplayMemberPath
    /// member, else ToString()) matches what was typed, and tells of a new pick through
    /// ItemSelecionadoAlterado; the screens read the pick from ItemSelecionado and the typed text
    /// from Text.
    /// </summary>
    public class AutoCompleteTextBox : TextBox
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(AutoCompleteTextBox));

        public static readonly DependencyProperty ItemSelecionadoProperty =
            DependencyProperty.Register(nameof(ItemSelecionado), typeof(object), typeof(AutoCompleteTextBox),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public object ItemSelecionado
        {
            get => GetValue(ItemSelecionadoProperty);
            set => SetValue(ItemSelecionadoProperty, value);
        }

        public string DisplayMemberPath { get; set; }

        public event RoutedEventHandler ItemSelecionadoAlterado;

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            var item = ItemsSource?.Cast<object>().FirstOrDefault(x => string.Equals(TextoItem(x), Text, System.StringComparison.OrdinalIgnoreCase));
            if (Equals(item, ItemSelecionado))
                return;

            ItemSelecionado = item;
            if (item != null)
                ItemSelecionadoAlterado?.Invoke(this, new RoutedEventArgs());
        }

        private string TextoItem(object item)
        {
            return string.IsNullOrEmpty(DisplayMemberPath) ? item?.ToString() : item?.GetType().GetProperty(DisplayMemberPath)?.GetValue(item)?.ToString();
        }
    }
}
