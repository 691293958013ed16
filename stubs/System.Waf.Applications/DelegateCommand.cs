// Stand-in for WAF's System.Waf.Applications.DelegateCommand (the product's WAF fork): an ICommand over delegates.
using System.Windows.Input;

namespace System.Waf.Applications
{
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        public DelegateCommand(Action execute) : this(execute, null) { }

        public DelegateCommand(Action<object> execute) : this(execute, null) { }

        public DelegateCommand(Action execute, Func<bool> canExecute)
            : this(execute == null ? null : new Action<object>(p => execute()), canExecute == null ? null : new Func<object, bool>(p => canExecute()))
        {
        }

        public DelegateCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>Without a can-execute delegate the command is always enabled.</summary>
        public bool CanExecute(object parameter) => _canExecute == null || _canExecute(parameter);

        /// <summary>Runs the action; callers that step through states call it without asking CanExecute first.</summary>
        public void Execute(object parameter) => _execute(parameter);

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
