/*
 * Backs a three-button message dialog as a Caliburn.Micro screen. The caller passes the parent
 * size, the message, the font size and each button's text. The view binds to these properties and
 * to the three commands. Each command records which button was pressed in Resposta and then asks
 * the screen to close, so the caller reads Resposta after the dialog is gone.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.Tecnologia.Enums;

namespace Mivorio.Empresarial.Design.ViewModels.Padrao
{
    public class CaixaMensagemTresBotoesViewModel : Screen
    {
        #region Propriedades

        /// <summary>
        /// Created once in the constructor and handed to the view through the matching ClicouBotao
        /// properties; each one ignores its command parameter.
        /// </summary>
        private RelayCommand _clicouBotaoUm;
        private RelayCommand _clicouBotaoDois;
        private RelayCommand _clicouBotaoTres;

        /// <summary>
        /// Width and height of the parent as given by the caller; nothing here checks or changes
        /// them.
        /// </summary>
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

        /// <summary>
        /// Starts at 14, the same value as the constructor's optional parameter, so both paths
        /// agree.
        /// </summary>
        private int _tamanhoFonte = 14;
        public Int32 TamanhoFonte
        {
            get { return _tamanhoFonte; }
            set
            {
                _tamanhoFonte = value;
                NotifyOfPropertyChange(() => TamanhoFonte);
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

        private String _botaoUmTexto;
        public String BotaoUmTexto
        {
            get { return _botaoUmTexto; }
            set
            {
                _botaoUmTexto = value;
                NotifyOfPropertyChange(() => BotaoUmTexto);
            }
        }
        private String _botaoDoisTexto;
        public String BotaoDoisTexto
        {
            get { return _botaoDoisTexto; }
            set
            {
                _botaoDoisTexto = value;
                NotifyOfPropertyChange(() => BotaoDoisTexto);
            }
        }
        private String _botaoTresTexto;
        public String BotaoTresTexto
        {
            get { return _botaoTresTexto; }
            set
            {
                _botaoTresTexto = value;
                NotifyOfPropertyChange(() => BotaoTresTexto);
            }
        }

        /// <summary>
        /// Keeps its default value until a button is clicked, so a dialog closed any other way
        /// leaves that default for the caller.
        /// </summary>
        private CaixaMensagemTresBotoesResposta _resposta;
        public CaixaMensagemTresBotoesResposta Resposta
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
        /// Font size and button texts go straight to the backing fields, so unlike the sizes and
        /// message they raise no change notification here; setting them later through the
        /// properties does notify. Button texts default to empty strings.
        /// </summary>
        public CaixaMensagemTresBotoesViewModel(Int32 tamanhoHorizontalPai, Int32 tamanhoVerticalPai, String mensagem,
            Int32 tamanhoFonte = 14, String botaoUmTexto = "", String botaoDoisTexto = "", String botaoTresTexto = "")
        {
            TamanhoHorizontalPai = tamanhoHorizontalPai;
            TamanhoVerticalPai = tamanhoVerticalPai;
            Mensagem = mensagem;
            _tamanhoFonte = tamanhoFonte;
            _botaoUmTexto = botaoUmTexto;
            _botaoDoisTexto = botaoDoisTexto;
            _botaoTresTexto = botaoTresTexto;

            _clicouBotaoUm = new RelayCommand(param => ClicarBotaoUm());
            _clicouBotaoDois= new RelayCommand(param => ClicarBotaoDois());
            _clicouBotaoTres= new RelayCommand(param => ClicarBotaoTres());

        }

        public ICommand ClicouBotaoUm
        {
            get { return _clicouBotaoUm; }
        }

        public ICommand ClicouBotaoDois
        {
            get { return _clicouBotaoDois; }
        }

        public ICommand ClicouBotaoTres
        {
            get { return _clicouBotaoTres; }
        }




        public void ClicarBotaoUm()
        {
            // Resposta is set before TryClose, so it already holds BotaoUm while the screen closes
            // and when the caller reads it afterwards; the other two buttons follow the same
            // order.
            Resposta = CaixaMensagemTresBotoesResposta.BotaoUm;
            TryClose();
        }

        public void ClicarBotaoDois()
        {
            Resposta = CaixaMensagemTresBotoesResposta.BotaoDois;
            TryClose();
        }

        public void ClicarBotaoTres()
        {
            Resposta = CaixaMensagemTresBotoesResposta.BotaoTres;
            TryClose();
        }


    }

}
