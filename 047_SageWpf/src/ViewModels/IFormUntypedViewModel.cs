/*
 * Exposes a view model only as object; IFormViewModel<T> adds the typed property.
 */
namespace Sage.Wpf.ViewModels; 

public interface IFormUntypedViewModel {
    object UntypedViewModel { get; }
}
