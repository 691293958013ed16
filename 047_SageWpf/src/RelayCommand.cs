/*
 * A typed ICommand whose execute and optional can-execute delegates receive the command parameter
 * cast to T. A parameter of another type makes the cast throw InvalidCastException, and a null
 * parameter throws NullReferenceException when T is a value type.
 */
using System;
using System.Windows.Input;

namespace Sage.Wpf
{
    public sealed class RelayCommand<T> : ICommand
    {
        readonly Action<T> execute;
        readonly Predicate<T> canExecute;

        public RelayCommand(Action<T> execute)
          : this(execute, null)
        {
        }

        public RelayCommand(Action<T> execute, Predicate<T> canExecute)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");

            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add
            {
                // With no predicate CanExecute is constantly true, so handlers are not registered
                // with CommandManager at all.
                if (this.canExecute != null)
                    CommandManager.RequerySuggested += value;
            }
            remove
            {
                if (this.canExecute != null)
                    CommandManager.RequerySuggested -= value;
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            return this.canExecute == null || this.canExecute((T) parameter);
        }

        public void Execute(object parameter)
        {
            this.execute((T) parameter);
        }
    }
}
