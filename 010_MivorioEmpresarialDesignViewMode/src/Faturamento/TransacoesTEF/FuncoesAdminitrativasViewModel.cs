/*
 * Lets the user pick one administrative function from every value of the enumeration and reports
 * how the dialog ended. Both commands close the screen through TryClose. The caller tells a cancel
 * from a confirmed choice by TelaFechada, which is true after FecharTela and false after saving,
 * and then reads FuncaoSelecionada.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.Design.Tecnologia;
using System.Collections.ObjectModel;
using System.Windows.Input;
using _FuncoesAdminitrativasDTef = Mivorio.TEF.Integradores.IntegracaoDTef.Logs.Enumeradores.EFuncoesAdminitrativasDTef;
using System;

namespace Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF
{
    public class FuncoesAdminitrativasViewModel : Screen
    {
        #region Atributos
        private readonly RelayCommand _comandoFecharTela;
        private readonly RelayCommand _saveCommand;
        private _FuncoesAdminitrativasDTef _funcaoSelecionada;

        #endregion

        #region Construtor
        public FuncoesAdminitrativasViewModel()
        {
            _comandoFecharTela = new RelayCommand(param => FecharTela());
            _saveCommand = new RelayCommand(param => SalvarComandoSelecionado());
        }

        #endregion

        #region Propriedades
        /// <summary>
        /// Filled once from Enum.GetValues, so the list holds every member of the enumeration in
        /// the order that call returns them.
        /// </summary>
        public ObservableCollection<_FuncoesAdminitrativasDTef> Functions { get; } = new ObservableCollection<_FuncoesAdminitrativasDTef>((_FuncoesAdminitrativasDTef[])Enum.GetValues(typeof(_FuncoesAdminitrativasDTef)));

        public _FuncoesAdminitrativasDTef FuncaoSelecionada
        {
            get => _funcaoSelecionada;
            set
            {
                // The nested assignment below re-enters this setter, finds the value already equal
                // and stops, so each change is stored once; no change notification is raised.
                if (FuncaoSelecionada != value)
                {
                    _funcaoSelecionada = value;
                    FuncaoSelecionada = value;
                }
            }
        }

        public ICommand ComandoFecharTela
        {
            get { return _comandoFecharTela; }
        }
        public bool TelaFechada { get; private set; }
        #endregion Propriedades

        #region Metodos
        public void FecharTela()
        {
            TelaFechada = true;
            TryClose();
        }

        public ICommand SaveCommand
        {
            get { return _saveCommand; }
        }

        private void SalvarComandoSelecionado()
        {
            FuncaoSelecionada = _funcaoSelecionada;

            // False marks the close as a confirmed choice, as opposed to the true set by
            // FecharTela.
            TelaFechada = false;
            TryClose();
        }
        #endregion Metodos

    }

}
