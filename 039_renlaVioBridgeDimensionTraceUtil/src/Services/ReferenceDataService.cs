/*
 * Builds and serves the lookup lists used when editing dimension traces: status icons, drawing
 * styles, units, variable types, multipage measurement modes and dimension quantities. The
 * parameterless Init runs once from the constructor. It parses the standard extensions and traces
 * embedded in the assembly and links each trace to its extension. It then pulls most other lists
 * from the resolved database context and groups the dimension quantities by unit. Layer names get
 * integer ids through a dictionary that is shared by all instances and kept in step with
 * LayerCollection. Most lists live in static fields, so a later Init(extensionCollection) call
 * replaces the data type list seen by every lookup method.
 */
using renlaVio.Bridge.DimensionTraceUtility.Core.Data;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Domain;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using System.Windows.Media;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Services
{
    /// <summary>
    /// Exported to the composition container as the single shared IReferenceDataService, so every
    /// importer receives the same instance and the same lists.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IReferenceDataService))]
    public class ReferenceDataService : IReferenceDataService
    {
        /// <summary>
        /// Status icons with display names; entries are indexed by Id 0 to 4, which pair with the
        /// same Ids in _statusCollectionV2.
        /// </summary>
        private static ObservableCollection<ImageItem> _statusCollection;
        /// <summary>
        /// Holds the same five Ids and images as _statusCollection but without names, for places
        /// that show only the icon.
        /// </summary>
        private static ObservableCollection<ImageItem> _statusCollectionV2;
        private static ObservableCollection<ImageItem> _showQuantityOptions;
        /// <summary>
        /// Stays null until Init(extensionCollection) is called; GetExtensionVariables falls back
        /// to it only when no standard trace matches.
        /// </summary>
        private List<DimensionExtension> _extensionCollection;
        /// <summary>
        /// The current dimension quantity list; Init(extensionCollection) replaces it, but the
        /// default list and the per-unit groups built from the first list are not rebuilt.
        /// </summary>
        private static ObservableCollection<DimensionQuantity> _dataTypeCollection;
        /// <summary>
        /// Only the entries whose Unit is "*"; GetDataTypeCollection returns this when a unit is
        /// empty or has no group.
        /// </summary>
        private static ObservableCollection<DimensionQuantity> _defaultDataTypeCollection;
        private static ObservableCollection<ImageItem> _pointStyleItemCollection;
        private static ObservableCollection<ImageItem> _fillStyleItemCollection;
        private static ObservableCollection<ImageItem> _lineStyleItemCollection;
        private ObservableCollection<ImageItem> _descQuantityItemCollection;
        private static ObservableCollection<ImageItem> _unitCollection;
        private static ObservableCollection<string> _showQuantityOptionCollection;
        private static ObservableCollection<BooleanText> _booleanTextCollection;
        private static ObservableCollection<Layer> _layerCollection;
        /// <summary>
        /// Shared by all the GetRandom methods, so they draw from one sequence rather than from
        /// generators seeded close together.
        /// </summary>
        private static Random rnd = new Random();
        private static object _lockObj = new object();
        /// <summary>
        /// Maps a layer name to its id. It is static, so names registered by one instance are seen
        /// by all, while _layerCount is per instance.
        /// </summary>
        private static Dictionary<string, int> _layerDictionary = new Dictionary<string, int>();
        private int _layerCount;
        private List<StdExt> _stdExtCollection;
        /// <summary>
        /// Standard traces parsed from the embedded resource, each one carrying its linked StdExt
        /// and the variables copied from it.
        /// </summary>
        private List<StandardTrace> _stdTraceCollection;
        private readonly ITraceUtilityDbContext _dbContext;
        /// <summary>
        /// Stored privately and handed out only as copies through IncrementKeyCollection.
        /// </summary>
        private ObservableCollection<ImageItem> _incrementKeyCollection;
        private List<StringImageItem> _multipageMeasurementCollection;
        private ObservableCollection<StringImageItem> _hideIfNotUsedCollection;
        private DatabaseSource _databaseSource;

        private ObservableCollection<StringImageItem> _extensionVariableUnitCollection;
        private ObservableCollection<StringImageItem> _extensionUnitCollection;

        private ObservableCollection<VariableType> _variableTypeCollection;

        //Dictionary for Custom UOM's that are used by Sage
        private static System.Collections.Specialized.StringDictionary _sageUnitCustomDimensionQuantityUnitMapping = new System.Collections.Specialized.StringDictionary() {
            { "sf".ToLower(),"sf"},
            { "Sqft".ToLower(),"sf"},
            { "Sq ft".ToLower(),"sf"},
            { "Square feet".ToLower(),"sf"},
            { "sy".ToLower(),"sy"},
            { "Sqyd".ToLower(),"sy"},
            { "Sq yd".ToLower(),"sy"},
            { "Tn".ToLower(),"ton"},
            { "Tons".ToLower(),"ton"},
            { "Ton".ToLower(),"ton"},
            { "Tns".ToLower(),"ton"},
            { "Cubic Feet".ToLower(),"cf"},
            { "C Ft".ToLower(),"cf"},
            { "CF".ToLower(),"cf"},
            { "C Feet".ToLower(),"cf"},
            { "cy".ToLower(),"cy"},
            { "cuyd".ToLower(),"cy"},
            { "cyd".ToLower(),"cy"},
            { "Cubic Yards".ToLower(),"cy"},
            { "Cyds".ToLower(),"cy"},
        };

        //Dictionary for Custom UOM's that are used by Sage
        private Dictionary<string, ObservableCollection<DimensionQuantity>> _customDimensionQuantitySageUnitMapping = new Dictionary<string, ObservableCollection<DimensionQuantity>>();
        
        /// <summary>
        /// The database context must be resolved before Init, because Init reads most of its lists
        /// from it.
        /// </summary>
        public ReferenceDataService()
        {
            _dbContext = ServiceLocator.Current.GetInstance<ITraceUtilityDbContext>();
            LayerCollection = new ObservableCollection<Model.Layer>();
            Init();
        }

        public DatabaseSource DatabaseSource
        {
            get
            {
                return _databaseSource;
            }
        }
        
        public ObservableCollection<BooleanText> BooleanTextCollection
        {
            get
            {
                return _booleanTextCollection;
            }
        }

        public ObservableCollection<string> ShowQuantityOptionCollection
        {
            get
            {
                return _showQuantityOptionCollection;
            }
        }

        public ObservableCollection<ImageItem> ShowQuantityOptions
        {
            get
            {
                return _showQuantityOptions;
            }
        }

        public ObservableCollection<ImageItem> StatusCollection
        {
            get
            {
                return _statusCollection;
            }
        }

        public ObservableCollection<ImageItem> StatusCollectionV2
        { 
            get
            {
                return _statusCollectionV2;
            }
        }

        public ObservableCollection<DimensionQuantity> DataTypeCollection
        {
            get
            {
                return _dataTypeCollection;
            }
        }

        public ObservableCollection<ImageItem> PointStyleItemCollection
        {
            get
            {
                return _pointStyleItemCollection;
            }
        }

        public ObservableCollection<ImageItem> FillStyleItemCollection
        {
            get
            {
                return _fillStyleItemCollection;
            }
        }

        public ObservableCollection<ImageItem> LineStyleItemCollection
        {
            get
            {
                return _lineStyleItemCollection;
            }
        }

        public ObservableCollection<ImageItem> DescQuantityItemCollection
        {
            get
            {
                return _descQuantityItemCollection;
            }
        }

        public ObservableCollection<ImageItem> UnitCollection
        {
            get
            {
                return _unitCollection;
            }
        }

        public ObservableCollection<StringImageItem> ExtensionUnitCollection
        {
            get
            {
                return _extensionUnitCollection;
            }
        }

        public ObservableCollection<StringImageItem> ExtensionVariableUnitCollection
        {
            get
            {
                return _extensionVariableUnitCollection;
            }
        }

        public ObservableCollection<VariableType> VariableTypeCollection
        {
            get
            {
                return _variableTypeCollection;
            }
        }

        public ObservableCollection<Layer> LayerCollection
        {
            get
            {
                return _layerCollection;
            }

            set
            {
                _layerCollection = value;
            }
        }
        
        public List<StdExt> StdExtCollection
        {
            get
            {
                return _stdExtCollection;
            }
        }

        /// <summary>
        /// Each call returns a new collection built from the stored items, so callers can add or
        /// remove entries without changing the stored list; the items themselves are still shared.
        /// </summary>
        public ObservableCollection<ImageItem> IncrementKeyCollection
        {
            get
            {
                return new ObservableCollection<ImageItem>(this._incrementKeyCollection);

            }
        }

        /// <summary>
        /// Returns a new collection on each call, like IncrementKeyCollection, so changes to the
        /// list a caller receives never reach the stored one.
        /// </summary>
        public ObservableCollection<StringImageItem> HideIfNotUsedCollection
        {
            get
            {
                return new ObservableCollection<StringImageItem>(this._hideIfNotUsedCollection);

            }
        }

        #region public methods
        /// <summary>
        /// Order matters here. Extensions must be parsed before traces so each trace can be linked,
        /// and _dataTypeCollection must exist before the default list and the per-unit groups are
        /// derived from it.
        /// </summary>
        private void Init()
        {
            LayerCollection = new ObservableCollection<Model.Layer>();

            _statusCollection = new ObservableCollection<ImageItem>();
            _statusCollectionV2 = new ObservableCollection<ImageItem>();
            
            // Ids 0 to 4 are the status values; the pack URIs point at images compiled into the
            // DimensionTraceUtility assembly.
            _statusCollection.Add(new ImageItem() {
                Id = 0, Name = "Approved", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/green-tick-16x16.png" });
            _statusCollection.Add(new ImageItem() {
                Id = 1, Name = "Error", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/trace-error-16x16.png" });
            _statusCollection.Add(new ImageItem() {
                Id = 2, Name = "Incomplete Mapping", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/incomplete-mapping-16x16.png" });
            _statusCollection.Add(new ImageItem() {
                Id = 3, Name = "Mapped", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/unapproved-mapping-16x16.png" });
            _statusCollection.Add(new ImageItem() {
                Id = 4, Name = "Auto-mapped", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/automapped-mapping-16x16.png" });

            _statusCollectionV2.Add(new ImageItem() { Id = 0, ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/green-tick-16x16.png"});
            _statusCollectionV2.Add(new ImageItem() { Id = 1, ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/trace-error-16x16.png" });
            _statusCollectionV2.Add(new ImageItem() { Id = 2, ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/incomplete-mapping-16x16.png" });
            _statusCollectionV2.Add(new ImageItem() { Id = 3, ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/unapproved-mapping-16x16.png" });
            _statusCollectionV2.Add(new ImageItem() { Id = 4, ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/automapped-mapping-16x16.png" });

            // Both lists come from embedded resources, so a missing resource stops construction of
            // the service.
            _stdExtCollection = new List<StdExt>(GetAllGenericExtensions());
            _stdTraceCollection = new List<StandardTrace>(GetAllGenericTraces());

            // Each trace is linked to the extension whose ID equals its ExtensionId; when no
            // extension matches, StdExt stays null and the trace gets no variables.
            foreach (var trace in _stdTraceCollection)
            {
                trace.StdExt = _stdExtCollection.FirstOrDefault(a => a.ID == trace.ExtensionId);

                int order = 0;

                if (trace.StdExt != null && trace.StdExt.StdExtVariableCollection != null)
                {
                    if (trace.StdExt.StdExtVariableCollection.Any())
                    {
                        // Only the first StdExtVariable's records are copied. Order runs 1, 2, 3
                        // in record order, and a Hide value of 1 becomes true while any other
                        // value becomes false.
                        foreach(var stdExtVariableRecord in trace.StdExt.StdExtVariableCollection.First().StdExtVariableRecordCollection)
                        {
                            order += 1;

                            trace.ExtensionVariableCollection.Add(
                                new ExtensionVariable()
                                {
                                    Hide = stdExtVariableRecord.Hide == 1 ? true : false,
                                    IsFromGenericTrace = true,
                                    Name = stdExtVariableRecord.Name,
                                    Description = stdExtVariableRecord.Desc,
                                    Order = order,
                                    Uom = stdExtVariableRecord.Uom
                                });
                        }
                    }
                }
            }

            // These lists are read once per Init and wrapped in new collections, so later changes
            // to them are not seen in the context.
            _showQuantityOptions = new ObservableCollection<ImageItem>(_dbContext.GetShowQuantityOptions());
            _showQuantityOptionCollection = new ObservableCollection<string>(_dbContext.GetShowQuantityOptionCollection());
            _booleanTextCollection = new ObservableCollection<BooleanText>(_dbContext.GetBooleanTextCollection());

            // The context builds the dimension quantities from the standard traces; entries whose
            // Unit is "*" are treated as valid for every unit.
            _dataTypeCollection = new ObservableCollection<DimensionQuantity>(_dbContext.AddDataTypeCollection(_stdTraceCollection));
            _defaultDataTypeCollection = new ObservableCollection<DimensionQuantity>(_dataTypeCollection.Where(a => a.Unit=="*").ToList());
            _pointStyleItemCollection = new ObservableCollection<ImageItem>(_dbContext.GetPointStyleItemCollection());
            _fillStyleItemCollection = new ObservableCollection<ImageItem>(_dbContext.GetFillStyleItemCollection());
            _lineStyleItemCollection = new ObservableCollection<ImageItem>(_dbContext.GetLineStyleItemCollection());
            _descQuantityItemCollection = new ObservableCollection<ImageItem>(_dbContext.GetDescQuantityItemCollection());
            _unitCollection = new ObservableCollection<ImageItem>(_dbContext.GetUnitCollection());
            _extensionVariableUnitCollection = new ObservableCollection<StringImageItem>(_dbContext.GetExtensionVariableUnitCollection());
            _extensionUnitCollection = new ObservableCollection<StringImageItem>(_dbContext.GetExtensionUnitCollection());
            _incrementKeyCollection = new ObservableCollection<ImageItem>(_dbContext.GetIncrementKeyCollection());
            _hideIfNotUsedCollection = new ObservableCollection<StringImageItem>(_dbContext.GetHideIfNotUsedCollection());

            // The Ids here are the same words used in the multipage measurement Tags, which is how
            // GetMultipageMeasurementCollection filters by variable type.
            _variableTypeCollection = new ObservableCollection<VariableType>();
            _variableTypeCollection.Add(new VariableType() { Id = "boolean", Name = "Checkbox" });
            _variableTypeCollection.Add(new VariableType() { Id = "number", Name = "Numeric" });
            _variableTypeCollection.Add(new VariableType() { Id = "text", Name = "Text" });
            _variableTypeCollection.Add(new VariableType() { Id = "formula", Name = "Formula" });
            _variableTypeCollection.Add(new VariableType() { Id = "dropdown", Name = "Dropdown" });
           

            // Ids repeat across variable types (Pg, PgNS, Sum), so the same mode shows different
            // captions for entered, calculated and dropdown variables; Tag lists the variable
            // types that each caption applies to.
            _multipageMeasurementCollection = new List<StringImageItem>();
            _multipageMeasurementCollection.Add(new StringImageItem() { Id = "Pg", Name = "Enter by Page and Total", Tag = "boolean|number" });
            _multipageMeasurementCollection.Add(new StringImageItem() { Id = "PgNS", Name = "Enter by Page. NO Total", Tag = "boolean|number" });
            _multipageMeasurementCollection.Add(new StringImageItem() { Id = "Sum", Name = "Enter once for all Pages", Tag = "boolean|number|text" });
            _multipageMeasurementCollection.Add(new StringImageItem() { Id = "Pg", Name = "Calc by Page and Total", Tag = "formula" });
            _multipageMeasurementCollection.Add(new StringImageItem() { Id = "PgNS", Name = "Calc by Page. NO Total", Tag = "formula" });
            _multipageMeasurementCollection.Add(new StringImageItem() { Id = "Sum", Name = "Calc AFTER Totalling", Tag = "formula" });
            _multipageMeasurementCollection.Add(new StringImageItem() { Id = "Pg", Name = "Select by Page and Total", Tag = "dropdown" });
            _multipageMeasurementCollection.Add(new StringImageItem() { Id = "PgNS", Name = "Select by Page, NO Total", Tag = "dropdown" });
            _multipageMeasurementCollection.Add(new StringImageItem() { Id = "Sum", Name = "Select once for all Pages", Tag = "dropdown" });

            // Groups quantities by Unit, and every group starts with all the "*" entries. For
            // example, with A and B at "*" and C and D at "sf", the "*" group is A, B and the "sf"
            // group is A, B, C, D; the Contains check keeps A and B from being added twice.
            foreach (DimensionQuantity dq in _dataTypeCollection)
            {
                ObservableCollection<DimensionQuantity> collection = new ObservableCollection<DimensionQuantity>();

                if (!_customDimensionQuantitySageUnitMapping.ContainsKey(dq.Unit))
                {
                    IEnumerable<DimensionQuantity> defaultBaseCollection = _dataTypeCollection.Where(a => a.Unit == "*");
                    
                    collection = new ObservableCollection<DimensionQuantity>();

                    foreach (DimensionQuantity d in defaultBaseCollection)
                    {
                        collection.Add(d);
                    }

                    _customDimensionQuantitySageUnitMapping.Add(dq.Unit, collection);
                }

                // Re-read from the dictionary so that both the newly created group and an existing
                // one are handled by the same add step.
                collection = _customDimensionQuantitySageUnitMapping[dq.Unit];

                if (!collection.Contains(dq))
                {
                    collection.Add(dq);
                }               
            }
        }

        /// <summary>
        /// Only the data type list and the extension list are replaced. _defaultDataTypeCollection,
        /// the per-unit groups and the standard traces keep the values built by the parameterless
        /// Init.
        /// </summary>
        public void Init(List<DimensionExtension> extensionCollection)
        {
            _extensionCollection = extensionCollection;
            _dataTypeCollection = new ObservableCollection<DimensionQuantity>(_dbContext.AddDataTypeCollection(extensionCollection));
        }

        /// <summary>
        /// Goes from a dimension quantity ref id to its trace through the quantity's TraceId. The
        /// id must exist in _dataTypeCollection, because the found quantity is used without a null
        /// check.
        /// </summary>
        public StandardTrace GetStandardTrace(int dimensionQuantityRefId)
        {
            DimensionQuantity dimensionQuantity = _dataTypeCollection.FirstOrDefault(a => a.DimensionQuantityRefId == dimensionQuantityRefId);

            return _stdTraceCollection.FirstOrDefault(a => a.TraceId == dimensionQuantity.TraceId);
        }

        /// <summary>
        /// rnd.Next(Count) yields 0 to Count-1, so any item can be picked. An empty style list
        /// makes Next return 0 and the indexer then throws.
        /// </summary>
        public ImageItem GetRandomPointStyle()
        {
            int id = rnd.Next(_pointStyleItemCollection.Count);
            return _pointStyleItemCollection[id];
        }

        public ImageItem GetRandomLineStyle()
        {
            int id = rnd.Next(_lineStyleItemCollection.Count);
            return _lineStyleItemCollection[id];
        }


        public ImageItem GetDefaultDescQuantityStyle()
        {
            return this._descQuantityItemCollection.FirstOrDefault(a => a.Id == 0);
        }

        public ImageItem GetRandomFillStyle()
        {
            int id = rnd.Next(_fillStyleItemCollection.Count);
            return _fillStyleItemCollection[id];
        }

        /// <summary>
        /// Tries up to five random colours and keeps the first one that is not close to white. Each
        /// channel comes from Next(1, 255), so its value is 1 to 254.
        /// </summary>
        public System.Windows.Media.Color GetRandomColor()
        {
            System.Windows.Media.Color color = System.Windows.Media.Colors.White;

            for (int i = 0; i < 5; i++)
            {
                color = System.Windows.Media.Color.FromRgb((byte)rnd.Next(1, 255), (byte)rnd.Next(1, 255), (byte)rnd.Next(1, 255));

                // System.Drawing.Color is built only to use GetBrightness, which gives the HSL
                // lightness (max + min) / 510. For example, (200, 100, 50) gives 250 / 510 ≈ 0.49
                // and is kept, while (250, 240, 230) gives ≈ 0.94 and is drawn again.
                System.Drawing.Color c = System.Drawing.Color.FromArgb(
                            color.A,
                            color.R,
                            color.G,
                            color.B
                            );

                if (c.GetBrightness() < 0.8)
                {
                    return color;
                }
            }

            // After five bright draws the last colour is returned anyway, so the result can still
            // be light.
            return color;
        }

        /// <summary>
        /// Adds layer to collection only if not already exists
        /// </summary>
        /// <param name="layer">Layer description</param>
        /// <returns></returns>
        public Layer AddLayer(string layer)
        {
            // A name that is already registered, even one registered by another instance through
            // the static dictionary, returns null instead of a Layer.
            if (_layerDictionary.ContainsKey(layer))
            {
                return null;
            }
            else
            {
                // Ids start at 1 because the counter is incremented before use; Clear does not
                // reset it, so ids keep rising after a clear.
                int id = ++_layerCount;

                _layerDictionary.Add(layer, id);
                Layer l = new Layer() { ID = id, Desc = layer };

                LayerCollection.Add(l);

                return l;
            }
        }

        /// <summary>
        /// Unknown old names are ignored. A rename keeps the layer's id, so GetLayerId(newValue)
        /// returns the id that oldValue had.
        /// </summary>
        public void UpdateLayer(string oldValue, string newValue)
        {
            if (_layerDictionary.ContainsKey(oldValue))
            {
                int layerId = _layerDictionary[oldValue];
                // The renamed layer keeps its original id. If newValue is already a registered
                // name, Dictionary.Add throws ArgumentException before oldValue is removed, so the
                // existing mapping is kept.
                if (oldValue != newValue)
                {
                    _layerDictionary.Add(newValue, layerId);
                    _layerDictionary.Remove(oldValue);
                }

                // Finds the layer by id rather than by name, so it still works after the
                // dictionary key has changed; the layer must be in LayerCollection.
                LayerCollection.FirstOrDefault(a => a.ID == layerId).Desc = newValue;
            }
        }

        /// <summary>
        /// Used to init data layer collection
        /// </summary>
        /// <param name="layerCollection">Layer descriptions</param>
        /// <returns></returns>
        public void InitLayer(IEnumerable<string> layerCollection)
        {
            // Duplicate names in the input, or names that are already registered, are skipped, so
            // calling this again with the same list adds nothing.
            foreach (string layer in layerCollection)
            {
                if (!_layerDictionary.ContainsKey(layer))
                {
                    int id = ++_layerCount;

                    _layerDictionary.Add(layer, id);
                    
                    LayerCollection.Add(new Layer() { ID = id, Desc = layer });
                }
            }
        }

        /// <summary>
        /// Returns -1 for names that were never added, since real ids start at 1.
        /// </summary>
        public int GetLayerId(string layerDescription)
        {
            if (_layerDictionary.ContainsKey(layerDescription))
            {
                return _layerDictionary[layerDescription];
            }

            return -1;
        }

        /// <summary>
        /// Empties the shared name dictionary and this instance's layer list, but _layerCount is
        /// kept.
        /// </summary>
        public void Clear()
        {
            if (_layerDictionary != null)
            {
                _layerDictionary.Clear();
            }

            if (LayerCollection!=null)
            {
                LayerCollection.Clear();
            }            
        }
        #endregion

        #region private methods
        /// <summary>
        /// Reads the embedded extension resource as one string with CRLF pairs removed, then lets
        /// StdExtCollection.StreamIn parse it through RStringReader.
        /// </summary>
        private List<StdExt> GetAllGenericExtensions()
        {
            StdExtCollection extensionCollection = new StdExtCollection();

            var assembly = Assembly.GetExecutingAssembly();
            var resourceName = "renlaVio.Bridge.DimensionTraceUtility.Core.Resources.extension.tsx";
            using (var manifestResourceStream = assembly.GetManifestResourceStream(resourceName))
            {
                using (var reader = new System.IO.StreamReader(manifestResourceStream))
                {
                    // The input must not be null: a missing resource gives a null stream and the
                    // StreamReader constructor throws.
                    string buffer = reader.ReadToEnd().Replace("\r\n", "").ToString();

                    RStringReader rReader = new RStringReader(ref buffer);
                    extensionCollection.StreamIn(rReader);
                }
            }

            return extensionCollection.Items;
        }

        /// <summary>
        /// Same loading steps as GetAllGenericExtensions, applied to the embedded trace resource
        /// and TraceCollection.
        /// </summary>
        private List<StandardTrace> GetAllGenericTraces()
        {
            TraceCollection traceCollection = new TraceCollection();

            var assembly = Assembly.GetExecutingAssembly();
            var resourceName = "renlaVio.Bridge.DimensionTraceUtility.Core.Resources.trace.tsx";
            using (var manifestResourceStream = assembly.GetManifestResourceStream(resourceName))
            {
                using (var reader = new System.IO.StreamReader(manifestResourceStream))
                {
                    string buffer = reader.ReadToEnd().Replace("\r\n", "").ToString();

                    RStringReader rReader = new RStringReader(ref buffer);
                    traceCollection.StreamIn(rReader);
                }
            }

            return traceCollection.Items;
        }

        /// <summary>
        /// Ids 1 to 4 are returned unchanged. Any other id is looked up as a DimensionQuantityRefId
        /// and mapped to the quantity's DimensionQuantityType, and the method returns null for a
        /// null or unknown id.
        /// </summary>
        public int? GetDataType(int? dimensionQuantityTypeId)
        {
            if (!dimensionQuantityTypeId.HasValue)
            {
                return null;
            }
            else
            {
                if (dimensionQuantityTypeId.Value == 1)
                {
                    return 1;
                }
                else if (dimensionQuantityTypeId.Value == 2)
                {
                    return 2;
                }
                else if (dimensionQuantityTypeId.Value == 3)
                {
                    return 3;
                }
                else if (dimensionQuantityTypeId.Value == 4)
                {
                    return 4;
                }
                else
                {
                    // For example, an id of 57 returns the type of the quantity whose ref id is
                    // 57, cast to int.
                    DimensionQuantity dimensionQuantity = _dataTypeCollection.FirstOrDefault(a => a.DimensionQuantityRefId == dimensionQuantityTypeId.Value);

                    if (dimensionQuantity != null)
                    {
                        return (int)dimensionQuantity.DimensionQuantityType;
                    }
                    else
                    {
                        return null;
                    }
                }
            }            
        }

        /// <summary>
        /// Returns the per-unit group built in Init for the takeoff unit, or the "*" defaults when
        /// the unit is null, empty or has no group. The group is the stored collection itself, not
        /// a copy.
        /// </summary>
        public ObservableCollection<DimensionQuantity> GetDataTypeCollection(string takeoffUnit)
        {
            ObservableCollection<DimensionQuantity> collection = null;
            
            if (!string.IsNullOrEmpty(takeoffUnit))
            {
                // Alias lookup: StringDictionary keys are case-insensitive, so "Sq Ft", "sqft" and
                // "SF" all map to "sf", and "Tons" maps to "ton".
                if (_sageUnitCustomDimensionQuantityUnitMapping.ContainsKey(takeoffUnit.ToLower()))
                {
                    takeoffUnit = _sageUnitCustomDimensionQuantityUnitMapping[takeoffUnit];                    
                }

                // This match is case-sensitive, so a unit that is not an alias must match a Unit
                // value exactly, for example "cf" but not "CF" unless it went through the alias
                // map.
                if(_customDimensionQuantitySageUnitMapping.ContainsKey(takeoffUnit))
                {
                    collection = _customDimensionQuantitySageUnitMapping[takeoffUnit];
                }                
            }
            
            // Falls back to the shared default list, so callers get the same instance for every
            // unit that is not found.
            return collection == null ? _defaultDataTypeCollection : collection;
        }

        /// <summary>
        /// Stores the value only; the lists are not reloaded when the database source changes.
        /// </summary>
        public void SetDatabaseSource(DatabaseSource value)
        {
            _databaseSource = value;
        }

        /// <summary>
        /// Returns null when the ref id is not in the current data type list.
        /// </summary>
        public DimensionQuantity GetDimensionQuantity(int dimensionQuantityRefId)
        {
            return _dataTypeCollection.FirstOrDefault(a => a.DimensionQuantityRefId == dimensionQuantityRefId);            
        }

        /// <summary>
        /// Standard traces are searched first, by exact ExtensionName. If none matches, extensions
        /// passed to Init(extensionCollection) are searched by Description, ignoring case. The
        /// method returns null when neither matches or when no extension list was given.
        /// </summary>
        public List<ExtensionVariable> GetExtensionVariables(int dimensionQuantityRefId)
        {
            DimensionQuantity dimensionQuantity = this.GetDimensionQuantity(dimensionQuantityRefId);

            // The ref id must exist, because the quantity's ExtensionName is read without a null
            // check.
            StandardTrace standardTrace = _stdTraceCollection.FirstOrDefault(a => a.ExtensionName == dimensionQuantity.ExtensionName);

            if (standardTrace != null)
            {
                // Returns the trace's own list, so changes made by the caller alter the stored
                // trace variables.
                return standardTrace.ExtensionVariableCollection;
            }
            else
            {
                if (this._extensionCollection != null)
                {
                    DimensionExtension dimensionExtension = this._extensionCollection.FirstOrDefault(a => string.Equals(a.Description, dimensionQuantity.ExtensionName, StringComparison.InvariantCultureIgnoreCase));

                    if (dimensionExtension != null)
                    {
                        return dimensionExtension.ExtensionVariableCollection;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Always includes the "*" quantities plus those whose ExtensionName matches exactly.
        /// </summary>
        public ObservableCollection<DimensionQuantity> GetDataTypeCollectionByExtensionName(string extensionName, bool includeStandardTrace=true)
        {
            IEnumerable<DimensionQuantity> dq = _dataTypeCollection.Where(a=>a.Unit=="*" || a.ExtensionName == extensionName);

            if (!includeStandardTrace)
            {
                // Drops the entries that came from standard traces, which leaves the "*" entries
                // only when they are not from a standard trace.
                dq = dq.Where(a => a.FromStandardTrace == false);
            }

            // The result is a new collection sorted by Name, so callers can change it freely.
            return new ObservableCollection<DimensionQuantity>(dq.OrderBy(a=>a.Name));
        }

        /// <summary>
        /// Returns the measurement modes whose Tag contains the variable type id; "number" gives
        /// the three "Enter" modes that list it, "text" gives only "Enter once for all Pages", and
        /// "formula" gives the three "Calc" modes.
        /// </summary>
        public IEnumerable<StringImageItem> GetMultipageMeasurementCollection(string type)
        {
            // A null or empty type would match every Tag through Contains(""), so it returns an
            // empty list instead.
            if(string.IsNullOrEmpty(type))
            {
                return new List<StringImageItem>();
            }

            // Contains is a substring test on the pipe-separated Tag, and the result is evaluated
            // lazily over the stored list.
            return _multipageMeasurementCollection.Where(a=>a.Tag.Contains(type));
        }

        #endregion        
    }
}
