/*
 * Backs the export options dialog for dimension traces. It decides which export checkboxes start
 * checked, which ones may be unchecked or checked, and whether the chosen combination can go
 * ahead. Init must run first, because it copies the selected traces and the WBS code, bid code and
 * layer lists that OnLoaded, IsValid and the CanExclude and CanInclude checks read, and it works
 * out which reference data those traces depend on. OnLoaded then switches the view to its TSX or
 * JSON layout and restores earlier choices from the saved app settings, and SaveExportParameters
 * writes them back. The checks report problems through the shared message service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Core;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface;
using renlaVio.Bridge.DimensionTraceUtility.Views;
using renlaVio.Bridge.Infrastructure.Settings;
using CommonServiceLocator;
using System.Waf.Applications.Services;

namespace renlaVio.Bridge.DimensionTraceUtility.ViewModels
{
    /// <summary>
    /// NonShared creation gives each import its own instance, so the copied lists and dependency
    /// flags below belong to one dialog only.
    /// </summary>
    [Export(typeof(ExportParametersViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ExportParametersViewModel : ViewModelBase<IExportParametersView>
    {
        private readonly IMessageService _messageService;
        private ExportParameter _exportParameter;
        private bool _isAssemblyTakeoffSupported;
        /// <summary>
        /// Filled only by Init; every check and the restore step read these lists, so they are null
        /// until Init runs.
        /// </summary>
        private List<DimensionTraceInfo> _selectedItems;
        private List<WbsCode> _wbsCodeCollection;
        private List<BidCode> _bidCodeCollection;
        private List<Layer> _layerCollection;

        /// <summary>
        /// Set in Init from the selected traces; when true, those traces need the matching
        /// reference data, and the CanExclude checks refuse to let it be unchecked.
        /// </summary>
        private bool _createWbsCode;
        private bool _createLayers;
        private bool _createBidCode;
        private bool _createBpxFile;
        private bool _canImportFile = false;
        /// <summary>
        /// Recomputed on every CanExcludeExtensions call instead of in Init, so it follows the
        /// current item and assembly checkboxes.
        /// </summary>
        private bool _createExtensions;
        private bool _importTsxFile;
        private readonly IAppConfigService _appConfigService;
        private readonly IReferenceDataService _referenceDataService;

        [ImportingConstructor]
        public ExportParametersViewModel(IExportParametersView view, IAppConfigService appConfigService,
            IReferenceDataService referenceDataService, ISageEstimateDbContext estimateDbContext) : base(
            view)
        {
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            //Set an instance of ExportParameter in order to just bind to the IsChecked properties.
            _exportParameter = new ExportParameter();
            _appConfigService = appConfigService;
            _referenceDataService = referenceDataService;
            // Queried once at construction, so a later change in the database is not reflected
            // here.
            IsAssemblyTakeoffSupported = estimateDbContext.IsAssemblyTakeoffSupported();
        }

        internal void OnLoaded()
        {
            if (_referenceDataService.DatabaseSource == DatabaseSource.Tsx)
                ViewCore.ActivateTsxView();
            else
            {
                ViewCore.ActivateJsonView();
            }

            // Needs Init to have run already, because restoring reads the copied trace, WBS code,
            // bid code and layer lists.
            RestoreExportParameters();
        }

        internal bool IsValid()
        {
            // Only these five flags count here, so extensions alone do not pass this first check.
            if (!ExportParameter.ExportItems && !ExportParameter.ExportAssemblies && !ExportParameter.ExportWbsCodes &&
                !ExportParameter.ExportBidCodes &&
                !ExportParameter.ExportLayers)
            {
                _messageService.ShowError("Please select at least one option.", "Error");
                return false;
            }

            // Example: with ExportItems true and ExportAssemblies false, an item gives true ==
            // true and is counted, while an assembly gives false == true and true == false and is
            // not counted.
            var totalCount = _selectedItems.Count(a =>
                a.IsItem == ExportParameter.ExportItems || !a.IsItem == ExportParameter.ExportAssemblies);
            // With no qualifying trace record, export can still go ahead for reference data alone,
            // provided each chosen kind has rows; here extensions do count, unlike in the first
            // check.
            if (totalCount == 0)
            {
                if (!ExportParameter.ExportWbsCodes && !ExportParameter.ExportExtensions && !ExportParameter.ExportBidCodes
                    && !ExportParameter.ExportLayers)
                {
                    _messageService.ShowError("There are no records selected to export.", "Error");
                    return false;
                }
                else
                {
                    if (ExportParameter.ExportWbsCodes && !_wbsCodeCollection.Any())
                    {
                        _messageService.ShowError("There are no WBS codes found in the database", "Error");
                        return false;
                    }

                    if (ExportParameter.ExportBidCodes && !_bidCodeCollection.Any())
                    {
                        _messageService.ShowError("There are no Bidcodes found in the database", "Error");
                        return false;
                    }

                    if (ExportParameter.ExportLayers && !_layerCollection.Any())
                    {
                        _messageService.ShowError("There are no Layers found in the database", "Error");
                        return false;
                    }
                }
            }

            return true;
        }

        public bool IsAssemblyTakeoffSupported
        {
            get { return _isAssemblyTakeoffSupported; }
            set
            {
                _isAssemblyTakeoffSupported = value;
                RaisePropertyChanged(() => IsAssemblyTakeoffSupported);
            }
        }

        /// <summary>
        /// Returns false while Init found traces that rely on WBS codes, showing an error unless
        /// suppressMessage is set; otherwise it returns true.
        /// </summary>
        internal bool CanExcludeWbsCodes(bool suppressMessage = false)
        {
            if (_createWbsCode)
            {
                if (!suppressMessage)
                    _messageService.ShowError(
                        "This selection is required. One or more assignment history mappings use WBS codes.", "Error");
                return false;
            }

            return !_createWbsCode;
        }

        /// <summary>
        /// Unlike the WBS check, this blocks only while items are exported; _createBidCode is
        /// assigned only for TSX sources, so on an instance initialised from another source it
        /// stays false and never blocks.
        /// </summary>
        internal bool CanExcludeBidCodes(bool suppressMessage = false)
        {
            if (ExportParameter.ExportItems && _createBidCode)
            {
                if (!suppressMessage)
                    _messageService.ShowError(
                        "This selection is required. One or more traces use Bidcodes.", "Error");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same rule as for bid codes, driven by traces that name a layer.
        /// </summary>
        internal bool CanExcludeLayers(bool suppressMessage = false)
        {
            if (ExportParameter.ExportItems && _createLayers)
            {
                if (!suppressMessage)
                    _messageService.ShowError(
                        "This selection is required. One or more traces use Layers.", "Error");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true only when no exported trace carries an extension name. Example: with only
        /// assemblies checked and one assembly that has an extension, the flag becomes true and the
        /// method returns false.
        /// </summary>
        internal bool CanExcludeExtensions(bool suppressMessage = false)
        {
            _createExtensions = false;
            if (ExportParameter.ExportAssemblies)
            {
                _createExtensions = _selectedItems.Any(a => !a.IsItem && !string.IsNullOrEmpty(a.ExtensionName));
            }

            // Items are scanned only if the assembly scan found nothing, since one hit is enough.
            if (ExportParameter.ExportItems && !_createExtensions)
            {
                _createExtensions = _selectedItems.Any(a => a.IsItem && !string.IsNullOrEmpty(a.ExtensionName));
            }

            if (_createExtensions && !suppressMessage)
            {
                _messageService.ShowError(
                    "This selection is required. One or more traces uses extensions.", "Error");
            }

            return !_createExtensions;
        }

        /// <summary>
        /// Unlike the bid code and layer checks, an empty WBS list always refuses, whatever the
        /// source.
        /// </summary>
        internal bool CanInclueWbsCodes()
        {
            if (_wbsCodeCollection.Any())
                return true;

            _messageService.ShowError("This database contains no WBS codes to export.", "Error");
            return false;
        }

        /// <summary>
        /// An empty bid code list refuses only when ImportTsxFile is set, which Init does for TSX
        /// sources; other sources still allow checking the option.
        /// </summary>
        internal bool CanIncludeBidCodes()
        {
            if (_bidCodeCollection.Any())
                return true;

            // Used during import
            if (ImportTsxFile)
            {
                _messageService.ShowError("This database contains no Bidcodes to export.", "Error");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same rule as CanIncludeBidCodes, applied to layers.
        /// </summary>
        internal bool CanIncludeLayers()
        {
            if (_layerCollection.Any())
                return true;

            // Used during import
            if (ImportTsxFile)
            {
                _messageService.ShowError("This database contains no Layers to export.", "Error");
                return false;
            }

            return true;
        }

        private void RestoreExportParameters()
        {
            if (_referenceDataService.DatabaseSource == DatabaseSource.Json)
            {
                // A saved folder name replaces the ExportParameter default only when it is
                // non-empty, so a blank setting keeps the default.
                if (!string.IsNullOrEmpty(_appConfigService.Settings.AssemblyRootFolderName))
                    ExportParameter.AssemblyRootFolderName = _appConfigService.Settings.AssemblyRootFolderName;
                if (!string.IsNullOrEmpty(_appConfigService.Settings.ItemRootFolderName))
                    ExportParameter.ItemRootFolderName = _appConfigService.Settings.ItemRootFolderName;
                ExportParameter.ExportItems = _appConfigService.Settings.ExportItems;
                ExportParameter.ExportAssemblies = _appConfigService.Settings.ExportAssemblies;
                ExportParameter.OpenFileAfterExport = _appConfigService.Settings.OpenFileAfterExport;
            }
            else
            {
                // Non-JSON sources keep their trace choices under separate setting names,
                // ExportTraces and TraceRootFolderName.
                ExportParameter.ExportItems = _appConfigService.Settings.ExportTraces;
                if (!string.IsNullOrEmpty(_appConfigService.Settings.TraceRootFolderName))
                    ExportParameter.ItemRootFolderName = _appConfigService.Settings.TraceRootFolderName;

                var hasBidCodes = _bidCodeCollection.Any();
                var hasLayers = _layerCollection.Any();

                // Both inner branches end at false, so the flag is true exactly when the database
                // has bid codes, and the saved ExportBidCodes setting does not change the result;
                // the layer and extension flags below follow the same pattern.
                if (hasBidCodes)
                {
                    ExportParameter.ExportBidCodes = true;
                }
                else
                {
                    if (_appConfigService.Settings.ExportBidCodes)
                        ExportParameter.ExportBidCodes = hasBidCodes;
                    else
                        ExportParameter.ExportBidCodes = false;
                }

                if (hasLayers)
                {
                    ExportParameter.ExportLayers = true;
                }
                else
                {
                    if (_appConfigService.Settings.ExportLayers)
                        ExportParameter.ExportLayers = hasLayers;
                    else
                        ExportParameter.ExportLayers = false;
                }

                // Extensions are judged from the selected traces, not from database contents.
                var hasExtensions = _selectedItems.Any(a => !string.IsNullOrEmpty(a.ExtensionName));
                if (hasExtensions)
                {
                    ExportParameter.ExportExtensions = true;
                }
                else
                {
                    if (_appConfigService.Settings.ExportExtensions)
                        ExportParameter.ExportExtensions = hasExtensions;
                    else
                        ExportParameter.ExportExtensions = false;
                }

                // Enabled only when resource option is enabled
                ExportParameter.SelectResourceExtensionsOnlyEnabled = false;
                // The resource-only option is offered, and its saved value restored, only when
                // traces carry extensions and items are exported; otherwise it stays disabled and
                // keeps its current value.
                if (hasExtensions && ExportParameter.ExportItems)
                {
                    ExportParameter.SelectResourceExtensionsOnlyEnabled = true;
                    ExportParameter.SelectResourceExtensionsOnly = _appConfigService.Settings.SelectResourceExtensionsOnly;
                } 
            }

            // Applies to both sources: WBS export is checked when the database has codes or any
            // selected trace has a WBS default mapping, and as above the saved setting can only
            // leave it false.
            var hasWbsMapping = _selectedItems.Any(a => a.WbsDefaultCollection != null && a.WbsDefaultCollection.Any());
            if ((_wbsCodeCollection.Any() || hasWbsMapping))
            {
                ExportParameter.ExportWbsCodes = true;
            }
            else
            {
                if (_appConfigService.Settings.ExportWbsCodes)
                    ExportParameter.ExportWbsCodes = hasWbsMapping;
                else
                    ExportParameter.ExportWbsCodes = false;
            }

            var settings = ServiceLocator.Current.GetInstance<IBridgeSettings>();
            // Any returned value other than "1" disables import, and OpenFileAfterExport is then
            // forced off, overriding the value restored above for JSON sources.
            CanImportFile = settings.GetProgramDataSetting("InstallParameters.DIMENSION_VERSION_SUPPORTS_IMPORT") == "1";
            if (!CanImportFile)
            {
                ExportParameter.OpenFileAfterExport = false;
            }
        }

        /// <summary>
        /// Mirror of RestoreExportParameters: JSON keeps the item, assembly and folder choices, and
        /// other sources keep the trace, extension, resource-only, bid code and layer choices; both
        /// keep the open-after-export and WBS flags.
        /// </summary>
        internal void SaveExportParameters()
        {
            if (_referenceDataService.DatabaseSource == DatabaseSource.Json)
            {
                _appConfigService.Settings.ExportItems = ExportParameter.ExportItems;
                _appConfigService.Settings.ExportAssemblies = ExportParameter.ExportAssemblies;
                _appConfigService.Settings.ItemRootFolderName = ExportParameter.ItemRootFolderName;
                _appConfigService.Settings.AssemblyRootFolderName = ExportParameter.AssemblyRootFolderName;
                _appConfigService.Settings.OpenFileAfterExport = ExportParameter.OpenFileAfterExport;
                _appConfigService.Settings.ExportWbsCodes = ExportParameter.ExportWbsCodes;
            }
            else
            {
                _appConfigService.Settings.ExportTraces = ExportParameter.ExportItems;
                _appConfigService.Settings.TraceRootFolderName = ExportParameter.ItemRootFolderName;
                _appConfigService.Settings.OpenFileAfterExport = ExportParameter.OpenFileAfterExport;
                _appConfigService.Settings.ExportWbsCodes = ExportParameter.ExportWbsCodes;
                _appConfigService.Settings.ExportExtensions = ExportParameter.ExportExtensions;
                _appConfigService.Settings.SelectResourceExtensionsOnly = ExportParameter.SelectResourceExtensionsOnly;
                _appConfigService.Settings.ExportBidCodes = ExportParameter.ExportBidCodes;
                _appConfigService.Settings.ExportLayers = ExportParameter.ExportLayers;
            }
        }

        public ExportParameter ExportParameter
        {
            get { return _exportParameter; }
            // Replacing the whole object raises a change, so bindings to its checkbox properties
            // follow the new instance.
            set
            {
                _exportParameter = value;
                RaisePropertyChanged(() => ExportParameter);
            }
        }

        public bool CanImportFile
        {
            get { return _canImportFile; }
            set
            {
                _canImportFile = value;
                RaisePropertyChanged(() => CanImportFile);
            }
        }

        /// <summary>
        /// Set by Init to whether the source is TSX; CanIncludeBidCodes and CanIncludeLayers read
        /// it to decide whether an empty list refuses.
        /// </summary>
        public bool ImportTsxFile
        {
            get { return _importTsxFile; }
            set
            {
                _importTsxFile = value;
                RaisePropertyChanged(() => ImportTsxFile);
            }
        }

        /// <summary>
        /// The lists are copied with ToList, so later changes to the caller's lists are not seen by
        /// the checks; the TSX layer and bid code collections handed to ExportParameter are the
        /// caller's own list objects.
        /// </summary>
        internal void Init(IEnumerable<DimensionTraceInfo> selectedItems, List<WbsCode> wbsCodeCollection,
            List<BidCode> bidCodeCollection, List<Layer> layerCollection)
        {
            _selectedItems = selectedItems.ToList();
            _wbsCodeCollection = wbsCodeCollection.ToList();
            _bidCodeCollection = bidCodeCollection.ToList();
            _layerCollection = layerCollection.ToList();

            var databaseSource = _referenceDataService.DatabaseSource;
            ExportParameter.DatabaseSource = databaseSource;
            ImportTsxFile = databaseSource == DatabaseSource.Tsx;
            if (databaseSource == DatabaseSource.Tsx)
            {
                ExportParameter.TsxFileLayerCollection = layerCollection;
                ExportParameter.TsxFileBidCodeCollection = bidCodeCollection;
                // For TSX sources, dependence is read straight from the traces: any WBS default
                // mapping, any bid code, or any non-empty layer name.
                _createWbsCode = _selectedItems.Any(a => a.WbsDefaultCollection != null && a.WbsDefaultCollection.Any());
                _createBidCode = _selectedItems.Any(a => a.BidCode != null);
                _createLayers = _selectedItems.Any(a => !string.IsNullOrEmpty(a.Layer));
                _createBpxFile = false;
            }
            else
            {
                // A deferred query over the original argument that is evaluated again on each use
                // below; traces whose StatusId is 2 are left out of the dependency search.
                var modifiableItems =
                    selectedItems.Where(a => a.StatusId != 2);

                var primaryModifiableItems = modifiableItems.Where(a => !a.IsSecondaryTraceItem);
                // The view allows a BPX file only when a primary, non-secondary trace among these
                // has assignment history.
                _createBpxFile = primaryModifiableItems.Any(a => a.AssignmentHistory != null);
                ViewCore.AllowBpxFile(_createBpxFile);
                // A WBS code counts as used when its Description appears as FromVariableName in an
                // assignment history's AssignList, ItemHeaderDropInfo or item variable
                // assignments; each later search runs only if the earlier ones found nothing, and
                // the loop stops at the first used code.
                foreach (var item in wbsCodeCollection)
                {
                    if (modifiableItems.Where(a => a.AssignmentHistory != null).SelectMany(a => a.AssignmentHistory.AssignList)
                        .Where(a => a.FromVariableName == item.Description).Any())
                    {
                        _createWbsCode = true;
                    }

                    if (!_createWbsCode)
                    {
                        if (modifiableItems.Where(a => a.AssignmentHistory != null).SelectMany(a => a.AssignmentHistory.ItemHeaderDropInfo)
                            .Where(a => a.FromVariableName == item.Description).Any())
                        {
                            _createWbsCode = true;
                        }
                    }

                    if (!_createWbsCode)
                    {
                        if (modifiableItems.Where(a => a.AssignmentHistory != null).SelectMany(a => a.AssignmentHistory.EstItemList)
                            .SelectMany(a => a.VariableAssignmentList)
                            .Where(a => a.FromVariableName == item.Description).Any())
                        {
                            _createWbsCode = true;
                        }
                    }

                    if (_createWbsCode)
                        break;
                }
            }
        }

        /// <summary>
        /// Checking extensions has no precondition here, unlike bid codes and layers.
        /// </summary>
        internal bool CanIncludeExtensions()
        {
            return true;
        }
    }
}
