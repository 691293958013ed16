/*
 * An ICommand that runs a delegate, optionally gated by a predicate. It wraps each execution with
 * three hooks: before, after success and after an exception. The parameterless Action overloads
 * wrap their delegates so the command parameter is ignored. Hooks are properties that raise
 * PropertyChanged when replaced. CanExecuteChanged is routed to WPF's CommandManager, so bound
 * controls re-query on its schedule.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace Sage.Wpf
{
    public sealed class RelayCommand : ICommand, INotifyPropertyChanged
    {
        readonly Action<object> execute;
        readonly Predicate<object> canExecute;
        Action<object> preExecuteCallback;
        Action<object> executeCallback;
        Action<object> executionAbortedCallback;

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// this(execute, null) binds to the Action and Func&lt;bool&gt; overload, giving a command
        /// that can always run.
        /// </summary>
        public RelayCommand(Action execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");

            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// A null canExecute leaves the field null, which CanExecute treats as always true.
        /// </summary>
        public RelayCommand(Action execute, Func<bool> canExecute )
        {
            if (execute == null)
                throw new ArgumentNullException("execute");
            this.execute = obj => execute();

            if (canExecute != null)
            {
                this.canExecute = obj => canExecute();
            }

        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Action<object> PreExecuteCallback
        {
            // Each hook getter substitutes and stores a no-op when unset, so Execute can call the
            // hooks without checking for null.
            get { return preExecuteCallback ?? (preExecuteCallback = (obj) => { }); }

            set
            {
                // Assigning the same delegate again is ignored and raises no notification.
                if (preExecuteCallback == value)
                    return;
                preExecuteCallback = value;
                OnPropertyChanged("PreExecuteCallback");
            }
        }

        public Action<object> ExecuteCallback
        {
            get { return executeCallback ?? (executeCallback = (obj) => { }); }

            set
            {
                if (executeCallback == value)
                    return;
                executeCallback = value;
                OnPropertyChanged("ExecuteCallback");
            }
        }

        public Action<object> ExecutionAbortedCallback
        {
            get { return executionAbortedCallback ?? (executionAbortedCallback = (obj) => { }); }

            set
            {
                if (executionAbortedCallback == value)
                    return;
                executionAbortedCallback = value;
                OnPropertyChanged("ExecutionAbortedCallback");
            }
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers are attached to CommandManager.RequerySuggested, so re-evaluation follows
            // WPF input and focus changes rather than anything this class raises.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            return this.canExecute == null || this.canExecute(parameter);
        }

        /// <summary>
        /// Runs the pre hook, then the command, then ExecuteCallback only if the command returned
        /// normally. On an exception, ExecutionAbortedCallback runs and throw; rethrows it with its
        /// stack trace intact.
        /// </summary>
        public void Execute(object parameter)
        {
            PreExecuteCallback?.Invoke(parameter);
            try
            {
                execute(parameter);
            }
            catch
            {
                ExecutionAbortedCallback(parameter);
                throw;
            }
            ExecuteCallback(parameter);
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
