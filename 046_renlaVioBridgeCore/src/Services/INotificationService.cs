namespace renlaVio.Bridge.Core.Services
{
    /// <summary>
    /// Checks for update notifications and sends logs.
    /// </summary>
    public interface INotificationService
    {
        /// <summary>
        /// This will retrieve the claient notification server url and return it
        /// </summary>
        string GetNotificationUrl();

        /// <summary>
        /// This will check with the server to see if there is any software updates posted
        /// </summary>
        /// <returns>Returns true is there is a software update available</returns>
        bool IsSoftwareUpdateAvailable();

        /// <summary>
        /// This will send the log file to the cloud service
        /// </summary>
        void SendErrorLog();

        /// <summary>
        /// This will return true if all the dependencies for Notifications to function is satisfied.
        /// False otherwise
        /// </summary>
        /// <returns>Returns true is everything is setup correctly and if Notifications can be enabled.
        /// False otherwise</returns>
        bool IsNotificationAvailable();
    }
}
