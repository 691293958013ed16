using System;
using System.IO;

namespace DorriVia.Common
{
    /// <summary>
    /// One shortcut in a named folder of the user's Favorites: Add creates the folder when
    /// missing and saves the shortcut, replacing one of the same name.
    /// </summary>
    public class Favorites
    {
        private readonly string linksFolderName;

        public Favorites(string linksFolderName)
        {
            this.linksFolderName = linksFolderName;
        }

        public string ShortcutName { get; set; }

        public string TargetPath { get; set; }

        public string Description { get; set; }

        public string IconLocation { get; set; }

        public void Add()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Favorites), this.linksFolderName);
            Directory.CreateDirectory(folder);

            var shortcut = new IWshRuntimeLibrary.WshShellClass().CreateShortcut(Path.Combine(folder, ShortcutName + ".lnk"));
            shortcut.TargetPath = TargetPath;
            shortcut.Description = Description;
            if (!string.IsNullOrEmpty(IconLocation))
            {
                shortcut.IconLocation = IconLocation;
            }
            shortcut.Save();
        }
    }
}
