/*
 * Lets the user choose credit, debit or, when enabled, Pix. Each Definir method sets both flags
 * and closes: credit gives (true, false), debit (false, false) and Pix (false, true). FecharTela
 * closes with TelaFechada true and leaves both flags at their defaults.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.Design.Tecnologia;
using System.Windows;
using System.Windows.Input;

namespace Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF
{
    public class SelecaoCreditoDebitoViewModel : Screen
    {
        public SelecaoCreditoDebitoViewModel(bool habilitarPix = false)
        {
            _atalhoFecharTela = new RelayCommand(param =>
            {
                FecharTela();
            });

            HabilitarPix = habilitarPix;

            // A width of 0 hides the Pix column; enabling Pix gives it 125 pixels. The width is
            // set only here, so changing HabilitarPix later does not resize it.
            if (!HabilitarPix)
            {
                TamanhoGrid = new GridLength(0, GridUnitType.Pixel);
            }
            else
            {
                TamanhoGrid = new GridLength(125, GridUnitType.Pixel);
            }
        }

        public bool HabilitarPix { get; set; }
        public bool TelaFechada { get; private set; } = false;

        public Visibility VisibilidadeBotoes => HabilitarPix ? Visibility.Visible : Visibility.Hidden;

        public void DefinirCredito()
        {
            TrasacaoCredito = true;
            TrasacaoPix = false;
            TryClose();
        }

        public void DefinirDebito()
        {
            TrasacaoCredito = false;
            TrasacaoPix = false;
            TryClose();
        }

        public void DefinirPix()
        {
            TrasacaoCredito = false;
            TrasacaoPix = true;
            TryClose();
        }

        private GridLength _tamanhoGrid;

        public GridLength TamanhoGrid
        {
            get { return _tamanhoGrid; }
            set
            {
                _tamanhoGrid = value;
                NotifyOfPropertyChange(() => TamanhoGrid);
            }
        }

        private readonly RelayCommand _atalhoFecharTela;

        public ICommand ComandoFecharTela => _atalhoFecharTela;

        public void FecharTela()
        {
            TelaFechada = true;
            TryClose();
        }

        /// <summary>
        /// Both default to true, so after a shortcut close the caller sees both set and must check
        /// TelaFechada first.
        /// </summary>
        public bool TrasacaoCredito { get; set; } = true;
        public bool TrasacaoPix { get; set; } = true;
    }
}
