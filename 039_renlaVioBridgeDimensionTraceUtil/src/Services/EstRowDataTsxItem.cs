/*
 * Holds one row's drawing-style and takeoff attributes, adding them to the base row item for
 * Newtonsoft.Json serialization. Every value is a string, so numbers, colors and on/off flags
 * travel as text and any parsing is left to the code that reads them. The JsonProperty names, not
 * the C# property names, define the wire format.
 */
using renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface;
using Newtonsoft.Json;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Services
{
    public class EstRowDataTsxItem : EstRowDataItem
    {
        /// <summary>
        /// Keys mix spaced title-case names such as this one with lowercase or underscore names
        /// further down. Renaming a C# property is harmless, but changing a key string breaks
        /// matching with existing JSON.
        /// </summary>
        [JsonProperty("Point Style ID")] 
        public string PointStyleId { get; set; }

        [JsonProperty("Point Color")] 
        public string PointColor { get; set; }

        [JsonProperty("Point Text")] 
        public string PointText { get; set; }

        [JsonProperty("Line Style ID")] 
        public string LineStyleId { get; set; }

        [JsonProperty("Line Width")] 
        public string LineWidth { get; set; }

        [JsonProperty("Line Color")] 
        public string LineColor { get; set; }

        [JsonProperty("Line Close")] 
        public string LineClose { get; set; }

        [JsonProperty("Curved Line")] 
        public string CurvedLine { get; set; }

        [JsonProperty("Show Segment Lengths")] 
        public string ShowSegmentLengths { get; set; }

        [JsonProperty("Fill Style ID")] 
        public string FillStyleId { get; set; }

        [JsonProperty("Display Negative Area Warning")] 
        public string DisplayNegativeAreaWarning { get; set; }

        [JsonProperty("Fill Color")] 
        public string FillColor { get; set; }

        /// <summary>
        /// Lowercase keys like this one are matched as written in the attribute when serializing. A
        /// property with a missing key stays null after deserialization.
        /// </summary>
        [JsonProperty("name")] 
        public string Name { get; set; }

        [JsonProperty("layerId")] 
        public string LayerId { get; set; }

        [JsonProperty("layer")] 
        public string Layer { get; set; }

        [JsonProperty("descqty")] 
        public string DescQty { get; set; }

        [JsonProperty("bidcode")]
        public string BidCode { get; set; }

        [JsonProperty("folder_path")]
        public string FolderPath { get; set; }

        [JsonProperty("Fill Transparency")] 
        public string FillTransparency { get; set; }

        [JsonProperty("Line Transparency")] 
        public string LineTransparency { get; set; }

        [JsonProperty("Point Transparency")] 
        public string PointTransparency { get; set; }

        [JsonProperty("Point Size")] 
        public string PointSize { get; set; }

        [JsonProperty("Point Text Size")] 
        public string PointTextSize { get; set; }

        [JsonProperty("Leader Size")] 
        public string LeaderSize { get; set; }

        [JsonProperty("Point Text Color")] 
        public string PointTextColor { get; set; }

        [JsonProperty("Point Style")] 
        public string PointStyle { get; set; }

        [JsonProperty("Area Show Quantities")]
        public string AreaShowQuantities { get; set; }

        [JsonProperty("Count Show Quantities")]
        public string CountShowQuantities { get; set; }

        [JsonProperty("Length Show Quantities")]
        public string LengthShowQuantities { get; set; }

        [JsonProperty("Perimeter Show Quantities")]
        public string PerimeterShowQuantities { get; set; }

        /// <summary>
        /// The four numbered DataType keys are independent string slots with no shared structure in
        /// this class.
        /// </summary>
        [JsonProperty("DataType1")]
        public string DataType1 { get; set; }

        [JsonProperty("DataType2")]
        public string DataType2 { get; set; }

        [JsonProperty("DataType3")]
        public string DataType3 { get; set; }

        [JsonProperty("DataType4")]
        public string DataType4 { get; set; }
    }
}
