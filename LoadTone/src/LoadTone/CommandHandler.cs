/*
 * Adapts a parameterless Action to ICommand: Execute ignores its parameter and runs the action,
 * and CanExecute returns the flag fixed at construction.
 */
using System;
using System.Windows.Input;

namespace LoadTone
{
    public class CommandHandler : ICommand
    {
        private Action _action;
        private bool _canExecute;
        public CommandHandler(Action action, bool canExecute)
        {
            _action = action;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute;
        }

        public void Execute(object parameter)
        {
            _action();
        }
    }
}
