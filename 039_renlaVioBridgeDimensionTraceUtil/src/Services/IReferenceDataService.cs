/*
 * Declares the contract for reference data: lookup lists for styles, units, layers, data types,
 * status and display options, exposed as observable collections that raise change notifications
 * for binding. It also declares operations to find, add, rename and seed layers, pick random
 * styles and colors, and resolve dimension quantities and standard traces by reference id. The
 * database source can be read through a property but is replaced only through SetDatabaseSource,
 * and Init receives the list of dimension extensions.
 */
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Services
{
    public interface IReferenceDataService
    {
        DatabaseSource DatabaseSource { get; }
        ObservableCollection<BooleanText> BooleanTextCollection { get; }

        ObservableCollection<ImageItem> PointStyleItemCollection { get; }

        ObservableCollection<ImageItem> FillStyleItemCollection { get; }

        ObservableCollection<ImageItem> LineStyleItemCollection { get; }

        ObservableCollection<ImageItem> UnitCollection { get; }

        ObservableCollection<StringImageItem> ExtensionUnitCollection { get; }
        ObservableCollection<StringImageItem> ExtensionVariableUnitCollection { get; }

        ObservableCollection<Layer> LayerCollection { get; }

        ObservableCollection<DimensionQuantity> DataTypeCollection { get; }

        ObservableCollection<ImageItem> StatusCollection { get; }

        ObservableCollection<ImageItem> ShowQuantityOptions { get; }
        ObservableCollection<string> ShowQuantityOptionCollection { get; }

        ObservableCollection<ImageItem> IncrementKeyCollection { get; }

        ObservableCollection<StringImageItem> HideIfNotUsedCollection { get; }

        ObservableCollection<ImageItem> DescQuantityItemCollection { get; }


        /// <summary>
        /// Maps a layer's description text to its integer id, so callers address layers by text
        /// rather than by id.
        /// </summary>
        int GetLayerId(string layerDescription);

        Layer AddLayer(string layer);

        /// <summary>
        /// Identifies the layer by its old text value, not by id, and replaces it with the new
        /// text.
        /// </summary>
        void UpdateLayer(string oldValue, string newValue);

        void InitLayer(IEnumerable<string> layerCollection);

        ImageItem GetRandomFillStyle();

        ImageItem GetRandomLineStyle();

        ImageItem GetRandomPointStyle();

        System.Windows.Media.Color GetRandomColor();

        void Clear();

        /// <summary>
        /// Both the type id argument and the result are nullable, so callers must handle a null
        /// data type.
        /// </summary>
        int? GetDataType(int? dimensionQuantityTypeId);

        StandardTrace GetStandardTrace(int dimensionQuantityRefId);
        ObservableCollection<DimensionQuantity> GetDataTypeCollection(string takeoffUnit);

        ImageItem GetDefaultDescQuantityStyle();

        void SetDatabaseSource(DatabaseSource databaseSource);

        void Init(List<DimensionExtension> extensionCollection);

        /// <summary>
        /// When the flag is omitted it defaults to true.
        /// </summary>
        ObservableCollection<DimensionQuantity> GetDataTypeCollectionByExtensionName(string extensionName, bool includeStandardTrace = true);

        DimensionQuantity GetDimensionQuantity(int dimensionQuantityRefId);

        List<StdExt> StdExtCollection { get; }

        IEnumerable<StringImageItem> GetMultipageMeasurementCollection(string type);
    }
}
