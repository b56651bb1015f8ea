/*
 * Passes the filter box events of the price table screen to the TabelaPrecoViewModel held in
 * DataContext. There are ten filters, and each has two handlers. One handler runs when the picked
 * item changes and calls that filter's Selecionar action. The other runs on a key press and calls
 * its Buscar...Codigo action. Each handler wraps the control and the event through
 * ContextoAcao.De. The view keeps no state of its own, and when DataContext is any other type
 * every handler does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Mivorio.Empresarial.Design.ViewModels.Estoque.TabelaPreco;
using Mivorio.Empresarial.Design.Views.Padrao;

namespace Mivorio.Empresarial.Design.Views.Estoque.TabelaPreco
{
    public partial class TabelaPrecoView : UserControl
    {
        public TabelaPrecoView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This is read again on every event, so it follows DataContext changes. It is null until a
        /// TabelaPrecoViewModel is bound, and the ?. calls below then skip the action instead of
        /// throwing.
        /// </summary>
        private TabelaPrecoViewModel Tela => DataContext as TabelaPrecoViewModel;

        // Each filter box hands the screen's action itself and its event: a pick from the box
        // (Selecionar...) and the keys typed in it (Buscar...Codigo, a code on Enter or Tab).
        private void TabelaPreco_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarTabelaPreco(ContextoAcao.De(sender, e));

        /// <summary>
        /// ContextoAcao.De casts sender to FrameworkElement and uses that element's DataContext as
        /// the Target, so these handlers must be wired to framework elements or the cast throws.
        /// </summary>
        private void TabelaPreco_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarTabelaPrecoCodigo(ContextoAcao.De(sender, e));

        private void Material_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarMaterial(ContextoAcao.De(sender, e));

        private void Material_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarMaterialCodigo(ContextoAcao.De(sender, e));

        private void SubGrupo_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarSubGrupo(ContextoAcao.De(sender, e));

        private void SubGrupo_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarSubGrupoCodigo(ContextoAcao.De(sender, e));

        private void Grupo_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarGrupo(ContextoAcao.De(sender, e));

        private void Grupo_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarGrupoCodigo(ContextoAcao.De(sender, e));

        private void Marca_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarMarca(ContextoAcao.De(sender, e));

        private void Marca_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarMarcaCodigo(ContextoAcao.De(sender, e));

        private void Classificacao_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarClassificacao(ContextoAcao.De(sender, e));

        private void Classificacao_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarClassificacaoCodigo(ContextoAcao.De(sender, e));

        private void Tipo_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarTipo(ContextoAcao.De(sender, e));

        private void Tipo_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarTipoCodigo(ContextoAcao.De(sender, e));

        private void Entidade_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarEntidade(ContextoAcao.De(sender, e));

        private void Entidade_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarEntidadeCodigo(ContextoAcao.De(sender, e));

        private void NotasFiscais_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarNotasFiscais(ContextoAcao.De(sender, e));

        private void NotasFiscais_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarNotasFiscaisCodigo(ContextoAcao.De(sender, e));

        private void OutrasNotas_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarOutrasNotas(ContextoAcao.De(sender, e));

        private void OutrasNotas_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarOutrasNotasCodigo(ContextoAcao.De(sender, e));
    }
}
