/*
 * Holds one dimension trace row: its identifiers and description, the point, line and fill styling
 * used to draw its takeoff quantity, its mapping status and its assignment history. Bindable
 * members raise property-change notifications. StreamIn and StreamOut move the row to and from a
 * keyword stream whose ids come from TraceUtilityModelSchema.DimensionTraceItemKeywordArray;
 * missing numbers are stored as -1, missing colors and styles as empty text, and the quantity
 * options as one semicolon-joined string. IsValid and SelfValidate apply the same required-field
 * rules to rows whose Level is 0. UpdateStatus turns IsValid, the completed flag and the
 * AssignmentHistory into a StatusId, which StatusMessage turns into user-facing text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.Data;
using renlaVio.Domain;

using FluentValidation.Results;

using Color = System.Windows.Media.Color;
using ColorConverter = System.Windows.Media.ColorConverter;
using DimensionMapStatus = renlaVio.Bridge.DimensionTraceUtility.Core.Status;
using TakeoffQuantityType = renlaVio.Bridge.DimensionTraceUtility.Core.DimensionQuantityType;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    /// <summary>
    /// The serialized keyword form and the in-memory bindable form live in this one object. Members
    /// whose setters call OnPropertyChanged report their changes, while plain auto-properties such
    /// as Code or Folder change without any notification.
    /// </summary>
    public class DimensionTraceInfo : ModelBase, IRStreamable, IDataErrorInfo
    {
        private string _id;
        private int? _dataType;
        private string _parentId;
        private bool _isSelected;
        private Color? _pointColor;
        private Color? _lineColor;
        private Color? _fillColor;
        private ImageItem _pointStyle;
        private ImageItem _fillStyle;
        private ImageItem _lineStyle;
        private bool _createExtension;
        private int? _pointSize;
        private int? _pointTransparency;
        private int? _lineTransparency;
        private int? _fillTransparency;
        /// <summary>
        /// Backing field for LineWidth; its setter turns any value outside 0 to 10 into null before
        /// storing it here.
        /// </summary>
        private int? lineWidth;
        /// <summary>
        /// Backing store for ShowQuantityOptions; the constructor and StreamIn replace it rather
        /// than clear it, so handlers added to an earlier collection stay on that earlier instance.
        /// </summary>
        private ObservableCollection<object> _showQuantityOptions;
        private bool _isHidden;
        private string _layer;
        private readonly static List<string> _allowedQuantityOptions =
            new List<string> { "Count", "Length", "Perimeter", "Area" };
        private string _fullDescription;
        private int _statusId;
        private bool _isAssignmentHistoryCompleted;
        private ImageItem _defaultPointStyle;
        private ImageItem _defaultFillStyle;
        private ImageItem _defaultLineStyle;
        /// <summary>
        /// User-facing texts picked by StatusMessage from StatusId; each \n splits a text into two
        /// lines.
        /// </summary>
        private const string INCOMPLETE_MAPPING_MESSAGE = "Requires mapping -  You must map at least one Dimension Qty (Count, Length, Perimeter, Area).\nYou can override for Trace export if desired, but no Bridge mapping will be created.";
        private const string MAPPING_COMPLETE_MESSAGE = "Item is complete.\nThere are no errors, mapping is complete and marked Approved – ready for export";
        private const string MAPPING_AUTOAPPROVED_MESSAGE = "Automatically mapped by this utility, but there may be more mapping desired.\nMapping not marked Approved, but this Trace is functional and ready for export.";
        private const string MAPPING_NOT_APPROVED_MESSAGE = "At least one Dimension Qty has been mapped,\nbut mapping not marked Approved – can be exported";
        private const string TRACE_ERROR_MESSAGE = "Incomplete – The record is missing some required\ninformation which is outlined in red";
        /// <summary>
        /// Makes Unknown a one-time status: the first UpdateStatus with no AssignmentHistory sets
        /// Unknown and this flag, and every later call in the same situation sets IncompleteMapping
        /// instead. The flag is not written by StreamOut.
        /// </summary>
        private bool _unknownStatusShown;

        #region Data Base Methods
        /// <summary>
        /// Reads entries until the reader is exhausted, maps each one to a property id and assigns
        /// it through the public setters, so setter rules such as the CreateExtension and LineWidth
        /// checks also apply while loading. No property is set for ids the switch doesn't list,
        /// such as 5. Properties absent from the stream keep whatever the constructor or an earlier
        /// read left.
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            // Change notification is switched off for the whole read and switched back on at the
            // end; the final assignment is always true, whatever the flag held before the call.
            NotifyOnPropertyChange = false;
            // One converter is reused for all six color entries; ConvertFromInvariantString parses
            // the invariant text StreamOut writes, for example #FFFF0000 back into opaque red.
            var converter = new ColorConverter();
            // MoveNext advances to the next stored entry and the loop ends when it returns false,
            // so assignments happen in stream order, not in the order of the cases below.
            while (reader.MoveNext())
            {
                // The id comes from matching the current entry against the schema keyword array;
                // the case numbers must agree with the ids StreamOut switches on, since both use
                // the same schema.
                int nPropertyID =
                    reader.GetPropertyId(TraceUtilityModelSchema.DimensionTraceItemKeywordArray);
                switch (nPropertyID)
                {
                    case 0: // DatabaseId
                        DatabaseId = reader.ReadString();
                        break;
                    case 1: // Id
                        Id = reader.ReadString();
                        break;
                    case 2: // ResourceId
                        ResourceId = reader.ReadString();
                        break;
                    case 3: // ParentId
                        ParentId = reader.ReadString();
                        break;
                    case 4: // Code
                        Code = reader.ReadString();
                        break;
                    case 6: // SageId
                        SageId = reader.ReadString();
                        break;
                    case 7: // ExtensionId
                        ExtensionId = reader.ReadString();
                        break;
                    case 8: // Sequence Id
                        SequenceId = reader.ReadString();
                        break;
                    case 9: // Group Id
                        GroupId = reader.ReadString();
                        break;
                    case 10: // Level
                        Level = reader.ReadInteger();
                        break;
                    case 11: // IsItem
                        IsItem = reader.ReadBoolean();
                        break;
                    case 12: // DataType
                        // -1 is the value StreamOut writes for a null DataType, so it is turned
                        // back into null; any other value, including 0, is kept and goes through
                        // the DataType setter.
                        int dataType = reader.ReadInteger();
                        if (dataType == -1)
                            DataType = null;
                        else
                            DataType = dataType;
                        break;
                    case 13: // Description
                        Description = reader.ReadString();
                        break;
                    case 14: // FullDescription
                        FullDescription = reader.ReadString();
                        break;
                    case 15: // ResourceFullDescription
                        ResourceFullDescription = reader.ReadString();
                        break;
                    case 48: // ResourceDescription
                        ResourceDescription = reader.ReadString();
                        break;
                    case 16: // Folder
                        Folder = reader.ReadString();
                        break;
                    case 17: // ParentFolder
                        ParentFolder = reader.ReadString();
                        break;
                    case 18: // HasFormula
                        HasFormula = reader.ReadBoolean();
                        break;
                    case 19: // Layer
                        Layer = reader.ReadString();
                        break;
                    case 20: // SagrenlaVioUnit
                        SagrenlaVioUnit = reader.ReadString();
                        break;
                    case 21: // StatusId
                        StatusId = reader.ReadInteger();
                        break;
                    case 22: // IsSelected
                        IsSelected = reader.ReadBoolean();
                        break;
                    case 23: // IsHidden
                        IsHidden = reader.ReadBoolean();
                        break;
                    case 24: // IsDefaultValueApplied
                        IsDefaultValueApplied = reader.ReadBoolean();
                        break;
                    case 25: // IsAutoMapped
                        IsAutoMapped = reader.ReadBoolean();
                        break;
                    case 26: // IsAssignmentHistoryCompleted
                        IsAssignmentHistoryCompleted = reader.ReadBoolean();
                        break;
                    case 27: // CreateExtension
                        // The CreateExtension setter ignores true unless HasFormula is already
                        // true, so a stored true survives only if the HasFormula entry came
                        // earlier in the stream; false is always taken.
                        CreateExtension = reader.ReadBoolean();
                        break;
                    case 29: // DefaultPointStyleId
                        // Only the id strings are loaded for the three default styles; the
                        // DefaultPointStyle, DefaultLineStyle and DefaultFillStyle objects are not
                        // set by this method.
                        DefaultPointStyleId = reader.ReadString();
                        break;
                    case 30: // DefaultLineStyleId
                        DefaultLineStyleId = reader.ReadString();
                        break;
                    case 31: // DefaultFillStyleId
                        DefaultFillStyleId = reader.ReadString();
                        break;
                    case 32: // DefaultPointColor
                        // Empty text leaves the default color as it was before the read, which is
                        // default(Color) on a new object; non-empty text that the converter can't
                        // parse throws and ends the read.
                        string sDefaultPointColor = reader.ReadString();
                        if (!string.IsNullOrEmpty(sDefaultPointColor))
                            DefaultPointColor = (Color)converter.ConvertFromInvariantString(sDefaultPointColor);
                        break;
                    case 33: // DefaultLineColor
                        string sDefaultLineColor = reader.ReadString();
                        if (!string.IsNullOrEmpty(sDefaultLineColor))
                            DefaultLineColor = (Color)converter.ConvertFromInvariantString(sDefaultLineColor);
                        break;
                    case 34: // DefaultFillColor
                        string sDefaultFillColor = reader.ReadString();
                        if (!string.IsNullOrEmpty(sDefaultFillColor))
                            DefaultFillColor = (Color)converter.ConvertFromInvariantString(sDefaultFillColor);
                        break;
                    case 35: // PointStyleId
                        // As with the defaults, only PointStyleId is loaded; the PointStyle object
                        // that IsValid checks keeps whatever value it already had.
                        PointStyleId = reader.ReadString();
                        break;
                    case 37: // FillStyleId
                        FillStyleId = reader.ReadString();
                        break;
                    case 38: // LineStyleId
                        LineStyleId = reader.ReadString();
                        break;
                    case 28: // PointColor
                        // Empty text leaves PointColor as it was, which is null on a new object;
                        // StreamOut writes empty text for a null PointColor, so null round-trips.
                        string sPointColor = reader.ReadString();
                        if (!string.IsNullOrEmpty(sPointColor))
                            PointColor = (Color)converter.ConvertFromInvariantString(sPointColor);
                        break;
                    case 39: // LineColor
                        string sLineColor = reader.ReadString();
                        if (!string.IsNullOrEmpty(sLineColor))
                            LineColor = (Color)converter.ConvertFromInvariantString(sLineColor);
                        break;
                    case 40: // FillColor
                        string sFillColor = reader.ReadString();
                        if (!string.IsNullOrEmpty(sFillColor))
                            FillColor = (Color)converter.ConvertFromInvariantString(sFillColor);
                        break;
                    case 41: // PointTransparency
                        // StreamOut writes -1 for a null transparency, and this code then leaves
                        // the property untouched instead of assigning null; on a new object the
                        // result is still null. Any other value, 0 included, is stored.
                        int pointTransparency = reader.ReadInteger();
                        if (pointTransparency != -1)
                            PointTransparency = pointTransparency;
                        break;
                    case 42: // LineTransparency
                        int lineTransparency = reader.ReadInteger();
                        if (lineTransparency != -1)
                            LineTransparency = lineTransparency;
                        break;
                    case 43: // FillTransparency
                        int fillTransparency = reader.ReadInteger();
                        if (fillTransparency != -1)
                            FillTransparency = fillTransparency;
                        break;
                    case 36: // PointSize
                        int pointSize = reader.ReadInteger();
                        if (pointSize != -1)
                            PointSize = pointSize;
                        break;
                    case 44: // LineWidth
                        // Goes through the LineWidth setter, so a stored width outside 0 to 10,
                        // say 15, loads as null, and a Level 0 Perimeter, Length or Area row then
                        // fails IsValid.
                        int lineWidth = reader.ReadInteger();
                        if (lineWidth != -1)
                            LineWidth = lineWidth;
                        break;
                    case 45: // LineClose
                        LineClose = reader.ReadBoolean();
                        break;
                    case 46: // DisplayNegativeAreaWarning
                        DisplayNegativeAreaWarning = reader.ReadBoolean();
                        break;
                    case 47: // ShowQuantityOptions
                        // The options arrive as one semicolon-joined string; empty text yields an
                        // empty collection, which fails IsValid for a Level 0 row with a DataType.
                        string sQuantityOption = reader.ReadString();
                        // A fresh collection replaces the one from the constructor, and the
                        // handler is attached again because handlers belong to the collection
                        // instance; without it, later Add or Remove calls would not raise
                        // ShowQuantityOptions.
                        ShowQuantityOptions = new ObservableCollection<object>();
                        ShowQuantityOptions.CollectionChanged += (s, e) =>
                        {
                            OnPropertyChanged("ShowQuantityOptions");
                        };
                        if (!string.IsNullOrEmpty(sQuantityOption))
                        {
                            // Split keeps empty pieces, so "Count;Area" gives two items but
                            // "Count;;Area" gives three, the middle one an empty string; items are
                            // stored as strings although the collection holds objects.
                            string[] quantityArray = sQuantityOption.Split(';');
                            foreach (string quantity in quantityArray)
                            {
                                this.ShowQuantityOptions.Add(quantity);
                            }
                        }
                        break;
                }
            }
            NotifyOnPropertyChange = true;
        }

        /// <summary>
        /// Writes every keyword in the schema collection, in that collection's order, taking each
        /// value from the current properties; a keyword whose id has no case here writes nothing.
        /// Nulls become -1 for integers and empty text for colors and styles, which StreamIn treats
        /// as absent.
        /// </summary>
        public void StreamOut(RStrmOut writer)
        {
            var converter = new ColorConverter();

            // write variables
            foreach (RKwd keyword in TraceUtilityModelSchema.DimensionTraceItemKeywordArray.RKwdCollection)
            {
                string sPropertyName = keyword.Name;
                int nPropertyID = keyword.Id;
                switch (nPropertyID)
                {
                    case 0: // DatabaseId
                        writer.WriteString(sPropertyName, DatabaseId);
                        break;
                    case 1: // Id
                        writer.WriteString(sPropertyName, Id);
                        break;
                    case 2: // ResourceId
                        writer.WriteString(sPropertyName, ResourceId);
                        break;
                    case 3: // ParentId
                        writer.WriteString(sPropertyName, ParentId);
                        break;
                    case 4: // Code
                        writer.WriteString(sPropertyName, Code);
                        break;
                    case 6: // SageId
                        writer.WriteString(sPropertyName, SageId);
                        break;
                    case 7: // ExtensionId
                        writer.WriteString(sPropertyName, ExtensionId);
                        break;
                    case 8: // SequenceId
                        writer.WriteString(sPropertyName, SequenceId);
                        break;
                    case 9: // Group Id
                        writer.WriteString(sPropertyName, GroupId);
                        break;
                    case 10: // Level
                        writer.WriteInteger(sPropertyName, Level);
                        break;
                    case 11: // IsItem
                        writer.WriteBoolean(sPropertyName, IsItem);
                        break;
                    case 12: // DataType
                        // A null DataType becomes -1, so a real DataType of -1 would read back as
                        // null.
                        writer.WriteInteger(sPropertyName, DataType.HasValue ? DataType.Value : -1);
                        break;
                    case 13: // Description
                        writer.WriteString(sPropertyName, Description);
                        break;
                    case 14: // FullDescription
                        writer.WriteString(sPropertyName, FullDescription);
                        break;
                    case 15: // ResourceFullDescription
                        writer.WriteString(sPropertyName, ResourceFullDescription);
                        break;
                    case 48: // ResourceDescription
                        writer.WriteString(sPropertyName, ResourceDescription);
                        break;
                    case 16: // Folder
                        writer.WriteString(sPropertyName, Folder);
                        break;
                    case 17: // ParentFolder
                        writer.WriteString(sPropertyName, ParentFolder);
                        break;
                    case 18: // HasFormula
                        writer.WriteBoolean(sPropertyName, HasFormula);
                        break;
                    case 19: // Layer
                        writer.WriteString(sPropertyName, Layer);
                        break;
                    case 20: // SagrenlaVioUnit
                        writer.WriteString(sPropertyName, SagrenlaVioUnit);
                        break;
                    case 21: // StatusId
                        writer.WriteInteger(sPropertyName, StatusId);
                        break;
                    case 22: // IsSelected
                        writer.WriteBoolean(sPropertyName, IsSelected);
                        break;
                    case 23: // IsHidden
                        writer.WriteBoolean(sPropertyName, IsHidden);
                        break;
                    case 24: // IsDefaultValueApplied
                        writer.WriteBoolean(sPropertyName, IsDefaultValueApplied);
                        break;
                    case 25: // IsAutoMapped
                        writer.WriteBoolean(sPropertyName, IsAutoMapped);
                        break;
                    case 26: // IsAssignmentHistoryCompleted
                        writer.WriteBoolean(sPropertyName, IsAssignmentHistoryCompleted);
                        break;
                    case 27: // CreateExtension
                        writer.WriteBoolean(sPropertyName, CreateExtension);
                        break;
                    case 28: // PointColor
                        // Colors are written with ConvertToInvariantString, giving text like
                        // #FF00FF00 for opaque green; a null color becomes empty text.
                        writer.WriteString(sPropertyName, PointColor.HasValue ? converter.ConvertToInvariantString(PointColor) : string.Empty);
                        break;
                    case 29: // DefaultPointStyleId
                        // Style ids come from the ImageItem objects, not from the
                        // DefaultPointStyleId string that StreamIn fills, so a row whose style
                        // objects were never set writes empty ids even when the id strings hold
                        // values.
                        writer.WriteString(sPropertyName, DefaultPointStyle == null ? string.Empty : DefaultPointStyle.Id.ToString());
                        break;
                    case 30: // DefaultLineStyleId
                        writer.WriteString(sPropertyName, DefaultLineStyle == null ? string.Empty : DefaultLineStyle.Id.ToString());
                        break;
                    case 31: // DefaultFillStyleId
                        writer.WriteString(sPropertyName, DefaultFillStyle == null ? string.Empty : DefaultFillStyle.Id.ToString());
                        break;
                    case 32: // DefaultPointColor
                        // The default colors are non-nullable and always written, so an unset
                        // default is written as the text of default(Color), which StreamIn parses
                        // back into that same color.
                        writer.WriteString(sPropertyName, converter.ConvertToInvariantString(DefaultPointColor));
                        break;
                    case 33: // DefaultLineColor
                        writer.WriteString(sPropertyName, converter.ConvertToInvariantString(DefaultLineColor));
                        break;
                    case 34: // DefaultFillColor
                        writer.WriteString(sPropertyName, converter.ConvertToInvariantString(DefaultFillColor));
                        break;
                    case 35: // PointStyleId
                        writer.WriteString(sPropertyName, PointStyle == null ? string.Empty : PointStyle.Id.ToString());
                        break;
                    case 36: // PointSize
                        // Uses the same -1 marker as DataType; on reading, -1 leaves PointSize
                        // untouched.
                        writer.WriteInteger(sPropertyName, PointSize.HasValue ? PointSize.Value : -1);
                        break;
                    case 37: // FillStyleId
                        writer.WriteString(sPropertyName, FillStyle == null ? string.Empty : FillStyle.Id.ToString());
                        break;
                    case 38: // LineStyleId
                        writer.WriteString(sPropertyName, LineStyle == null ? string.Empty : LineStyle.Id.ToString());
                        break;
                    case 39: // LineColor
                        writer.WriteString(sPropertyName, LineColor.HasValue ? converter.ConvertToInvariantString(LineColor.Value) : string.Empty);
                        break;
                    case 40: // FillColor
                        writer.WriteString(sPropertyName, FillColor.HasValue ? converter.ConvertToInvariantString(FillColor.Value) : string.Empty);
                        break;
                    case 41: // PointTransparency
                        writer.WriteInteger(sPropertyName, PointTransparency.HasValue ? PointTransparency.Value : -1);
                        break;
                    case 42: // LineTransparency
                        writer.WriteInteger(sPropertyName, LineTransparency.HasValue ? LineTransparency.Value : -1);
                        break;
                    case 43: // FillTransparency
                        writer.WriteInteger(sPropertyName, FillTransparency.HasValue ? FillTransparency.Value : -1);
                        break;
                    case 44: // LineWidth
                        writer.WriteInteger(sPropertyName, LineWidth.HasValue ? LineWidth.Value : -1);
                        break;
                    case 45: // LineClose
                        writer.WriteBoolean(sPropertyName, LineClose);
                        break;
                    case 46: // DisplayNegativeAreaWarning
                        writer.WriteBoolean(sPropertyName, DisplayNegativeAreaWarning);
                        break;
                    case 47: // ShowQuantityOptions
                        string sQuantityOption = string.Empty;
                        // string.Join calls ToString on each item, so the options {"Count",
                        // "Area"} become "Count;Area"; a null or empty collection writes empty
                        // text, which StreamIn reads back as an empty collection.
                        if (ShowQuantityOptions != null && ShowQuantityOptions.Any())
                            sQuantityOption = string.Join(";", ShowQuantityOptions);
                        writer.WriteString(sPropertyName, sQuantityOption);
                        break;
                }
            }
        }

        #endregion

        /// <summary>
        /// Starts a row with an empty WbsDefault list and an empty quantity option collection; the
        /// Initial names stay null when this constructor is used on its own.
        /// </summary>
        public DimensionTraceInfo(string databaseId)
        {
            _unknownStatusShown = false;
            DatabaseId = databaseId;
            WbsDefaultCollection = new List<WbsDefault>();
            // The handler forwards collection changes as a ShowQuantityOptions property change, so
            // Add and Remove are reported, not only replacement of the whole collection.
            ShowQuantityOptions = new ObservableCollection<object>();
            ShowQuantityOptions.CollectionChanged += (s, e) =>
            {
                OnPropertyChanged("ShowQuantityOptions");
            };
        }

        /// <summary>
        /// A new trace for a resource row, named by its full description and linked extension.
        /// </summary>
        public DimensionTraceInfo(string databaseId, string fullDescription, string extensionName) : this(databaseId)
        {
            // These go through the setters first; the Initial properties are get-only and can be
            // set only in a constructor, so they keep these values after FullDescription or
            // ExtensionName change.
            FullDescription = fullDescription;
            ExtensionName = extensionName;
            InitialTraceName = fullDescription;
            InitialExtensionName = extensionName;
        }

        /// <summary>
        /// The name and extension the trace was created with; the trace utility keys its rename
        /// records (TraceModifiedInfo) by them.
        /// </summary>
        public string InitialTraceName { get; }
        public string InitialExtensionName { get; }

        #region Primaryproperties

        /// <summary>
        /// Set by the constructor and by StreamIn, and written back first in StreamOut's id order;
        /// it raises no notification.
        /// </summary>
        public string DatabaseId { get; set; }
        public string Id
        {
            get { return _id; }
            set
            {
                _id = value; OnPropertyChanged("Id");
            }
        }
        public string ResourceId { get; set; }
        public string ParentId { get { return _parentId; } set { _parentId = value; OnPropertyChanged("ParentId"); } }
        public string Code { get; set; }
        public string SageId { get; set; }

        public string ExtensionId { get; set; }
        public string SequenceId { get; set; }
        public string GroupId { get; set; }
        public int Level { get; set; }
        public bool IsItem { get; set; }
        /// <summary>
        /// Null means no quantity type has been chosen, which makes a Level 0 row invalid;
        /// StreamOut stores null as -1.
        /// </summary>
        public int? DataType
        {
            get { return _dataType; }
            set
            {
                _dataType = value;
                OnPropertyChanged("DataType");
                // Only clearing raises the eleven styling notifications, so anything bound to the
                // colors, styles, size, width or transparencies re-reads them; setting a non-null
                // type raises DataType alone.
                if (value == null)
                {// if cleared then refresh all properties that depend upon it
                    OnPropertyChanged("PointColor");
                    OnPropertyChanged("FillColor");
                    OnPropertyChanged("LineColor");

                    OnPropertyChanged("PointStyle");
                    OnPropertyChanged("PointSize");
                    OnPropertyChanged("FillStyle");
                    OnPropertyChanged("LineStyle");
                    OnPropertyChanged("LineWidth");

                    OnPropertyChanged("PointTransparency");
                    OnPropertyChanged("LineTransparency");
                    OnPropertyChanged("FillTransparency");
                }
            }
        }
        public string Description { get; set; }
        /// <summary>
        /// FullDescription raises a notification, while Description, which IsValid checks, does
        /// not, so a change to Description on its own signals nothing.
        /// </summary>
        public string FullDescription { get { return _fullDescription; } set { _fullDescription = value; OnPropertyChanged("FullDescription"); } }
        public string ResourceFullDescription { get; set; }
        public string ResourceDescription { get; set; }
        public string Folder { get; set; }
        public string ParentFolder { get; set; }
        public bool HasFormula { get; set; }
        public string Layer { get { return _layer; } set { _layer = value; OnPropertyChanged("Layer"); } }
        public string SagrenlaVioUnit { get; set; }
        /// <summary>
        /// Holds a DimensionMapStatus value as an int; UpdateStatus writes it and StatusMessage
        /// reads it.
        /// </summary>
        public int StatusId
        {
            get { return _statusId; }

            // StatusMessage is derived from StatusId, so both names are raised on each assignment.
            set { _statusId = value; OnPropertyChanged("StatusId"); OnPropertyChanged("StatusMessage"); }
        }
        /// <summary>
        /// Example: with StatusId set to DimensionMapStatus.AutoMapped the auto-mapped text is
        /// returned; Unknown, Error or any id not listed falls through to the incomplete-record
        /// text.
        /// </summary>
        public string StatusMessage
        {
            get
            {
                if (StatusId == (int)DimensionMapStatus.Valid)
                    return MAPPING_COMPLETE_MESSAGE;
                else if (StatusId == (int)DimensionMapStatus.IncompleteMapping)
                    return INCOMPLETE_MAPPING_MESSAGE;
                else if (StatusId == (int)DimensionMapStatus.AutoMapped)
                    return MAPPING_AUTOAPPROVED_MESSAGE;
                else if (StatusId == (int)DimensionMapStatus.UnApprovedMapping)
                    return MAPPING_NOT_APPROVED_MESSAGE;
                else
                    return TRACE_ERROR_MESSAGE;
            }
        }
        public bool IsHidden { get { return _isHidden; } set { _isHidden = value; OnPropertyChanged("IsHidden"); } }
        public bool IsDefaultValueApplied { get; set; }
        public bool IsAutoMapped { get; set; }
        /// <summary>
        /// The setter is internal; UpdateAssignmentHistoryCompletedStatus sets it and then
        /// recomputes StatusId, while StreamIn sets it without a recompute.
        /// </summary>
        public bool IsAssignmentHistoryCompleted { get { return _isAssignmentHistoryCompleted; } internal set { _isAssignmentHistoryCompleted = value; OnPropertyChanged("IsAssignmentHistoryCompleted"); } }
        public bool HasSelectAtTakeoffItems { get; set; }
        public bool HasDefaultItemsSpecified { get; set; }
        public bool IsSelected { get { return _isSelected; } set { _isSelected = value; OnPropertyChanged("IsSelected"); } }
        /// <summary>
        /// Holds the quantity names chosen for display as objects; a Level 0 row with a DataType
        /// needs at least one entry to pass IsValid.
        /// </summary>
        public ObservableCollection<object> ShowQuantityOptions
        {
            get
            {
                return _showQuantityOptions;
            }

            set
            {
                // This setter attaches no CollectionChanged handler; the constructor and StreamIn
                // attach one to the collections they create.
                _showQuantityOptions = value;
                OnPropertyChanged("ShowQuantityOptions");
            }
        }
        public bool CreateExtension
        {
            get
            {
                return _createExtension;
            }

            set
            {
                // Turning the flag on is refused without a formula, and the assignment is dropped
                // with no notification. Example: with HasFormula false, CreateExtension = true
                // leaves it false; false is always accepted. SelectForExtension writes the field
                // directly and skips this check.
                if (value && !HasFormula)
                    return;

                _createExtension = value;
                OnPropertyChanged("CreateExtension");
            }
        }
        #endregion

        #region Default And OverRiddenProperties
        public string DefaultPointStyleId { get; set; }
        public string DefaultLineStyleId { get; set; }
        public string DefaultFillStyleId { get; set; }

        /// <summary>
        /// The three default style objects have plain setters with no notification, unlike
        /// PointStyle, FillStyle and LineStyle.
        /// </summary>
        public ImageItem DefaultPointStyle
        {
            get { return _defaultPointStyle; }
            set { _defaultPointStyle = value; }
        }
        public ImageItem DefaultLineStyle
        {
            get { return _defaultLineStyle; }
            set { _defaultLineStyle = value; }
        }
        public ImageItem DefaultFillStyle
        {
            get { return _defaultFillStyle; }
            set { _defaultFillStyle = value; }
        }
        /// <summary>
        /// Non-nullable, so a missing default is default(Color) rather than null; StreamIn leaves
        /// the color unchanged when the stored text is empty.
        /// </summary>
        public Color DefaultPointColor { get; set; }
        public Color DefaultLineColor { get; set; }
        public Color DefaultFillColor { get; set; }
        /// <summary>
        /// StreamIn fills these id strings, but StreamOut writes the ids of the PointStyle,
        /// FillStyle and LineStyle objects, so these strings are not what gets saved.
        /// </summary>
        public string PointStyleId { get; set; }
        public string FillStyleId { get; set; }
        public string LineStyleId { get; set; }
        public ImageItem PointStyle { get { return _pointStyle; } set { _pointStyle = value; OnPropertyChanged("PointStyle"); } }
        public ImageItem FillStyle { get { return _fillStyle; } set { _fillStyle = value; OnPropertyChanged("FillStyle"); } }
        public ImageItem LineStyle { get { return _lineStyle; } set { _lineStyle = value; OnPropertyChanged("LineStyle"); } }
        /// <summary>
        /// A null color means unset; IsValid requires PointColor for Count, LineColor for
        /// Perimeter, Length and Area, and FillColor for Area.
        /// </summary>
        public Color? PointColor { get { return _pointColor; } set { _pointColor = value; OnPropertyChanged("PointColor"); } }
        public Color? LineColor { get { return _lineColor; } set { _lineColor = value; OnPropertyChanged("LineColor"); } }
        public Color? FillColor { get { return _fillColor; } set { _fillColor = value; OnPropertyChanged("FillColor"); } }
        public int? PointTransparency { get { return _pointTransparency; } set { _pointTransparency = value; OnPropertyChanged("PointTransparency"); } }
        public int? LineTransparency { get { return _lineTransparency; } set { _lineTransparency = value; OnPropertyChanged("LineTransparency"); } }
        public int? FillTransparency { get { return _fillTransparency; } set { _fillTransparency = value; OnPropertyChanged("FillTransparency"); } }
        public int? PointSize { get { return _pointSize; } set { _pointSize = value; OnPropertyChanged("PointSize"); } }
        public int? LineWidth
        {
            get { return lineWidth; }
            set
            {
                // A width below 0 or above 10 is stored as null rather than rejected: 10 is kept,
                // 11 or -1 becomes null, and the notification is still raised.
                if (value.HasValue)
                    if (value.Value < 0 || value.Value > 10)
                        value = null;
                lineWidth = value;
                OnPropertyChanged("LineWidth");
            }
        }
        public bool LineClose { get; set; }
        public bool DisplayNegativeAreaWarning { get; set; }
        #endregion
        /// <summary>
        /// Read by UpdateStatus, ExtensionVariableUsedInMapping and
        /// SecondaryMeasurementUsedInMapping; each handles a null history without throwing.
        /// </summary>
        public AssignmentHistory AssignmentHistory { get; set; }

        #region Quantity, extension and secondary trace properties
        /// <summary>
        /// TsxTraceInfo sets Pass or Fail as its StatusId; they share the values of Status.Valid
        /// and Status.Error.
        /// </summary>
        public enum Status
        {
            /// <summary>
            /// With no explicit values, Pass is 0 and Fail is 1.
            /// </summary>
            Pass,
            Fail
        }

        private int? _dimensionQuantityRefId;
        public string ExtensionName { get; set; }
        public bool LinkedToStandardTraceExtension { get; set; }
        public bool CreateExtensionCurrentValue { get; set; }
        public string DimensionQuantity { get; set; }
        public string DimensionQuantity2 { get; set; }
        public string DimensionQuantity3 { get; set; }
        public string DimensionQuantity4 { get; set; }
        /// <summary>
        /// Only the first quantity reference raises a change notification; the second to fourth are
        /// plain auto-properties, and UsesCustomDimensionQuantity reads only this first one.
        /// </summary>
        public int? DimensionQuantityRefId { get { return _dimensionQuantityRefId; } set { _dimensionQuantityRefId = value; OnPropertyChanged("DimensionQuantityRefId"); } }
        public int? DimensionQuantityRefId2 { get; set; }
        public int? DimensionQuantityRefId3 { get; set; }
        public int? DimensionQuantityRefId4 { get; set; }
        public int? DataType2 { get; set; }
        public int? DataType3 { get; set; }
        public int? DataType4 { get; set; }
        /// <summary>
        /// Ids 1 to 4 are Area, Count, Length and Perimeter; any higher id is a quantity defined by
        /// a standard trace or an extension.
        /// </summary>
        public bool UsesCustomDimensionQuantity => DimensionQuantityRefId.HasValue && DimensionQuantityRefId.Value > (int)TakeoffQuantityType.Perimeter;
        public ObservableCollection<DimensionQuantity> DataTypeCollection { get; set; }
        public string DimensionTakeoffUnit { get; set; }
        /// <summary>
        /// Created empty by the constructor, so callers can add to it without a null check;
        /// StreamIn and StreamOut do not touch it.
        /// </summary>
        public List<WbsDefault> WbsDefaultCollection { get; set; }
        public BidCode BidCode { get; set; }
        public ImageItem DescQuantity { get; set; }
        public string PointText { get; set; }
        public int? PointTextSize { get; set; }
        public Color? PointTextColor { get; set; }
        public int? LeaderSize { get; set; }
        public bool CurvedLine { get; set; }
        public bool ShowSegmentLengths { get; set; }
        /// <summary>
        /// A secondary trace (sub-measurement) names its primary trace here.
        /// </summary>
        public string ParentTraceId { get; set; }
        /// <summary>
        /// A null ParentTraceId and an empty one both count as a primary trace.
        /// </summary>
        public bool IsSecondaryTraceItem => !string.IsNullOrEmpty(ParentTraceId);
        /// <summary>
        /// Next suffix index for this primary trace's sub-measurements.
        /// </summary>
        public int CurrentSecondaryTracePrefixIndex { get; set; }
        #endregion

        #region Required attributes
        // Set by the trace attribute defaults for the attributes its quantity type draws.
        private bool _pointStyleRequired, _pointColorRequired, _pointSizeRequired, _pointTransparencyRequired;
        private bool _lineStyleRequired, _lineColorRequired, _lineWidthRequired, _lineTransparencyRequired;
        private bool _fillStyleRequired, _fillColorRequired, _fillTransparencyRequired;
        /// <summary>
        /// Each required flag raises its own name when set; IsValid and SelfValidate decide which
        /// attributes are required from DataType, not from these flags.
        /// </summary>
        public bool PointStyleRequired { get { return _pointStyleRequired; } set { _pointStyleRequired = value; OnPropertyChanged("PointStyleRequired"); } }
        public bool PointColorRequired { get { return _pointColorRequired; } set { _pointColorRequired = value; OnPropertyChanged("PointColorRequired"); } }
        public bool PointSizeRequired { get { return _pointSizeRequired; } set { _pointSizeRequired = value; OnPropertyChanged("PointSizeRequired"); } }
        public bool PointTransparencyRequired { get { return _pointTransparencyRequired; } set { _pointTransparencyRequired = value; OnPropertyChanged("PointTransparencyRequired"); } }
        public bool LineStyleRequired { get { return _lineStyleRequired; } set { _lineStyleRequired = value; OnPropertyChanged("LineStyleRequired"); } }
        public bool LineColorRequired { get { return _lineColorRequired; } set { _lineColorRequired = value; OnPropertyChanged("LineColorRequired"); } }
        public bool LineWidthRequired { get { return _lineWidthRequired; } set { _lineWidthRequired = value; OnPropertyChanged("LineWidthRequired"); } }
        public bool LineTransparencyRequired { get { return _lineTransparencyRequired; } set { _lineTransparencyRequired = value; OnPropertyChanged("LineTransparencyRequired"); } }
        public bool FillStyleRequired { get { return _fillStyleRequired; } set { _fillStyleRequired = value; OnPropertyChanged("FillStyleRequired"); } }
        public bool FillColorRequired { get { return _fillColorRequired; } set { _fillColorRequired = value; OnPropertyChanged("FillColorRequired"); } }
        public bool FillTransparencyRequired { get { return _fillTransparencyRequired; } set { _fillTransparencyRequired = value; OnPropertyChanged("FillTransparencyRequired"); } }
        #endregion

        #region Methods

        /// <summary>
        /// Writes the backing field directly, bypassing the HasFormula check in the CreateExtension
        /// setter and raising no notification.
        /// </summary>
        internal void SelectForExtension()
        {
            _createExtension = true;
        }
        internal void UnSelectForExtension()
        {
            _createExtension = false;
        }
        /// <summary>
        /// Like the extension pair, these set the field directly and raise no IsSelected
        /// notification, unlike an assignment to the property.
        /// </summary>
        internal void Select()
        {
            _isSelected = true;
        }
        internal void UnSelect()
        {
            _isSelected = false;
        }

        /// <summary>
        /// The order matters: the flag is stored first because UpdateStatus reads
        /// _isAssignmentHistoryCompleted to choose between Valid and the mapping states.
        /// </summary>
        internal void UpdateAssignmentHistoryCompletedStatus(bool value)
        {
            IsAssignmentHistoryCompleted = value;
            UpdateStatus();
        }

        /// <summary>
        /// Keeps the completed flag and recomputes the status from the current mappings.
        /// </summary>
        internal void UpdateAssignmentHistoryCompletedStatus()
        {
            UpdateAssignmentHistoryCompletedStatus(IsAssignmentHistoryCompleted);
        }

        /// <summary>
        /// Derives StatusId in this order: an invalid row gets Error, and a valid row with the
        /// completed flag gets Valid; otherwise the AssignmentHistory decides. A history that
        /// assigns at least one primary dimension variable gives AutoMapped or UnApprovedMapping,
        /// depending on IsAutoMapped. A history that assigns none gives IncompleteMapping, and no
        /// history gives Unknown the first time and IncompleteMapping after that. The method is
        /// virtual, so a subclass may replace these rules.
        /// </summary>
        public virtual void UpdateStatus()
        {
            if (IsValid)
            {
                if (!_isAssignmentHistoryCompleted)
                {
                    // Any is true as soon as one assignment's FromVariableName is in
                    // PrimaryDimensionVariableCollection; an empty AssignList gives false and
                    // leads to IncompleteMapping.
                    if (AssignmentHistory != null &&
                        AssignmentHistory.AssignList.Any(a => Services.AppDataService.PrimaryDimensionVariableCollection.Contains(a.FromVariableName)))
                    {
                        // AutoApproved is sticky here. Returning early keeps the status, even if
                        // IsAutoMapped has since become false.
                        if (StatusId == (int)DimensionMapStatus.AutoMapped)
                            return;
                        // Example: IsAutoMapped true gives AutoMapped, and false gives
                        // UnApprovedMapping.
                        if (IsAutoMapped)
                            StatusId = (int)DimensionMapStatus.AutoMapped;
                        else
                            StatusId = (int)DimensionMapStatus.UnApprovedMapping;
                    }
                    else
                    {
                        // For a new row with no history, the first call sets Unknown and the flag,
                        // and the second sets IncompleteMapping; the flag is never reset, so
                        // Unknown does not come back for this object.
                        if (AssignmentHistory == null && !_unknownStatusShown)
                        {
                            StatusId = (int)DimensionMapStatus.Unknown;
                            _unknownStatusShown = true;
                        }

                        else
                            StatusId = (int)DimensionMapStatus.IncompleteMapping;
                    }
                }
                else
                {
                    // Both branches give Valid; here the completed flag is already known to be
                    // true.
                    if (_isAssignmentHistoryCompleted)
                        StatusId = (int)DimensionMapStatus.Valid;
                    else
                        StatusId = (int)DimensionMapStatus.Valid;
                }
            }
            else
                StatusId = (int)DimensionMapStatus.Error;
        }

        /// <summary>
        /// Delegates to the history; a row with no history reports false.
        /// </summary>
        public bool ExtensionVariableUsedInMapping()
        {
            return AssignmentHistory == null ? false : AssignmentHistory.ExtensionVariableUsedInMapping();
        }

        /// <summary>
        /// True when a primary trace's history maps variables to its sub-measurements.
        /// </summary>
        public bool SecondaryMeasurementUsedInMapping()
        {
            // Short-circuits, so a missing history or a null mapping collection gives false rather
            // than an exception.
            return AssignmentHistory != null && AssignmentHistory.SecondaryTkoVariableMapping != null && AssignmentHistory.SecondaryTkoVariableMapping.Any();
        }

        #endregion

        #region INotifyDataError

        /// <summary>
        /// Answers the same questions as SelfValidate but stops at the first failure; rows with any
        /// Level other than 0 always pass. A Level 0 row needs a DataType and a Description, the
        /// point attributes for Count, the line attributes for Perimeter, Length and Area, the fill
        /// attributes for Area, and at least one quantity option. A change to these rules has to be
        /// made in SelfValidate as well, or StatusId and the per-field errors will disagree.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                if (Level != 0)// if not a Group
                    return true;

                // From here on DataType is known to have a value.
                if (DataType == null)
                    return false;

                if (string.IsNullOrEmpty(Description))
                    return false;
                if (DataType.HasValue)
                {
                    // Example: a Level 0 Count row with PointColor, PointStyle and PointSize set
                    // but PointTransparency null passes the first three point checks and fails at
                    // the fourth.
                    if (DataType.Value == ((int)TakeoffQuantityType.Count) && PointColor == null)
                        return false;
                }
                if (DataType.HasValue)
                {
                    if (DataType.Value == ((int)TakeoffQuantityType.Count) && PointStyle == null)
                        return false;
                }
                if (DataType.HasValue)
                {
                    if (DataType.Value == ((int)TakeoffQuantityType.Count) && PointSize == null)
                        return false;
                }
                if (DataType.HasValue)
                {
                    if (DataType.Value == ((int)TakeoffQuantityType.Count) && PointTransparency == null)
                        return false;
                }
                if (DataType.HasValue)
                {
                    // Area needs both these line attributes and the fill attributes below, so an
                    // Area row requires seven styling values while Perimeter and Length need four.
                    if ((DataType.Value == ((int)TakeoffQuantityType.Perimeter) ||
                        DataType.Value == ((int)TakeoffQuantityType.Length) ||
                        DataType.Value == ((int)TakeoffQuantityType.Area)) && LineColor == null)
                        return false;
                }
                if (DataType.HasValue)
                {
                    if ((DataType.Value == ((int)TakeoffQuantityType.Perimeter) ||
                        DataType.Value == ((int)TakeoffQuantityType.Length) ||
                        DataType.Value == ((int)TakeoffQuantityType.Area)) && LineStyle == null)
                        return false;
                }
                if (DataType.HasValue)
                {
                    if ((DataType.Value == ((int)TakeoffQuantityType.Perimeter) ||
                        DataType.Value == ((int)TakeoffQuantityType.Length) ||
                        DataType.Value == ((int)TakeoffQuantityType.Area)) && LineWidth == null)
                        return false;
                }
                if (DataType.HasValue)
                {
                    if ((DataType.Value == ((int)TakeoffQuantityType.Perimeter) ||
                        DataType.Value == ((int)TakeoffQuantityType.Length) ||
                        DataType.Value == ((int)TakeoffQuantityType.Area)) && LineTransparency == null)
                        return false;
                }
                if (DataType.HasValue)
                {
                    if (DataType.Value == ((int)TakeoffQuantityType.Area) && FillColor == null)
                        return false;
                }
                if (DataType.HasValue)
                {
                    if (DataType.Value == ((int)TakeoffQuantityType.Area) && FillStyle == null)
                        return false;
                }
                if (DataType.HasValue)
                {
                    if (DataType.Value == ((int)TakeoffQuantityType.Area) && FillTransparency == null)
                        return false;
                }
                if (DataType.HasValue)
                {
                    // Applies to every DataType, including values outside the four quantity types,
                    // which need no styling at all.
                    if (ShowQuantityOptions == null || !ShowQuantityOptions.Any())
                        return false;
                }

                return true;
            }
        }
        /// <summary>
        /// The object-level IDataErrorInfo error text is always empty; SelfValidate reports
        /// failures under property names instead.
        /// </summary>
        public override string Error => string.Empty;

        /// <summary>
        /// Builds a FluentValidation ValidationResult that lists every failing field at once, keyed
        /// by property name, instead of stopping at the first failure as IsValid does; a result
        /// with no failures counts as valid.
        /// </summary>
        public override ValidationResult SelfValidate()
        {
            // Non-zero levels get an empty result, matching IsValid returning true for them.
            if (Level != 0)// if not a Group
                return new ValidationResult();

            var results = new List<ValidationFailure>();
            if (DataType == null)
            {
                results.Add(new ValidationFailure("DataType", "Please enter a value"));
            }
            if (string.IsNullOrEmpty(Description))
            {
                // A missing Description is reported under the FullDescription name, so the message
                // attaches to that field rather than to Description.
                results.Add(new ValidationFailure("FullDescription", "Please enter description"));
            }
            if (DataType.HasValue)
            {
                if (DataType.Value == ((int)TakeoffQuantityType.Count) && PointColor == null)
                     results.Add(new ValidationFailure("PointColor", "Please enter a value"));
            }
            if (DataType.HasValue)
            {
                if (DataType.Value == ((int)TakeoffQuantityType.Count) && PointStyle == null)
                    results.Add(new ValidationFailure("PointStyle", "Please enter a value"));
            }
            if (DataType.HasValue)
            {
                if (DataType.Value == ((int)TakeoffQuantityType.Count) && PointSize == null)
                    results.Add(new ValidationFailure("PointSize", "Please enter a value"));
            }
            if (DataType.HasValue)
            {
                if (DataType.Value == ((int)TakeoffQuantityType.Count) && PointTransparency == null)
                    results.Add(new ValidationFailure("PointTransparency", "Please enter a value"));
            }
            if (DataType.HasValue)
            {
                if ((DataType.Value == ((int)TakeoffQuantityType.Perimeter) ||
                    DataType.Value == ((int)TakeoffQuantityType.Length) ||
                    DataType.Value == ((int)TakeoffQuantityType.Area)) && LineColor == null)
                    results.Add(new ValidationFailure("LineColor", "Please enter a value"));
            }
            if (DataType.HasValue)
            {
                if ((DataType.Value == ((int)TakeoffQuantityType.Perimeter) ||
                    DataType.Value == ((int)TakeoffQuantityType.Length) ||
                    DataType.Value == ((int)TakeoffQuantityType.Area)) && LineStyle == null)
                    results.Add(new ValidationFailure("LineStyle", "Please enter a value"));
            }
            if (DataType.HasValue)
            {
                if ((DataType.Value == ((int)TakeoffQuantityType.Perimeter) ||
                    DataType.Value == ((int)TakeoffQuantityType.Length) ||
                    DataType.Value == ((int)TakeoffQuantityType.Area)) && LineWidth == null)
                    results.Add(new ValidationFailure("LineWidth", "Please enter a value"));
            }
            if (DataType.HasValue)
            {
                if ((DataType.Value == ((int)TakeoffQuantityType.Perimeter) ||
                    DataType.Value == ((int)TakeoffQuantityType.Length) ||
                    DataType.Value == ((int)TakeoffQuantityType.Area)) && LineTransparency == null)
                    results.Add(new ValidationFailure("LineTransparency", "Please enter a value"));
            }
            if (DataType.HasValue)
            {
                if (DataType.Value == ((int)TakeoffQuantityType.Area) && FillColor == null)
                    results.Add(new ValidationFailure("FillColor", "Please enter a value"));
            }
            if (DataType.HasValue)
            {
                if (DataType.Value == ((int)TakeoffQuantityType.Area) && FillStyle == null)
                    results.Add(new ValidationFailure("FillStyle", "Please enter a value"));
            }
            if (DataType.HasValue)
            {
                if (DataType.Value == ((int)TakeoffQuantityType.Area) && FillTransparency == null)
                    results.Add(new ValidationFailure("FillTransparency", "Please enter a value"));
            }
            if (DataType.HasValue)
            {
                // Reported for every DataType, mirroring the last check in IsValid.
                if (ShowQuantityOptions == null || !ShowQuantityOptions.Any())
                    results.Add(new ValidationFailure("ShowQuantityOptions", "Please enter a value"));
            }
            return new ValidationResult(results);

        }
        #endregion
    }
}
