using System;
using System.Diagnostics;
using System.Reflection;
using renlaVio.Bridge.Application.Views;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Core.License;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Infrastructure.Settings;
using renlaVio.Bridge.TakeoffInterface;
using System.Linq;

namespace renlaVio.Bridge.Application.ViewModels
{
  [PartCreationPolicy(CreationPolicy.NonShared)]
  [Export(typeof(AboutViewModel))]
  public class AboutViewModel : ViewModelBase<IAboutView>
  {
    private string _productVersion;
    private string _productName;
    private string _license;
    private string _copyright;
    private string _modelInUse;
    private string _folderPath;
    private readonly ITakeoffEngineFactory _takeoffEngineFactory;
    private readonly IMessageBusService _messageBusService;

    [ImportingConstructor]
    public AboutViewModel(IAboutView view, ITakeoffEngineFactory takeoffEngineFactory)
      : base(view)
    {
      _messageBusService = ServiceLocatorHelper.Instance.MessageBusService;
      var versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
      ProductVersion = versionInfo.FileVersion;
      Copyright = versionInfo.LegalCopyright;
      var sbLicense = ServiceLocatorHelper.Instance.LicenseManager.GetInstalledCoreLicense();
      _takeoffEngineFactory = takeoffEngineFactory;
      var takeoffLicenses = ServiceLocatorHelper.Instance.LicenseManager.GetTakeoffInterfaceLicense();
      // Collects one line per takeoff module, each ending in Environment.NewLine. It is appended
      // to the license text only when a core license is installed, so the lookups below have no
      // visible effect otherwise.
      var additionalModules = string.Empty;
      ITakeoffProjectContext takeoffProjectContext;
      // The renlaVio takeoff engine is listed whenever it can be resolved, independent of the
      // takeoff licenses below.
      if (_takeoffEngineFactory.TryGetTakeoffEngine("renlaVio", out takeoffProjectContext))
      {
        additionalModules += $"renlaVio Dimension {takeoffProjectContext.GetVersion()}" +
                           Environment.NewLine;
      }
      if (takeoffLicenses != null && takeoffLicenses.Any())
      {
        foreach (var takeoffLicense in takeoffLicenses)
        {
          // Only a license whose product abbreviation is "Naviswork" gets a version, and only if
          // that engine resolves. Any other license yields its description, a trailing space and
          // an empty version.
          var takeoffVersion = string.Empty;
          if (takeoffLicense.Product.Abbreviation == "Naviswork" && _takeoffEngineFactory.TryGetTakeoffEngine("Naviswork", out takeoffProjectContext))
            takeoffVersion = takeoffProjectContext.GetVersion();
          additionalModules += $"{takeoffLicense.Product.Description} {takeoffVersion}" +
                               Environment.NewLine;
        }
      }

      // With no core license the text is just "Not Activated". With one, the module lines follow
      // FullDescription. For example, a resolved renlaVio engine at 5.1 and one other license add
      // "renlaVio Dimension 5.1" and that license's description, each ending in a newline.
      License = sbLicense != null
            ? (sbLicense.GetProduct().FullDescription)
            : "Not Activated";

      if(sbLicense != null)
          License += additionalModules;

      ProductName = versionInfo.ProductName;

      var bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;
      // ModelInUse holds the label and FolderPath the value. The value is the server data folder
      // when the connection info reports ServerUsed, otherwise the client data folder.
      ModelInUse = bridgeSettings.GetDbConnectionInfo(true).ServerUsed ? "Bridge Database Folder ON SERVER" : "Bridge Database Folder:";
      if (bridgeSettings.GetDbConnectionInfo(true).ServerUsed)
      {
        FolderPath = bridgeSettings.GetDbConnectionInfo(true).ServerDataFolder;
      }
      else
      {
        var strModelInUse = bridgeSettings.GetClientDataFolder(true);
        FolderPath = strModelInUse;
      }
    }

    public string FolderPath
    {
      get => _folderPath;
      set
      {
        _folderPath = value;
        RaisePropertyChanged(() => FolderPath);
      }
    }
    public string ProductVersion
    {
      get { return _productVersion; }
      set
      {
        _productVersion = value;
        RaisePropertyChanged(() => ProductVersion);
      }
    }
    public string ProductName
    {
      get { return _productName; }
      set
      {
        _productName = value;
        RaisePropertyChanged(() => ProductName);
      }
    }
    public string License
    {
      get { return _license; }
      set
      {
        _license = value;
        RaisePropertyChanged(() => License);
      }
    }
    public string Copyright
    {
      get { return _copyright; }
      set
      {
        _copyright = value;
        RaisePropertyChanged(() => Copyright);
      }
    }
    public string ModelInUse
    {
      get { return _modelInUse; }
      set
      {
        _modelInUse = value;
        RaisePropertyChanged(() => ModelInUse);
      }
    }

    /// <summary>
    /// Handling is left to whichever subscriber listens for "SendErrorLogs". This method passes an
    /// empty NotificationEventArgs and returns nothing.
    /// </summary>
    public void SendLogs()
    {
      _messageBusService.SendMessage("SendErrorLogs", new NotificationEventArgs());
    }

  }
}
