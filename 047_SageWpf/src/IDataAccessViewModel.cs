namespace Sage.Wpf; 


/// <summary>
/// The operation the data access view model is asked to carry out.
/// </summary>
public enum DataAccessOperation {
    Reading,
    Writing,
    Refreshing
}

/// <summary>
/// A basic interface for ViewModels that will need to read and write from the database
/// </summary>
public interface IDataAccessViewModel {
    /// <summary>
    /// Implementations decide how each DataAccessOperation value is handled.
    /// </summary>
    void Execute(DataAccessOperation operation);
}
