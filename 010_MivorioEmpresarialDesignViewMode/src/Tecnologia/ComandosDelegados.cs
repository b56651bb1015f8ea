using System;
using System.Windows.Input;

namespace Mivorio.Empresarial.Design.Tecnologia
{
    /// <summary>
    /// Command whose action receives the command parameter typed as T (a grid row, for instance).
    /// </summary>
    public class ComandosDelegados<T> : ICommand
    {
        private readonly Action<T> _acao;

        public ComandosDelegados(Action<T> acao)
        {
            _acao = acao;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _acao((T)parameter);
    }
}
