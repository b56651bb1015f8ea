/*
 * Adapts a delegate to WPF's ICommand for binding. Execute calls the action, CanExecute asks the
 * optional predicate, and WPF's CommandManager decides when CanExecute is checked again.
 */
using System;
using System.Windows.Input;

namespace Mivorio.Empresarial.Design.Tecnologia
{
    /// <summary>
    /// Comando que executa a acao recebida; sem condicao, pode sempre executar.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _executar;

        private readonly Predicate<object> _podeExecutar;

        public RelayCommand(Action<object> executar, Predicate<object> podeExecutar = null)
        {
            _executar = executar ?? throw new ArgumentNullException(nameof(executar));
            _podeExecutar = podeExecutar;
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers are passed straight to CommandManager.RequerySuggested, so WPF re-checks
            // CanExecute after its own input events; nothing in this class raises the event.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _podeExecutar == null || _podeExecutar(parameter);
        }

        public void Execute(object parameter)
        {
            _executar(parameter);
        }
    }
}
