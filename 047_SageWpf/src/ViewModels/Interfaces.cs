namespace Sage.Wpf.ViewModels; 

using System.Windows.Input;

/// <summary>
/// Defines a Delete Command for VMs that need one.
/// </summary>
public interface IDeleteCommand {
    /// <summary>
    /// Exposed as an interface so shared toolbar and menu code can find the command without knowing
    /// the view model's type.
    /// </summary>
    ICommand DeleteCommand { get; }
}

/// <summary>
/// Defines a New Command for VMs that need one.
/// </summary>
public interface INewCommand {
    /// <summary>
    /// Each of these interfaces carries exactly one command, so a view model opts into only the
    /// commands it supports.
    /// </summary>
    ICommand NewCommand { get; }
}

/// <summary>
/// Defines an Open Command for VMs that need one.
/// </summary>
public interface IOpenCommand {
    ICommand OpenCommand { get; }
}

/// <summary>
/// Defines an Edit Command for VMs that need one.
/// </summary>
public interface IEditCommand {
    ICommand EditCommand { get; }
}

/// <summary>
/// Defines a Save Command for VMs that need one.
/// </summary>
public interface ISaveCommand {
    /// <summary>
    /// Callers should check CanExecute before invoking; the interface does not enforce it.
    /// </summary>
    ICommand SaveCommand { get; }
}

/// <summary>
/// Defines a Do Not Save Changes Command for VMs that need one.
/// </summary>
public interface IDoNotSaveChangesCommand {
    /// <summary>
    /// Used to discard pending changes; pairs with IViewModelInfo.IgnorePendingChanges.
    /// </summary>
    ICommand DoNotSaveChangesCommand { get; }
}

/// <summary>
/// Defines a SelectAll Command for VMs that need one.
/// </summary>
public interface ISelectAllCommand {
    ICommand SelectAllCommand { get; }
}

/// <summary>
/// Defines a Refresh Command for VMs that need one.
/// </summary>
public interface IRefreshCommand {
    ICommand RefreshCommand { get; }
}

/// <summary>
/// Defines a Close Command for VMs that need one.
/// </summary>
public interface ICloseCommand {
    /// <summary>
    /// A view model may implement both Close and Stop; they are separate commands.
    /// </summary>
    ICommand CloseCommand { get; }
}

/// <summary>
/// Defines a Stop Command for VMs that need one.
/// </summary>
public interface IStopCommand {
    /// <summary>
    /// Null is not excluded by the contract, so callers may need to handle a missing command.
    /// </summary>
    ICommand StopCommand { get; }
}
