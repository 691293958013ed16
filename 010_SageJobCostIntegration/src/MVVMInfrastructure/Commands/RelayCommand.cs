/*
 * Implements the WPF ICommand interface by forwarding to two delegates: a required execute action
 * and an optional canExecute predicate. Subscribers to CanExecuteChanged are reached both through
 * CommandManager.RequerySuggested and through a private event, and RaiseCanExecuteChanged triggers
 * both paths. When no predicate is given, the command is always enabled and subscriptions are
 * ignored.
 */
using System;
using System.Windows.Input;

namespace Sage.JobCostIntegration.MVVMInfrastructure.Commands
{
    /// <summary>
    /// Provides an ICommand implementation that runs delegates.
    /// </summary>
    /// <include file="Documentation/MVVMInfrastructure/Commands.xml" path='docs/members[@name="RelayCommand"]/RelayCommand/*'/>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        /// <include file="Documentation/MVVMInfrastructure/Commands.xml" path='docs/members[@name="RelayCommand"]/ctor2/*'/>
        /// <exception cref="System.ArgumentNullException">execute</exception>
        public RelayCommand(Action<object> execute) : this(execute, null)
        {
        }

        /// <include file="Documentation/MVVMInfrastructure/Commands.xml" path='docs/members[@name="RelayCommand"]/ctor3/*'/>
        /// <exception cref="System.ArgumentNullException">execute</exception>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // A null execute action is rejected here, so Execute never has to check for it. A null
            // canExecute is allowed and means the command is always enabled.
            this.execute = execute ?? throw new ArgumentNullException("execute");
            this.canExecute = canExecute;
        }

        #region public members

        /// <include file="Documentation/MVVMInfrastructure/Commands.xml" path='docs/members[@name="RelayCommand"]/CommandEvent/*'/>
		public event EventHandler CanExecuteChanged
                                {
                                    // Handlers are kept only when a predicate exists; without one,
                                    // CanExecute can never change, so there is nothing to notify.
                                    add
                                    {
                                        if (canExecute != null)
                                        {
                                            // Each handler is registered in two places:
                                            // RequerySuggested covers WPF's own requery passes,
                                            // and the private event lets RaiseCanExecuteChanged
                                            // reach the handler at once.
                                            CommandManager.RequerySuggested += value;
                                            CanExecuteChangedHandler += value;
                                        }
                                    }

                                    // Removal mirrors add, so an unsubscribed handler is detached
                                    // from both events.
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

        /// <include file="Documentation/MVVMInfrastructure/Commands.xml" path='docs/members[@name="RelayCommand"]/DoNothingCommand/*'/>
        public static RelayCommand DoNothingCommand => new RelayCommand(_ =>
                                                                        {
                                                                            // Do nothing!
                                                                        },
                                                                        _ => true);

        #region Methods

        /// <include file="Documentation/MVVMInfrastructure/Commands.xml" path='docs/members[@name="RelayCommand"]/RaiseCanExecuteChanged/*'/>
        public void RaiseCanExecuteChanged()
        {
            // Private handlers run synchronously here. InvalidateRequerySuggested then makes WPF
            // raise RequerySuggested later, so one raise can call a subscriber twice.
            CanExecuteChangedHandler?.Invoke(this, EventArgs.Empty);
            CommandManager.InvalidateRequerySuggested();
        }

        /// <include file="Documentation/MVVMInfrastructure/Commands.xml" path='docs/members[@name="RelayCommand"]/CanExecute/*'/>
        public bool CanExecute(object parameter)
        {
            // With no predicate, the result is true for any parameter.
            return canExecute == null || canExecute(parameter);
        }

        /// <include file="Documentation/MVVMInfrastructure/Commands.xml" path='docs/members[@name="RelayCommand"]/Execute/*'/>
        public void Execute(object parameter)
        {
            // Runs the action without consulting CanExecute; a caller that must respect the
            // enabled state checks CanExecute first.
            execute(parameter);
        }

        #endregion //Methods

        #endregion //public members
    }
}
