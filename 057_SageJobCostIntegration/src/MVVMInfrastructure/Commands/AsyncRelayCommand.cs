/*
 * Wraps a delegate that returns a Task as a WPF ICommand, so a bound control can start
 * asynchronous work. An optional predicate drives whether the control is enabled. Execute forwards
 * to ExecuteAsync, which awaits the delegate. CanExecute consults the predicate, and
 * RaiseCanExecuteChanged notifies direct subscribers and then the CommandManager.
 */
namespace Sage.JobCostIntegration.MVVMInfrastructure.Commands
{
    using System;
    using System.Windows.Input;
    using System.Threading.Tasks;

    public class AsyncRelayCommand : ICommand
    {
        private Predicate<object> canExecute;
        private Func<object, Task> asyncExecute;

        public AsyncRelayCommand(Func<object, Task> asyncExecute) : this(asyncExecute, null)
        {
        }

        public AsyncRelayCommand(Func<object, Task> asyncExecute, Predicate<object> canExecute)
        {
            this.asyncExecute = asyncExecute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            // Subscribers are recorded only when a predicate exists; without one CanExecute is
            // constantly true, so a change notification would carry no information.
            add { if (this.canExecute != null) { CommandManager.RequerySuggested += value; this.CanExecuteChangedHandler += value; } }
            remove { if (this.canExecute != null) { CommandManager.RequerySuggested -= value; this.CanExecuteChangedHandler -= value; } }
        }

        private event EventHandler CanExecuteChangedHandler;

        public async Task ExecuteAsync(object parameter)
        {
            await this.asyncExecute(parameter);
        }

        public async void Execute(object parameter)
        {
            // Awaits the task without blocking the calling thread; a failure surfaces on the
            // calling synchronization context.
            await this.ExecuteAsync(parameter);
        }

        public bool CanExecute(object parameter)
        {
            // A null predicate means enabled for every parameter.
            return this.canExecute == null || this.canExecute(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            var handler = this.CanExecuteChangedHandler;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }

            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Each read builds a new instance whose work is an already trivial task and which is
        /// always enabled.
        /// </summary>
        public static AsyncRelayCommand DoNothingCommand
        {
            get
            {
                return new AsyncRelayCommand(
                    _ => 
                    {
                        return Task.Factory.StartNew(() => { return; }); 
                    },
                    _ => { return true; });
            }
        }
    }
}
