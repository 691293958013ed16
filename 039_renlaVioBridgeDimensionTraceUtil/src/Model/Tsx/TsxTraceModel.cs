/*
 * Reads trace, layer and bid code blocks of a standards file into plain string models through the
 * RStrmIn keyword reader. Each class pairs a property enum with a keyword map whose texts are the
 * enum names. Its StreamIn loops over the reader and turns each matched keyword into one property.
 * A trace's Text record is split into escaped comma fields and handed out in attribute order, and
 * each WBS record adds one default. All three classes only read; StreamOut throws
 * NotSupportedException.
 */
using System.Collections.Generic;
using System.Text;
using renlaVio.Domain;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model.Tsx
{
    /// <summary>
    /// One trace of a standards file: a Text("...") record of comma-separated fields in the order
    /// of DimensionTraceAtttributes, and WBS("id,value") defaults.
    /// </summary>
    public partial class TraceAll : IRStreamable
    {
        /// <summary>
        /// Values double as keyword ids, and StreamIn casts them back in its case labels, so this
        /// enum and the map below must stay in step.
        /// </summary>
        public enum TraceAllProperty
        {
            Text,
            WBS
        }

        /// <summary>
        /// Each keyword's text is the member name through ToString, so renaming Text or WBS changes
        /// the keyword a file must carry to be read.
        /// </summary>
        public static RKwdMap TraceAllKeywordArray = new RKwdMap(new[]
        {
            new RKwd((int)TraceAllProperty.Text, TraceAllProperty.Text.ToString()),
            new RKwd((int)TraceAllProperty.WBS, TraceAllProperty.WBS.ToString())
        });

        /// <summary>
        /// The list exists from construction so StreamIn can add WBS defaults without a null check.
        /// </summary>
        public TraceAll()
        {
            this.WbsDefaultCollection = new List<WbsDefault>();
        }

        public string DataType { get; set; }
        /// <summary>
        /// Variable name of a custom DataType; it is null unless DataType is "5".
        /// </summary>
        public string DataType1 { get; set; }
        public string PointStyleId { get; set; }
        public string PointColor { get; set; }
        public string PointText { get; set; }
        public string LineStyleId { get; set; }
        public string LineWidth { get; set; }
        public string LineColor { get; set; }
        public string LineClose { get; set; }
        public string FillStyleId { get; set; }
        public string DisplayNegativeAreaWarning { get; set; }
        public string FillColor { get; set; }
        /// <summary>
        /// Filled from the Description field, not from a field called Name.
        /// </summary>
        public string Name { get; set; }
        public string LayerId { get; set; }
        public string DescQty { get; set; }
        public string ExtensionId { get; set; }
        public string BidCode { get; set; }
        public string FolderPath { get; set; }
        public string FillTransparency { get; set; }
        public string LineTransparency { get; set; }
        public string PointTransparency { get; set; }
        public string PointSize { get; set; }
        public string PointTextSize { get; set; }
        public string DataType2Id { get; set; }
        /// <summary>
        /// DataType2Id holds the type code as read, and DataType2 holds the custom variable name,
        /// which is null unless that code is "5". DataType3 and DataType4 follow the same pattern.
        /// </summary>
        public string DataType2 { get; set; }
        public string DataType3Id { get; set; }
        public string DataType3 { get; set; }
        public string DataType4Id { get; set; }
        public string DataType4 { get; set; }
        /// <summary>
        /// CurvedLine, LeaderSize, PointTextColor and PointStyle are filled from the Unknown2 to
        /// Unknown5 attribute slots, in that order.
        /// </summary>
        public string CurvedLine { get; set; }
        public string LeaderSize { get; set; }
        public string PointTextColor { get; set; }
        public string PointStyle { get; set; }
        public string AreaShowQuantities { get; set; }
        public string CountShowQuantities { get; set; }
        public string LengthShowQuantities { get; set; }
        public string PerimeterShowQuantities { get; set; }
        public string ShowSegmentLengths { get; set; }

        /// <summary>
        /// One entry per WBS record, in file order; repeated ids are kept as separate entries.
        /// </summary>
        public List<WbsDefault> WbsDefaultCollection { get; set; }

        #region Implementation of IRStreamable

        public void StreamIn(RStrmIn reader)
        {
            // An id that matches no case reaches no branch, so other keywords leave the trace
            // untouched. A second Text record runs SetFields again, overwrites every field and
            // sets to null any field it lacks.
            while (reader.MoveNext())
                switch (reader.GetPropertyId(TraceAllKeywordArray))
                {
                    case (int)TraceAllProperty.Text:
                        SetFields(SplitFields(reader.ReadString()));
                        break;
                    case (int)TraceAllProperty.WBS:
                        // "id,value": the value is everything after the first comma.
                        var strVal = reader.ReadString();
                        // Example: "12,Floor 2,East" gives Id "12" and Value "Floor 2,East".
                        var comma = strVal.IndexOf(',');
                        // A record with no comma (-1) adds nothing, and neither does one that
                        // starts with a comma (0, an empty id).
                        if (comma > 0)
                        {
                            WbsDefaultCollection.Add(new WbsDefault { Id = strVal.Substring(0, comma), Value = strVal.Substring(comma + 1) });
                        }
                        break;
                }
        }

        public void StreamOut(RStrmOut writer)
        {
            throw new System.NotSupportedException();
        }

        #endregion

        /// <summary>
        /// Splits on commas and undoes the writer's escaping: a backslash takes the next character
        /// as it is, so "a\,b" stays one field "a,b".
        /// </summary>
        private static Queue<string> SplitFields(string text)
        {
            var fields = new Queue<string>();
            var field = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                // The length check keeps a trailing backslash as an ordinary character instead of
                // reading past the end.
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    // The pre-increment skips the escaped character, so a comma after the
                    // backslash is not seen again as a separator.
                    field.Append(text[++i]);
                }
                else if (text[i] == ',')
                {
                    fields.Enqueue(field.ToString());
                    field.Clear();
                }
                else
                {
                    field.Append(text[i]);
                }
            }
            // The last field is added even when empty, so n unescaped commas always give n+1
            // fields. For example, "a," gives "a" and "", and an empty text gives one empty field.
            fields.Enqueue(field.ToString());
            return fields;
        }

        /// <summary>
        /// Takes the fields in DimensionTraceAtttributes order. A data type of 5 (custom) is followed
        /// by one extra field holding its variable name. Missing trailing fields stay null.
        /// </summary>
        private void SetFields(Queue<string> fields)
        {
            // Returns null once the queue is empty, so a short record leaves later properties null
            // instead of throwing.
            string Next() => fields.Count > 0 ? fields.Dequeue() : null;
            // Consumes the next field only when the code equals "5" exactly. For example,
            // "5,Height,3" gives DataType "5", DataType1 "Height" and PointStyleId "3", whereas
            // "1,3" gives PointStyleId "3".
            string NameIfCustom(string dataType) => dataType == "5" ? Next() : null;

            // Walks the attribute values in enum order from DataType to ShowSegLens, and fields
            // left after ShowSegLens are not read. A value in that range with no case below still
            // takes one field and drops it, so the positions of all later fields depend on this
            // range.
            for (var attribute = DimensionTraceAtttributes.DataType; attribute <= DimensionTraceAtttributes.ShowSegLens; attribute++)
            {
                var value = Next();
                switch (attribute)
                {
                    case DimensionTraceAtttributes.DataType: DataType = value; DataType1 = NameIfCustom(value); break;
                    case DimensionTraceAtttributes.PointStyleId: PointStyleId = value; break;
                    case DimensionTraceAtttributes.PointColor: PointColor = value; break;
                    case DimensionTraceAtttributes.PointText: PointText = value; break;
                    case DimensionTraceAtttributes.LineStyleId: LineStyleId = value; break;
                    case DimensionTraceAtttributes.LineWidth: LineWidth = value; break;
                    case DimensionTraceAtttributes.LineColor: LineColor = value; break;
                    case DimensionTraceAtttributes.LineClose: LineClose = value; break;
                    case DimensionTraceAtttributes.FillStyleId: FillStyleId = value; break;
                    case DimensionTraceAtttributes.DisplayNegativeAreaWarning: DisplayNegativeAreaWarning = value; break;
                    case DimensionTraceAtttributes.FillColor: FillColor = value; break;
                    case DimensionTraceAtttributes.Description: Name = value; break;
                    case DimensionTraceAtttributes.Layer: LayerId = value; break;
                    case DimensionTraceAtttributes.DescriptionQuantity: DescQty = value; break;
                    case DimensionTraceAtttributes.ExtensionId: ExtensionId = value; break;
                    case DimensionTraceAtttributes.BidCode: BidCode = value; break;
                    case DimensionTraceAtttributes.Folder: FolderPath = value; break;
                    case DimensionTraceAtttributes.FillTransparency: FillTransparency = value; break;
                    case DimensionTraceAtttributes.LineTransparency: LineTransparency = value; break;
                    case DimensionTraceAtttributes.PointTransparency: PointTransparency = value; break;
                    case DimensionTraceAtttributes.PointSize: PointSize = value; break;
                    case DimensionTraceAtttributes.TextSize: PointTextSize = value; break;
                    case DimensionTraceAtttributes.DataType2: DataType2Id = value; DataType2 = NameIfCustom(value); break;
                    case DimensionTraceAtttributes.DataType3: DataType3Id = value; DataType3 = NameIfCustom(value); break;
                    case DimensionTraceAtttributes.DataType4: DataType4Id = value; DataType4 = NameIfCustom(value); break;
                    case DimensionTraceAtttributes.Unknown2: CurvedLine = value; break;
                    case DimensionTraceAtttributes.Unknown3: LeaderSize = value; break;
                    case DimensionTraceAtttributes.Unknown4: PointTextColor = value; break;
                    case DimensionTraceAtttributes.Unknown5: PointStyle = value; break;
                    case DimensionTraceAtttributes.ShowArea: AreaShowQuantities = value; break;
                    case DimensionTraceAtttributes.ShowCount: CountShowQuantities = value; break;
                    case DimensionTraceAtttributes.ShowLength: LengthShowQuantities = value; break;
                    case DimensionTraceAtttributes.ShowPerim: PerimeterShowQuantities = value; break;
                    case DimensionTraceAtttributes.ShowSegLens: ShowSegmentLengths = value; break;
                }
            }
        }
    }

    /// <summary>
    /// Layer block: numeric ID, description and folder.
    /// </summary>
    public partial class TsxLayer : IRStreamable
    {
        /// <summary>
        /// Ids 0 to 2 serve as keyword ids in TsxLayerKeywordArray and in StreamIn's case labels.
        /// </summary>
        public enum TsxLayerProperty
        {
            ID,
            Desc,
            Folder
        }

        public static RKwdMap TsxLayerKeywordArray = new RKwdMap(new[]
        {
            new RKwd((int)TsxLayerProperty.ID, TsxLayerProperty.ID.ToString()),
            new RKwd((int)TsxLayerProperty.Desc, TsxLayerProperty.Desc.ToString()),
            new RKwd((int)TsxLayerProperty.Folder, TsxLayerProperty.Folder.ToString())
        });

        /// <summary>
        /// Kept as the text read; no number parsing happens here.
        /// </summary>
        public string ID { get; set; }

        public string Desc { get; set; }

        public string Folder { get; set; }

        #region Implementation of IRStreamable

        /// <summary>
        /// Each matched keyword sets its property to the raw string. A repeated keyword keeps the
        /// last value, and a missing one leaves the property null.
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
                switch (reader.GetPropertyId(TsxLayerKeywordArray))
                {
                    case (int)TsxLayerProperty.ID:
                        ID = reader.ReadString();
                        break;
                    case (int)TsxLayerProperty.Desc:
                        Desc = reader.ReadString();
                        break;
                    case (int)TsxLayerProperty.Folder:
                        Folder = reader.ReadString();
                        break;
                }
        }

        public void StreamOut(RStrmOut writer)
        {
            throw new System.NotSupportedException();
        }

        #endregion
    }

    /// <summary>
    /// Bid code block: code and description.
    /// </summary>
    public partial class TsxBidCode : IRStreamable
    {
        public enum TsxBidCodeProperty
        {
            Code,
            Desc
        }

        /// <summary>
        /// The keyword texts "Code" and "Desc" come from the enum member names.
        /// </summary>
        public static RKwdMap TsxBidCodeKeywordArray = new RKwdMap(new[]
        {
            new RKwd((int)TsxBidCodeProperty.Code, TsxBidCodeProperty.Code.ToString()),
            new RKwd((int)TsxBidCodeProperty.Desc, TsxBidCodeProperty.Desc.ToString())
        });

        public string Code { get; set; }

        public string Desc { get; set; }

        #region Implementation of IRStreamable

        /// <summary>
        /// Same pattern as TsxLayer: the last value wins, and properties never read stay null.
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
                switch (reader.GetPropertyId(TsxBidCodeKeywordArray))
                {
                    case (int)TsxBidCodeProperty.Code:
                        Code = reader.ReadString();
                        break;
                    case (int)TsxBidCodeProperty.Desc:
                        Desc = reader.ReadString();
                        break;
                }
        }

        public void StreamOut(RStrmOut writer)
        {
            throw new System.NotSupportedException();
        }

        #endregion
    }
}
