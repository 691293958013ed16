namespace Sage.UserInteraction.Shell
{
    /// <summary>
    /// Shell folders by their CSIDL number, the value the places bar stores.
    /// </summary>
    public enum SystemFolder
    {
        Desktop = 0x0000,
        Personal = 0x0005,
        Favorites = 0x0006,
        RecentFiles = 0x0008,
        MyComputer = 0x0011
    }
}
