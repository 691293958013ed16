/*
 * Serves the trace-utility data context entirely from memory. The constructor fills fixed lookup
 * lists (units, line, fill and point styles, quantity options, yes/no text, increment keys and
 * approximation choices), and the getters hand those lists out. A separate mutable list holds
 * dimension trace records, which are added, looked up by Id, removed and cleared there, while the
 * database and assignment-history calls only set in-memory fields or return fixed results. The
 * data-type list starts with four built-in quantities and grows through two AddDataTypeCollection
 * overloads, and the order in which they are called decides the Ids.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Core.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
    using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
    using System.ComponentModel.Composition;

    /// <summary>
    /// MEF exports this class under the interface, and the Shared creation policy makes a container
    /// hand every importer the same instance, so all of them see the same trace list and data-type
    /// list.
    /// </summary>
    [Export(typeof(ITraceUtilityDbContext))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class TraceUtilityInMemoryContext : ITraceUtilityDbContext
	{
		private List<ImageItem> _unitCollection;
		private List<StringImageItem> _extensionUnitCollection;
		private List<ImageItem> _lineStyleItemCollection;
        private List<ImageItem> _descQuantityItemCollection;
        private List<ImageItem> _fillStyleItemCollection;
        private List<ImageItem> _pointStyleItemCollection;
        private List<ImageItem> _showQuantityOptions;
        private List<string> _showQuantityOptionCollection;
        private List<BooleanText> _booleanTextCollection;
        /// <summary>
        /// The only list that the trace methods change; it is created here rather than in the
        /// constructor and starts empty.
        /// </summary>
        private List<DimensionTraceInfo> _dimensionTraceCollection = new List<DimensionTraceInfo>();
		/// <summary>
		/// Starts with the four built-in quantities and is replaced or extended by the
		/// AddDataTypeCollection overloads, which return it.
		/// </summary>
		private List<DimensionQuantity> _dataTypeCollection;
		private List<ImageItem> _incrementKeyCollection;
        private List<StringImageItem> _hideIfNotUsedCollection;
		/// <summary>
		/// Overwritten by each AddDatabase call, so only the latest generated Id is held.
		/// </summary>
		private string _databaseId;
		private string _dbName;
		private List<StringImageItem> _extensionVariableUnitCollection;
		private readonly CommonApplicationDataFolderHelper _appDataFolderHelper;

		public TraceUtilityInMemoryContext()
		{
			this._appDataFolderHelper = new CommonApplicationDataFolderHelper("renlaVio", "raldaVo");
			// Ids run 1 to 8 in list order, pairing each numeric unit code with its display name.
			_unitCollection = new List<ImageItem>
				{
					new ImageItem { Id = 1, Name = "Inches" },
					new ImageItem { Id = 2, Name = "Feet" },
					new ImageItem { Id = 3, Name = "Yards" },
					new ImageItem { Id = 4, Name = "Miles" },
					new ImageItem { Id = 5, Name = "Millimeters" },
					new ImageItem { Id = 6, Name = "Centimeters" },
					new ImageItem { Id = 7, Name = "Meters" },
					new ImageItem { Id = 8, Name = "Kilometers" },
				};

			// Holds the same eight units keyed by short string codes instead of numbers, in the
			// same order as the numeric list above.
			_extensionUnitCollection = new List<StringImageItem>
				{
					new StringImageItem { Id = "LIn", Name = "Inches" },
					new StringImageItem { Id = "LFt", Name = "Feet" },
					new StringImageItem { Id = "LYd", Name = "Yards" },
					new StringImageItem { Id = "LMi", Name = "Miles" },
					new StringImageItem { Id = "LMm", Name = "Millimeters" },
					new StringImageItem { Id = "LCm", Name = "Centimeters" },
					new StringImageItem { Id = "LMt", Name = "Meters" },
					new StringImageItem { Id = "LKm", Name = "Kilometers" },
				};

			// Populate extensionVariableUnitCollection with unit name and id pair based on the ExtensionVariableUnitMapping dictionary
			_extensionVariableUnitCollection = new List<StringImageItem>();
			// The dictionary is keyed by display name, so each entry is swapped: its value becomes
			// the item's Id and its key becomes the Name.
			foreach (var pair in UnitConverter.ExtensionVariableUnitMapping)
			{
				_extensionVariableUnitCollection.Add(new StringImageItem
				{
					Id = pair.Value,
					Name = pair.Key,
				});
			}

			// Items are ordered alphabetically by name rather than by Id, so the list position
			// does not equal the style code; for example "Solid line" is last but has Id 0.
			_lineStyleItemCollection = new List<ImageItem>
				{
					new ImageItem { Id = 3, Name = "Dash-dot line" },
					new ImageItem { Id = 4, Name = "Dash-dot-dot line" },
					new ImageItem { Id = 1, Name = "Dashed line" },
					new ImageItem { Id = 2, Name = "Dotted line" },
					new ImageItem { Id = 0, Name = "Solid line" },
				};

            _descQuantityItemCollection = new List<ImageItem>
                {
                    new ImageItem { Id = 0, Name = "No description or quantity display" },
                    new ImageItem { Id = 1, Name = "Display description" },
                    new ImageItem { Id = 2, Name = "Display quantity" },
                    new ImageItem { Id = 3, Name = "Display description and quantity" },
                    new ImageItem { Id = 4, Name = "Display details number only" },
                };

            // Also sorted by name, not Id; each entry carries a WPF pack URI that points at an
            // image resource in the DimensionTraceUtility assembly for display beside the name.
            _fillStyleItemCollection = new List<ImageItem>
                {
                    new ImageItem { Id = 5, Name = "Backward diagonal", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/backward-diagonal.png" },
                    new ImageItem { Id = 4, Name = "Diagonal cross", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/diagonal-cross-fill.png" },
				    new ImageItem { Id = 2, Name = "Forward diagonal", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/forward-diagonal.png" },
					new ImageItem { Id = 6, Name = "Horizontal lines", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/horizontal-lines.png" },
					new ImageItem { Id = 3, Name = "Horz/vert cross", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/Horz-vert-cross-fill.png" },
                    new ImageItem { Id = 1, Name = "Solid color", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/solid-color.png" },
					new ImageItem { Id = 7, Name = "Vertical lines", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/vertical-lines.png" },
				};

            // Unlike the fill styles, these are ordered by Id, 1 to 8, each with its own image
            // resource.
            _pointStyleItemCollection = new List<ImageItem>
                {
                    new ImageItem { Id = 1, Name = "Horz/vert cross", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/Horz-vert-cross.png" },
                    new ImageItem { Id = 2, Name = "Diagonal cross", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/diagonal-cross.png" },
                    new ImageItem { Id = 3, Name = "Square-filled", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/Square-filled.png" },
                    new ImageItem { Id = 4, Name = "Circle-filled", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/circle-filled.png" },
                    new ImageItem { Id = 5, Name = "Triangle-filled", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/triangle-filled.png" },
                    new ImageItem { Id = 6, Name = "Square frame", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/square-frame.png" },
                    new ImageItem { Id = 7, Name = "Circular frame", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/circular-frame.png" },
                    new ImageItem { Id = 8, Name = "Triangular frame", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/tiangular-frame.png" },
				};
            
            // Ids 0 to 3 match the positions of the same four names in the plain string list that
            // follows.
            _showQuantityOptions = new List<ImageItem>()
             {
                new ImageItem() { Id = 0, Name = "Count" },
                new ImageItem() { Id = 1, Name = "Length" },
                new ImageItem() { Id = 2, Name = "Perimeter" },
                new ImageItem() { Id = 3, Name = "Area" }
             };

		    // Same names and order as the ImageItem options above, for callers that need only the
		    // text.
		    _showQuantityOptionCollection = new List<string>()
		    {
		        "Count",
                "Length",
                "Perimeter",
                "Area"
		    };

			_booleanTextCollection = new List<BooleanText>()
			{
                new BooleanText(){Id = true, Name = "Yes"},
                new BooleanText(){Id = false, Name = "No"},
			};

            // Ids 1 to 4 are the same codes that GetDimensionQuantityType maps back: 1 is Area, 2
            // is Count, 3 is Length and 4 is Perimeter. Both AddDataTypeCollection overloads
            // number new entries after these.
            _dataTypeCollection = new List<DimensionQuantity>()
            {
                new DimensionQuantity(){Id = 1, Name = "Area", DimensionQuantityRefId = 1, ToolTip = "Area", Unit = "*"},
                new DimensionQuantity(){Id = 2, Name = "Count", DimensionQuantityRefId = 2, ToolTip = "Count", Unit = "*"},
                new DimensionQuantity(){Id = 3, Name = "Length", DimensionQuantityRefId = 3, ToolTip = "Length", Unit = "*"},
                new DimensionQuantity(){Id = 4, Name = "Perimeter", DimensionQuantityRefId = 4, ToolTip = "Perimeter", Unit = "*"},
            };

			// Id 0 means no increment key; 1 to 3 name the key that triggers an increment.
			_incrementKeyCollection = new List<ImageItem>()
			{
                new ImageItem(){Id = 0, Name = "None" },
                new ImageItem(){Id = 1, Name = "Space Key" },
                new ImageItem(){Id = 2, Name = "Tab Key" },
                new ImageItem(){Id = 3, Name = "\"1\" Key" },
			};

            // Ids are short string codes, and the Name of each is the text shown for that handling
            // choice.
            _hideIfNotUsedCollection = new List<StringImageItem>()
            {
               new StringImageItem(){ Id = "Unsafe", Name = "Unsafe, enter manually"},
               new StringImageItem(){ Id = "Safe", Name = "Safe to use as is"},
               new StringImageItem(){ Id = "AppArea", Name = "Approximate via Area"},
               new StringImageItem(){ Id = "AppCount", Name = "Approximate via Count"},
               new StringImageItem(){ Id = "AppLength", Name = "Approximate via Length"},
               new StringImageItem(){ Id = "AppPerim", Name = "Approximate via Perimeter"}
            };
		}

		/// <summary>
		/// Like the other getters, this returns the list object itself, so a caller that casts it
		/// back to List can change what later calls see.
		/// </summary>
		public IEnumerable<ImageItem> GetUnitCollection()
		{
			return _unitCollection;
		}

        public IEnumerable<StringImageItem> GetExtensionVariableUnitCollection()
		{
			return _extensionVariableUnitCollection;
		}

		public IEnumerable<StringImageItem> GetExtensionUnitCollection()
		{
			return _extensionUnitCollection;
		}

		public IEnumerable<ImageItem> GetDescQuantityItemCollection()
		{
            return _descQuantityItemCollection;
        }

        public IEnumerable<ImageItem> GetLineStyleItemCollection()
        {
            return _lineStyleItemCollection;
        }

        public IEnumerable<ImageItem> GetFillStyleItemCollection()
        {
            return _fillStyleItemCollection;
        }

        public IEnumerable<ImageItem> GetPointStyleItemCollection()
        {
            return _pointStyleItemCollection;
        }

        public IEnumerable<ImageItem> GetShowQuantityOptions()
        {
            return _showQuantityOptions;
        }

        public IEnumerable<BooleanText> GetBooleanTextCollection()
        {
            return _booleanTextCollection;
        }

        public IEnumerable<string> GetShowQuantityOptionCollection()
        {
	        return _showQuantityOptionCollection;
        }

		public IEnumerable<ImageItem> GetIncrementKeyCollection()
		{
			return _incrementKeyCollection;
        }

        public IEnumerable<StringImageItem> GetHideIfNotUsedCollection()
        {
            return _hideIfNotUsedCollection;
        }

		/// <summary>
		/// Each call makes a fresh GUID string, stores it with the name and returns it, replacing
		/// any earlier Id.
		/// </summary>
		public string AddDatabase(string dbName)
        {
            _databaseId = Guid.NewGuid().ToString();
			_dbName = dbName;
			return _databaseId;
		}

		/// <summary>
		/// Empties the trace list and returns string.Empty; the dbName argument is not read.
		/// </summary>
		public string GetDatabase(string dbName)
		{
			_dimensionTraceCollection.Clear();
			return string.Empty;
        }

        /// <summary>
        /// No duplicate check is made, so adding the same record twice leaves two entries, and
        /// GetTraceItem then finds the first of them.
        /// </summary>
        public void AddTraceItem(DimensionTraceInfo data)
        {
            _dimensionTraceCollection.Add(data);
        }
		/// <summary>
		/// The databaseId argument is not used; every call returns the whole current trace list.
		/// </summary>
		public IEnumerable<DimensionTraceInfo> GetAllTraceItems(string databaseId)
		{
			return _dimensionTraceCollection;
		}

        public void UpdateTraceItem(DimensionTraceInfo data)
        {
        }

        public AssignmentHistory GetAssignmentHistory(DimensionTraceInfo data)
        {
            return null;
        }

        public void AddAssignmentHistory(DimensionTraceInfo data)
        {
        }

        public void UpdateAssignmentHistory(DimensionTraceInfo data)
        {
        }

        /// <summary>
        /// Returns DatabaseStatus.OK whatever createOk is, since nothing has to be opened.
        /// </summary>
        public DatabaseStatus Open(bool createOk)
        {
            return DatabaseStatus.OK;
        }

        /// <summary>
        /// Only clears the history reference on the record passed in; a null record throws a
        /// NullReferenceException.
        /// </summary>
        public void DeleteAssignmentHistory(DimensionTraceInfo record)
        {
            record.AssignmentHistory = null;
        }

        public DimensionTraceInfo GetTraceItem(string traceItemId)
        {

            // Returns the first record whose Id matches, or null when none does or the list is
            // empty.
            return _dimensionTraceCollection.FirstOrDefault(a => a.Id == traceItemId);
        }

        public void DeleteTraceItem(DimensionTraceInfo data)
        {
            // List.Remove drops only the first matching entry and does nothing if the record is
            // absent.
            _dimensionTraceCollection.Remove(data);
        }

        /// <summary>
        /// Convert the data type to dimension quantity type.
        /// </summary>
        /// <param name="dataType">The data type is a int from a Dimension Trace record.</param>
        /// <returns>The dimension quantity type</returns>
        public DimensionQuantityType GetDimensionQuantityType(int dataType)
        {
            // The codes match the built-in data-type list. The checks exclude one another, so
            // their order does not matter, and any other value, such as 0 or 5, falls through to
            // Custom.
            if (dataType == 1)
            {
                return DimensionQuantityType.Area;
            }

            if (dataType == 3)
            {
                return DimensionQuantityType.Length;
            }

            if (dataType == 2)
            {
                return DimensionQuantityType.Count;
            }

            if (dataType == 4)
            {
                return DimensionQuantityType.Perimeter;
            }

            return DimensionQuantityType.Custom;
        }

        /// <summary>
        /// Clears the loaded data.
        /// </summary>
        public void Clear()
        {
            // Only trace records are removed; the lookup lists and the data-type list keep their
            // contents.
            if (_dimensionTraceCollection != null)
            {
                _dimensionTraceCollection.Clear();
            }
        }

        /// <summary>
        /// Adds the bridge extension data type collection.
        /// </summary>
        /// <param name="extensionCollection">The bridge data extension collection.</param>
        /// <returns>
        /// The bridge extension data type collection.
        /// </returns>
        public IEnumerable<DimensionQuantity> AddDataTypeCollection(List<DimensionExtension> extensionCollection)
        {
            // A new list is built from the entries whose FromDatabase is false, so a repeated call
            // replaces the extension entries of an earlier call instead of adding to them. A list
            // returned by an earlier call still refers to the old contents.
            _dataTypeCollection = new List<DimensionQuantity>(
                _dataTypeCollection.Where(a => !a.FromDatabase));

            // Each extension is walked in order, and within it each of its variables, so Ids
            // follow that nesting order.
            foreach (var extension in extensionCollection)
            {
                foreach (var extensionVariable in extension.ExtensionVariableCollection)
                {
                    // Hidden variables are skipped and use up no Id, so the next visible variable
                    // takes the following number.
                    if (!extensionVariable.Hide)
                    {
                        // Id and DimensionQuantityRefId are both one above the highest Id in the
                        // list, taken before the Add. With the four built-in entries and no others,
                        // the first extension variable gets 5, the next 6, and so on.
                        var nextId = _dataTypeCollection.Max(a => a.Id) + 1;
                        // These entries are marked FromDatabase, which the filter above uses to
                        // drop them on the next call. Their type is Custom, and their Unit is null
                        // rather than the "*" of the built-ins.
                        var dimensionQuantity = new DimensionQuantity()
                        {
                            FromStandardTrace = false, 
                            FromDatabase = true,
                            Id = nextId,
                            Name = extensionVariable.Name,
                            DimensionQuantityRefId = nextId,
                            DimensionQuantityType = DimensionQuantityType.Custom,
                            ToolTip = extensionVariable.Name,
                            Unit = null,
                            ExtensionVariableName = extensionVariable.Name,
                            ExtensionVariableDescription = extensionVariable.Description,
                            ExtensionName = extension.Description
                        };

                        _dataTypeCollection.Add(dimensionQuantity);
                    }
                }
            }

            return _dataTypeCollection;
        }

        public IEnumerable<DimensionQuantity> AddDataTypeCollection(List<StandardTrace> stdTraceCollection)
        {
            // Nothing is filtered or removed first, so each call appends to whatever the list
            // holds. For example, after the four built-ins and two extension variables (Ids 5 and
            // 6), the count is 6, so the first standard trace gets Id 7.
            foreach (var standatdTrace in stdTraceCollection)
            {
                // Ids are the list count plus one, so the order of the two calls decides which
                // items get which numbers.
                var dimensionQuantity = new DimensionQuantity()
                {
                    FromStandardTrace = true,
                    Id = _dataTypeCollection.Count + 1,
                    Name = standatdTrace.Name,
                    DimensionQuantityRefId = _dataTypeCollection.Count + 1,
                    DimensionQuantityType = GetDimensionQuantityType(standatdTrace.DataType),
                    ToolTip = standatdTrace.Help,
                    Unit = standatdTrace.Unit,
                    ExtensionVariableName = standatdTrace.DataType1,
                    ExtensionVariableDescription = standatdTrace.DataType1,
                    ExtensionName = standatdTrace.ExtensionName,
                    DataType1 = standatdTrace.DataType1,
                    TraceId = standatdTrace.TraceId
                };

                // Each entry's quantity type comes from GetDimensionQuantityType applied to the
                // trace's DataType, and DataType1 is copied into the extension variable name, the
                // description and DataType1 alike.
                _dataTypeCollection.Add(dimensionQuantity);
            }

            return _dataTypeCollection;
        }
    }
}
