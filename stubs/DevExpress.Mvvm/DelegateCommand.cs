// Stands in for DevExpress.Mvvm (not served): ICommand<T>, DelegateCommand<T> running its action
// with the command parameter, and CellValue, the row/column/value a grid cell event hands a command.
using System;
using System.Windows.Input;

namespace DevExpress.Mvvm
{
    public interface ICommand<T> : ICommand
    {
        bool CanExecute(T parameter);
        void Execute(T parameter);
    }

    public class DelegateCommand<T> : ICommand<T>
    {
        private readonly Action<T> _executar;
        private readonly Func<T, bool> _podeExecutar;

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod = null)
        {
            _executar = executeMethod;
            _podeExecutar = canExecuteMethod;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(T parameter) => _podeExecutar?.Invoke(parameter) ?? true;

        public void Execute(T parameter) => _executar(parameter);

        bool ICommand.CanExecute(object parameter) => CanExecute(parameter is T valor ? valor : default);

        /// <summary>
        /// A parameter that is not a T runs the action with default(T) here; DevExpress first tries
        /// to convert it to T.
        /// </summary>
        void ICommand.Execute(object parameter) => Execute(parameter is T valor ? valor : default);
    }

    public class CellValue
    {
        public CellValue(object row, string property, object value)
        {
            Row = row;
            Property = property;
            Value = value;
        }

        public object Row { get; }
        public string Property { get; }
        public object Value { get; }
    }
}
