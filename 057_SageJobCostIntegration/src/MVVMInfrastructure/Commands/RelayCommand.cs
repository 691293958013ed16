namespace Sage.JobCostIntegration.MVVMInfrastructure.Commands
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// A command that relays its functionality to other
    /// objects by invoking delegates. The default return value for the CanExecute
    /// method is 'true'. <see cref="RaiseCanExecuteChanged"/> needs to be called whenever
    /// <see cref="CanExecute"/> is expected to return a different value.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommand"/> class that
        /// can always execute.
        /// </summary>
        /// <param name="execute">The execution logic.</param>
        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommand"/> class.
        /// </summary>
        /// <param name="execute">The execution logic.</param>
        /// <param name="canExecute">The execution status logic.</param>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // A null execute is rejected here, so Execute never invokes a null delegate.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Handlers are kept only when a predicate exists; without one, CanExecute is always
            // true. Each handler is added both to CommandManager.RequerySuggested, which WPF
            // raises on input, and to a private event that RaiseCanExecuteChanged calls directly.
            add { if (this.canExecute != null) { CommandManager.RequerySuggested += value; this.CanExecuteChangedHandler += value; } }
            remove { if (this.canExecute != null) { CommandManager.RequerySuggested -= value; this.CanExecuteChangedHandler -= value; } }
        }

        private event EventHandler CanExecuteChangedHandler;
        /// <summary>
        /// Raises the <see cref="CanExecuteChanged" /> event.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            var handler = this.CanExecuteChangedHandler;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }

            // Handlers are subscribed both ways, so they can be called twice per
            // RaiseCanExecuteChanged: once directly and again when WPF requeries.
            CommandManager.InvalidateRequerySuggested();
        }

        #region ICommand Members

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">Data used by the command.
        /// If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>True if this command can be executed; otherwise, false.</returns>
        public bool CanExecute(object parameter)
        {
            return this.canExecute == null || this.canExecute(parameter);
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Data used by the command.
        /// If the command does not require data to be passed, this object can be set to null.</param>
        public void Execute(object parameter)
        {
            this.execute(parameter);
        }

        /// <summary>
        /// Each access returns a new instance that does nothing and can always run.
        /// </summary>
        public static RelayCommand DoNothingCommand
        {
            get
            {
                return new RelayCommand(
                    _ => { return; }, 
                    _ => 
                    {  
                        return true;
                    });
            }
        }

        #endregion
    }
}
