/*
 * Shows a TEF prompt either as a list of options or as a free-text entry box, depending on
 * informarDados, and returns the result through OpcaoSelecionada or DadoInformado after closing.
 * TratarOpcoes splits the option text into list entries. On save, the selected list index is
 * replaced by the numeric code at the start of the chosen entry, while typed data is first checked
 * as a date when the field type is DateTime. Closing through FecharTela sets TelaFechada, so the
 * caller can tell a cancel from a confirmed entry.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.Design.Tecnologia;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Text.RegularExpressions;
using System;
using System.Globalization;
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF
{
    public class InformarDadosDTefViewModel : Screen
    {
        #region Atributos
        private int _opcaoSelecionada;
        private int _tamanhoMaximo;
        private string _tituloJanela;
        private string _dadoInformado;
        private Type _tipoCampo;
        private bool _informarDados;
        private bool _campoInvalido;
        private Visibility _isListBoxVisible;
        private Visibility _isTextBoxVisible;
        private ObservableCollection<string> _opcoes;
        private readonly RelayCommand _comandoFecharTela;
        private ICommand _saveCommand;

        #endregion

        #region Construtor
        /// <summary>
        /// A tamanhoMaximo of 0 or less means no limit (see TamanhoMaximo), and a null tipoCampo
        /// skips date validation; SaveCommand is not built here but on first read.
        /// </summary>
        public InformarDadosDTefViewModel(string tituloOpcoes, string opcoes, bool informarDados, int tamanhoMaximo = 0, Type tipoCampo = null)
        {
            _tituloJanela = tituloOpcoes;
            _tamanhoMaximo = tamanhoMaximo;
            _informarDados = informarDados;
            _opcoes = TratarOpcoes(opcoes);
            _isListBoxVisible = _informarDados ? Visibility.Hidden : Visibility.Visible;
            _isTextBoxVisible = _informarDados ? Visibility.Visible : Visibility.Hidden;
            NotifyOfPropertyChange(() => IsListBoxVisible);
            NotifyOfPropertyChange(() => IsTextBoxVisible);
            _comandoFecharTela = new RelayCommand(param => FecharTela());
            _tipoCampo = tipoCampo;
        }

        /// <summary>
        /// Built without options, limit or field type, so _opcoes stays null, TamanhoMaximo reads
        /// as int.MaxValue and ValidarCampo does no date check.
        /// </summary>
        public InformarDadosDTefViewModel(string tituloEntradaDados, bool informarDados)
        {
            _tituloJanela = tituloEntradaDados;
            _informarDados = informarDados;
            _comandoFecharTela = new RelayCommand(param => FecharTela());
        }
        #endregion

        #region Propriedades
        public ICommand ComandoFecharTela
        {
            get { return _comandoFecharTela; }
        }

        #endregion Propriedades
        #region Metodos

        public bool TelaFechada { get; set; }

        public void FecharTela()
        {
            TelaFechada = true;
            TryClose();
        }

        private ObservableCollection<string> TratarOpcoes(string opcoes)
        {
            ObservableCollection<string> listaOpcoes = new ObservableCollection<string>();
            // The first pass takes each double-quoted piece without its quotes, so the text "A"
            // "B" yields the two entries A and B.
            MatchCollection deliminatorCollection = Regex.Matches(opcoes, "\"([^\"]*)\"");

            foreach (Match match in deliminatorCollection)
            {
                listaOpcoes.Add(match.Groups[1].Value);
            };

            // Only when no quoted piece exists, entries are read as three digits, " - ", then
            // letters and spaces; "001 - Credito 002 - Debito" gives "001 - Credito " (trailing
            // space kept) and "002 - Debito", and an accented letter ends a match early.
            if (listaOpcoes.Count == 0)
            {
                foreach (Match match in Regex.Matches(opcoes, @"\d{3} - [a-zA-Z ]+"))
                {
                    listaOpcoes.Add(match.Value);
                }
            }

            listaOpcoes = AlustarListaOpcoes(listaOpcoes);

            return listaOpcoes;
        }

        private ObservableCollection<string> AlustarListaOpcoes(ObservableCollection<string> listaOpcoes)
        {
            return listaOpcoes;
        }

        public int OpcaoSelecionada
        {
            get => _opcaoSelecionada;
            set
            {
                _opcaoSelecionada = value;
                NotifyOfPropertyChange(() => OpcaoSelecionada);
            }
        }

        /// <summary>
        /// A stored limit of zero or less reads as int.MaxValue, so an unset limit puts no bound on
        /// the entry length.
        /// </summary>
        public int TamanhoMaximo
        {
            get
            {
                if (_tamanhoMaximo <= 0)
                {
                    return int.MaxValue;
                }

                return _tamanhoMaximo;
            }
            set
            {
                _tamanhoMaximo = value;
            }
        }

        public string DadoInformado
        {
            get => _dadoInformado;
            set
            {
                _dadoInformado = value;
                NotifyOfPropertyChange(() => DadoInformado);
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

        public ObservableCollection<string> Opcoes
        {
            get => _opcoes;
            set
            {
                _opcoes = value;
                NotifyOfPropertyChange(() => Opcoes);
            }
        }

        //Validação volta a opção de ListBox ou TextBox, mas só aceita um de cada vez
        public Visibility IsListBoxVisible
        {
            // Both visibilities are derived from _informarDados on every read, so exactly one of
            // list and text box is visible; values written through the setters are stored in the
            // fields but not read back here.
            get => _informarDados ? Visibility.Hidden : Visibility.Visible;
            set
            {
                _isListBoxVisible = value;
                NotifyOfPropertyChange(() => IsTextBoxVisible);
            }

        }

        public Visibility IsTextBoxVisible
        {
            get => _informarDados ? Visibility.Visible : Visibility.Hidden;
            set
            {
                _isTextBoxVisible = value;
                NotifyOfPropertyChange(() => IsListBoxVisible);
            }
        }

        /// <summary>
        /// The exact type test rejects subclasses of RoutedEventArgs, such as mouse or key event
        /// args, so those events leave the dialog open and the index unchanged.
        /// </summary>
        public void Continuar(ActionExecutionContext context)
        {
            // Accepts only a plain RoutedEventArgs with an index of 0 or above; the index is then turned
            // from zero-based to one-based.
            if (_opcaoSelecionada >= 0 && context.EventArgs.GetType() == typeof(RoutedEventArgs))
            {
                _opcaoSelecionada++;
                TryClose();
            }
            else
            {
                return;
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                // Created on first read and reused afterwards.
                if (_saveCommand == null)
                {
                    _saveCommand = new RelayCommand(param => SaveObject());
                }
                return _saveCommand;
            }
        }

        /// <summary>
        /// _campoInvalido is reset and recomputed on every save; when a date is rejected the method
        /// returns before TryClose. In list mode the stored index is replaced by the entry's
        /// leading code, so after this path OpcaoSelecionada holds a code, not an index.
        /// </summary>
        private void SaveObject()
        {
            _campoInvalido = false;
            ValidarCampo();
            if (_campoInvalido)
            {
                return;
            }
            if (!_informarDados)
            {
                _opcaoSelecionada = ObterCodigoLista();
            }
            TryClose();
        }

        private int ObterCodigoLista()
        {
            var regexCodigoOpcoes = new Regex(@"^(\d+)");
            // _opcaoSelecionada must be a valid zero-based index into _opcoes here. With entries
            // "010 - Credito" and "020 - Debito" and index 1, the match "020" parses to 20; an
            // entry without leading digits falls back to the code of the first entry.
            var opcaoSelecionadaRegex = regexCodigoOpcoes.Match(_opcoes[_opcaoSelecionada]);

            return opcaoSelecionadaRegex.Success ?
                int.Parse(opcaoSelecionadaRegex.Value) :
                int.Parse(regexCodigoOpcoes.Match(_opcoes[0]).Value);
        }

        private void ValidarCampoData()
        {
            string format = _dadoInformado.Length == 8 ? "ddMMyyyy" : "dd/MM/yyyy";
            // Parsing is exact with the invariant culture, so 9-character input or a two-digit
            // year fails and is reported.
            if (!DateTime.TryParseExact(_dadoInformado, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime resultDate))
            {
                // Warns and keeps the dialog open so the date can be corrected.
                _campoInvalido = true;
                ToastNotifications.Messages.WarningExtensions.ShowWarning(Notificador.ObterInstancia, "Data Inserida Invalida");
            }
        }

        private void ValidarCampo()
        {
            // Nothing typed means nothing to validate, so saving goes ahead.
            if (_dadoInformado is null)
            {
                return;
            }

            // Only a field type whose Name is DateTime gets a check; a null tipoCampo yields null
            // here and skips it.
            if (_tipoCampo?.Name == nameof(DateTime))
            {
                //Funciona basicamente assim: se a data tiver 8 caracteres ele espera que a data esteja no formato 29062024
                //Se a data tiver mais de 8 caracteres (ou seja, tem 10 por causa das "/") ele espera que esteja no formato 29/06/2024 (com as barras)
                if ((_dadoInformado.Length >= 8) ||
                        ((_dadoInformado.Length >= 10) && (_dadoInformado.Contains(@"/"))))
                {
                    ValidarCampoData();
                }
            }
        }
        #endregion Metodos

    }

}
