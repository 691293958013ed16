using renlaVio.Bridge.Infrastructure.Logging;
using CommonServiceLocator;

namespace renlaVio.Bridge.Infrastructure
{
    /// <summary>
    /// Singleton pattern
    /// </summary>
    public sealed class LogManager
    {
        /// <summary>
        /// One lock guards both the instance creation and the logger lookup.
        /// </summary>
        private static readonly object LockThis = new object();
        private static LogManager _instance;
        private static ILogger _logger;

        /// <summary>
        /// Prevents a default instance of the <see cref="LogManager"/> class from being created.
        /// </summary>
        private LogManager()
        {
        }

        /// <summary>
        /// Gets Current.
        /// </summary>
        public static LogManager Current
        {
            get
            {
                lock (LockThis)
                {
                    if (_instance == null)
                    {
                        _instance = new LogManager();
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Gets Logger.
        /// </summary>
        public ILogger Logger
        {
            get
            {
                lock (LockThis)
                {
                    if (_logger == null)
                    {
                        // Resolved on first access and then cached for the process lifetime. The
                        // ServiceLocator must be configured before the first call; later
                        // registrations are never seen.
                        _logger = ServiceLocator.Current.GetInstance<ILogger>();
                    }
                }

                return _logger;
            }
        }
    }
}
