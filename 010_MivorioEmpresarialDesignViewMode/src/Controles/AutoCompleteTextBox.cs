using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Mivorio.Empresarial.Controles
{
    /// <summary>
    /// Text box that picks, from its ItemsSource, the item whose text matches what was typed; the
    /// screens read the pick from ItemSelecionado and the typed text from Text.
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

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            ItemSelecionado = ItemsSource?.Cast<object>().FirstOrDefault(item => string.Equals(item?.ToString(), Text, System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
