using System;
using System.Windows.Input;


namespace Sage.Wpf
{
    /// <summary>
    /// Convenience Base Class for any View Model, that wants to expose a command.
    /// Such a common View Model is used in ListView and in the SudMenuView Controls
    /// </summary>
    public class BaseCommandViewModel : BaseViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseCommandViewModel"/> class.
        /// </summary>
        /// <param name="displayName">Display name of this ViewModel</param>
        /// <param name="command">The Command</param>
        public BaseCommandViewModel(string displayName, ICommand command)
        {            
            // DisplayName is assigned before the command check, but a null command still fails
            // construction.
            DisplayName = displayName;
            // A null command throws here, so every instance always holds a command that list and
            // sub-menu views can bind to without null checks; displayName is not checked and may
            // be null.
            Command = command ?? throw new ArgumentNullException("command");        
        }

        /// <summary>
        /// Gets the command.
        /// </summary>
        /// <value>The command.</value>
        public ICommand Command { get; }
    } 
}
