namespace Sage.Configuration
{
    // This enum is used by the Sage.Configuration.LibraryManager.LibrarySetName and
    // Sage.Configuration.LibraryManager.LibrarySandboxDirectory methods. Before adding a LibrarySetName
    // to this enum, review the contents of these methods.
    public enum LibrarySetName
    {
        Platform,

        Estimating
    }
}
