/*
 * Turns two delegates into a WPF command that a view can bind to.
 */
using System;
using System.Windows.Input;


namespace InvoiceApp.Core
{
    class Relay : ICommand
    {
        private Action<object> _Execute;

        private Func<object, bool> _CanExecute;

        /// <summary>
        /// Subscribers are passed to CommandManager.RequerySuggested, so WPF re-queries CanExecute
        /// after input events.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add {CommandManager.RequerySuggested += value; }

            remove {CommandManager.RequerySuggested -= value; }

        }

        public Relay(Action<object> execute, Func<object, bool> canExecute = null)
        {
            _Execute = execute;

            _CanExecute = canExecute;
        }

        public bool  CanExecute(object parameter)
        {
            // With no predicate given, the command is always enabled.
            return _CanExecute == null || _CanExecute(parameter);
                
        }

        public void Execute(object parameter)
        {
            _Execute(parameter);
        }
    }
}
