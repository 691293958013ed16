/*
 * Declares the lookup lists used for choosing styles, units, layers, data types, status and
 * quantity options. They are held as ObservableCollection, which raises change notifications when
 * items are added or removed. Layers can be seeded, added and mapped to an integer id, and random
 * styles and colors can be drawn.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using renlaVio.Bridge.DimensionTraceUtility.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Services
{
    public interface IReferenceDataService
    {
        ObservableCollection<BooleanText> BooleanTextCollection { get; }
        ObservableCollection<ImageItem> PointStyleItemCollection { get; }
        ObservableCollection<ImageItem> FillStyleItemCollection { get; }
        ObservableCollection<ImageItem> LineStyleItemCollection { get; }
        ObservableCollection<ImageItem> UnitCollection { get; }
        ObservableCollection<string> LayerCollection { get; }
        ObservableCollection<ImageItem> DataTypeCollection { get; }
        ObservableCollection<ImageItem> StatusCollection { get; }
        ObservableCollection<ImageItem> ShowQuantityOptions { get; }
        ObservableCollection<string> ShowQuantityOptionCollection { get; }

        int GetLayerId(string item);
        /// <summary>
        /// Returns a string rather than void, and GetLayerId maps a layer name to an int.
        /// </summary>
        string AddLayer(string layer);
        void InitLayer(IEnumerable<string> layerCollection);

        ImageItem GetRandomFillStyle();
        ImageItem GetRandomLineStyle();
        ImageItem GetRandomPointStyle();

        Color GetRandomColor();
        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        void Clear();
    }
}
