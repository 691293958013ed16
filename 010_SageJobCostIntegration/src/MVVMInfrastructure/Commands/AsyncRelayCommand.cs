using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Sage.JobCostIntegration.MVVMInfrastructure.Commands
{
    /// <summary>
    /// Provides an ICommand implementation that supports asynchronous execute.
    /// </summary>
    /// <include file="Documentation/MVVMInfrastructure/Commands.xml" path='docs/members[@name="AsyncRelayCommand"]/AsyncRelayCommand/*'/>
    public class AsyncRelayCommand : ICommand
    {
        private readonly Predicate<object> canExecute;
        private readonly Func<object, Task> asyncExecute;

        /// <summary>
        /// Creates a new instance of the AsyncRelayCommand class.
        /// </summary>
        /// <param name="asyncExecute">A delegate representing the execute method to run when the Execute
        /// command is called.</param>
        /// <include file="Documentation/MVVMInfrastructure/Commands.xml" path='docs/members[@name="AsyncRelayCommand"]/ctor2/*'/>
        public AsyncRelayCommand(Func<object, Task> asyncExecute) : this(asyncExecute, null)
        {
        }

		/// <include file="Documentation/MVVMInfrastructure/Commands.xml" path='docs/members[@name="AsyncRelayCommand"]/ctor3/*'/>
		/// <include file="Documentation/MVVMInfrastructure/Commands.xml" path='docs/members[@name="AsyncRelayCommand"]/asyncExecute/*'/>
		/// <include file="Documentation/MVVMInfrastructure/Commands.xml" path='docs/members[@name="AsyncRelayCommand"]/canExecute/*'/>
		public AsyncRelayCommand(Func<object, Task> asyncExecute, Predicate<object> canExecute)
        {
            // asyncExecute is not checked here, unlike in RelayCommand; a null delegate only fails
            // when the command is executed.
            this.asyncExecute = asyncExecute;
            this.canExecute = canExecute;
        }

        #region public members

        /// <include file="Documentation/MVVMInfrastructure/Commands.xml" path='docs/members[@name="AsyncRelayCommand"]/CanExecuteChanged/*'/>
        public event EventHandler CanExecuteChanged
        {
            // Without a predicate, CanExecute is always true, so subscribers are not registered at
            // all.
            add
            {
                if (canExecute != null)
                {
                    // WPF's CommandManager holds RequerySuggested handlers weakly; the private
                    // event keeps a strong reference and serves RaiseCanExecuteChanged.
                    CommandManager.RequerySuggested += value;
                    CanExecuteChangedHandler += value;
                }
            }

            remove
            {
                if (canExecute != null)
                {
                    CommandManager.RequerySuggested -= value;
                    CanExecuteChangedHandler -= value;
                }
            }
        }
        private event EventHandler CanExecuteChangedHandler;

        /// <include file="Documentation/MVVMInfrastructure/Commands.xml" path='docs/members[@name="AsyncRelayCommand"]/DoNothingCommand/*'/>
        public static AsyncRelayCommand DoNothingCommand => new AsyncRelayCommand(_ => Task.Factory.StartNew(() =>
                                                                          {
                                                                              // Do nothing!
                                                                          }),
                                                                          _ => true);

        #region Methods

        /// <include file="Documentation/MVVMInfrastructure/Commands.xml" path='docs/members[@name="AsyncRelayCommand"]/ExecuteAsync/*'/>
        public async Task ExecuteAsync(object parameter)
        {
            await asyncExecute(parameter);
        }

        /// <include file="Documentation/MVVMInfrastructure/Commands.xml" path='docs/members[@name="AsyncRelayCommand"]/Execute/*'/>
        public async void Execute(object parameter)
        {
            // Awaits the task without blocking the calling thread; a failure surfaces on the
            // calling synchronization context.
            await ExecuteAsync(parameter);
        }

        /// <include file="Documentation/MVVMInfrastructure/Commands.xml" path='docs/members[@name="AsyncRelayCommand"]/CanExecute/*'/>
        public bool CanExecute(object parameter)
        {
            // A null predicate means the command is always enabled.
            return canExecute == null || canExecute(parameter);
        }

        /// <include file="Documentation/MVVMInfrastructure/Commands.xml" path='docs/members[@name="AsyncRelayCommand"]/RaiseCanExecuteChanged/*'/>
        public void RaiseCanExecuteChanged()
        {
            // Direct subscribers hear first; then CommandManager is asked to requery every
            // command.
            CanExecuteChangedHandler?.Invoke(this, EventArgs.Empty);
            CommandManager.InvalidateRequerySuggested();
        }

        #endregion //Methods

        #endregion //public members
    }
}
