namespace Sage.Configuration
{
    // This enum is used by the Sage.Configuration.LibraryManager.LibraryAppDataDirectory and
    // Sage.Configuration.LibraryManager.LibraryAppDataFolderItem methods. Before adding a
    // library to this enum, review the contents of the method. It may be appropriate to add
    // library prefixes to the app data directories of specific libraries.
    public enum LibraryName
    {
        Addons,
        Common,
        Core,
        Data,
        Database,
        Help,
        Integrations,
        Licensing,
        MainApplications,
        PervasiveMigration,
        Presentation,
        PvData,
        Sdk,
        SqlDatabase,
        Testing,
        Tools
    }
}
