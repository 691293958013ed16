namespace Sage.Wpf; 


/// <summary>
/// The state of a progress operation.
/// </summary>
public enum PlatformProgressState { Idle, Running }
