using System.Waf.Applications.Services;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Core.License;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Infrastructure.Settings;
using CommonServiceLocator;

namespace renlaVio.Bridge.Core.Services
{
    /// <summary>
    /// A process-wide lazy singleton over the Common Service Locator. Most services are resolved on
    /// first use and then held for the life of the process.
    /// </summary>
    public class ServiceLocatorHelper
    {
        private static ServiceLocatorHelper _serviceLocatorHelper;
        /// <summary>
        /// This guards only creation of the singleton. The lazy properties below have no lock, so
        /// two threads may both resolve a service, and the last assignment wins.
        /// </summary>
        private static readonly object LockObj = new object();

        private IApplicationContext _applicationContext;
        private IBridgeDataService _bridgeDataService;
        private IBridgePreferenceService _bridgePreferenceService;
        private IEstimateCacheService _estimateCacheService;
        private ITakeoffEngineFactory _takeoffEngineFactory;
        private IEstimatingEngineFactory _estimatingEngineFactory;
        private SbLicenseManager _licenseManager;
        
        private ILogger _logger;
        private IMessageBusService _messageBusService;
        private IBridgeSettings _bridgeSettings;
        private INotificationService _notificationService;

        /// <summary>
        /// Prevents a default instance from being created.
        /// </summary>
        private ServiceLocatorHelper()
        {
            
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        public static ServiceLocatorHelper Instance
        {
            get
            {
                lock (LockObj)
                {
                    // Checked inside the lock, so only one instance is ever created.
                    if (_serviceLocatorHelper == null)
                    {
                        _serviceLocatorHelper = new ServiceLocatorHelper();
                    }
                }

                return _serviceLocatorHelper;
            }
        }

        /// <summary>
        /// Gets the application context.
        /// </summary>
        /// <value>
        /// The application context.
        /// </value>
        public IApplicationContext ApplicationContext
        {
            get
            {
                if (_applicationContext == null)
                {
                    // ServiceLocator.Current must already be set. Calling any of these getters
                    // earlier fails at resolve time.
                    _applicationContext = ServiceLocator.Current.GetInstance<IApplicationContext>();
                }

                return _applicationContext;
            }
        }

        /// <summary>
        /// Gets the bridge data service.
        /// </summary>
        /// <value>
        /// The bridge data service.
        /// </value>
        public IBridgeDataService BridgeDataService
        {
            get
            {
                if (_bridgeDataService == null)
                {
                    _bridgeDataService = ServiceLocator.Current.GetInstance<IBridgeDataService>();
                }

                return _bridgeDataService;
            }
        }

        /// <summary>
        /// Gets the bridge preference service.
        /// </summary>
        /// <value>
        /// The bridge preference service.
        /// </value>
        public IBridgePreferenceService BridgePreferenceService
        {
            get
            {
                if (_bridgePreferenceService == null)
                {
                    _bridgePreferenceService = ServiceLocator.Current.GetInstance<IBridgePreferenceService>();
                }

                return _bridgePreferenceService;
            }
        }

        /// <summary>
        /// Gets the estimate cache service.
        /// </summary>
        /// <value>
        /// The estimate cache service.
        /// </value>
        public IEstimateCacheService EstimateCacheService
        {
            get
            {
                if (_estimateCacheService == null)
                {
                    // EstimateCacheService resolves this helper in its own constructor. It must
                    // not touch this property during construction, or resolution would re-enter
                    // the container.
                    _estimateCacheService = ServiceLocator.Current.GetInstance<IEstimateCacheService>();
                }

                return _estimateCacheService;
            }
        }

        /// <summary>
        /// Gets the takeoff engine factory.
        /// </summary>
        /// <value>
        /// The takeoff engine factory.
        /// </value>
        public ITakeoffEngineFactory TakeoffEngineFactory
        {
            get
            {
                if (_takeoffEngineFactory == null)
                {
                    _takeoffEngineFactory = ServiceLocator.Current.GetInstance<ITakeoffEngineFactory>();
                }

                return _takeoffEngineFactory;
            }
        }

        /// <summary>
        /// Gets the estimating engine factory.
        /// </summary>
        /// <value>
        /// The estimate engine factory.
        /// </value>
        public IEstimatingEngineFactory EstimatingEngineFactory
        {
            get
            {
                if (_estimatingEngineFactory == null)
                {
                    _estimatingEngineFactory = ServiceLocator.Current.GetInstance<IEstimatingEngineFactory>();
                }

                return _estimatingEngineFactory;
            }
        }

        /// <summary>
        /// Gets the license manager.
        /// </summary>
        /// <value>
        /// The license manager.
        /// </value>
        public SbLicenseManager LicenseManager
        {
            get
            {
                if (_licenseManager == null)
                {
                    _licenseManager = ServiceLocator.Current.GetInstance<SbLicenseManager>();
                }

                return _licenseManager;
            }
        }

        /// <summary>
        /// Gets the logger.
        /// </summary>
        /// <value>
        /// The logger.
        /// </value>
        public ILogger Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = ServiceLocator.Current.GetInstance<ILogger>();
                }

                return _logger;
            }
        }

        /// <summary>
        /// Gets the message service.
        /// </summary>
        /// <value>
        /// The message service.
        /// </value>
        public IMessageService MessageService
        {
            // This is not cached, so each access resolves again from the container and follows the
            // container's own lifetime rules.
            get { return ServiceLocator.Current.GetInstance<IMessageService>(); }
        }

        /// <summary>
        /// Gets the message bus service.
        /// </summary>
        /// <value>
        /// The message bus service.
        /// </value>
        public IMessageBusService MessageBusService
        {
            get
            {
                if (_messageBusService == null)
                {
                    _messageBusService = ServiceLocator.Current.GetInstance<IMessageBusService>();
                }

                return _messageBusService;
            }
        }

        /// <summary>
        /// Gets the bridge settings.
        /// </summary>
        /// <value>
        /// The bridge settings.
        /// </value>
        public IBridgeSettings BridgeSettings
        {
            get
            {
                if (_bridgeSettings == null)
                {
                    _bridgeSettings = ServiceLocator.Current.GetInstance<IBridgeSettings>();
                }

                return _bridgeSettings;
            }
        }

        /// <summary>
        /// Gets the modal dialog service.
        /// </summary>
        /// <value>
        /// The modal dialog service.
        /// </value>
        public IModalDialogService ModalDialogService
        {
            // This is resolved on every access, like MessageService, instead of being held in a
            // field.
            get { return ServiceLocator.Current.GetInstance<IModalDialogService>(); }
        }

        /// <summary>
        /// Gets the notification service.
        /// </summary>
        /// <value>
        /// The notification service.
        /// </value>
        public INotificationService NotificationService
        {
            get
            {
                if (_notificationService == null)
                {
                    _notificationService = ServiceLocator.Current.GetInstance<INotificationService>();
                }

                return _notificationService;
            }
        }
    }
}
