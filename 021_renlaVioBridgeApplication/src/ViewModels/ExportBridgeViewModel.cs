/*
 * Drives a multi-step export of the current bridge to backup files. The constructor seeds the
 * backup file name, the assignment history catalog name and the estimating and takeoff backup
 * configuration windows from the current bridge alone, then lists the bridges linked to the same
 * estimating system and takeoff project. AddBridgeProjects replaces those values with ones built
 * from the chosen projects and fills ExportProjectData. Visibility flags let the view switch
 * screens and buttons, and IsValid checks names and both windows before export.
 * BridgeContext.Instance.Bridge must have an estimate and at least one takeoff project.
 */
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Core.Services;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using System.Windows.Forms;

using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.TakeoffInterface;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.License;
using renlaVio.Bridge.Infrastructure.Settings;
using System.IO.Compression;

namespace renlaVio.Bridge.Application.ViewModels
{
  [PartCreationPolicy(CreationPolicy.NonShared)]
  [Export(typeof(ExportBridgeViewModel))] 
  public class ExportBridgeViewModel : ViewModelBase<IExportBridgeView>
  {
    private readonly IMessageService _messageService;

    private string _bridgeName;
    private EstimateBackupConfigWindow _estimatingBackupConfigurationView;
    private string _bridgeBackupFileName;
    private string _bridgeBackupFileLocation;
    private TakeoffBackupConfigWindow _takeoffBackupConfigurationView;
    private string _assignmentHistoryCatalog;
    private readonly ILogger _logger;
    private IEstimateContext _estimateContext;
    private IBridgeDataService _bridgeDataService;
    private ITakeoffProjectContext _tkoProjectContext;
    /// <summary>
    /// Cache of linked bridge summaries, filled by the first LoadLinkedProjects call. Later calls
    /// reuse it and only rebuild the displayed collection.
    /// </summary>
    private List<BridgeSummary> _linkedBridgeProjects;
    private bool _backupFilesVisible;
    private bool _addProjectScreenVisible;
    private bool _backupControlsVisible;
    private bool _helpTextVisible;    
    private bool _nextActionVisible;
    private bool _finishActionVisible;
    private bool _startActionVisible;
    private ObservableCollection<LinkedBridgeProjectInfo> _linkedBridgeProjectInfoCollection;
    private bool _backActionVisible;
    private ObservableCollection<string> _bridgeBackupFileNameCollection;
    private ObservableCollection<string> _assignmentHistoryCatalogCollection;

    [ImportingConstructor]
    public ExportBridgeViewModel(IExportBridgeView view)
      : base(view)
    {
      // Initial wizard state: only the help text and the start action are shown, since the other
      // flags default to false.
      HelpTextVisible = true;
      StartActionVisible = true;
      ExportProjectData = new ExportProjectData();
      _messageService = ServiceLocatorHelper.Instance.MessageService;
      BridgeName = BridgeContext.Instance.Bridge.Name;
      _bridgeDataService = ServiceLocatorHelper.Instance.BridgeDataService;
      _logger = ServiceLocatorHelper.Instance.Logger;

      // Holds the current bridge's own catalog. AddBridgeProjects may later replace this single
      // entry with the catalogs of all selected projects.
      var assignHistCatalog = _bridgeDataService.GetAssignmentHistoryCatalog(BridgeContext.Instance.Bridge.AssignmentHistoryCatalogId);

      AssignmentHistoryCatalog = $"{assignHistCatalog.Name}.bpx";
      AssignmentHistoryCatalogCollection = new ObservableCollection<string>();
      AssignmentHistoryCatalogCollection.Add(AssignmentHistoryCatalog);

      // Until projects are added, the single candidate file is named after the current bridge,
      // e.g. bridge "North" gives "North.bexp".
      BridgeBackupFileName = $"{BridgeContext.Instance.Bridge.Name}.bexp";
      BridgeBackupFileNameCollection = new ObservableCollection<string>();
      BridgeBackupFileNameCollection.Add($"{BridgeContext.Instance.Bridge.Name}.bexp");

      // The estimating window starts with only the current bridge's estimate project id.
      _estimateContext = BridgeContext.Instance.Bridge.Estimate.EstimateContext;
      EstimatingBackupConfigurationView = _estimateContext.GetBackupConfigurationWindow(new List<string>() { _estimateContext.GetEstimateProjectId() });

      // Only the first takeoff project of the bridge is used, here and in LoadLinkedProjects.
      // First throws if the collection is empty.
      _tkoProjectContext = BridgeContext.Instance.Bridge.TakeoffProjectCollection.First().TakeoffProjectContext;
      var tkoProject = BridgeContext.Instance.Bridge.TakeoffProjectCollection.First().TkoProjectId;
      TakeoffBackupConfigurationView = _tkoProjectContext.GetBackupConfigurationWindow(new List<string>() { tkoProject });

      LoadLinkedProjects();
    }

    public ObservableCollection<string> BridgeBackupFileNameCollection
    {
      get => _bridgeBackupFileNameCollection;
      set
      {
        _bridgeBackupFileNameCollection = value;
        RaisePropertyChanged(() => BridgeBackupFileNameCollection);
      }
    }

    public ObservableCollection<LinkedBridgeProjectInfo> LinkedBridgeProjectInfoCollection
    {
      get => _linkedBridgeProjectInfoCollection;
      set
      {
        _linkedBridgeProjectInfoCollection = value;
        RaisePropertyChanged(() => LinkedBridgeProjectInfoCollection);
      }
    }

    /// <summary>
    /// Fills LinkedBridgeProjectInfoCollection with the bridges that share the current bridge's
    /// estimating system id and the id of its first takeoff project.
    /// </summary>
    public void LoadLinkedProjects()
    {
      var currentTkoProject = BridgeContext.Instance.Bridge.TakeoffProjectCollection.First();

      if (_linkedBridgeProjects == null)
      {
        // Bridges without takeoff projects are logged and then dropped, because the matching below
        // reads the first takeoff project of each.
        var allBridges = _bridgeDataService.GetBridgeSummaryCollection(ServiceLocatorHelper.Instance.EstimatingEngineFactory.MultipleEstSourceExists);

        foreach (var bridge in allBridges)
        {
          if (bridge.TakeoffProjectCollection == null || !bridge.TakeoffProjectCollection.Any())
          {
            _logger.Log($"The takeoff project does not exist for the BRIDGE {bridge.Name}");
          }
        }

        allBridges = allBridges.Where(a => a.TakeoffProjectCollection != null && a.TakeoffProjectCollection.Any());

        // A bridge matches on both EstSystemId and the first TkoProjectId. The current bridge is
        // included too when the summary collection lists it.
        _linkedBridgeProjects = allBridges.Where(a => a.EstSystemId == BridgeContext.Instance.Bridge.Estimate.EstSystemId
                                                && a.TakeoffProjectCollection.First().TkoProjectId == currentTkoProject.TkoProjectId).ToList();
      }

      // Rebuilt on every call with IsSelected set to true for each entry, so earlier selections in
      // the view are reset. Each entry costs one data service lookup for its EstProjectId.
      LinkedBridgeProjectInfoCollection = new ObservableCollection<LinkedBridgeProjectInfo>(
        _linkedBridgeProjects.Select(a => new LinkedBridgeProjectInfo()
        {
          IsSelected = true,
          BridgeSummary = a,
          BridgeId = a.BridgeId,
          BridgeName = a.Name,
          TkoProjectId = a.TakeoffProjectCollection.First().TkoProjectId,
          EstProjectId = _bridgeDataService.GetBridgeEstimateProject(a.BridgeId).EstimateProjectId,
          AssignmentHistoryCatalogId = a.AssignmentHistoryCatalogId,
          CreatedBy = a.CreatedBy,
          CreatedOn = a.CreatedOn
        })
      );
    }

    /// <summary>
    /// Returns false only when called without an argument and the view has no selected projects; an
    /// error is then shown and no export state changes. A non-null projectInfo bypasses the view
    /// and exports just that project.
    /// </summary>
    public bool AddBridgeProjects(LinkedBridgeProjectInfo projectInfo = null)
    {
      var linkedBridgeProjectInfoList = new List<LinkedBridgeProjectInfo>();
      if (projectInfo == null)
      {
        // ToList takes a snapshot, so later selection changes in the view do not alter this
        // export.
        linkedBridgeProjectInfoList = ViewCore.GetSelectedProjects().ToList();
        if (!linkedBridgeProjectInfoList.Any())
        {
          _messageService.ShowError("Please select at least one project", "Error");
          return false;
        }
      }
      else
      {
        linkedBridgeProjectInfoList.Add(projectInfo);
      }

      // Replaced, not appended to, so each call reflects only the current selection.
      ExportProjectData.BridgeBackupProjectInfoCollection = new List<BridgeBackupProjectInfo>();
      List<string> estProjectIdList = new List<string>();
      List<string> tkoProjectIdList = new List<string>();
      foreach (var info in linkedBridgeProjectInfoList)
      {
        estProjectIdList.Add(info.EstProjectId);
        tkoProjectIdList.Add(info.TkoProjectId);

        ExportProjectData.BridgeBackupProjectInfoCollection.Add(new BridgeBackupProjectInfo()
        {
          Id = info.BridgeSummary.Id,
          BridgeId = info.BridgeSummary.BridgeId,
          Name = info.BridgeSummary.Name,
          EstSystemId = info.BridgeSummary.EstSystemId,
          EstProjectId = info.EstProjectId,
          TakeoffProjectCollection = info.BridgeSummary.TakeoffProjectCollection
        });
      }

      var bridgeBackupFileNameList = new List<string>();
      bridgeBackupFileNameList.AddRange(linkedBridgeProjectInfoList.Select(a => $"{a.BridgeName}.bexp"));
      // Names are deduplicated. The joined text keeps selection order while the collection is
      // sorted. For example, selecting B, A and B gives "B.bexp, A.bexp" and the list A.bexp,
      // B.bexp.
      BridgeBackupFileName = string.Join(", ", bridgeBackupFileNameList.Distinct());
      BridgeBackupFileNameCollection = new ObservableCollection<string>(bridgeBackupFileNameList.Distinct().OrderBy(a => a));


      var assignmentHistoryCatalogNameList = new List<string>();
      // Makes one catalog lookup per selected project. Projects sharing a catalog collapse to one
      // name through Distinct.
      assignmentHistoryCatalogNameList.AddRange(linkedBridgeProjectInfoList.Select(a => $"{_bridgeDataService.GetAssignmentHistoryCatalog(a.AssignmentHistoryCatalogId).Name}.bpx"));
      AssignmentHistoryCatalog = string.Join(", ", assignmentHistoryCatalogNameList.Distinct());
      AssignmentHistoryCatalogCollection = new ObservableCollection<string>(assignmentHistoryCatalogNameList.Distinct().OrderBy(a => a));

      // Both windows are recreated for the full id lists, which keep selection order and are not
      // deduplicated.
      EstimatingBackupConfigurationView = _estimateContext.GetBackupConfigurationWindow(estProjectIdList);
      TakeoffBackupConfigurationView = _tkoProjectContext.GetBackupConfigurationWindow(tkoProjectIdList);

      return true;
    }

    public bool BackActionVisible
    {
      get { return _backActionVisible; }
      set
      {
        _backActionVisible = value;
        RaisePropertyChanged(() => BackActionVisible);
      }
    }
    public bool StartActionVisible
    {
      get { return _startActionVisible; }
      set
      {
        _startActionVisible = value;
        RaisePropertyChanged(() => StartActionVisible);
      }
    }
    public bool NextActionVisible
    {
      get { return _nextActionVisible; }
      set
      {
        _nextActionVisible = value;
        RaisePropertyChanged(() => NextActionVisible);
      }
    }
    public bool FinishActionVisible
    {
        get { return _finishActionVisible; }
        set
        {
            _finishActionVisible = value;
            RaisePropertyChanged(() => FinishActionVisible);
        }
    }

    public bool BackupFilesVisible
    {
      get { return _backupFilesVisible; }
      set
      {
        _backupFilesVisible = value;
        RaisePropertyChanged(() => BackupFilesVisible);
      }
    }

    public bool AddProjectScreenVisible
    {
      get { return _addProjectScreenVisible; }
      set
      {
        _addProjectScreenVisible = value;
        RaisePropertyChanged(() => AddProjectScreenVisible);
      }
    }

    public bool BackupControlsVisible
    {
      get { return _backupControlsVisible; }
      set
      {
        _backupControlsVisible = value;
        RaisePropertyChanged(() => BackupControlsVisible);
      }
    }

    public bool HelpTextVisible
    {
      get { return _helpTextVisible; }
      set
      {
        _helpTextVisible = value;
        RaisePropertyChanged(() => HelpTextVisible);
      }
    }

    public ObservableCollection<string> AssignmentHistoryCatalogCollection
    {
      get => _assignmentHistoryCatalogCollection;
      set
      {
        _assignmentHistoryCatalogCollection = value;
        RaisePropertyChanged(() => AssignmentHistoryCatalogCollection);
      }
    }

    public string AssignmentHistoryCatalog
    {
      get => _assignmentHistoryCatalog;
      set
      {
        _assignmentHistoryCatalog = value;
        RaisePropertyChanged(() => AssignmentHistoryCatalog);
      }
    }

    public string BridgeBackupFileName
    {
      get => _bridgeBackupFileName;
      set
      {
        _bridgeBackupFileName = value;
        RaisePropertyChanged(() => BridgeBackupFileName);
      }
    }

    public string BridgeName
    {
      get => _bridgeName;
      set
      {
        _bridgeName = value;
        RaisePropertyChanged(() => BridgeName);
      }
    }

    public TakeoffBackupConfigWindow TakeoffBackupConfigurationView
    {
      get { return _takeoffBackupConfigurationView; }
      set
      {
        _takeoffBackupConfigurationView = value;
        RaisePropertyChanged(() => TakeoffBackupConfigurationView);
      }
    }

    public EstimateBackupConfigWindow EstimatingBackupConfigurationView
    {
      get { return _estimatingBackupConfigurationView; }
      set
      {
        _estimatingBackupConfigurationView = value;
        RaisePropertyChanged(() => EstimatingBackupConfigurationView);
      }
    }

    /// <summary>
    /// Created in the constructor. IsValid checks its ProjectName, and AddBridgeProjects fills its
    /// project list.
    /// </summary>
    public ExportProjectData ExportProjectData { get; set; }

    /// <summary>
    /// Checks in a fixed order and stops at the first failure, showing its message: project name,
    /// bridge name, then the estimating window and the takeoff window. Each window is skipped when
    /// null, and whitespace-only names count as missing.
    /// </summary>
    public bool IsValid()
    {
      if (string.IsNullOrWhiteSpace(ExportProjectData.ProjectName))
      {
        _messageService.ShowError("Please enter Project Name", "Error");
        return false;
      }

      if (string.IsNullOrWhiteSpace(BridgeName))
      {
        _messageService.ShowError("Please enter Bridge Name", "Error");
        return false;
      }

      if (EstimatingBackupConfigurationView != null)
      {
        var validationMessage = string.Empty;
        // The window supplies its own message text, which is shown as is.
        if (!EstimatingBackupConfigurationView.IsValid(out validationMessage))
        {
          _messageService.ShowError(validationMessage, "Error");  
          return false;
        }
      }

      if (TakeoffBackupConfigurationView != null)
      {
        var validationMessage = string.Empty;
        if (!TakeoffBackupConfigurationView.IsValid(out validationMessage))
        {
          _messageService.ShowError(validationMessage, "Error");
          return false;
        }
      }

      return true;
    }
  }
}
