/*
 * Bundles the options of an export run: whether to export assemblies, items, WBS codes,
 * extensions, bid codes and layers, the root folder names, whether to open the file afterwards and
 * the data source. Each option setter stores its value and then calls RaisePropertyChanged with a
 * lambda naming that property, so bound views can react. The two lists and DatabaseSource are
 * plain auto-properties that raise nothing. No setter checks or changes another option.
 */
using System.Collections.Generic;
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class ExportParameter : ModelBase
    {
        private string _assemblyRootFolderName;
        private string _itemRootFolderName;
        private bool _exportAssemblies;
        private bool _exportItems;
        private bool _exportWbsCodes;
        private bool _openFileAfterExport;
        private bool _exportExtensions;
        private bool _exportBidCodes;
        private bool _selectResourceExtensionsOnlyEnabled;
        private bool _selectResourceExtensionsOnly;
        private bool _exportLayers;

        /// <summary>
        /// Both lists start empty, so callers can add bid codes and layers without a null check;
        /// their setters can still replace them with another list or with null.
        /// </summary>
        public ExportParameter()
        {
            TsxFileBidCodeCollection = new List<BidCode>();
            TsxFileLayerCollection = new List<Layer>();
        }

        public List<BidCode> TsxFileBidCodeCollection { get; set; }
        public List<Layer> TsxFileLayerCollection { get; set; }

        public bool ExportItems
        {
            get { return _exportItems; }
            set
            {
                // The value is stored before the notification is raised, so a handler reading
                // ExportItems already sees the new value; every setter below keeps the same order.
                _exportItems = value;
                RaisePropertyChanged(() => ExportItems);
            }
        }

        public string AssemblyRootFolderName
        {
            get { return _assemblyRootFolderName; }
            set
            {
                _assemblyRootFolderName = value;
                RaisePropertyChanged(() => AssemblyRootFolderName);
            }
        }

        public bool ExportAssemblies
        {
            get { return _exportAssemblies; }
            set
            {
                _exportAssemblies = value;
                RaisePropertyChanged(() => ExportAssemblies);
            }
        }

        public bool ExportWbsCodes
        {
            get { return _exportWbsCodes; }
            set
            {
                _exportWbsCodes = value;
                RaisePropertyChanged(() => ExportWbsCodes);
            }
        }

        public string ItemRootFolderName
        {
            get { return _itemRootFolderName; }
            set
            {
                _itemRootFolderName = value;
                RaisePropertyChanged(() => ItemRootFolderName);
            }
        }

        public bool OpenFileAfterExport
        {
            get { return _openFileAfterExport; }
            set
            {
                _openFileAfterExport = value;
                RaisePropertyChanged(() => OpenFileAfterExport);
            }
        }

        public bool ExportExtensions
        {
            get { return _exportExtensions; }
            set
            {
                _exportExtensions = value;
                RaisePropertyChanged(() => ExportExtensions);
            }
        }

        public bool ExportBidCodes
        {
            get { return _exportBidCodes; }
            set
            {
                _exportBidCodes = value;
                RaisePropertyChanged(() => ExportBidCodes);
            }
        }

        public bool ExportLayers
        {
            get { return _exportLayers; }
            set
            {
                _exportLayers = value;
                RaisePropertyChanged(() => ExportLayers);
            }
        }


        /// <summary>
        /// Setting DatabaseSource raises no change notification, unlike the option flags around it.
        /// </summary>
        public DatabaseSource DatabaseSource { get; set; }

        public bool SelectResourceExtensionsOnly
        {
            get { return _selectResourceExtensionsOnly; }
            set
            {
                _selectResourceExtensionsOnly = value;
                RaisePropertyChanged(() => SelectResourceExtensionsOnly);
            }
        }

        /// <summary>
        /// This enabled flag and SelectResourceExtensionsOnly are independent: turning this off
        /// does not clear the other, so code that needs both must check both.
        /// </summary>
        public bool SelectResourceExtensionsOnlyEnabled
        {
            get { return _selectResourceExtensionsOnlyEnabled; }
            set
            {
                _selectResourceExtensionsOnlyEnabled = value;
                RaisePropertyChanged(() => SelectResourceExtensionsOnlyEnabled);
            }
        }
    }
}
