namespace Sage.Wpf; 

using Sage.Wpf.ViewModels;

/// <summary>
/// A WPF view model that also implements and exposes a typed view model (expected to often be from the datalayer).
/// </summary>
/// <typeparam name="T">The underlying view model that this view model exposes</typeparam>
public interface IFormViewModel<T> : IFormUntypedViewModel {
    /// <summary>
    /// Implementers are expected to return the same object from UntypedViewModel, so typed and
    /// untyped callers see one model.
    /// </summary>
    T ViewModel { get; }
}
