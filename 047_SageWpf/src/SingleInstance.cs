using System;
using System.Diagnostics;
using System.Security.Principal;
using System.Threading;
using Sage.Configuration;
using Sage.IO;
using Sage.UserInteraction.InteropServices;

namespace Sage.Wpf
{
    /// <summary>
    /// Implements support for an application instance mutex that acts as a semaphore, releasing itself when the process exits gracefully or abruptly.
    /// </summary>
    public sealed class SingleInstance : IDisposable
    {
        #region members

        /// <summary>
        /// True only if this process created the named mutex and so owns it from the start.
        /// </summary>
        private readonly bool systemMutexCreated;
        private Mutex mutex;

        #endregion members

        #region public members

        /// <summary>
        /// Makes sure only one instance of the <paramref name="processName"/> (or associated process name) is this process. 
        /// </summary>
        /// <param name="processName">The name of the assembly, or an associated process, that is used to decide if another process is the owner of the mutex.</param>
        public SingleInstance(string processName, string mutexName)
        {
            // Start by acquiring the machine wide mutex.
            mutex = new Mutex(true, mutexName, out systemMutexCreated);
            // When another instance already holds the mutex, its window is brought to the front;
            // this object still has to be disposed by the caller, who decides whether to exit.
            if (!systemMutexCreated)
            {
                ShowOtherProcessWindow(processName);
            }
        }

        /// <summary>
        /// Returns <c>true</c> if this is the first and only instance of this assembly.
        /// </summary>
        public bool IsFirstInstance
        {
            get
            {
                // Set once in the constructor and not changed by Dispose.
                return systemMutexCreated;
            }
        }

        /// <summary>
        /// Releases all resources used by this <c>SingleInstance</c>.
        /// </summary>
        public void Dispose()
        {
            if (mutex != null)
            {
                // Disposing closes the handle without calling ReleaseMutex; the system frees the
                // named mutex once every handle to it is closed, and that also happens if the
                // process exits abruptly.
                mutex.Dispose();
            }
            // Set to null so a second Dispose call does nothing.
            mutex = null;
        }

        #endregion public members

        #region private members

        private static void ShowOtherProcessWindow(string processName)
        {
            try
            {
                Process current = Process.GetCurrentProcess();
                // Looks only for processes that match the name and this build's major and minor
                // version, so a different version running at the same time is not brought forward.
                foreach (Process process in ProcessUtility.FindProcessesByOwnerAndVersion(processName, BuildEnvironmentInfo.StampedBuildVersion.Major, BuildEnvironmentInfo.StampedBuildVersion.Minor))
                {
                    // The current process can match the search as well, so it is skipped.
                    if (process.Id != current.Id)
                    {
                        // Refresh updates the cached process data, such as its main window handle,
                        // before the window is brought forward.
                        process.Refresh();
                        WindowsDesktopService.BringWindowToFront(process);
                        // Only the first other matching process is brought forward.
                        break;
                    }
                }
            }
            catch (Exception)
            {
                //Not a critical error, just go on.
            }
        }

        #endregion private members
    }
}
