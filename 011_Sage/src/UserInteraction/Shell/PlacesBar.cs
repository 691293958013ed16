using System;
using System.Collections.Generic;
using System.Globalization;

namespace Sage.UserInteraction.Shell
{
    using Microsoft.Win32;
    using Sage.Configuration;
    using Sage.PInvoke;

    /// <summary>
    /// A class that allows easy manipulation and creation of PlacesBar elements for Open/Save dialog boxes.
    /// </summary>
    public class PlacesBar : IDisposable
    {
        /// <summary>
        /// The common file dialogs read this policy key under the current user to decide which
        /// places appear in their side bar.
        /// </summary>
        private const string PlacesBarRegKey = @"Software\Microsoft\Windows\CurrentVersion\Policies\ComDlg32\PlacesBar";
        private readonly List<SystemFolder> placesBarFolders = new List<SystemFolder>();
        private readonly List<string> customFolders = new List<string>();
        /// <summary>
        /// Handle to the CustomPlacesBar key, which stands in for HKEY_CURRENT_USER while the
        /// override is active.
        /// </summary>
        private IntPtr pOverrideHKey;
        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlacesBar"/> class.
        /// </summary>
        public PlacesBar()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlacesBar"/> class.
        /// </summary>
        /// <param name="useDefaults">if set to <c>true</c>, adds a standard default set of elements.</param>
        public PlacesBar(bool useDefaults)
        {
            if (useDefaults)
            {
                this.AddDefaults();
            }
        }

        /// <summary>
        /// Adds the system folder.
        /// </summary>
        /// <param name="folder">The folder.</param>
        public void AddSystemFolder(SystemFolder folder)
        {
            // Duplicates are ignored, so a folder takes at most one place slot.
            if (!this.placesBarFolders.Contains(folder))
            {
                this.placesBarFolders.Add(folder);
            }
        }

        /// <summary>
        /// Adds the path.
        /// </summary>
        /// <param name="path">The path.</param>
        public void AddPath(string path)
        {
            if (!this.customFolders.Contains(path))
            {
                this.customFolders.Add(path);
            }
        }

        /// <summary>
        /// Adds the defaults.
        /// </summary>
        public void AddDefaults()
        {
            // These five fill all five place slots, so Setup writes no path added after them.
            this.AddSystemFolder(SystemFolder.RecentFiles);
            this.AddSystemFolder(SystemFolder.Desktop);
            this.AddSystemFolder(SystemFolder.Personal);
            this.AddSystemFolder(SystemFolder.MyComputer);
            this.AddSystemFolder(SystemFolder.Favorites);
        }

        /// <summary>
        /// Registers the places bar down in the registry.
        /// </summary>
        public void Setup()
        {
            using (var registry = new RegistryHelper(RegistryHive.CurrentUser))
            {
                registry.SetSubKey("CustomPlacesBar", false);

                // override
                Advapi32.RegCreateKey(0x80000001, "CustomPlacesBar", ref this.pOverrideHKey);
                // 0x80000001 is HKEY_CURRENT_USER. From here until Cleanup, current-user registry
                // access in this process lands under CustomPlacesBar, including the key created
                // next.
                Advapi32.RegOverridePredefKey(0x80000001, this.pOverrideHKey);

                var regKey = Registry.CurrentUser.CreateSubKey(PlacesBarRegKey);

                // Shared by both loops. System folders take slots first, and at most five places
                // are written, Place0 to Place4. Example: three folders and four paths write
                // Place0 to Place2 from the folders and Place3 to Place4 from the first two paths.
                int pathCount = 0;

                for (int i = 0; i < this.placesBarFolders.Count; i++)
                {
                    if (pathCount < 5)
                    {
                        // System folders are stored as DWORD ids, and custom paths as strings.
                        regKey?.SetValue(string.Format(CultureInfo.InvariantCulture, "Place{0}", pathCount++), (int)this.placesBarFolders[i], RegistryValueKind.DWord);
                    }
                }

                for (int i = 0; i < this.customFolders.Count; i++)
                {
                    if (pathCount < 5)
                    {
                        regKey?.SetValue(string.Format(CultureInfo.InvariantCulture, "Place{0}", pathCount++), this.customFolders[i], RegistryValueKind.String);
                    }
                }
            }
        }

        /// <summary>
        /// Performs the task of cleaning up the registry overrides.
        /// </summary>
        public void Dispose()
        {
            // Repeat calls do nothing.
            if (!this.disposed)
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Cleanup();
            }

            this.disposed = true;
        }

        private unsafe void Cleanup()
        {
            // The override is removed before its key is closed, so HKEY_CURRENT_USER never maps to
            // a closed handle.
            Advapi32.RegOverridePredefKey(0x80000001, IntPtr.Zero);
            UIntPtr unsafeHandle = (UIntPtr)this.pOverrideHKey.ToPointer();
            Advapi32.RegCloseKey(unsafeHandle);

            // Then the temporary key tree is deleted, leaving nothing in the user's registry.
            using (var reg = new RegistryHelper(RegistryHive.CurrentUser, "CustomPlacesBar"))
            {
                if (reg.Exists("CustomPlacesBar"))
                {
                    reg.DeleteKeyTree();
                }
            }
        }
    }
}
