using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using Mivorio.Empresarial.Design.ViewModels.Estoque.TabelaPreco;

namespace Mivorio.Empresarial.Design.Views.Estoque.TabelaPreco
{
    public partial class TabelaPrecoView : UserControl
    {
        public TabelaPrecoView()
        {
            InitializeComponent();
        }

        private TabelaPrecoViewModel Tela => DataContext as TabelaPrecoViewModel;

        // Each filter box hands the screen's action itself and its event: a pick from the box
        // (Selecionar...) and the keys typed in it (Buscar...Codigo, a code on Enter or Tab).
        private ActionExecutionContext Contexto(object sender, EventArgs e) => new ActionExecutionContext { Source = (FrameworkElement)sender, EventArgs = e, Target = DataContext };

        private void TabelaPreco_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarTabelaPreco(Contexto(sender, e));

        private void TabelaPreco_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarTabelaPrecoCodigo(Contexto(sender, e));

        private void Material_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarMaterial(Contexto(sender, e));

        private void Material_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarMaterialCodigo(Contexto(sender, e));

        private void SubGrupo_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarSubGrupo(Contexto(sender, e));

        private void SubGrupo_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarSubGrupoCodigo(Contexto(sender, e));

        private void Grupo_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarGrupo(Contexto(sender, e));

        private void Grupo_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarGrupoCodigo(Contexto(sender, e));

        private void Marca_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarMarca(Contexto(sender, e));

        private void Marca_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarMarcaCodigo(Contexto(sender, e));

        private void Classificacao_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarClassificacao(Contexto(sender, e));

        private void Classificacao_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarClassificacaoCodigo(Contexto(sender, e));

        private void Tipo_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarTipo(Contexto(sender, e));

        private void Tipo_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarTipoCodigo(Contexto(sender, e));

        private void Entidade_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarEntidade(Contexto(sender, e));

        private void Entidade_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarEntidadeCodigo(Contexto(sender, e));

        private void NotasFiscais_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarNotasFiscais(Contexto(sender, e));

        private void NotasFiscais_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarNotasFiscaisCodigo(Contexto(sender, e));

        private void OutrasNotas_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarOutrasNotas(Contexto(sender, e));

        private void OutrasNotas_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarOutrasNotasCodigo(Contexto(sender, e));
    }
}
