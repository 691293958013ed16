/*
 * Reads keyword-tagged data from an RStrmIn reader into plain model objects, and checks trace
 * settings. Each StreamIn loops over the reader's keywords and turns each one into an id through a
 * static table built from a private enum. It then assigns a scalar, or creates a nested object
 * that reads from the same reader, and skips any id it does not handle. StdExtVariable holds typed
 * records, each of which can hold combo rows. TraceCollection holds StandardTrace entries, whose
 * main values come from one comma-separated Text string. TsxTraceInfo checks a level-0 trace both
 * as a yes/no answer and as a list of field failures, and sets its pass/fail status from the
 * yes/no answer.
 */
using renlaVio.Domain;
using System;
using System.Collections.Generic;
using System.Linq;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    #region Extvar
    #region StdExt
    /// <summary>
    /// Holds a set of scalar settings plus an ordered list of typed variable records. It is filled
    /// by calling StreamIn with a reader positioned at its keywords.
    /// </summary>
    public class StdExtVariable : IRStreamable
    {
        public StdExtVariable()
        {
            // Creating the list here lets StreamIn call Add without a null check. A stream with no
            // record keywords leaves an empty list rather than null.
            StdExtVariableRecordCollection = new List<StdExtVariableRecord>();
        }

        public string UomLn { get; set; }
        /// <summary>
        /// CalcByGrp and HelpExt are plain integers, so a missing keyword reads as 0 and can't be
        /// told apart from an explicit 0.
        /// </summary>
        public Int32 CalcByGrp { get; set; }
        public string Guid { get; set; }
        public Int32 HelpExt { get; set; }
        public string HelpLink { get; set; }
        public List<StdExtVariableRecord> StdExtVariableRecordCollection { get; set; }

        /// <summary>
        /// Scalar keywords overwrite earlier values, so the last one in the stream wins. Each Num,
        /// Cmb, Fmla, Chk or Txt keyword adds a new record. Unknown keywords are skipped whole.
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                // The id comes from matching the current keyword against
                // StdExtVariableKeywordArray. Ids are StdExtVariableProperty values, so the table
                // and these cases agree as long as both go through the enum.
                int keywordId = reader.GetPropertyId(StdExtVariableKeywordArray);

                switch (keywordId)
                {
                    case (int)StdExtVariableProperty.UomLn:
                        UomLn = reader.ReadString();
                        break;
                    case (int)StdExtVariableProperty.CalcByGrp:
                        CalcByGrp = reader.ReadInteger();
                        break;
                    case (int)StdExtVariableProperty.Guid:
                        Guid = reader.ReadString();
                        break;
                    case (int)StdExtVariableProperty.HelpExt:
                        HelpExt = reader.ReadInteger();
                        break;
                    case (int)StdExtVariableProperty.HelpLink:
                        HelpLink = reader.ReadString();
                        break;
                    case (int)StdExtVariableProperty.Num:
                        // The record's own StreamIn has no keyword for VariableType, so this
                        // assignment is the only place a record gets its kind.
                        var numRecord = new StdExtVariableRecord();
                        numRecord.VariableType = "Num";
                        // The record reads its nested keywords from the same reader before control
                        // comes back to this loop.
                        numRecord.StreamIn(reader);
                        // Records of all five kinds share one list in stream order. Use
                        // VariableType to tell them apart.
                        StdExtVariableRecordCollection.Add(numRecord);
                        break;
                    case (int)StdExtVariableProperty.Cmb:
                        var cmbRecord = new StdExtVariableRecord();
                        cmbRecord.VariableType = "Cmb";
                        cmbRecord.StreamIn(reader);
                        StdExtVariableRecordCollection.Add(cmbRecord);
                        break;
                    case (int)StdExtVariableProperty.Fmla:
                        var fmlaRecord = new StdExtVariableRecord();
                        fmlaRecord.VariableType = "Fmla";
                        fmlaRecord.StreamIn(reader);
                        StdExtVariableRecordCollection.Add(fmlaRecord);
                        break;
                    case (int)StdExtVariableProperty.Chk:
                        var chkRecord = new StdExtVariableRecord();
                        chkRecord.VariableType = "Chk";
                        chkRecord.StreamIn(reader);
                        StdExtVariableRecordCollection.Add(chkRecord);
                        break;
                    case (int)StdExtVariableProperty.Txt:
                        var txtRecord = new StdExtVariableRecord();
                        txtRecord.VariableType = "Txt";
                        txtRecord.StreamIn(reader);
                        StdExtVariableRecordCollection.Add(txtRecord);
                        break;
                    default:
                        // Skipping moves the reader past a keyword's content that this class does
                        // not model, so the next MoveNext lands on the following keyword.
                        reader.SkipObject();
                        break;
                }
            }
        }

        public void StreamOut(RStrmOut writer)
        {
        }

        /// <summary>
        /// Each keyword's text is the enum member's name via ToString, so renaming a member changes
        /// which stream keyword is recognised. The order of entries here does not affect the ids,
        /// which come from the enum values.
        /// </summary>
        private static RKwdMap StdExtVariableKeywordArray = new RKwdMap(new RKwd[]
                                                    {
                                                        new RKwd( (int) StdExtVariableProperty.UomLn, StdExtVariableProperty.UomLn.ToString()),
                                                        new RKwd( (int) StdExtVariableProperty.CalcByGrp, StdExtVariableProperty.CalcByGrp.ToString()),
                                                        new RKwd( (int) StdExtVariableProperty.Guid, StdExtVariableProperty.Guid.ToString()),
                                                        new RKwd( (int) StdExtVariableProperty.HelpExt, StdExtVariableProperty.HelpExt.ToString()),
                                                        new RKwd( (int) StdExtVariableProperty.Num, StdExtVariableProperty.Num.ToString()),
                                                        new RKwd( (int) StdExtVariableProperty.Fmla, StdExtVariableProperty.Fmla.ToString()),
                                                        new RKwd( (int) StdExtVariableProperty.Chk, StdExtVariableProperty.Chk.ToString()),
                                                        new RKwd( (int) StdExtVariableProperty.Cmb, StdExtVariableProperty.Cmb.ToString()),
                                                        new RKwd( (int) StdExtVariableProperty.HelpLink, StdExtVariableProperty.HelpLink.ToString()),
                                                        new RKwd( (int) StdExtVariableProperty.Txt, StdExtVariableProperty.Txt.ToString())
                                                    });

        /// <summary>
        /// Members get implicit values 0 to 9 in declaration order. Inserting one renumbers those
        /// after it, which is harmless only while every use goes through the enum and not raw
        /// numbers.
        /// </summary>
        private enum StdExtVariableProperty
        {
            UomLn,
            CalcByGrp,
            Guid,
            HelpExt,
            Num,
            Fmla,
            Chk,
            Cmb,
            HelpLink,
            Txt
        }

    }
    #endregion StdExt

    #region StdExtVariableRecord
    /// <summary>
    /// One variable definition of any of the five kinds. A single StreamIn reads every field,
    /// whichever kind the record is, so which fields are filled depends only on the keywords in the
    /// stream.
    /// </summary>
    public class StdExtVariableRecord : IRStreamable
    {
        public StdExtVariableRecord()
        {
            // Starts empty so that Row keywords can be added directly. A record with no rows has
            // an empty list, not null.
            CmbRowCollection = new List<CmbRow>();
        }
        /// <summary>
        /// Set by StdExtVariable.StreamIn to one of "Num", "Cmb", "Fmla", "Chk" or "Txt" before the
        /// record reads itself.
        /// </summary>
        public string VariableType { get; set; }
        public string Desc { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The nullable integers stay null when their keyword is absent, so callers can tell
        /// "missing" from 0. Req is a plain integer and reads as 0 when missing.
        /// </summary>
        public Int32? Hide { get; set; }
        public Int32? HideUnused { get; set; }
        public Int32? ClrHide { get; set; }
        public Int32 Req { get; set; }
        public string Uom { get; set; }
        public string MPTko { get; set; }
        public Int32? QtyTxt { get; set; }
        public string Notes { get; set; }
        public Int32? ProjDflt { get; set; }
        public Int32? LCol { get; set; }
        public Int32? LColTot { get; set; }
        public string Zone { get; set; }

        public Int32? IncrementKey { get; set; }


        /// <summary>
        /// Dflt, Min and Max stay as the raw strings from the stream. Nothing here parses them, so
        /// any numeric use must convert them itself.
        /// </summary>
        public string Dflt { get; set; }
        public Int32? Dec { get; set; }
        public string Min { get; set; }
        public string Max { get; set; }
        public Int32? Incr { get; set; }

        public string Fmla { get; set; }

        public List<CmbRow> CmbRowCollection { get; set; }

        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                // Same lookup pattern as the parent class, using this record's own keyword table.
                int keywordId = reader.GetPropertyId(StdExtVariableRecordKeywordArray);

                switch (keywordId)
                {
                    case (int)StdExtVariableRecordProperty.Desc:
                        Desc = reader.ReadString();
                        break;
                    case (int)StdExtVariableRecordProperty.Name:
                        Name = reader.ReadString();
                        break;
                    case (int)StdExtVariableRecordProperty.Hide:
                        // A present keyword always stores a value, even 0, which is what separates
                        // it from an absent one.
                        Hide = reader.ReadInteger();
                        break;
                    case (int)StdExtVariableRecordProperty.HideUnused:
                        HideUnused = reader.ReadInteger();
                        break;
                    case (int)StdExtVariableRecordProperty.ClrHide:
                        ClrHide = reader.ReadInteger();
                        break;
                    case (int)StdExtVariableRecordProperty.Req:
                        Req = reader.ReadInteger();
                        break;
                    case (int)StdExtVariableRecordProperty.Uom:
                        Uom = reader.ReadString();
                        break;
                    case (int)StdExtVariableRecordProperty.MPTko:
                        MPTko = reader.ReadString();
                        break;
                    case (int)StdExtVariableRecordProperty.QtyTxt:
                        QtyTxt = reader.ReadInteger();
                        break;
                    case (int)StdExtVariableRecordProperty.Notes:
                        Notes = reader.ReadString();
                        break;
                    case (int)StdExtVariableRecordProperty.ProjDflt:
                        ProjDflt = reader.ReadInteger();
                        break;
                    case (int)StdExtVariableRecordProperty.LCol:
                        LCol = reader.ReadInteger();
                        break;
                    case (int)StdExtVariableRecordProperty.LColTot:
                        LColTot = reader.ReadInteger();
                        break;
                    case (int)StdExtVariableRecordProperty.Zone:
                        Zone = reader.ReadString();
                        break;
                    case (int)StdExtVariableRecordProperty.Dec:
                        Dec = reader.ReadInteger();
                        break;
                    case (int)StdExtVariableRecordProperty.Fmla:
                        Fmla = reader.ReadString();
                        break;
                    case (int)StdExtVariableRecordProperty.Dflt:
                        // A repeated scalar keyword overwrites the earlier value, so the last
                        // occurrence in the record wins.
                        Dflt = reader.ReadString();
                        break;
                    case (int)StdExtVariableRecordProperty.Min:
                        Min = reader.ReadString();
                        break;
                    case (int)StdExtVariableRecordProperty.Max:
                        Max = reader.ReadString();
                        break;
                    case (int)StdExtVariableRecordProperty.Incr:
                        Incr = reader.ReadInteger();
                        break;
                    case (int)StdExtVariableRecordProperty.Row:
                        // Each Row keyword adds one CmbRow in stream order. Duplicates are kept as
                        // separate rows.
                        var row = new CmbRow();
                        row.StreamIn(reader);
                        CmbRowCollection.Add(row);
                        break;
                    default:
                        // Any keyword without a case, including ones the table doesn't know, is
                        // skipped so the loop can continue.
                        reader.SkipObject();
                        break;
                }
            }
        }

        public void StreamOut(RStrmOut writer)
        {
        }

        /// <summary>
        /// Twenty-one keywords, one per enum member. Row is the only one that starts a nested
        /// object.
        /// </summary>
        private static RKwdMap StdExtVariableRecordKeywordArray = new RKwdMap(new RKwd[]
                                                    {
                                                        new RKwd( (int) StdExtVariableRecordProperty.Desc, StdExtVariableRecordProperty.Desc.ToString()),
                                                        new RKwd( (int) StdExtVariableRecordProperty.Name, StdExtVariableRecordProperty.Name.ToString()),
                                                        new RKwd( (int) StdExtVariableRecordProperty.Hide, StdExtVariableRecordProperty.Hide.ToString()),
                                                        new RKwd( (int) StdExtVariableRecordProperty.HideUnused, StdExtVariableRecordProperty.HideUnused.ToString()),
                                                        new RKwd( (int) StdExtVariableRecordProperty.ClrHide, StdExtVariableRecordProperty.ClrHide.ToString()),
                                                        new RKwd( (int) StdExtVariableRecordProperty.Req, StdExtVariableRecordProperty.Req.ToString()),
                                                        new RKwd( (int) StdExtVariableRecordProperty.Uom, StdExtVariableRecordProperty.Uom.ToString()),
                                                        new RKwd( (int) StdExtVariableRecordProperty.MPTko, StdExtVariableRecordProperty.MPTko.ToString()),
                                                        new RKwd( (int) StdExtVariableRecordProperty.QtyTxt, StdExtVariableRecordProperty.QtyTxt.ToString()),
                                                        new RKwd( (int) StdExtVariableRecordProperty.Notes, StdExtVariableRecordProperty.Notes.ToString()),
                                                        new RKwd( (int) StdExtVariableRecordProperty.ProjDflt, StdExtVariableRecordProperty.ProjDflt.ToString()),
                                                        new RKwd( (int) StdExtVariableRecordProperty.LCol, StdExtVariableRecordProperty.LCol.ToString()),
                                                        new RKwd( (int) StdExtVariableRecordProperty.LColTot, StdExtVariableRecordProperty.LColTot.ToString()),
                                                        new RKwd( (int) StdExtVariableRecordProperty.Zone, StdExtVariableRecordProperty.Zone.ToString()),
                                                        new RKwd( (int) StdExtVariableRecordProperty.Dec, StdExtVariableRecordProperty.Dec.ToString()),
                                                        new RKwd( (int) StdExtVariableRecordProperty.Fmla, StdExtVariableRecordProperty.Fmla.ToString()),
                                                        new RKwd( (int) StdExtVariableRecordProperty.Row, StdExtVariableRecordProperty.Row.ToString()),
                                                        new RKwd( (int) StdExtVariableRecordProperty.Dflt, StdExtVariableRecordProperty.Dflt.ToString()),
                                                        new RKwd( (int) StdExtVariableRecordProperty.Min, StdExtVariableRecordProperty.Min.ToString()),
                                                        new RKwd( (int) StdExtVariableRecordProperty.Max, StdExtVariableRecordProperty.Max.ToString()),
                                                        new RKwd( (int) StdExtVariableRecordProperty.Incr, StdExtVariableRecordProperty.Incr.ToString())
                                                    });

        private enum StdExtVariableRecordProperty
        {
            Desc,
            Name,
            Hide,
            HideUnused,
            ClrHide,
            Req,
            Uom,
            MPTko,
            QtyTxt,
            Notes,
            ProjDflt,
            LCol,
            LColTot,
            Zone,
            Dec,
            Fmla,
            Row,
            Dflt,
            Min,
            Max,
            Incr
        }
        #endregion  StdExtVariableRecord
    }
    #endregion Extvar

    #region CmbRow
    /// <summary>
    /// A value/description pair for a combo-style record. It reads keywords the same way as the
    /// other classes, but it isn't declared as IRStreamable.
    /// </summary>
    public class CmbRow
    {
        public string Val { get; set; }

        public string Desc { get; set; }

        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                // Only Desc and Val are recognised. Anything else inside a row is skipped.
                int keywordId = reader.GetPropertyId(CmbRowArray);

                switch (keywordId)
                {
                    case (int)CmbRowProperty.Desc:
                        Desc = reader.ReadString();
                        break;
                    case (int)CmbRowProperty.Val:
                        // If a row repeats Val, the last one wins. A row with no Val keyword
                        // leaves Val null.
                        Val = reader.ReadString();
                        break;
                    default:
                        reader.SkipObject();
                        break;
                }
            }
        }

        public void StreamOut(RStrmOut writer)
        {
        }

        private static RKwdMap CmbRowArray = new RKwdMap(new RKwd[]
                                                    {
                                                        new RKwd( (int) CmbRowProperty.Desc, CmbRowProperty.Desc.ToString()),
                                                        new RKwd( (int) CmbRowProperty.Val, CmbRowProperty.Val.ToString()),
                                                    });

        private enum CmbRowProperty
        {
            Desc,
            Val
        }
    }
    #endregion CmbRow

    #region Vart
    #region TraceCollection
    /// <summary>
    /// Top of the trace model. Each TraceAll keyword becomes one StandardTrace, numbered in stream
    /// order.
    /// </summary>
    public class TraceCollection : IRStreamable
    {
        public TraceCollection()
        {
            Items = new List<StandardTrace>();
        }

        public List<StandardTrace> Items { get; set; }

        public void StreamIn(RStrmIn reader)
        {
            // The counter is local, so numbering restarts at 1 on every call. Reading a second
            // stream into the same instance appends items whose TraceId values repeat the earlier
            // ones.
            int count = 0;
            while (reader.MoveNext())
            {
                int keywordId = reader.GetPropertyId(TraceCollectionKeywordArray);

                // Only TraceAll creates an item. Other keywords are skipped and don't use up a
                // number.
                if (keywordId == (int)TraceCollectionProperty.TraceAll)
                {
                    var trace = new StandardTrace();
                    trace.StreamIn(reader);
                    // The id is assigned after the trace has read itself, using pre-increment, so
                    // ids start at 1: the third TraceAll entry gets TraceId 3. If trace.StreamIn
                    // throws, the item is not added and the exception leaves this method.
                    trace.TraceId = ++count;
                    Items.Add(trace);
                }
                else
                {
                    reader.SkipObject();
                }
            }
        }

        public void StreamOut(RStrmOut writer)
        {
        }

        private static RKwdMap TraceCollectionKeywordArray = new RKwdMap(new RKwd[]
                                                    {
                                                        new RKwd( (int) TraceCollectionProperty.TraceAll, TraceCollectionProperty.TraceAll.ToString())
                                                    });

        private enum TraceCollectionProperty
        {
            TraceAll
        }
    }
    #endregion TraceCollection

    #region StandardTrace
    /// <summary>
    /// One trace's display and quantity settings. Most values are unpacked from a single
    /// comma-separated Text keyword. Help, Unit and DataType1 come from their own keywords.
    /// </summary>
    public class StandardTrace : IRStreamable
    {
        public StandardTrace()
        {
            ExtensionVariableCollection = new List<ExtensionVariable>();
        }

        /// <summary>
        /// Not read from the stream. TraceCollection assigns it after StreamIn returns.
        /// </summary>
        public int TraceId { get; set; }

        public StdExt StdExt { get; set; }
        public List<ExtensionVariable> ExtensionVariableCollection { get; set; }
        public string Name { get; set; }
        public string ExtensionId { get; set; }
        public Int32 DataType { get; set; }
        public string Help { get; set; }
        public string Unit { get; set; }
        public string DataType1 { get; set; }
        /// <summary>
        /// The style ids and transparencies stay null when their Text field is empty, holds the
        /// excluded value, or lies past the point where parsing stopped.
        /// </summary>
        public int? PointStyleId { get; set; }
        public string PointHexColor { get; set; }
        public int? FillStyleId { get; set; }
        public string FillHexColor { get; set; }
        public int? LineStyleId { get; set; }
        public string LineHexColor { get; set; }
        public int? PointTransparency { get; set; }
        public int? LineTransparency { get; set; }
        public int? FillTransparency { get; set; }
        public int? LineWidth { get; set; }
        public int? PointSize { get; set; }
        /// <summary>
        /// The flags default to false, and an empty Text field leaves them unchanged.
        /// </summary>
        public bool LineClose { get; set; }
        public bool DisplayNegativeAreaWarning { get; set; }
        public bool ShowAreaQuantity { get; set; }
        public bool ShowPerimeterQuantity { get; set; }
        public bool ShowCountQuantity { get; set; }
        public bool ShowLengthQuantity { get; set; }

        public string ExtensionName { get; set; }

        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                int keywordId = reader.GetPropertyId(StandardTraceKeywordArray);

                switch (keywordId)
                {
                    // A second Text keyword always overwrites DataType, Name, ExtensionId and the
                    // three colour strings. Fields guarded by empty checks keep the earlier values
                    // wherever the new record leaves them empty.
                    case (int)StandardTraceProperty.Text:
                        // Split does no quoting, so a comma inside any value moves every later
                        // field to a different index.
                        string[] fields = reader.ReadString().Split(',');

                        // This is parsed outside the try block, so a non-numeric first field, or
                        // one outside the Int16 range, throws out of StreamIn instead of being
                        // swallowed.
                        DataType = Convert.ToInt16(fields[0].ToString());
                        int offset = 0;
                        // For data type 5, every index from 1 onward moves up by one. Name is then
                        // fields[12] and ExtensionId fields[15], instead of 11 and 14.
                        if (DataType == 5)
                            offset = 1;
                        // These two reads are also outside the try block. A Text value with fewer
                        // than 15 fields (16 for type 5) throws IndexOutOfRangeException out of
                        // StreamIn.
                        Name = fields[11 + offset].ToString();
                        ExtensionId = fields[14 + offset].ToString();
                        // Any failure in this block stops the rest of the record from being read,
                        // and the error is swallowed. Fields assigned before the failure keep
                        // their values, so the order of these reads decides what survives a short
                        // or malformed record. Reading every field needs 34 entries (35 for type
                        // 5), because the highest index used is 33 + offset.
                        try
                        {
                            string v;
                            // An empty value or "0" leaves PointStyleId as it was, which is null
                            // on a new trace. Any other text is parsed, and non-numeric text jumps
                            // to the catch, so no later field is read.
                            v = fields[1 + offset].ToString();
                            if (!string.IsNullOrEmpty(v) && v != "0")
                                PointStyleId = Convert.ToInt32(v);
                            v = fields[8 + offset].ToString();
                            if (!string.IsNullOrEmpty(v) && v != "0")
                                FillStyleId = Convert.ToInt32(v);

                            // Here "5", not "0", is the value that leaves LineStyleId unset, so a
                            // "0" in this field is stored as style 0.
                            v = fields[4 + offset].ToString();
                            if (!string.IsNullOrEmpty(v) && v != "5")
                                LineStyleId = Convert.ToInt32(v);

                            // The colours are copied as raw text with no checks, so an empty field
                            // stores an empty string rather than null.
                            v = fields[6 + offset].ToString();
                            LineHexColor = v;
                            v = fields[10 + offset].ToString();
                            FillHexColor = v;
                            v = fields[2 + offset].ToString();
                            PointHexColor = v;

                            v = fields[19 + offset].ToString();
                            if (!string.IsNullOrEmpty(v))
                            {
                                // Scales a 0–255 value to a percentage, rounds it, and negates it.
                                // For example, 128 gives 128*100/255 = 50.196, which rounds to 50
                                // and is stored as -50. 255 gives -100 and 0 gives 0. Nothing
                                // clamps the input, so 300 would give -118.
                                PointTransparency = Convert.ToInt32(Math.Round((Convert.ToInt32(v) * 100.0000) / 255)) * -1;
                            }
                            v = fields[18 + offset].ToString();
                            if (!string.IsNullOrEmpty(v))
                            {
                                // Same scaling as the point value: 51 becomes 20 and is stored as
                                // -20.
                                LineTransparency = Convert.ToInt32(Math.Round(((Convert.ToInt32(v)) * 100.0000) / 255)) * -1;
                            }
                            v = fields[17 + offset].ToString();
                            if (!string.IsNullOrEmpty(v))

                            { FillTransparency = Convert.ToInt32(Math.Round(((Convert.ToInt32(v)) * 100.0000) / 255)) * -1; }
                            // Width and size are stored as parsed, with no scaling.
                            v = fields[5 + offset].ToString();
                            if (!string.IsNullOrEmpty(v))
                                LineWidth = Convert.ToInt32(v);
                            v = fields[20 + offset].ToString();
                            if (!string.IsNullOrEmpty(v))
                                PointSize = Convert.ToInt32(v);
                            // Only the exact text "1" gives true. Values such as "true" or "2"
                            // give false.
                            v = fields[7 + offset].ToString();
                            if (!string.IsNullOrEmpty(v))
                                LineClose = v == "1";
                            // Only the exact text "WY" sets this to true. Any other non-empty text
                            // sets it to false.
                            v = fields[9 + offset].ToString();
                            if (!string.IsNullOrEmpty(v))
                                DisplayNegativeAreaWarning = v == "WY";


                            // The quantity flags are not stored in property order. Field 30 is
                            // area, 31 is count, 32 is length and 33 is perimeter, each plus offset.
                            v = fields[30 + offset].ToString();
                            if (!string.IsNullOrEmpty(v))
                                ShowAreaQuantity = v == "1";

                            v = fields[31 + offset].ToString();
                            if (!string.IsNullOrEmpty(v))
                                ShowCountQuantity = v == "1";

                            v = fields[33 + offset].ToString();
                            if (!string.IsNullOrEmpty(v))
                                ShowPerimeterQuantity = v == "1";



                            // This is read last even though its index is lower than the perimeter
                            // field's. With 33 entries and no offset, the perimeter read throws
                            // first, so ShowLengthQuantity stays false even though its field
                            // exists.
                            v = fields[32 + offset].ToString();
                            if (!string.IsNullOrEmpty(v))
                                ShowLengthQuantity = v == "1";
                        }
                        catch
                        {
                        }

                        break;
                    case (int)StandardTraceProperty.Help:
                        // Help, Unit and DataType1 don't depend on Text, so their position in the
                        // stream doesn't matter.
                        Help = reader.ReadString();
                        break;
                    case (int)StandardTraceProperty.Unit:
                        Unit = reader.ReadString();
                        break;
                    case (int)StandardTraceProperty.DataType1:
                        DataType1 = reader.ReadString();
                        break;
                    default:
                        reader.SkipObject();
                        break;
                }
            }
        }

        public void StreamOut(RStrmOut writer)
        {
        }

        /// <summary>
        /// Only these four keywords are recognised. Anything else inside a trace is skipped by the
        /// default case.
        /// </summary>
        private static RKwdMap StandardTraceKeywordArray = new RKwdMap(new RKwd[]
                                                {
                                                    new RKwd( (int) StandardTraceProperty.Text, StandardTraceProperty.Text.ToString()),
                                                    new RKwd( (int) StandardTraceProperty.Help, StandardTraceProperty.Help.ToString()),
                                                    new RKwd( (int) StandardTraceProperty.Unit, StandardTraceProperty.Unit.ToString()),
                                                    new RKwd( (int) StandardTraceProperty.DataType1, StandardTraceProperty.DataType1.ToString())
                                                });

        private enum StandardTraceProperty
        {
            Text,
            Help,
            Unit,
            DataType1
        }
    }
    #endregion StandardTrace

    #region TsxTraceInfo
    /// <summary>
    /// Adds trace validation rules on top of DimensionTraceInfo, which supplies Level, DataType,
    /// the style, colour and size values, and StatusId.
    /// </summary>
    public class TsxTraceInfo : DimensionTraceInfo
    {
        /// <summary>
        /// Passes all three arguments straight to the base class and adds no state of its own.
        /// </summary>
        public TsxTraceInfo(string databaseId, string traceName, string extensionName) : base(databaseId, traceName, extensionName)
        {
        }

        /// <summary>
        /// The rules apply only at Level 0, and any other level counts as valid without checks. It
        /// returns false at the first failing rule, so it doesn't say which rule failed;
        /// SelfValidate lists them all.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                if (Level == 0)
                {

                    if (!DataType.HasValue)
                    {
                        return false;
                    }
                    if (!DimensionQuantityRefId.HasValue)
                    {
                        return false;
                    }
                    if (string.IsNullOrEmpty(FullDescription))
                    {
                        return false;
                    }
                    if (DataType.HasValue)
                    {


                        // At least one of the three styles must be set. Each style that is set
                        // then needs its own values: point needs colour, size and transparency;
                        // line needs colour, width and transparency; fill needs only colour and
                        // transparency.
                        if (PointStyle == null && LineStyle == null && FillStyle == null)
                        {

                            return false;
                        }
                        if (PointStyle != null)
                        {
                            if (!PointColor.HasValue)
                            {
                                return false;
                            }
                            if (!PointSize.HasValue)
                            {
                                return false;
                            }
                            if (!PointTransparency.HasValue)
                            {
                                return false;
                            }
                        }

                        // For example, a trace with only LineStyle, LineColor and LineWidth set
                        // fails here because LineTransparency is null.
                        if (LineStyle != null)
                        {
                            if (!LineColor.HasValue)
                            {
                                return false;
                            }
                            if (!LineWidth.HasValue)
                            {
                                return false;
                            }
                            if (!LineTransparency.HasValue)
                            {
                                return false;
                            }
                        }

                        if (FillStyle != null)
                        {
                            if (!FillColor.HasValue)
                            {
                                return false;
                            }
                            if (!FillTransparency.HasValue)
                            {
                                return false;
                            }
                        }

                        // Any() comes from LINQ. An empty collection fails the same way as null.
                        if (ShowQuantityOptions == null || !ShowQuantityOptions.Any())
                            return false;
                    }
                }
                // Reached for any non-zero Level, or when every level-0 rule holds.
                return true;
            }
        }

        /// <summary>
        /// Applies the same rules as IsValid but keeps going, adding one failure per problem and
        /// keyed by property name. For a non-zero Level it returns a result with no failures, which
        /// FluentValidation reports as valid.
        /// </summary>
        public override FluentValidation.Results.ValidationResult SelfValidate()
        {
            if (Level != 0)
            {
                return new FluentValidation.Results.ValidationResult();
            }

            // Failures are collected in check order. That order is the order in which they appear
            // in the returned result.
            List<FluentValidation.Results.ValidationFailure> errors = new List<FluentValidation.Results.ValidationFailure>();

            if (!DataType.HasValue)
            {
                errors.Add(new FluentValidation.Results.ValidationFailure("DataType", "Please enter a value"));
            }
            if (!DimensionQuantityRefId.HasValue)
            {
                errors.Add(new FluentValidation.Results.ValidationFailure("DimensionQuantityRefId", "Please enter a value"));
            }
            if (string.IsNullOrEmpty(FullDescription))
            {
                errors.Add(new FluentValidation.Results.ValidationFailure("FullDescription", "Please enter description"));
            }
            // When DataType is missing, the style and quantity-option checks are skipped, so at
            // most three failures are reported. Supplying DataType can then reveal new ones.
            if (DataType.HasValue)
            {


                // With no style at all, three failures are added, one per style property.
                // Otherwise only the styles that are set have their values checked.
                if (PointStyle == null && LineStyle == null && FillStyle == null)
                {
                    errors.Add(new FluentValidation.Results.ValidationFailure("PointStyle", "Please enter a value"));
                    errors.Add(new FluentValidation.Results.ValidationFailure("LineStyle", "Please enter a value"));
                    errors.Add(new FluentValidation.Results.ValidationFailure("FillStyle", "Please enter a value"));
                }
                else
                {
                    if (PointStyle != null)
                    {
                        if (!PointColor.HasValue)
                        {
                            errors.Add(new FluentValidation.Results.ValidationFailure("PointColor", "Please enter a value"));
                        }
                        if (!PointSize.HasValue)
                        {
                            errors.Add(new FluentValidation.Results.ValidationFailure("PointSize", "Please enter a value"));
                        }
                        if (!PointTransparency.HasValue)
                        {
                            errors.Add(new FluentValidation.Results.ValidationFailure("PointTransparency", "Please enter a value"));
                        }
                    }

                    if (LineStyle != null)
                    {
                        if (!LineColor.HasValue)
                        {
                            errors.Add(new FluentValidation.Results.ValidationFailure("LineColor", "Please enter a value"));
                        }
                        if (!LineWidth.HasValue)
                        {
                            errors.Add(new FluentValidation.Results.ValidationFailure("LineWidth", "Please enter a value"));
                        }
                        if (!LineTransparency.HasValue)
                        {
                            errors.Add(new FluentValidation.Results.ValidationFailure("LineTransparency", "Please enter a value"));
                        }
                    }

                    if (FillStyle != null)
                    {
                        if (!FillColor.HasValue)
                        {
                            errors.Add(new FluentValidation.Results.ValidationFailure("FillColor", "Please enter a value"));
                        }
                        if (FillStyle == null)
                        {
                            errors.Add(new FluentValidation.Results.ValidationFailure("FillStyle", "Please enter a value"));
                        }
                        if (!FillTransparency.HasValue)
                        {
                            errors.Add(new FluentValidation.Results.ValidationFailure("FillTransparency", "Please enter a value"));
                        }
                    }
                }
                // This check is inside the DataType block, so it matches IsValid, which never
                // reaches its own quantity check without a DataType.
                if (ShowQuantityOptions == null || !ShowQuantityOptions.Any())
                    errors.Add(new FluentValidation.Results.ValidationFailure("ShowQuantityOptions", "Please enter a value"));

            }
            // An empty list produces a result whose IsValid is true.
            return new FluentValidation.Results.ValidationResult(errors);
        }

        /// <summary>
        /// Status comes from IsValid, not SelfValidate, so the status and the failure list agree
        /// only while the two rule sets match. Any non-zero Level always ends as Pass.
        /// </summary>
        public override void UpdateStatus()
        {
            if (IsValid)
            {
                // StatusId is set only when this method runs. It reflects the property values at
                // the moment of the call.
                StatusId = (int)DimensionTraceInfo.Status.Pass;
            }
            else
            {
                StatusId = (int)DimensionTraceInfo.Status.Fail;
            }
        }
    }
    #endregion TsxTraceInfo
    #endregion Vart
}
