namespace Sage.Configuration
{
    #region Using Directives

    using System;
    using System.Threading;
    using Sage.Platform.EventLogging;

    #endregion

    /// <summary>
    /// A helper class that checks for the application mutexes of DorriVia.
    /// </summary>
    public static class ApplicationMutexHelper
    {
        #region Public Fields

        /// <summary>
        /// The mutex name of the estimating UI.
        /// </summary>
        public const string EstimatingProcessNameKey = "Local\\{C6B9E86A-71D9-4E28-968C-E94B955DF5EE}";

        /// <summary>
        /// The mutex name of the estimating management console.
        /// </summary>
        public const string EstimatingManagementConsoleProcessNameKey = "Local\\{06C210AD-0493-4E52-B8F6-AEFF8C15D9AE}";

        /// <summary>
        /// The mutex name of the DBInstaller.
        /// </summary>
        public const string DbInstallEntryPointProcessNameKey = "Local\\{13447777-00F7-4BC2-A14A-FE4453355078}";

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether [is application running].
        /// </summary>
        /// <returns>The state of the running estimating UI.</returns>
        public static bool IsEstimatingRunning()
        {
            // True also when the mutex exists but cannot be opened, or on most other failures; see
            // DoIsApplicationRunning.
            return DoIsApplicationRunning(EstimatingProcessNameKey);
        }

        /// <summary>
        /// Determines whether [is application running].
        /// </summary>
        /// <returns>The state of the running estimating management console.</returns>
        public static bool IsEstimatingManagementConsoleRunning()
        {
            return DoIsApplicationRunning(EstimatingManagementConsoleProcessNameKey);
        }

        /// <summary>
        /// Determines whether [is application running].
        /// </summary>
        /// <returns>The state of the running DBInstaller.</returns>
        public static bool IsDBInstallerMutexRunning()
        {
            return DoIsApplicationRunning(DbInstallEntryPointProcessNameKey);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Checks to see if the supplied application is already running.
        /// </summary>
        /// <param name="name">The Application Name aka Mutex name</param>
        /// <returns>True or False condition</returns>
        private static bool DoIsApplicationRunning(string name)
        {
            // Declared outside the try so the finally block can release whatever handle
            // OpenExisting returned.
            var mutex = default(Mutex);
            try
            {
                // Only opens an existing mutex and never creates or waits on it, so the check
                // cannot take ownership. The "Local\" prefix limits the lookup to the caller's
                // session.
                mutex = Mutex.OpenExisting(name);
                return true;
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // This exception means no mutex of that name exists, so the application is treated
                // as not running.
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                // The mutex exists but this process lacks rights to open it, which still proves
                // another instance holds it.
                return true;
            }
            catch (Exception ex)
            {
                // Unexpected failures are logged first so they stay visible even when the method
                // reports "running" afterwards.
                EventLogger.LogException(
                    "Sage.Diagnostics.Exception", ex, DorriVia.Strings.NamedMutexException);

                // Exception types that IsCatchableExceptionType rejects are rethrown with their
                // original stack. All others count as running, the cautious answer for callers
                // that block on it.
                if (!ExceptionHelper.IsCatchableExceptionType(ex))
                {
                    throw;
                }

                return true;
            }
            finally
            {
                // Closes only the handle opened here; the owning process keeps its mutex.
                mutex?.Dispose();
            }
        }

        #endregion
    }
}
