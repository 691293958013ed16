/*
 * Serves lookup lists for binding and keeps a registry of layer names. The constructor resolves
 * the database context through the service locator, and Init then fills every collection. The two
 * status lists are built in code; the quantity, boolean, data-type, style and unit lists are
 * copied from the context. Most state is held in static fields, so a later instance's Init
 * replaces the collections seen through every instance. The layer methods keep a name-to-id
 * dictionary and an observable name list in step. Random pickers draw styles from the loaded lists
 * and generate colours that are not too bright.
 */
using renlaVio.Bridge.DimensionTraceUtility.Data;
using renlaVio.Bridge.DimensionTraceUtility.Model;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows.Media;

namespace renlaVio.Bridge.DimensionTraceUtility.Services
{
    /// <summary>
    /// Exported as a shared MEF part, so a container hands out a single instance.
    /// </summary>
    [Export(typeof(IReferenceDataService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ReferenceDataService : IReferenceDataService
    {
        public ReferenceDataService()
        {
            // The context must be resolved before Init, since Init reads every non-status list
            // from it.
            _dbContext = ServiceLocator.Current.GetInstance<ITraceUtilityDbContext>();
            LayerCollection = new ObservableCollection<string>();
            Init();
        }

        #region Properties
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

        /// <summary>
        /// Same ids and images as StatusCollection but without names, for image-only display.
        /// </summary>
        public ObservableCollection<ImageItem> StatusCollectionV2
        {
            get
            {
                return _statusCollectionV2;
            }
        }

        public ObservableCollection<ImageItem> DataTypeCollection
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

        public ObservableCollection<ImageItem> UnitCollection
        {
            get
            {
                return _unitCollection;
            }
        }

        /// <summary>
        /// The backing field is static, so the setter replaces the layer list for every instance,
        /// while AddLayer, InitLayer and Clear act on whatever list is current.
        /// </summary>
        public ObservableCollection<string> LayerCollection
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
        #endregion

        #region Methods

        private void Init()
        {
            LayerCollection = new ObservableCollection<string>();
            _statusCollection = new ObservableCollection<ImageItem>();
            _statusCollectionV2 = new ObservableCollection<ImageItem>();
            // Ids 0–4 are the keys used to match a status to its entry; each id has a 16×16 icon
            // from the DimensionTraceUtility assembly resources.
            _statusCollection.Add(new ImageItem { Id = 0, Name = "Approved", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/green-tick-16x16.png" });
            _statusCollection.Add(new ImageItem { Id = 1, Name = "Error", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/trace-error-16x16.png" });
            _statusCollection.Add(new ImageItem { Id = 2, Name = "Incomplete Mapping", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/incomplete-mapping-16x16.png" });
            _statusCollection.Add(new ImageItem { Id = 3, Name = "Mapped", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/unapproved-mapping-16x16.png" });
            _statusCollection.Add(new ImageItem { Id = 4, Name = "Auto-mapped", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/automapped-mapping-16x16.png" });

            _statusCollectionV2.Add(new ImageItem { Id = 0, ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/green-tick-16x16.png" });
            _statusCollectionV2.Add(new ImageItem { Id = 1, ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/trace-error-16x16.png" });
            _statusCollectionV2.Add(new ImageItem { Id = 2, ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/incomplete-mapping-16x16.png" });
            _statusCollectionV2.Add(new ImageItem { Id = 3, ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/unapproved-mapping-16x16.png" });
            _statusCollectionV2.Add(new ImageItem { Id = 4, ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/automapped-mapping-16x16.png" });

            // Each list is copied into a new ObservableCollection, so later changes to these lists
            // are separate from the sequences the context returned.
            _showQuantityOptions = new ObservableCollection<ImageItem>(_dbContext.GetShowQuantityOptions());
            _showQuantityOptionCollection = new ObservableCollection<string>(_dbContext.GetShowQuantityOptionCollection());
            _booleanTextCollection = new ObservableCollection<BooleanText>(_dbContext.GetBooleanTextCollection());
            _dataTypeCollection = new ObservableCollection<ImageItem>(_dbContext.GetDataTypeCollection());
            _pointStyleItemCollection = new ObservableCollection<ImageItem>(_dbContext.GetPointStyleItemCollection());
            _fillStyleItemCollection = new ObservableCollection<ImageItem>(_dbContext.GetFillStyleItemCollection());
            _lineStyleItemCollection = new ObservableCollection<ImageItem>(_dbContext.GetLineStyleItemCollection());
            _unitCollection = new ObservableCollection<ImageItem>(_dbContext.GetUnitCollection());
        }

        /// <summary>
        /// Requires a non-empty list: Next(0) returns 0, and indexing an empty collection then
        /// throws.
        /// </summary>
        public ImageItem GetRandomPointStyle()
        {
            int index = rnd.Next(_pointStyleItemCollection.Count);
            return _pointStyleItemCollection[index];
        }

        public ImageItem GetRandomLineStyle()
        {
            int index = rnd.Next(_lineStyleItemCollection.Count);
            return _lineStyleItemCollection[index];
        }

        public ImageItem GetRandomFillStyle()
        {
            int index = rnd.Next(_fillStyleItemCollection.Count);
            return _fillStyleItemCollection[index];
        }

        /// <summary>
        /// Makes up to five attempts to find a colour whose HSL brightness is below 0.8, and
        /// returns the last attempt if all five are too light.
        /// </summary>
        public Color GetRandomColor()
        {
            int i = 0;
            Color newColor = System.Windows.Media.Colors.White;
            while (i < 5)
            {
                // Next(1, 255) returns 1–254, so no channel is ever 0 or 255, and alpha stays
                // fully opaque.
                newColor = Color.FromRgb((byte)rnd.Next(1, 255), (byte)rnd.Next(1, 255), (byte)rnd.Next(1, 255));
                var colorValue = System.Drawing.Color.FromArgb(newColor.A, newColor.R, newColor.G, newColor.B);

                // GetBrightness is (max+min)/2 over 255. For example, (250,240,230) gives 480/510
                // ≈ 0.94 and is retried, while (40,120,200) gives 240/510 ≈ 0.47 and is kept.
                if (colorValue.GetBrightness() < 0.8)
                {
                    break;
                }

                i++;
            }

            return newColor;
        }


        /// <summary>
        /// Returns the layer name when it is newly added, or an empty string when the name is
        /// already registered; duplicates are not added to the list again.
        /// </summary>
        public string AddLayer(string layer)
        {
            if (_layerDictionary.ContainsKey(layer))
            {
                return string.Empty;
            }
            // Pre-increment makes the first id 1, so ids never collide with GetLayerId's -1 for an
            // unknown name.
            _layerDictionary.Add(layer, ++_layerCount);
            LayerCollection.Add(layer);
            return layer;
        }

        /// <summary>
        /// Bulk version of AddLayer that silently skips names already registered, including repeats
        /// within the input; a null sequence throws on enumeration.
        /// </summary>
        public void InitLayer(IEnumerable<string> layerCollection)
        {
            foreach (var layer in layerCollection)
            {
                if (!_layerDictionary.ContainsKey(layer))
                {
                    _layerDictionary.Add(layer, ++_layerCount);
                    _layerCollection.Add(layer);
                }
            }
        }

        /// <summary>
        /// Returns the id assigned when the name was first added, or -1 when it is unknown; names
        /// are matched with the dictionary's default case-sensitive comparison.
        /// </summary>
        public int GetLayerId(string item)
        {
            if (_layerDictionary.ContainsKey(item))
            {
                return _layerDictionary[item];
            }
            return -1;
        }

        /// <summary>
        /// Empties the name map and the list, but _layerCount keeps its value, so layers added
        /// afterwards get ids that continue from the last one assigned.
        /// </summary>
        public void Clear()
        {
            _layerDictionary?.Clear();
            LayerCollection?.Clear();
        }
        #endregion

        #region Variables
        /// <summary>
        /// Static, so these lists are shared by all instances and replaced whenever any instance
        /// runs Init.
        /// </summary>
        private static ObservableCollection<ImageItem> _statusCollection;
        private static ObservableCollection<ImageItem> _statusCollectionV2;
        private static ObservableCollection<ImageItem> _showQuantityOptions;
        private static ObservableCollection<ImageItem> _dataTypeCollection;
        private static ObservableCollection<ImageItem> _pointStyleItemCollection;
        private static ObservableCollection<ImageItem> _fillStyleItemCollection;
        private static ObservableCollection<ImageItem> _lineStyleItemCollection;
        private static ObservableCollection<ImageItem> _unitCollection;
        private static ObservableCollection<string> _showQuantityOptionCollection;
        private static ObservableCollection<BooleanText> _booleanTextCollection;
        private static ObservableCollection<string> _layerCollection;
        /// <summary>
        /// A single shared Random serves all the random pickers.
        /// </summary>
        private static Random rnd = new Random();
        private static object _lockObj = new object();
        private readonly ITraceUtilityDbContext _dbContext;

        /// <summary>
        /// Static name-to-id map of registered layers; the same key set is mirrored in order by
        /// _layerCollection.
        /// </summary>
        private static Dictionary<string, int> _layerDictionary = new Dictionary<string, int>();

        /// <summary>
        /// Per-instance counter behind layer ids, incremented before each new layer is stored.
        /// </summary>
        private int _layerCount;
        #endregion
    }
}
