// Stand-in for Autodesk.Navisworks.Api.Automation.NavisworksApplication: drives the viewer that hosts the add-in (here, in-process).
using System;

namespace Autodesk.Navisworks.Api.Automation
{
    public class NavisworksApplication : IDisposable
    {
        private NavisworksApplication()
        {
        }

        public static NavisworksApplication GetRunningInstance()
        {
            return new NavisworksApplication();
        }

        /// <summary>
        /// Never null in this stub, unlike Navisworks, which gives null when no viewer is running.
        /// </summary>
        public static NavisworksApplication TryGetRunningInstance()
        {
            return new NavisworksApplication();
        }

        public void OpenFile(string fileName)
        {
            Application.ActiveDocument.OpenFile(fileName);
        }

        public void Dispose()
        {
        }
    }
}
