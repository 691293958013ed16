/*
 * Reads a TSX text file into in-memory lists of WBS codes, layers, bid codes, dimension extensions
 * and trace items, and hands those lists to callers through IDbReader getters. Load resets every
 * list, streams the file into a TsxContent and converts each raw record with a private mapper.
 * Extensions, layers and WBS codes are mapped before trace items, because GetItemResource looks up
 * each item's extension, layer and WBS defaults in those lists. After each item is built,
 * SaveMissingExtensionVariable may append placeholder variables to extensions already loaded, so
 * the extensions returned later can hold more variables than the file declared.
 * GetResourceCollection turns slash-separated folder paths into a tree of group rows whose ids use
 * the same ROWId_<path> form that items use as their parent id. Load must run before any getter,
 * because the lists are only created there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface;
using System.Xml.Serialization;
using Newtonsoft.Json;
using System.IO;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model.Tsx;
using CommonServiceLocator;
using renlaVio.Domain;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Services
{
    /// <summary>
    /// All state lives in instance lists filled by Load, so one instance holds one file at a time
    /// and a second Load replaces the previous file's data.
    /// </summary>
    public class TsxFileReader : IDbReader
    {
        /// <summary>
        /// List of Valid Extension Units
        /// </summary>
        private static List<string> _validExtensionUnits =
            new List<string>
            {
                "Inches",
                "Feet",
                "Yards",
                "Miles",
                "Millimeters",
                "Centimeters",
                "Meters",
                "Kilometers"
            };

        /// <summary>
        /// List of Valid Show Quantity Variables
        /// </summary>
        private static List<string> _validShowQuantities =
            new List<string>
            {
                "All",
                "Area",
                "Length",
                "Perimeter",
                "Count"
            };

        /// <summary>
        /// List of Valid Dimension Quantity Variables
        /// </summary>
        private static List<string> _validDimensionQuantities =
            new List<string>
            {
                "Area",
                "Length",
                "Perimeter",
                "Count"
            };

        /// <summary>
        /// List of Variable in Dimension
        /// </summary>
        private static List<string> _dimensionVariableCollection = new List<string> { "count", "area", "length", "perimeter" };

        /// <summary>
        /// WbsCode Collection
        /// </summary>
        private List<WbsCode> _wbsCollection;

        /// <summary>
        /// Layer Collection
        /// </summary>
        private List<Layer> _layerCollection;

        /// <summary>
        /// Bid code collection
        /// </summary>
        private List<BidCode> _bidCodeCollection;

        /// <summary>
        /// Item CollectioN
        /// </summary>
        private List<EstRowDataItem> _itemCollection;

        /// <summary>
        /// Extension Collection
        /// </summary>
        private List<DimensionExtension> _extensionCollection;

        /// <summary>
        /// Assemblt Collection
        /// </summary>
        private List<EstRowDataItem> _assemblyCollection;

        /// <summary>
        /// Db Context
        /// </summary>
        private TsxContent _tsxContent = null;

        /// <summary>
        /// Database Name
        /// </summary>
        public string CurrentStandardDatabase { get; internal set; }

        /// <summary>
        /// Reference Data Service Interface
        /// </summary>
        private readonly IReferenceDataService _referenceDataService;

        /// <summary>
        /// Initializes a new instance of the <see cref="TsxFileReader" /> class.
        /// </summary>
        /// <param name="dbContext">The db context.</param>
        public TsxFileReader(TsxDbContext dbContext)
        {
            // The reference data service is resolved through the global ServiceLocator, so the
            // locator must already have a provider set when this reader is constructed.
            _referenceDataService = ServiceLocator.Current.GetInstance<IReferenceDataService>();
        }

        /// <summary>
        /// Loads the specified filename.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>The DatabaseReadResult</returns>
        public virtual DatabaseReadResult Load(string fileName)
        {
            // Every collection is created here rather than in the constructor, so a getter called
            // before Load finds null lists, and a repeated Load starts from empty lists instead of
            // appending to the last file's data.
            DatabaseReadResult loadResult = new DatabaseReadResult();
            _itemCollection = new List<EstRowDataItem>();
            _assemblyCollection = new List<EstRowDataItem>();
            _wbsCollection = new List<WbsCode>();
            _extensionCollection = new List<DimensionExtension>();
            _layerCollection = new List<Layer>();
            _bidCodeCollection = new List<BidCode>();

            // The database name is the file name without its folder or extension, e.g. a path
            // ending in Standard.tsx gives Standard.
            CurrentStandardDatabase = Path.GetFileNameWithoutExtension(fileName);

            RStrmTxtIn txtstrmin = new RStrmTxtIn();

            // The opened stream is handed to TsxContent.StreamIn, which fills the raw record
            // collections that the loops below read; nothing here catches exceptions, so a failure
            // while opening or parsing leaves Load through the exception.
            txtstrmin.Open(fileName);

            _tsxContent = new TsxContent();
            _tsxContent.StreamIn(txtstrmin);

            var content = _tsxContent;
            if (content != null)
            {
                // A null raw collection just leaves the matching list empty, and the counts
                // reported at the end are then zero for it.
                if (content.BrkdnCollection != null)
                {
                    foreach (Brkdn item in content.BrkdnCollection)
                    {
                        WbsCode code = GetWbsCode(item);
                        _wbsCollection.Add(code);
                    }
                }

                if (content.LayerCollection != null)
                {
                    foreach (TsxLayer item in content.LayerCollection)
                    {
                        Layer layer = GetLayer(item);
                        _layerCollection.Add(layer);
                    }
                }

                if (content.BidCodeCollection != null)
                {
                    foreach (TsxBidCode item in content.BidCodeCollection)
                    {
                        BidCode code = GetBidCode(item);
                        _bidCodeCollection.Add(code);
                    }
                }

                if (content.StdExCollection != null)
                {
                    foreach (StdExt item in content.StdExCollection)
                    {
                        DimensionExtension ext = GetStdExtension(item);
                        _extensionCollection.Add(ext);
                    }
                }

                // Items come last because GetItemResource looks up the lists built above:
                // ExtensionId among extensions, LayerId among layers and WBS default ids among WBS
                // codes. Moving this loop earlier would make every one of those lookups miss.
                if (content.TraceAllCollection != null)
                {
                    foreach (TraceAll item in content.TraceAllCollection)
                    {
                        EstRowDataItem itemResource = GetItemResource(item);
                        // The cast holds because GetItemResource builds an EstRowDataTsxItem, and
                        // the TSX-only fields such as DataType2Id are reachable only through that
                        // type.
                        EstRowDataTsxItem itemResourceTsx = (EstRowDataTsxItem)itemResource;

                        //REQ-6027.  Back Scope.  If any extension variables are missing, get them in here.  Not are not
                        //parsing them in from the tsx into the extension, so they have to come from input mode.  
                        //These variables are missing from the Estimating extension on input mode
                        SaveMissingExtensionVariable(itemResource.ExtensionName, itemResourceTsx.DataType, itemResourceTsx.DataType1);
                        // Each of the four type/name pairs is checked on its own, so one item can
                        // add up to four placeholder variables to its extension; pairs whose type
                        // is not 5, and names already present, add nothing.
                        SaveMissingExtensionVariable(itemResource.ExtensionName, itemResourceTsx.DataType2Id, itemResourceTsx.DataType2);
                        SaveMissingExtensionVariable(itemResource.ExtensionName, itemResourceTsx.DataType3Id, itemResourceTsx.DataType3);
                        SaveMissingExtensionVariable(itemResource.ExtensionName, itemResourceTsx.DataType4Id, itemResourceTsx.DataType4);

                        _itemCollection.Add(itemResource);
                    }
                }
            }

            // Only WBS codes, items and extensions are counted. Success is set without a
            // condition, because any failure earlier would have left the method through an
            // exception before this point.
            loadResult.TotalWbs = _wbsCollection.Count;
            loadResult.TotalItems = _itemCollection.Count;
            loadResult.TotalExtensions = _extensionCollection.Count;
            loadResult.Success = true;

            return loadResult;
        }

        /// <summary>
        /// Gets the std extension.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        private DimensionExtension GetStdExtension(StdExt item)
        {
            // Only the first entry of StdExtVariableCollection is read: its flags, help link, unit
            // line and variable records define the whole extension, and later entries do not
            // contribute.
            DimensionExtension ext = new DimensionExtension();
            ext.ID = item.ID;
            ext.Description = item.Desc;
            ext.ExtensionVariableCollection = new List<ExtensionVariable>();

            // With a null or empty variable collection the extension comes back with only ID,
            // Description and an empty variable list.
            if (item.StdExtVariableCollection != null && item.StdExtVariableCollection.Any())
            {
                int calcByGroup = item.StdExtVariableCollection.First().CalcByGrp;
                string extensionUomLine = item.StdExtVariableCollection.First().UomLn;
                ext.HelpLink = item.StdExtVariableCollection.First().HelpLink;
                ext.HelpExt = item.StdExtVariableCollection.First().HelpExt == 1;
                // The integer flags from the file become booleans by comparison with 1, so 0, 2 or
                // any other value reads as false.
                ext.CalcByGrp = calcByGroup == 1;

                // An empty unit line leaves ext.Uom at the default DimensionExtension gives it,
                // instead of overwriting it with an empty string.
                if (!string.IsNullOrEmpty(extensionUomLine))
                {
                    ext.Uom = extensionUomLine;
                }

                // order gives each variable a 1-based position in file order, e.g. the third
                // record gets Order 3.
                int order = 0;
                foreach (StdExtVariableRecord variable in item.StdExtVariableCollection.First().StdExtVariableRecordCollection)
                {
                    ExtensionVariable eVar = new ExtensionVariable();
                    // The file's short type codes map to the model's type names; an unrecognised
                    // code leaves eVar.Type at its default.
                    if (variable.VariableType == "Num")
                    {
                        eVar.Type = "number";
                    }
                    else if (variable.VariableType == "Chk")
                    {
                        eVar.Type = "boolean";
                    }
                    else if (variable.VariableType == "Txt")
                    {
                        eVar.Type = "text";
                    }
                    else if (variable.VariableType == "Fmla")
                    {
                        eVar.Type = "formula";
                    }
                    else if (variable.VariableType == "Cmb")
                    {
                        eVar.Type = "dropdown";
                    }
                    // The extension-level CalcByGrp integer is copied to every variable unchanged,
                    // while the extension itself stores it as a bool.
                    eVar.CalcByGrp = calcByGroup;
                    eVar.Description = variable.Desc;
                    eVar.Name = variable.Name;
                    eVar.Notes = variable.Notes;
                    eVar.Hide = variable.Hide == 1;
                    eVar.IsRequired = variable.Req == 1;

                    if (!string.IsNullOrEmpty(variable.Uom))
                    {
                        // The unit is kept only when UnitConverter yields a non-empty description,
                        // so an unknown code leaves eVar.Uom unset rather than storing the raw
                        // code.
                        string uomDescription = UnitConverter.GetExtensionVariableDescription(variable.Uom);
                        if (!string.IsNullOrEmpty(uomDescription))
                        {
                            eVar.Uom = uomDescription;
                        }
                    }

                    eVar.MinValue = variable.Min;
                    eVar.DefaultValue = variable.Dflt;
                    eVar.MaxValue = variable.Max;
                    eVar.Order = ++order;
                    eVar.ProjDflt = variable.ProjDflt;
                    eVar.MPTko = variable.MPTko;
                    eVar.QtyTxt = variable.QtyTxt;
                    eVar.LCol = variable.LCol;
                    eVar.LColTot = variable.LColTot;
                    eVar.ClrHide = variable.ClrHide;
                    eVar.HideUnused = variable.HideUnused;
                    eVar.Zone = variable.Zone;
                    eVar.IncrementKey = variable.Incr;
                    eVar.Dec = variable.Dec;
                    eVar.Formula = variable.Fmla;
                    ext.ExtensionVariableCollection.Add(eVar);
                }

            }
            return ext;
        }

        /// <summary>
        /// Gets the layer.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        private Layer GetLayer(TsxLayer item)
        {
            // Layer.ID is parsed to an int here, and GetItemResource later compares an item's
            // LayerId with ID.ToString(), so a layer read as "12" matches only the LayerId "12".
            // The nested AdditionalProperties initializer calls Add on the collection the Layer
            // object already holds, and a null Folder is stored as an empty string.
            return new Layer
            {
                Desc = item.Desc,
                ID = Convert.ToInt32(item.ID),
                AdditionalProperties =
                {
                    { "Folder", item.Folder == null ? (string.Empty) : item.Folder.ToString() }
                }
            };
        }

        /// <summary>
        /// Bid codes are copied as plain description/code pairs; GetItemResource copies each item's
        /// BidCode string as it stands and does not look it up in this list.
        /// </summary>
        private BidCode GetBidCode(TsxBidCode item)
        {
            return new BidCode
            {
                Desc = item.Desc,
                Code = item.Code
            };
        }

        /// <summary>
        /// Gets the WBS code.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        private WbsCode GetWbsCode(Brkdn item)
        {
            // item.Cat must be non-null, because every category field is read from it without a
            // check. The six category settings are stored as text, through ToString, under fixed
            // keys.
            WbsCode wbsCode = new WbsCode();
            wbsCode.Id = item.Cat.ID;
            wbsCode.Description = item.Cat.Desc;
            wbsCode.MaxLength = item.Cat.MLen;
            wbsCode.AdditionalProperties.Add("NewProj", item.Cat.NewProj.ToString());
            wbsCode.AdditionalProperties.Add("PLen", item.Cat.PLen.ToString());
            wbsCode.AdditionalProperties.Add("ProjLock", item.Cat.ProjLock.ToString());
            wbsCode.AdditionalProperties.Add("ProjUsed", item.Cat.ProjUsed.ToString());
            wbsCode.AdditionalProperties.Add("CaseSpec", item.Cat.CaseSpec.ToString());
            wbsCode.AdditionalProperties.Add("Locked", item.Cat.Locked.ToString());

            wbsCode.Values = new List<WbsCodeValue>();
            // Defaults with a null or empty ID are skipped, so Values holds only named entries,
            // and each ID becomes the value's Name.
            if (item.Dflt != null)
            {
                foreach (Dflt value in item.Dflt)
                {
                    if (!string.IsNullOrEmpty(value.ID))
                    {
                        wbsCode.Values.Add(new WbsCodeValue
                        {
                            Description = value.Desc,
                            Name = value.ID
                        });
                    }
                }
            }

            return wbsCode;
        }

        /// <summary>
        /// Gets the item resource.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        private EstRowDataItem GetItemResource(TraceAll item)
        {
            EstRowDataTsxItem itemData = null;
            // Each item gets a fresh GUID as RowId, so row ids differ between two loads of the
            // same file.
            itemData = new EstRowDataTsxItem();

            itemData.RowId = Guid.NewGuid().ToString();
            itemData.Folder = string.Empty;
            string folder = string.Empty;
            itemData.IsItem = true;
            itemData.WbsDefaultCollection = new List<WbsDefault>();

            // Pipe separators are rewritten to slashes on the raw record itself, e.g.
            // "Walls|Interior" becomes "Walls/Interior", so everything after this point works only
            // with '/'.
            if (!string.IsNullOrEmpty(item.FolderPath))
            {
                item.FolderPath = item.FolderPath.Replace("|", "/");
            }

            folder = item.FolderPath;

            // An item without a folder path keeps an empty Folder and gets no RowParentId.
            if (!string.IsNullOrEmpty(folder))
            {
                itemData.Folder = folder;
                string parentRowId = string.Empty;
                string[] folders = folder.Split('/');
                if (folders != null && folders.Any())
                {
                    // ParentFolder is the last path segment, e.g. "Walls/Interior" gives
                    // "Interior"; Split returns at least one element, so Last has a value even for
                    // a single-segment path.
                    itemData.ParentFolder = folders.Last();
                }

                string tempFolder = string.Empty;
                // Build from the root
                foreach (string folderName in folders)
                {
                    // Rebuilding the path segment by segment drops leading empty segments, e.g.
                    // "/Walls/Interior" becomes "Walls/Interior", which matches
                    // GetResourceCollection stripping a leading slash, so the parent id below
                    // names a folder row that exists.
                    if (string.IsNullOrEmpty(tempFolder))
                    {
                        tempFolder = folderName;
                    }
                    else
                    {
                        tempFolder = tempFolder + @"/" + folderName;
                    }
                }

                // The parent id uses the same ROWId_<path> form that GetResourceCollection gives
                // each folder row, which is how an item attaches to its deepest folder in the
                // tree.
                parentRowId = string.Format("ROWId_<{0}>", tempFolder);
                itemData.RowParentId = parentRowId;
            }

            // ExtensionId is resolved against the extensions loaded earlier, and the item stores
            // the extension's Description, not its ID; SaveMissingExtensionVariable later finds
            // the extension by that same text. An unknown id leaves ExtensionName unset.
            if (!string.IsNullOrEmpty(item.ExtensionId))
            {
                DimensionExtension dimensionExtension = _extensionCollection.FirstOrDefault(a => item.ExtensionId == a.ID);
                if (dimensionExtension != null)
                {
                    itemData.ExtensionName = dimensionExtension.Description;
                }
            }

            // The numeric codes map to quantities as 1 Area, 2 Count, 3 Length, 4 Perimeter; any
            // other parsed number, such as 5, is still stored in DataType but sets no
            // DimensionQuantity. A non-numeric string leaves both fields untouched. The same
            // dataType variable is reused by the next three blocks, and each TryParse overwrites
            // it, so no earlier value carries over.
            int dataType = 0;
            if (!string.IsNullOrEmpty(item.DataType) && int.TryParse(item.DataType, out dataType))
            {
                itemData.DataType = dataType;
                if (dataType == 2)
                {
                    itemData.DimensionQuantity = DimensionQuantityType.Count.ToString();
                }
                else if (dataType == 1)
                {
                    itemData.DimensionQuantity = DimensionQuantityType.Area.ToString();
                }
                else if (dataType == 3)
                {
                    itemData.DimensionQuantity = DimensionQuantityType.Length.ToString();
                }
                else if (dataType == 4)
                {
                    itemData.DimensionQuantity = DimensionQuantityType.Perimeter.ToString();
                }
            }

            // The second slot uses the same mapping and stores into DataType2Id and
            // DimensionQuantity2, e.g. "3" gives DataType2Id 3 and DimensionQuantity2 "Length".
            if (!string.IsNullOrEmpty(item.DataType2Id) && int.TryParse(item.DataType2Id, out dataType))
            {
                itemData.DataType2Id = dataType;
                if (dataType == 2)
                {
                    itemData.DimensionQuantity2 = DimensionQuantityType.Count.ToString();
                }
                else if (dataType == 1)
                {
                    itemData.DimensionQuantity2 = DimensionQuantityType.Area.ToString();
                }
                else if (dataType == 3)
                {
                    itemData.DimensionQuantity2 = DimensionQuantityType.Length.ToString();
                }
                else if (dataType == 4)
                {
                    itemData.DimensionQuantity2 = DimensionQuantityType.Perimeter.ToString();
                }
            }

            // Same mapping for the third slot, into DataType3Id and DimensionQuantity3.
            if (!string.IsNullOrEmpty(item.DataType3Id) && int.TryParse(item.DataType3Id, out dataType))
            {
                itemData.DataType3Id = dataType;
                if (dataType == 2)
                {
                    itemData.DimensionQuantity3 = DimensionQuantityType.Count.ToString();
                }
                else if (dataType == 1)
                {
                    itemData.DimensionQuantity3 = DimensionQuantityType.Area.ToString();
                }
                else if (dataType == 3)
                {
                    itemData.DimensionQuantity3 = DimensionQuantityType.Length.ToString();
                }
                else if (dataType == 4)
                {
                    itemData.DimensionQuantity3 = DimensionQuantityType.Perimeter.ToString();
                }
            }

            // Same mapping for the fourth slot, into DataType4Id and DimensionQuantity4.
            if (!string.IsNullOrEmpty(item.DataType4Id) && int.TryParse(item.DataType4Id, out dataType))
            {
                itemData.DataType4Id = dataType;
                if (dataType == 2)
                {
                    itemData.DimensionQuantity4 = DimensionQuantityType.Count.ToString();
                }
                else if (dataType == 1)
                {
                    itemData.DimensionQuantity4 = DimensionQuantityType.Area.ToString();
                }
                else if (dataType == 3)
                {
                    itemData.DimensionQuantity4 = DimensionQuantityType.Length.ToString();
                }
                else if (dataType == 4)
                {
                    itemData.DimensionQuantity4 = DimensionQuantityType.Perimeter.ToString();
                }
            }

            // The item name fills both Description and FullDescription; the DataType1 to DataType4
            // strings copied next are the variable names that Load passes to
            // SaveMissingExtensionVariable.
            itemData.Description = item.Name;
            itemData.FullDescription = item.Name;
            itemData.DataType1 = item.DataType1;
            itemData.DataType2 = item.DataType2;
            itemData.DataType3 = item.DataType3;
            itemData.DataType4 = item.DataType4;

            // The drawing style fields are copied across unchanged, in the form the file gives
            // them.
            itemData.PointStyleId = item.PointStyleId;
            itemData.PointColor = item.PointColor;
            itemData.PointText = item.PointText;
            itemData.LineStyleId = item.LineStyleId;
            itemData.LineWidth = item.LineWidth;
            itemData.LineColor = item.LineColor;
            itemData.LineClose = item.LineClose;
            itemData.CurvedLine = item.CurvedLine;
            itemData.ShowSegmentLengths = item.ShowSegmentLengths;
            itemData.FillStyleId = item.FillStyleId;
            itemData.DisplayNegativeAreaWarning = item.DisplayNegativeAreaWarning;
            itemData.FillColor = item.FillColor;
            itemData.LayerId = item.LayerId;
            itemData.BidCode = item.BidCode;

            ////The color transparency is defaulted to all 3 values equalling 1 in back-trace.  When this happens the trace
            ////does not display.  This code is designed to reset the transparency values correctly in the event that it happens again in the future
            if (item.FillTransparency == "1" && item.LineTransparency == "2" && item.PointTransparency == "3")
            {
                // The replacement happens only when the three values are exactly "1", "2" and "3";
                // like the folder path, it rewrites the raw record before the copies below.
                item.FillTransparency = "-130";
                item.LineTransparency = "-210";
                item.PointTransparency = "-210";
            }
            itemData.FillTransparency = item.FillTransparency;
            itemData.LineTransparency = item.LineTransparency;
            itemData.PointTransparency = item.PointTransparency;

            itemData.PointSize = item.PointSize;
            itemData.PointTextSize = item.PointTextSize;
            itemData.DescQty = item.DescQty;
            itemData.LeaderSize = item.LeaderSize;
            itemData.PointTextColor = item.PointTextColor;

            itemData.PointStyle = item.PointStyle;
            itemData.AreaShowQuantities = item.AreaShowQuantities;
            itemData.CountShowQuantities = item.CountShowQuantities;
            itemData.LengthShowQuantities = item.LengthShowQuantities;
            itemData.PerimeterShowQuantities = item.PerimeterShowQuantities;

            // The layer lookup compares the item's LayerId string with the layer's integer ID
            // turned back into text; a miss leaves Layer unset while LayerId is still kept.
            Layer layer = _layerCollection.FirstOrDefault(a => item.LayerId == a.ID.ToString());
            if (layer != null)
            {
                itemData.Layer = layer.Desc;
            }

            // item.WbsDefaultCollection is enumerated without a null check, so the parsed record
            // must supply a collection. Only defaults whose Id matches a loaded WBS code are kept,
            // with the description taken from that code; a default for an unknown code id is
            // dropped.
            foreach (var wbs in item.WbsDefaultCollection)
            {
                WbsCode wbsCode = _wbsCollection.FirstOrDefault(a => a.Id == wbs.Id);
                if (wbsCode != null)
                {
                    itemData.WbsDefaultCollection.Add(new WbsDefault
                    {
                        Description = wbsCode.Description,
                        Value = wbs.Value,
                        Id = wbsCode.Id
                    });
                }
            }

            return itemData;
        }

        /// <summary>
        /// Gets the show quantities.
        /// </summary>
        /// <param name="showQuantities">The show quantities.</param>
        /// <returns></returns>
        private List<string> GetShowQuantities(List<string> showQuantities)
        {
            // Each entry is trimmed and matched case-insensitively against the valid list, keeping
            // the canonical spelling, e.g. [" area", "LENGTH", "foo"] gives ["Area", "Length"]. An
            // "All" anywhere discards what was gathered and stops, e.g. ["Area", "all", "Count"]
            // gives ["All"]. Repeats are kept, and null or empty input gives an empty list.
            List<string> showQuantitiesResult = new List<string>();

            if (showQuantities != null && showQuantities.Any())
            {
                foreach (string item in showQuantities)
                {
                    string validItem = _validShowQuantities.FirstOrDefault(a => a.ToUpperInvariant() == item.ToString().ToUpperInvariant().Trim());
                    if (!string.IsNullOrEmpty(validItem))
                    {
                        if (validItem == "All")
                        {
                            showQuantitiesResult = new List<string> { "All" };
                            break;
                        }
                        else
                        {
                            showQuantitiesResult.Add(validItem);
                        }
                    }
                }
            }

            return showQuantitiesResult;
        }

        /// <summary>
        /// Deserializes the object.
        /// </summary>
        /// <param name="json">The json.</param>
        /// <returns></returns>
        private object DeserializeObject(string json)
        {
            // Without a target type Json.NET returns an untyped object, so a caller has to inspect
            // or cast the result itself.
            return JsonConvert.DeserializeObject(json);
        }

        /// <summary>
        /// Gets all item folders.
        /// </summary>
        /// <returns>Collection Of EstRowDataIGrp</returns>
        public virtual EstRowDataCollection GetAllItemFolders()
        {
            // Items without a folder are left out; the same path can appear many times here, and
            // GetResourceCollection removes the repeats.
            List<string> items = _itemCollection.Select(a => a.Folder).Where(a => !string.IsNullOrEmpty(a)).ToList();
            return GetResourceCollection(items);
        }

        /// <summary>
        /// Gets all assembly folders.
        /// </summary>
        /// <returns>Resource Collection</returns>
        public virtual EstRowDataCollection GetAllAssemblyFolders()
        {
            // Works like GetAllItemFolders but over _assemblyCollection; an empty list gives a
            // collection holding only the ALL row.
            List<string> items = _assemblyCollection.Select(a => a.Folder).Where(a => !string.IsNullOrEmpty(a)).ToList();
            return GetResourceCollection(items);
        }

        /// <summary>
        /// Gets the collection of.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <returns></returns>
        private EstRowDataCollection GetResourceCollection(List<string> collection)
        {
            List<string> foldersCollection = new List<string>();
            // maxFolderDepth counts slashes, not levels, and starts at 1, so the loop at the end
            // visits depths 1 and 0 even when every path is a single segment.
            int maxFolderDepth = 1;

            EstRowDataCollection folders = new EstRowDataCollection(0);
            EstRowDataIGrp grp = new EstRowDataIGrp();
            grp.Description = "ALL";
            grp.FullDescription = "ALL";
            grp.Code = "ALL";
            // ALL's Level is taken here, before any path is scanned, so it is 2 whatever depth is
            // found later; its RowId "-1" is the parent id given to every top-level folder row.
            grp.Level = maxFolderDepth + 1;
            grp.RowId = "-1";
            grp.RowParentId = null;
            folders.Add(grp);

            foreach (string i in collection)
            {
                string folder = i;
                if (!string.IsNullOrEmpty(folder))
                {
                    // One trailing and one leading slash are trimmed, e.g. "/Walls/Interior/"
                    // becomes "Walls/Interior", and a lone "/" becomes empty.
                    if (folder.EndsWith("/"))
                    {
                        folder = folder.Remove(folder.Length - 1, 1);
                    }

                    if (folder.StartsWith("/"))
                    {
                        folder = folder.Remove(0, 1);
                    }

                    // Depth is the slash count of the trimmed path, e.g. "A/B/C" has depth 2 and
                    // raises maxFolderDepth from 1 to 2.
                    int numberOfSlash = folder.Count(a => a == '/');

                    if (numberOfSlash > maxFolderDepth)
                    {
                        maxFolderDepth = numberOfSlash;
                    }

                    string[] folderArray = folder.Split('/');
                    string tempFolder = string.Empty;

                    // Build from the root
                    foreach (string folderName in folderArray)
                    {
                        if (string.IsNullOrEmpty(tempFolder))
                        {
                            tempFolder = folderName;
                        }
                        else
                        {
                            tempFolder = tempFolder + @"/" + folderName;
                        }

                        // Every prefix of a path is recorded once, so "A/B/C" and "A/D" yield "A",
                        // "A/B", "A/B/C", "A/D"; the Contains check keeps the list free of
                        // repeats, in first-seen order.
                        if (!foldersCollection.Contains(tempFolder))
                        {
                            foldersCollection.Add(tempFolder);
                        }
                    }
                }
            }

            // Rows are added deepest first, from maxFolderDepth down to 0, so children come before
            // their parents in the output. With the example above: depth 2 adds C under
            // ROWId_<A/B> at Level 3, depth 1 adds B and D under ROWId_<A> at Level 2, and depth 0
            // adds A under "-1" at Level 1.
            for (int iCount = maxFolderDepth; iCount >= 0; iCount--)
            {
                foreach (string item in foldersCollection.Where(a => a.Count(b => b == '/') == iCount))
                {
                    string parentRowId = string.Format("ROWId_<{0}>", item);
                    string folderName = item;
                    // An empty path can only come from one that trimmed to nothing; it gets a
                    // random row id so it cannot clash with another row, and as a depth-0 row it
                    // hangs under ALL with an empty description.
                    if (string.IsNullOrEmpty(item))
                    {
                        parentRowId = string.Format("ROWId_<{0}>", Guid.NewGuid().ToString());
                    }

                    string parentId = "-1";
                    if (iCount > 0)
                    {
                        // The parent path is the first iCount segments, e.g. "A/B" for "A/B/C" at
                        // depth 2, and the display name is segment iCount, here "C".
                        string grandParentFolder = string.Join("/", item.Split('/').Take(iCount));
                        parentId = string.Format("ROWId_<{0}>", grandParentFolder);
                        folderName = item.Split('/')[iCount];
                    }

                    grp = new EstRowDataIGrp();
                    grp.Description = folderName;
                    grp.FullDescription = folderName;
                    grp.Code = string.Empty;
                    grp.Level = iCount + 1;
                    grp.RowId = parentRowId;
                    grp.RowParentId = parentId;
                    folders.Add(grp);
                }
            }

            return folders;
        }

        /// <summary>
        /// Gets all WBS codes.
        /// </summary>
        /// <returns>Collection of WBS codes</returns>
        public List<WbsCode> GetAllWbsCodes()
        {
            // The live list is returned, not a copy, so a caller's changes show in later calls
            // until the next Load.
            return _wbsCollection;
        }

        /// <summary>
        /// Gets all items.
        /// </summary>
        /// <returns>The item collection</returns>
        public virtual EstRowDataCollection GetAllItems()
        {
            // Items are copied into a new EstRowDataCollection, so adding or removing rows there
            // leaves _itemCollection unchanged, though the item objects themselves are shared.
            EstRowDataCollection collection = new EstRowDataCollection(0);
            foreach (var item in _itemCollection)
            {
                collection.Add(item);
            }

            return collection;
        }

        /// <summary>
        /// Gets all assemblies.
        /// </summary>
        /// <returns>The item collection</returns>
        public virtual EstRowDataCollection GetAllAssemblies()
        {
            // Same copying as GetAllItems, over the assembly list.
            EstRowDataCollection collection = new EstRowDataCollection(0);
            foreach (EstRowDataItem item in _assemblyCollection)
            {
                collection.Add(item);
            }

            return collection;
        }

        /// <summary>
        /// Gets all extensions.
        /// </summary>
        /// <returns>The item collection</returns>
        public virtual List<DimensionExtension> GetAllExtensions()
        {
            // The list is new but holds the same extension objects, including any placeholder
            // variables that SaveMissingExtensionVariable added during Load.
            List<DimensionExtension> collection = new List<DimensionExtension>();
            foreach (DimensionExtension item in _extensionCollection)
            {
                collection.Add(item);
            }

            return collection;
        }

        /// <summary>
        /// Gets the total count of the assemblbies
        /// </summary>
        /// <returns>The assembly count</returns>
        public int GetTotalAssemblyCount()
        {
            // The count comes straight from the list, so Load must have run first or the null list
            // throws.
            return _assemblyCollection.Count();
        }

        /// <summary>
        /// Gets the total count of the items
        /// </summary>
        /// <returns>The item count</returns>
        public int GetTotalItemCount()
        {
            // Gives the same number as DatabaseReadResult.TotalItems from the last Load, because
            // nothing else in this class changes the item list.
            return _itemCollection.Count();
        }

        /// <summary>
        /// Gets all layers.
        /// </summary>
        /// <returns>List of Layers</returns>
        public List<Layer> GetAllLayers()
        {
            // The live layer list is returned, so changes made by a caller persist until the next
            // Load.
            return _layerCollection;
        }

        /// <summary>
        /// Gets all the bid code collection
        /// </summary>
        /// <returns>The bid code list</returns>
        public List<BidCode> GetBidCodeCollection()
        {
            // The live bid code list is returned, with the same sharing as GetAllLayers.
            return _bidCodeCollection;
        }

        /// <summary>
        /// Saves the missing extension variable.
        /// This function is used during back scope as there are values that
        /// are only present in TSX, but not in backed scope database.
        /// </summary>
        /// <param name="extensionName">Name of the extension.</param>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="extensionVariableName">Name of the extension variable.</param>
        private void SaveMissingExtensionVariable(string extensionName, int dataType, string extensionVariableName)
        {
            //text (dataType=5)
            if (!string.IsNullOrEmpty(extensionName) && dataType == 5)
            {
                //The extension associated with this item
                DimensionExtension itemExtension = this._extensionCollection.FirstOrDefault(a => a.Description == extensionName);
                // The extension is found by Description, the same text GetItemResource stored as
                // ExtensionName; if two extensions share a description only the first is changed,
                // and an unknown name changes nothing.
                if (itemExtension != null)
                {
                    //If extension variable is not already in the extension variable collection
                    //Then add it
                    if (itemExtension.ExtensionVariableCollection.FirstOrDefault(a => string.Equals(a.Name, extensionVariableName, StringComparison.CurrentCultureIgnoreCase)) == null)
                    {
                        // The name check is case-insensitive under the current culture, so an
                        // existing "Color" stops "color" from being added. The new variable has
                        // only Name and Description set, both to the given name, and no Order or
                        // Type.
                        ExtensionVariable ev = new DimensionTraceUtility.Core.Model.ExtensionVariable();
                        ev.IgnoreExtensionVariable = true;  //prevents this from beiang pushed back into the MARS extension
                        ev.Description = extensionVariableName;
                        ev.Name = extensionVariableName;
                        itemExtension.ExtensionVariableCollection.Add(ev);
                    }
                }
            }
        }
    }
}
