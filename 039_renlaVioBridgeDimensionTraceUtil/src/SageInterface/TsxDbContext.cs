using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Core;
using renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Domain;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface
{
    /// <summary>
    /// Database manager class for both Takeoff and Tsx database.
    /// </summary>
    public class TsxDbContext
    {
        /// <summary>
        /// Guards creation of the shared instance, so concurrent first calls to Instance cannot
        /// build two contexts.
        /// </summary>
        private static readonly object LockThis = new object();

        /// <summary>
        /// Singleton instance
        /// </summary>
        private static TsxDbContext _instance;

        /// <summary>
        /// tsx filename with full path
        /// </summary>
        private string _fileName;

        /// <summary>
        /// The _db entity loader
        /// </summary>
        private IDbReader _dbEntityLoader;

        /// <summary>
        /// TsxDbManager Constructor
        /// </summary>
        private TsxDbContext()
        {
        }

        /// <summary>
        /// Gets or sets the wbs code collection.
        /// </summary>
        /// <value>
        /// The wbs code collection.
        /// </value>
        public IEnumerable<WbsCode> WbsCodeCollection { get; private set; }

        /// <summary>
        /// Gets or sets the extension collection.
        /// </summary>
        /// <value>
        /// The extension collection.
        /// </value>
        public IEnumerable<DimensionExtension> ExtensionCollection { get; private set; }

        /// <summary>
        /// Gets the item detail schema.
        /// </summary>
        /// <value>
        /// The item detail schema.
        /// </value>
        public EstResSchema ItemDetailSchema { get; private set; }

        /// <summary>
        /// Gets or sets the layer collection.
        /// </summary>
        /// <value>
        /// The layer collection.
        /// </value>
        public IEnumerable<Layer> LayerCollection { get; private set; }

        /// <summary>
        /// Gets the bid code collection.
        /// </summary>
        public IEnumerable<BidCode> BidCodeCollection { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is database loaded.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is database loaded; otherwise, <c>false</c>.
        /// </value>
        public bool IsDatabaseLoaded { get; set; }

        /// <summary>
        /// Gets the current name of the standard database.
        /// </summary>
        /// <value>
        /// The name of the current standard database.
        /// </value>
        public string CurrentStandardDatabase { get; private set; }

        /// <summary>
        /// Singleton property
        /// </summary>
        public static TsxDbContext Instance
        {
            get
            {
                // The null check and the assignment run under the same lock, so only the first
                // caller constructs the context and every later caller gets that same object.
                lock (LockThis)
                {
                    // Uses lazy initialization.
                    if (_instance == null)
                    {
                        _instance = new TsxDbContext();
                    }
                }

                // Read after the lock is released; once assigned, _instance is never replaced in
                // this class.
                return _instance;
            }
        }

        /// <summary>
        /// The _init
        /// </summary>
        private bool _init;

        /// <summary>
        /// This is needed to prevent processing of invalid wbs coe messages for the TSX file.
        /// </summary>
        private bool _invalidWbsCodeMessageDisplayed = false;

        /// <summary>
        /// Initializes TsxDbContext calss instance.
        /// </summary>
        public void Init()
        {
            // Only sets a flag. Callers check it and call Init lazily, so calling it more than
            // once has no further effect.
            _init = true;
        }

        /// <summary>
        /// Gets all standard database name collection.
        /// </summary>
        public List<string> GetAllStandardDbNameCollection(out string error)
        {
            error = string.Empty;

            if (!_init)
            {
                Init();
            }

            var logger = ServiceLocatorHelper.Instance.Logger;
            
            return new List<string>();
        }

        /// <summary>
        /// Determines whether [is assembly takeoff supported] or not.
        /// </summary>
        /// <returns></returns>
        internal bool IsAssemblyTakeoffSupported()
        {
           return true;
        }

        /// <summary>
        /// Loads the standard database from TSX file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public DatabaseReadResult LoadStandardDbFromTsxFile(string fileName)
        {
            if (!_init)
            {
                Init();
            }

            // Kept so that duplicate warnings can name the file the problems were found in.
            _fileName = fileName;

            // A new reader is created on every load, so all later entity queries go to the most
            // recently loaded file.
            _dbEntityLoader = new TsxFileReader(this);
            DatabaseReadResult result = null;

            result = _dbEntityLoader.Load(fileName);
            // A failed read still counts as loaded when at least one item, assembly or WBS field
            // was read. For example, Success false with TotalItems 3 still loads the collections.
            bool successfulRead = false;
            if (result.Success)
            {
                successfulRead = true;
            }
            else
            {
                if (result.TotalItems > 0 || result.TotalAssemblies > 0 || result.TotalWbs > 0)
                {
                    successfulRead = true;
                }
            }

            // When nothing was read, the collections, CurrentStandardDatabase and IsDatabaseLoaded
            // keep whatever an earlier load set.
            if (successfulRead)
            {
                CurrentStandardDatabase = _dbEntityLoader.CurrentStandardDatabase;
                // Must be assigned before GetItemDetailSchema, which reads WbsCodeCollection. This
                // call can also show blocking error dialogs during the load.
                WbsCodeCollection = GetAllWbsCodes();
                ExtensionCollection = GetAllExtensions();
                ItemDetailSchema = GetItemDetailSchema();
                LayerCollection = GetLayerCollection();
                BidCodeCollection = GetBidCodeCollection();
                IsDatabaseLoaded = true;
            }

            // The raw result is returned even when a partial read was accepted, so callers can
            // still report its Error.
            return result;

        }

        /// <summary>
        /// Gets the bid code collection.
        /// </summary>
        public List<BidCode> GetBidCodeCollection()
        {
            // Needs a loaded file: until LoadStandardDbFromTsxFile runs, _dbEntityLoader is null
            // and this call throws NullReferenceException.
            return _dbEntityLoader.GetBidCodeCollection();
        }

        /// <summary>
        /// Gets the layer Collection.
        /// </summary>
        /// <returns>List{Layer}.</returns>
        public List<Layer> GetLayerCollection()
        {
            return _dbEntityLoader.GetAllLayers();
        }

        /// <summary>
        /// Get a Collection of Extensions.
        /// </summary>
        /// <returns>Collection of Extension</returns>
        private IEnumerable<DimensionExtension> GetAllExtensions()
        {
            return _dbEntityLoader.GetAllExtensions();
        }

        /// <summary>
        /// Gets the total item count.
        /// </summary>
        /// <returns></returns>
        public int GetTotalItemCount()
        {
            // Like the other loader-backed getters, this needs a file to be loaded first.
            return _dbEntityLoader.GetTotalItemCount();
        }

        /// <summary>
        /// Gets the total assembly count.
        /// </summary>
        /// <returns></returns>
        public int GetTotalAssemblyCount()
        {
            return _dbEntityLoader.GetTotalAssemblyCount();
        }

        /// <summary>
        /// Get a Collection of Resource Items.
        /// </summary>
        /// <returns>EstRowCollection of EstRowData</returns>
        public EstRowDataCollection GetAllItems()
        {
            // Traces are keyed by FullDescription, compared case-insensitively. The first
            // occurrence is kept and every later repeat is dropped, so "Wall" followed by "WALL"
            // keeps "Wall". Each item is checked against all kept items, so the cost grows with
            // the square of the item count.
            var allItems = _dbEntityLoader.GetAllItems();
            var dupList = new List<string>();
            var uniqueList = new EstRowDataCollection(0);
            foreach (var item in allItems)
            {
                if (uniqueList.Any(x => x.FullDescription.Equals(item.FullDescription, StringComparison.OrdinalIgnoreCase)))
                {
                    // One entry is added per dropped copy, so a name that appears three times is
                    // listed twice.
                    dupList.Add(item.FullDescription);
                    continue;
                }

                uniqueList.Add(item);
            }

            if (dupList.Any())
            {
                // Only the first five dropped names are shown, in bold; the rest become a count.
                // For example, 8 dropped names show 5 names and "and 3 more...".
                var listToShow = dupList.Take(5).Select(d => string.Format("<b>{0}</b>", d));
                var duplicateItems = dupList.Count - 5;
                var withoutNewLine = string.Join("\n", listToShow);
                if (duplicateItems > 0)
                {
                    withoutNewLine += string.Format("\nand {0} more...", duplicateItems) + Environment.NewLine;
                }

                // With no file name, the file part is left out of the message.
                var fname = !string.IsNullOrEmpty(_fileName) ? string.Format(" <b>{0}</b>", Path.GetFileName(_fileName)) : string.Empty;
                string duplicateFoundError = string.Format("Trace names must be unique. Any Traces listed below appear more than once in the TSX file{0}.", fname) +
                                "They will be deleted from the import. Please resolve the duplication and re-import the listed Traces.\n\n" + withoutNewLine;
                var messageService = ServiceLocatorHelper.Instance.MessageService;
                // The dialog runs on the UI thread, and Invoke blocks this thread until the user
                // closes it.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // Clears the wait cursor so the dialog is usable, then restores it because
                    // loading continues afterwards.
                    Mouse.OverrideCursor = null;
                    messageService.ShowError(null, duplicateFoundError, "Error", false, MessageBoxImage.Hand, MessageBoxButton.OK);
                    Mouse.OverrideCursor = Cursors.Wait;
                });
            }

            // Dropped duplicates are not returned; the dialog is the only place they are reported.
            return uniqueList;
        }

        /// <summary>
        /// Get item folder list.
        /// </summary>
        /// <returns>A list of WBS2 Fields.</returns>
        public EstRowDataCollection GetAllItemFolders()
        {
            return _dbEntityLoader.GetAllItemFolders();
        }

        /// <summary>
        /// Get a Collection of assembly folders.
        /// </summary>
        /// <returns>EstRowCollection of EstRowData</returns>
        public EstRowDataCollection GetAllAssemblyFolders()
        {
            return _dbEntityLoader.GetAllAssemblyFolders();
        }

        /// <summary>
        /// Get Assemblies.
        /// </summary>
        /// <returns>EstRowCollection of EstRowData</returns>
        public EstRowDataCollection GetAssemblies()
        {
            return _dbEntityLoader.GetAllAssemblies();
        }

        /// <summary>
        /// gets the item detail schema.
        /// </summary>
        /// <returns>EstResSchema.</returns>
        private EstResSchema GetItemDetailSchema()
        {
            // Builds a fixed set of columns in display order: Phase, Item, Description, Quantity,
            // Unit, Location.
            var list = new EstResSchema();
            var wbsCodeCollection = WbsCodeCollection.ToList();
            if (wbsCodeCollection == null)
            {
                return list;
            }

            var noOfWbs = wbsCodeCollection.Count;

            // Add the headings: *Trade, *Item, *Description, *Quantity, *Unit
            list = new EstResSchema();

            // Trade is used as Phase in the application, we still use Trade in field name to
            // maintain integration for estimating producs to tsx database.
            var field = new EstResFieldSchema(
                "Phase",
                RVar.VarType.String,
                20,
                Justify.Left)
            {
                EditControl = FieldType.Text,
                KnownFieldType = KnownFieldType.Phase,
                IsReadOnly = true,
            };
            list.Add(field);
            field = new EstResFieldSchema(
                "Item",
                RVar.VarType.String,
                15,
                Justify.Left)
            {
                EditControl = FieldType.Text,
                KnownFieldType = KnownFieldType.Item,
                IsReadOnly = false,
                IsDropAllowed = false
            };
            list.Add(field);
            field = new EstResFieldSchema(
                "Description",
                RVar.VarType.String,
                150,
                Justify.Left)
            {
                EditControl = FieldType.Text,
                EstDropDownItemCollection = new List<EstDropDownItem>(),
                KnownFieldType = KnownFieldType.Description,
                IsDropAllowed = true,
                AllowAutoPopulate = true,
                AllowTruncate = true,
            };
            list.Add(field);
            field = new EstResFieldSchema(
                "Quantity",
                RVar.VarType.Double,
                12,
                Justify.Right)
            {
                EditControl = FieldType.Text,
                KnownFieldType = KnownFieldType.Quantity,
                DisplayFormatString = "N3",
                AllowAutoPopulate = false,
                IsCalculated = true,
                IsDropAllowed = true,
                AllowOverride = true
            };
            // Quantity is calculated but can be overridden by the user, and it is displayed with
            // three decimals.
            list.Add(field);
            field = new EstResFieldSchema(
                "Unit",
                RVar.VarType.String,
                100,
                Justify.Left)
            {
                EditControl = FieldType.DropDownList,
                KnownFieldType = KnownFieldType.Unit,
                AllowAutoPopulate = false,
            };
            list.Add(field);
            field = new EstResFieldSchema(
                "Location",
                RVar.VarType.String,
                100,
                Justify.Left)
            {
                EditControl = FieldType.DropDownList,
                KnownFieldType = KnownFieldType.Location,
                EstDropDownItemCollection = new List<EstDropDownItem>(),
                AllowAutoPopulate = true,
                IsDropAllowed = true,
                AllowTruncate = true,
            };
            list.Add(field);
            return list;
        }

        /// <summary>
        /// This function find out if any item in the specified assembly has defaults set to @.
        /// </summary>
        /// <param name="assemblyId">The assembly ID.</param>
        /// <returns>True or false.</returns>
        public bool HasSelectAtTakeoffItemsWithNoDefaults(string assemblyId)
        {
            return false;
        }

        /// <summary>
        /// This function closes the dif database.
        /// </summary>
        internal void Close()
        {
            // Only clears the flag; the reader and the loaded collections stay in place.
            IsDatabaseLoaded = false;
        }

        /// <summary>
        /// Get all WBS codes
        /// </summary>
        /// <returns>List{WbsCode}</returns>
        public IEnumerable<WbsCode> GetAllWbsCodes()
        {
            // This will contain all reserved Bridge trace property names.
            var reservedWords = new List<string>()
            {
                "area",
                "length",
                "perimeter",
                "count",
                "location",
                "description",
                "measurementtype",
                "drawingdescription",
                "bidcode",
                "created by",
                "alternate"
            };

            // This will contain the list of invalid wbs codes with duplicate names.
            var duplicateWbsCodeName = new List<string>();
            // Reserved words are matched case-insensitively against a WBS code's Description, so
            // "Area" or "LOCATION" is rejected.
            var reservedWordWbsCodeName = new List<string>();
            var reservedNamesError = string.Empty;
            var duplicateFoundError = string.Empty;
            var wbsCodeCollection = _dbEntityLoader.GetAllWbsCodes();
            // Index is assigned in source order to every code read, including ones dropped later.
            // Kept codes can therefore have gaps, for example 0, 2, 3 when the second code is a
            // duplicate.
            var index = 0;
            var modifiedWbsCollection = new List<WbsCode>();
            var fname = !string.IsNullOrEmpty(_fileName) ? string.Format(" <b>{0}</b>", Path.GetFileName(_fileName)) : string.Empty;
            foreach (var wbsCode in wbsCodeCollection)
            {
                var mCode = new WbsCode
                {
                    AdditionalProperties = wbsCode.AdditionalProperties,
                    Id = wbsCode.Id,
                    Index = index++,
                    MaxLength = wbsCode.MaxLength
                };

                // Codes with a null or empty Description are dropped without any message.
                if (!string.IsNullOrEmpty(wbsCode.Description))
                {
                    mCode.Description = wbsCode.Description;
                    foreach (var value in wbsCode.Values)
                    {
                        mCode.Values.Add(new WbsCodeValue { Name = value.Name, Description = value.Description });
                    }

                    // The reserved-word check runs before the duplicate check. A reserved name
                    // that appears twice is listed twice under reserved words and never under
                    // duplicates.
                    if (reservedWords.FindIndex(x => x.Equals(wbsCode.Description, StringComparison.OrdinalIgnoreCase)) != -1)
                    {
                        reservedWordWbsCodeName.Add(wbsCode.Description);
                        // The message is rebuilt on every hit, so the final text lists every
                        // rejected name.
                        reservedNamesError = string.Format("WBS code names cannot match reserved words in Bridge. The WBS code(s) listed below are reserved words found in the TSX file{0}.", fname) +
                                    "They will be deleted from the import. Please resolve the issue and re-import the listed WBS codes.\n\n" + string.Join(", ", reservedWordWbsCodeName);
                        continue;
                    }

                    // Compared only against codes already kept, so the first occurrence wins. Kept
                    // codes always have a non-empty Description, so x.Description is not null
                    // here.
                    if (modifiedWbsCollection.FindIndex(x => x.Description.Equals(wbsCode.Description, StringComparison.OrdinalIgnoreCase)) != -1)
                    {
                        duplicateWbsCodeName.Add(wbsCode.Description);
                        duplicateFoundError = string.Format("WBS code names must be unique. Any WBS codes listed below appear more than once in the TSX file{0}.", fname) +
                                    "They will be deleted from the import. Please resolve the duplication and re-import the listed WBS codes.\n\n" + string.Join(", ", duplicateWbsCodeName);
                        continue;
                    }
                    
                    modifiedWbsCollection.Add(mCode);
                }
            }

            if (duplicateWbsCodeName.Any() || reservedWordWbsCodeName.Any())
            {
                if (!this._invalidWbsCodeMessageDisplayed)
                {
                    var messageService = ServiceLocatorHelper.Instance.MessageService;

                    if (!string.IsNullOrEmpty(duplicateFoundError))
                    {
                        // Duplicates and reserved names are reported in two separate dialogs,
                        // duplicates first, and each one blocks until it is closed.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            Mouse.OverrideCursor = null;
                            messageService.ShowError(null, duplicateFoundError, "Error", false, MessageBoxImage.Hand, MessageBoxButton.OK);
                            Mouse.OverrideCursor = Cursors.Wait;
                        });
                    }

                    if (!string.IsNullOrEmpty(reservedNamesError))
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            Mouse.OverrideCursor = null;
                            messageService.ShowError(null, reservedNamesError, "Error", false, MessageBoxImage.Hand, MessageBoxButton.OK);
                            Mouse.OverrideCursor = Cursors.Wait;
                        });
                    }
                }
            }

            return modifiedWbsCollection;
        }

        /// <summary>
        /// Get a list of dimension extensions
        /// </summary>
        /// <returns>List{DimensionExtension}</returns>
        public IEnumerable<DimensionExtension> GetExtensions()
        {
            // Returns a new list, so changes to it do not alter ExtensionCollection. Before any
            // successful load ExtensionCollection is null, and this loop throws.
            var list = new List<DimensionExtension>();

            foreach (var ext in ExtensionCollection)
            {
                list.Add(ext);
            }

            return list;
        }
    }
}
