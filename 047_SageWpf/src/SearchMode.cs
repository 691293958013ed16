namespace Sage.Wpf; 


/// <summary>
/// Search mode enumeration
/// </summary>
public enum SearchMode {
    /// <summary>Instant search mode</summary>
    Instant,
    /// <summary>Delayed search mode</summary>
    Delayed,
    /// <summary>Manual search mode</summary>
    Manual
}
