/*
 * Backs a yes/no confirmation dialog as a Caliburn.Micro screen. The caller supplies the parent
 * size, the message, the font size, both button captions and each button's visibility, and the
 * view binds to these and to two commands. Either command stores Sim or Nao in Resposta and then
 * asks the screen to close, so the caller learns the answer from Resposta once the dialog is gone.
 * Hiding the "Não" button also drops its width to zero.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.Tecnologia.Enums;

namespace Mivorio.Empresarial.Design.ViewModels.Padrao
{
    public class CaixaMensagemViewModel : Screen
    {
        #region Propriedades
        /// <summary>
        /// Created in the constructor and exposed through ClicouNaoComando and ClicouSimComando;
        /// both ignore the command parameter.
        /// </summary>
        private RelayCommand _clicouNaoComando;
        private RelayCommand _clicouSimComando;

        private Int32 _tamanhoHorizontalPai;
        public Int32 TamanhoHorizontalPai
        {
            get { return _tamanhoHorizontalPai; }
            set
            {
                _tamanhoHorizontalPai = value;
                NotifyOfPropertyChange(() => TamanhoHorizontalPai);
            }
        }

        private Int32 _tamanhoFonte;
        public Int32 TamanhoFonte
        {
            get { return _tamanhoFonte; }
            set
            {
                _tamanhoFonte = value;
                NotifyOfPropertyChange(() => TamanhoFonte);
            }
        }

        /// <summary>
        /// Width for the "Não" button, worked out once in the constructor from that button's
        /// visibility rather than passed in by callers.
        /// </summary>
        private Int32 _tamanhoBotaoNao;
        public Int32 TamanhoBotaoNao
        {
            get { return _tamanhoBotaoNao; }
            set
            {
                _tamanhoBotaoNao = value;
                NotifyOfPropertyChange(() => TamanhoBotaoNao);
            }
        }

        private Int32 _tamanhoVerticallPai;
        public Int32 TamanhoVerticalPai
        {
            get { return _tamanhoVerticallPai; }
            set
            {
                _tamanhoVerticallPai = value;
                NotifyOfPropertyChange(() => TamanhoVerticalPai);
            }
        }


        private String _mensagem;
        public String Mensagem
        {
            get { return _mensagem; }
            set
            {
                _mensagem = value;
                NotifyOfPropertyChange(() => Mensagem);
            }
        }

        private String _botaoConfirmar;
        public String BotaoConfirmar
        {
            get { return _botaoConfirmar; }
            set
            {
                _botaoConfirmar = value;
                NotifyOfPropertyChange(() => BotaoConfirmar);
            }
        }

        private String _botaoCancelar;
        public String BotaoCancelar
        {
            get { return _botaoCancelar; }
            set
            {
                _botaoCancelar = value;
                NotifyOfPropertyChange(() => BotaoCancelar);
            }
        }

        /// <summary>
        /// Visibility of each button; the constructor defaults both to Visible.
        /// </summary>
        private Visibility _visibilidadeBotaoClicarSim;
        public Visibility VisibilidadeBotaoClicarSim
        {
            get { return _visibilidadeBotaoClicarSim; }
            set
            {
                _visibilidadeBotaoClicarSim = value;
                NotifyOfPropertyChange(() => VisibilidadeBotaoClicarSim);
            }
        }

        private Visibility _visibilidadeBotaoClicarNao;
        public Visibility VisibilidadeBotaoClicarNao
        {
            get { return _visibilidadeBotaoClicarNao; }
            set
            {
                _visibilidadeBotaoClicarNao = value;
                NotifyOfPropertyChange(() => VisibilidadeBotaoClicarNao);
            }
        }

        /// <summary>
        /// Keeps its default value until Sim or Não is clicked, so closing the dialog another way
        /// leaves that default.
        /// </summary>
        private CaixaMensagemResposta _resposta;
        public CaixaMensagemResposta Resposta
        {
            get { return _resposta; }
            set
            {
                _resposta = value;
                NotifyOfPropertyChange(() => Resposta);
            }
        }

        #endregion


        /// <summary>
        /// Captions default to "Sim" and "Não" and the font to 14. Font, captions and visibilities
        /// are written straight to backing fields, so they raise no change notification, unlike the
        /// size and message properties set just before.
        /// </summary>
        public CaixaMensagemViewModel(Int32 tamanhoHorizontalPai, Int32 tamanhoVerticalPai, String mensagem, 
            Int32 tamanhoFonte = 14, String botaoConfirmar = "Sim", String botaoCancelar = "Não", 
            Visibility visibilidadeBotaoSim = Visibility.Visible, Visibility visibilidadeBotaoNao = Visibility.Visible)
        {
            TamanhoHorizontalPai = tamanhoHorizontalPai;
            TamanhoVerticalPai = tamanhoVerticalPai;
            // Example: visibilidadeBotaoNao = Collapsed gives 0, Visible gives 130. Only this
            // constructor argument is read, so changing VisibilidadeBotaoClicarNao later leaves
            // TamanhoBotaoNao as it was.
            TamanhoBotaoNao = visibilidadeBotaoNao == Visibility.Visible ? 130 : 0;
            Mensagem = mensagem;

            _clicouNaoComando = new RelayCommand(param => ClicarNao());
            _clicouSimComando = new RelayCommand(param => ClicarSim());
            _tamanhoFonte = tamanhoFonte;
            _botaoConfirmar = botaoConfirmar;
            _botaoCancelar = botaoCancelar;
            _visibilidadeBotaoClicarSim = visibilidadeBotaoSim;
            _visibilidadeBotaoClicarNao = visibilidadeBotaoNao;
        }




        public void ClicarSim()
        {
            // The answer is stored before TryClose, so it is already set when the screen closes.
            Resposta = CaixaMensagemResposta.Sim;
            TryClose();
        }

        public void ClicarNao()
        {
            Resposta = CaixaMensagemResposta.Nao;
            TryClose();
        }

        /// <summary>
        /// The command properties have no setter; the view always gets the instances made in the
        /// constructor.
        /// </summary>
        public ICommand ClicouNaoComando
        {
            get { return _clicouNaoComando; }
        }

        public ICommand ClicouSimComando
        {
            get { return _clicouSimComando; }
        }
    }

}
