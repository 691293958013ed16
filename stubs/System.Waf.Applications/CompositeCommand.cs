// Stand-in for the product's WAF fork's System.Waf.Applications.CompositeCommand: one command that runs all registered commands.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace System.Waf.Applications
{
    public class CompositeCommand : ICommand
    {
        private readonly List<ICommand> _commands = new List<ICommand>();
        private readonly bool _monitorCommandActivity;

        public CompositeCommand() : this(false) { }

        /// <summary>When monitoring activity, a registered IActiveAware command takes part only while it is active.</summary>
        public CompositeCommand(bool monitorCommandActivity)
        {
            _monitorCommandActivity = monitorCommandActivity;
        }

        public event EventHandler CanExecuteChanged;

        public void RegisterCommand(ICommand command)
        {
            if (command == null) throw new ArgumentNullException(nameof(command));
            if (command == this) throw new ArgumentException("A composite command cannot contain itself.", nameof(command));
            lock (_commands)
            {
                if (_commands.Contains(command)) return;
                _commands.Add(command);
            }
            command.CanExecuteChanged += OnChildChanged;
            if (_monitorCommandActivity && command is IActiveAware activeAware) activeAware.IsActiveChanged += OnChildChanged;
            OnChildChanged(this, EventArgs.Empty);
        }

        public void UnregisterCommand(ICommand command)
        {
            bool removed;
            lock (_commands) removed = _commands.Remove(command);
            if (!removed) return;
            command.CanExecuteChanged -= OnChildChanged;
            if (_monitorCommandActivity && command is IActiveAware activeAware) activeAware.IsActiveChanged -= OnChildChanged;
            OnChildChanged(this, EventArgs.Empty);
        }

        /// <summary>True when at least one taking-part command exists and all taking-part commands can execute.</summary>
        public bool CanExecute(object parameter)
        {
            var active = Snapshot();
            return active.Length > 0 && active.All(c => c.CanExecute(parameter));
        }

        public void Execute(object parameter)
        {
            foreach (var command in Snapshot()) command.Execute(parameter);
        }

        private ICommand[] Snapshot()
        {
            lock (_commands)
                return _commands.Where(c => !_monitorCommandActivity || !(c is IActiveAware a) || a.IsActive).ToArray();
        }

        private void OnChildChanged(object sender, EventArgs e) => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
