/*
 * Connects the host's takeoff framework to an external takeoff application through a COM object
 * (ETkoObject) that is created fresh for most calls and released afterwards. Load is the central
 * converter: it reads the object's current measurement and turns it into a TakeoffObject with
 * validity, defaults and a list of quantity variables. The clipboard, drag-drop, grab-message and
 * unused-measurement paths each position the COM object on a measurement first and then call Load.
 * _projectId is set by loading, project selection, IsProjectExisting and import, and StreamOut
 * persists it. Snapshot export and import move whole projects, and version checks gate several
 * features.
 */
namespace renlaVio.Bridge.CorrenlaVio;

using Domain;
using System;
using renlaVio.Bridge.Infrastructure.Logging;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.IO;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Text;
using renlaVio.Bridge.Infrastructure.Settings;
using renlaVio.Bridge.TakeoffInterface;
using System.IO.Compression;
using ETkoInfc;
using CommonServiceLocator;
using Microsoft.Win32;

[ExportTakeoffEngine("renlaVio", "renlaVio Dimension")]
public class RenlaVioProjectContext : TakeoffProjectContext
{
    private string _projectId;
    /// <summary>
    /// Each *_DESC constant is the human-readable description paired with the variable name below
    /// it when Load builds a TakeoffVariable.
    /// </summary>
    private const string NUMBER_OF_POINTS_DESC = "Number of points";
    private const string LENGTH_OF_MEASUREMENT_DESC = "Length of measurement";
    private const string PERIMETER_OF_MEASUREMENT_DESC = "Perimeter of measurement";
    private const string AREA_OF_MEASUREMENT_DESC = "Area of measurement";

    /// <summary>
    /// Variable names under which Load publishes the built-in quantities and text fields; the
    /// default-quantity switch in Load reuses the four quantity names, so renaming one changes both
    /// places.
    /// </summary>
    private const string NUMBER_OF_POINTS = "Count";
    private const string LENGTH_OF_MEASUREMENT = "Length";
    private const string PERIMETER_OF_MEASUREMENT = "Perimeter";
    private const string AREA_OF_MEASUREMENT = "Area";
    private const string MEASUREMENT_DESC = "Measurement description";
    private const string DESC = "Description";
    private const string MEASUREMENT_TYPE = "MeasurementType";
    private const string MEASUREMENT_TYPE_DESC = "Measurement type";
    private const string DRAWING_DESC = "DrawingDescription";
    private const string DRAWING_DESC_DESC = "Drawing description";
    private const string BID_CODE = "BidCode";
    private const string BID_CODE_DESC = "Bid code";
    private const string CREATED_BY = "Created by";
    private const string CREATED_BY_DESC = "Created by";

    /// <summary>
    /// Boolean extended values arrive as the rounded strings "0" or "1"; these constants map them
    /// to the Yes/No display text.
    /// </summary>
    private const string ONE_QUANTITY = "1";
    private const string YES_QUANTITY = "Yes";
    private const string NO_QUANTITY = "No";

    /// <summary>
    /// Trace descriptions reserved by the takeoff application, kept in lower case because callers
    /// lower-case the trace description before looking it up here.
    /// </summary>
    private List<string> _defaultTraceCollection = new List<string>() { "area", "length", "perimeter", "count" };

    /// <summary>
    /// Returning true tells the framework to skip variables on takeoff objects that are not in use,
    /// which pairs with the unused-object scans below loading objects without variables.
    /// </summary>
    public override bool IgnorrenlaVioVariableFromUnusedTakeoffObjects()
    {
        return true;
    }
    /// <summary>
    /// Creates a COM object only to read its version string.
    /// </summary>
    public override string GetVersion()
    {
        return this.GetEtkoObj().GetVersion();
    }

    /// <summary>
    /// Converts the measurement the COM object currently points at into a TakeoffObject, so a
    /// caller must first position it with LoadFromGuid, UnusedTkoLoad or MultiDropLoad. When
    /// loadVariables is false only identity, validity, creator and drawing description are filled
    /// and the variable list is empty. Otherwise it adds four built-in quantities, extended values,
    /// five text fields and breakdown values in that order, then works out the default quantity.
    /// </summary>
    private TakeoffObject Load(ETkoObject renlaVioObject, bool loadVariables = true)
    {
        string traceDescription;
        string description;
        string originalDescription = null;
        // Every load overwrites the context's project id with the measurement's project, so the
        // value StreamOut writes follows the last measurement loaded.
        this._projectId = renlaVioObject.GuidProjGet();

        string guidTkoDesc = renlaVioObject.TraceDescGet();
        // Equality ignores case, so trace "Wall" with description "wall" gives "Wall", while
        // description "North" gives "Wall - North" and keeps "North" as the original description.
        if (string.Equals(guidTkoDesc, renlaVioObject.DescGet(), StringComparison.InvariantCultureIgnoreCase))
        {
            description = guidTkoDesc;
        }
        else
        {
            originalDescription = renlaVioObject.DescGet();
            description = string.Format("{0} - {1}", guidTkoDesc, originalDescription);
        }

        // The COM validity check returns 1 for valid and fills traceDescription with its reason
        // otherwise; the same variable later carries this method's own error text into ErrorInfo.
        bool valid = renlaVioObject.IsValid(out traceDescription) == 1;
        if (valid)
        {
            if (string.IsNullOrEmpty(description))
            {
                valid = false;
                traceDescription = "The description field cannot be empty.";
            }

            // This check runs after the empty-description check, so a reserved trace name
            // overwrites the empty-description message when both apply.
            if (this._defaultTraceCollection.Contains(guidTkoDesc.ToLower()))
            {
                valid = false;
                traceDescription = "The reserved Trace Descriptions (Area, Length, Perimeter, Count) cannot be used in Bridge Takeoff.\nBridge Takeoff requires unique Trace descriptions since it will create reusable mappings specific to the Trace.";
            }
        }
        else
        {
            // Wraps the COM reason with the combined description and two line breaks, e.g. "The
            // measurement 'Wall - North' is not valid." followed by a blank line and the reason.
            traceDescription = string.Format("The measurement '{0}' is not valid.{1}{2}{3}",
                description, Environment.NewLine, Environment.NewLine, traceDescription);
        }

        // The type id passed here is the trace description, which is what the reserved-name check
        // in ReadGrabTkoQuantityResponse reads back as TypeId.
        var takeoffObject = new TakeoffObject(renlaVioObject.GuidQtyGet(), renlaVioObject.GuidProjGet(), renlaVioObject.DescProjGet(), renlaVioObject.TraceDescGet(), description)
        {
            IsValid = valid,
            ErrorInfo = traceDescription
        };
        // The creator is trimmed here, but the user filters in GetAllUnusedTakeoffObjects compare
        // the raw CreatedByGet value.
        takeoffObject.CreatedBy = renlaVioObject.CreatedByGet()?.Trim();
        takeoffObject.OriginalDescription = originalDescription;
        string drawingDescription = !string.IsNullOrEmpty(renlaVioObject.DwgDescGet())
           ? renlaVioObject.DwgDescGet().Trim()
           : string.Empty;
        takeoffObject.DrawingDescription = drawingDescription;

        List<TakeoffVariable> takeoffVariableCollection = new List<TakeoffVariable>();
        // The unused-object scans take this early exit, so their objects carry no quantities and
        // no default-quantity data.
        if (!loadVariables)
        {
            takeoffObject.TakeoffVariableCollection = takeoffVariableCollection;
            return takeoffObject;
        }

        // The count is published with the fixed unit "Ea", the same unit the default-quantity
        // switch assigns to Count.
        long numberOfPoints = renlaVioObject.CountGet();

        takeoffVariableCollection.Add(new TakeoffVariable(NUMBER_OF_POINTS,
            numberOfPoints.ToString(CultureInfo.InvariantCulture), NUMBER_OF_POINTS_DESC,
            "Ea"));

        // Length, perimeter and area are rounded to three decimals with midpoint values away from
        // zero and formatted invariantly, e.g. 12.3456 becomes "12.346" whatever the machine's
        // culture. Area takes its unit from UomNameAreaGet, while length and perimeter share
        // UomNameGet.
        takeoffVariableCollection.Add(new TakeoffVariable(LENGTH_OF_MEASUREMENT,
            Math.Round(renlaVioObject.LengthGet(), 3, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture), LENGTH_OF_MEASUREMENT_DESC,
            renlaVioObject.UomNameGet()));

        takeoffVariableCollection.Add(new TakeoffVariable(PERIMETER_OF_MEASUREMENT,
            Math.Round(renlaVioObject.PerimeterGet(), 3, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture), PERIMETER_OF_MEASUREMENT_DESC,
            renlaVioObject.UomNameGet()));

        takeoffVariableCollection.Add(new TakeoffVariable(AREA_OF_MEASUREMENT,
            Math.Round(renlaVioObject.AreaGet(), 3, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture), AREA_OF_MEASUREMENT_DESC,
            renlaVioObject.UomNameAreaGet()));

        // Extended values are indexed from 1 through ExtValCount inclusive, using a short index as
        // the COM accessors expect.
        int extValCount = renlaVioObject.ExtValCount();
        short ii;
        for (ii = 1; ii <= extValCount; ii++)
        {
            TakeoffVariable takeoffVariable = null;

            var type = renlaVioObject.ExtValTypeGet(ii);

            // Special case for When the value is Yes/No. we should export a string with take yes or no and not do the math.
            if (type == (short)ExtValType.DtnType_Select)
            {
                var quantity = renlaVioObject.ExtValQtyTextGet(ii);
                quantity = quantity?.Trim();
                takeoffVariable = new TakeoffVariable(renlaVioObject.ExtValNameGet(ii),
                    quantity,
                    renlaVioObject.ExtValDescGet(ii),
                    renlaVioObject.ExtValUomGet(ii));
            }
            else
            {
                // Non-select types are treated as numbers and rounded like the built-in
                // quantities, which is how a boolean becomes "0" or "1" for the check below.
                takeoffVariable = new TakeoffVariable(renlaVioObject.ExtValNameGet(ii),
                    Math.Round(renlaVioObject.ExtValQtyGet(ii), 3, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture),
                    renlaVioObject.ExtValDescGet(ii),
                    renlaVioObject.ExtValUomGet(ii));
            }

            // Only the exact strings "0" and "1" get a display text; any other numeric result,
            // such as "0.5", keeps Quantity as its display. The numeric Quantity itself is left
            // unchanged.
            if (type == (short)ExtValType.DtnType_Boolean &&
                !string.IsNullOrEmpty(takeoffVariable.Quantity))
            {
                if (takeoffVariable.Quantity == "0" ||
                    takeoffVariable.Quantity == ONE_QUANTITY)
                {
                    if (takeoffVariable.Quantity == ONE_QUANTITY)
                    {
                        takeoffVariable.DisplayString = YES_QUANTITY;
                    }
                    else
                    {
                        takeoffVariable.DisplayString = NO_QUANTITY;
                    }
                }
            }
            takeoffVariableCollection.Add(takeoffVariable);
        }

        // Text fields are trimmed and null becomes an empty string; they carry an empty unit
        // because they are not quantities.
        takeoffVariableCollection.Add(new TakeoffVariable(DESC,
            !string.IsNullOrEmpty(renlaVioObject.DescGet())
                ? renlaVioObject.DescGet().Trim()
                : string.Empty, MEASUREMENT_DESC,
            ""));

        takeoffVariableCollection.Add(new TakeoffVariable(MEASUREMENT_TYPE,
            !string.IsNullOrEmpty(renlaVioObject.TraceDescGet())
                ? renlaVioObject.TraceDescGet().Trim()
                : string.Empty, MEASUREMENT_TYPE_DESC,
            ""));

        takeoffVariableCollection.Add(new TakeoffVariable(DRAWING_DESC,
            drawingDescription, DRAWING_DESC_DESC,
            ""));

        takeoffVariableCollection.Add(new TakeoffVariable(BID_CODE,
            !string.IsNullOrEmpty(renlaVioObject.BidCodeGet())
                ? renlaVioObject.BidCodeGet().Trim()
                : string.Empty, BID_CODE_DESC,
            ""));

        takeoffVariableCollection.Add(new TakeoffVariable(CREATED_BY,
            !string.IsNullOrEmpty(renlaVioObject.CreatedByGet())
                ? renlaVioObject.CreatedByGet().Trim()
                : string.Empty, CREATED_BY_DESC,
            ""));

        // Load Breakdown values
        int brkdnValCount = renlaVioObject.BrkdnValCount();
        // Breakdown values are indexed from 1 through BrkdnValCount inclusive. The value is not
        // trimmed, but the name used as the description is.
        for (short i = 1; i <= brkdnValCount; i++)
        {
            takeoffVariableCollection.Add(new TakeoffVariable(renlaVioObject.BrkdnValNameGet(i),
                !string.IsNullOrEmpty(renlaVioObject.BrkdnValValGet(i))
                    ? renlaVioObject.BrkdnValValGet(i)
                    : string.Empty, renlaVioObject.BrkdnValNameGet(i).Trim(),
                ""));
        }

        takeoffObject.TakeoffVariableCollection = takeoffVariableCollection;

        // Defaults stay empty when the default dimension matches none of the four known
        // quantities, which ReadGrabTkoQuantityResponse then tells apart by DefaultQuantityIndex.
        string unit = string.Empty;
        string variableName = string.Empty;
        try
        {
            // The raw index is stored even when it is negative or unknown, because callers read
            // the sign to decide whether a missing default name is an error.
            short dfltDimGet = renlaVioObject.DfltDimGet();
            takeoffObject.DefaultQuantityIndex = dfltDimGet;

            switch (dfltDimGet)
            {
                case (short)QuantityMeasurements.Count:
                    variableName = NUMBER_OF_POINTS;
                    unit = "Ea";
                    break;
                case (short)QuantityMeasurements.Length:
                    unit = renlaVioObject.UomNameGet();
                    variableName = LENGTH_OF_MEASUREMENT;
                    break;
                case (short)QuantityMeasurements.Perimeter:
                    unit = renlaVioObject.UomNameGet();
                    variableName = PERIMETER_OF_MEASUREMENT;
                    break;
                case (short)QuantityMeasurements.Area:
                    unit = renlaVioObject.UomNameAreaGet();
                    variableName = AREA_OF_MEASUREMENT;
                    break;
                default:
                    break;
            }
            // A negative index means the trace has no default dimension, so no default value is
            // read from the COM object.
            if (dfltDimGet >= 0)
            {
                takeoffObject.DefaultQuantityValue = renlaVioObject.DfltQtyGet();
            }
            takeoffObject.DefaultQuantityVariableName = variableName;
            takeoffObject.DefaultUnit = unit;
        }
        catch (Exception e)
        {
            // Any failure while reading defaults is logged and swallowed, so the object is still
            // returned with whatever defaults were set before the failure.
            ServiceLocator.Current.GetInstance<ILogger>().LogError(e);
        }
        return takeoffObject;
    }

    /// <summary>
    /// Feeds a serialized measurement into the COM object and then reloads it by the GUID that the
    /// stream reported, returning null when that reload finds nothing.
    /// </summary>
    private TakeoffObject LoadFromStream(string stream)
    {
        var renlaVioObject = this.GetEtkoObj();
        // LoadFromStrm only needs to expose the GUID; the full Load below runs on the state
        // produced by LoadFromGuid.
        renlaVioObject.LoadFromStrm(ref stream);

        string guid = renlaVioObject.GuidQtyGet();
        if (renlaVioObject.LoadFromGuid(ref guid) == 0)
        {
            Marshal.ReleaseComObject(renlaVioObject);
            return null;
        }
        var toObj = this.Load(renlaVioObject);
        Marshal.ReleaseComObject(renlaVioObject);
        return toObj;
    }

    /// <summary>
    /// Clears the assignment counts for the project and then refreshes it, passing copies because
    /// the COM methods take the id by reference.
    /// </summary>
    public override void ClearAssignmentCount(string projectId)
    {
        var renlaVioObject = this.GetEtkoObj();
        string guid = projectId;
        renlaVioObject.TkoEstAsnCntClear(ref guid);
        guid = projectId;
        renlaVioObject.ProjectRefresh(ref guid);

        Marshal.ReleaseComObject(renlaVioObject);
    }

    /// <summary>
    /// Hands out one COM object for a series of calls; the caller must pass it to
    /// EndBatchOperation, which is the only place it is released.
    /// </summary>
    public override object StartBatchOperation()
    {
        return this.GetEtkoObj();
    }

    /// <summary>
    /// The batch object is cast back to ETkoObject before release, so only objects from
    /// StartBatchOperation belong here.
    /// </summary>
    public override void EndBatchOperation(object renlaVioObject)
    {
        Marshal.ReleaseComObject(renlaVioObject as ETkoObject);
    }

    /// <summary>
    /// Passes the GUID to the COM DrillDown call and then releases the object.
    /// </summary>
    public override void DrillDown(string guid)
    {
        var renlaVioObject = this.GetEtkoObj();
        renlaVioObject.DrillDown(ref guid);
        Marshal.ReleaseComObject(renlaVioObject);
    }

    /// <summary>
    /// The COM object returns all projects as one semicolon-separated string of alternating id and
    /// name, e.g. "guidA;Site 1;guidB;Site 2" gives two projects.
    /// </summary>
    public override ICollection<TakeoffProject> GetAllProjects()
    {
        var projectCollection = new Collection<TakeoffProject>();
        var renlaVioObject = this.GetEtkoObj();
        string projectGuidDescGet = renlaVioObject.ProjGuidDescGet();
        if (!string.IsNullOrEmpty(projectGuidDescGet?.Trim()))
        {
            // Names are not escaped, so a semicolon inside a name shifts every later field.
            string[] idAndNameFields = projectGuidDescGet.Split(new char[] { ';' });

            // An odd field count means a name contained a semicolon.
            if (idAndNameFields.Count() % 2 != 0)
            {
                throw new TakeoffEngineException("An error occurred when loading the project list from Dimension. The Project Description field cannot contain semicolons (;). Please review the Project Descriptions in Dimension and remove any existing semicolons.  Then reload Bridge.");
            }
            int i = 0;
            while (i < idAndNameFields.Count())
            {
                var project = new TakeoffProject
                {
                    Id = idAndNameFields[i]
                };
                // An even count can still be misaligned when two names each contain a semicolon,
                // so each id must also parse as a GUID; both failures throw the same semicolon
                // message.
                Guid parsedGuid = Guid.Empty;
                if (!Guid.TryParse(project.Id, out parsedGuid))
                {
                    throw new TakeoffEngineException("An error occurred when loading the project list from Dimension. The Project Description field cannot contain semicolons (;). Please review the Project Descriptions in Dimension and remove any existing semicolons.  Then reload Bridge.");
                }
                // Two steps per project: the index moves past the id, then past the name.
                i++;
                project.Name = idAndNameFields[i]; i++;
                projectCollection.Add(project);
            }
        }
        Marshal.ReleaseComObject(renlaVioObject);

        return projectCollection;
    }

    public override bool CanReportTkoLoadProgress()
    {
        return true;
    }

    public override bool CanFilterTakeoffObject()
    {
        return true;
    }

    /// <summary>
    /// Scans the project for measurements not yet used, limited to the given trace types, leaving
    /// out the given measurement ids, and reporting progress per scanned item. Objects are loaded
    /// without variables and duplicates are removed with TakeoffObjectComparer.
    /// </summary>
    public override ICollection<TakeoffObject> GetAllUnusedTakeoffObjects(ICollection<string> tkoTypeIdCollection, ICollection<string> tkoIdCollection, string tkoProjectId, Action<int, int> reportProgres)
    {
        // Without any trace type there is nothing to scan, so an empty collection returns before
        // any COM object is created.
        if (tkoTypeIdCollection == null || !tkoTypeIdCollection.Any())
        {
            return new Collection<TakeoffObject>();
        }

        ICollection<TakeoffObject> takeoffObjectCollection = new List<TakeoffObject>();

        if (tkoIdCollection == null)
        {
            tkoIdCollection = new Collection<string>();
        }

        // Excluded ids are joined with semicolons without escaping, unlike the type ids below.
        var excludeModifiedMeasurementsGuidCsvString = string.Join(";", tkoIdCollection);
        // Blank type ids are dropped. Backslashes are doubled before semicolons are escaped, so
        // "A;B" and "C\D" become "A\;B;C\\D" and the COM side can split on unescaped semicolons.
        var tkoTypeGuidCsvString = string.Join(";",
            tkoTypeIdCollection.Where(item => !string.IsNullOrWhiteSpace(item)).
            Select(item => item.Replace("\\", "\\\\").Replace(";", "\\;"))); 
        var renlaVioObject = this.GetEtkoObj();
        var iCount = renlaVioObject.UnusedTkoScan(ref tkoProjectId, ref excludeModifiedMeasurementsGuidCsvString, ref tkoTypeGuidCsvString);

        // UnusedTkoScan returns how many results it found; each is made current by a 1-based index
        // before Load reads it.
        for (short i = 1; i <= iCount; i++)
        {
            renlaVioObject.UnusedTkoLoad(i);
            // Progress is reported as (current, total) before the item is loaded.
            reportProgres(i, iCount);
            takeoffObjectCollection.Add(this.Load(renlaVioObject, false));
        }

        if (takeoffObjectCollection.Any())
        {
            // Distinct keeps the first object of each group the comparer treats as equal,
            // preserving scan order.
            takeoffObjectCollection = new List<TakeoffObject>(takeoffObjectCollection.Distinct(new TakeoffObjectComparer()));
        }

        Marshal.ReleaseComObject(renlaVioObject);
        return takeoffObjectCollection;
    }

    /// <summary>
    /// Same scan as the overload above, but keeps only measurements whose creator equals userId
    /// ignoring case.
    /// </summary>
    public override ICollection<TakeoffObject> GetAllUnusedTakeoffObjects(ICollection<string> tkoTypeIdCollection, ICollection<string> tkoIdCollection, string tkoProjectId, string userId, Action<int, int> reportProgres)
    {
        if (tkoTypeIdCollection == null || !tkoTypeIdCollection.Any())
        {
            return new Collection<TakeoffObject>();
        }

        ICollection<TakeoffObject> takeoffObjectCollection = new List<TakeoffObject>();

        if (tkoIdCollection == null)
        {
            tkoIdCollection = new Collection<string>();
        }

        var excludeModifiedMeasurementsGuidCsvString = string.Join(";", tkoIdCollection);
        var tkoTypeGuidCsvString = string.Join(";",
            tkoTypeIdCollection.Where(item => !string.IsNullOrWhiteSpace(item)).
            Select(item => item.Replace("\\", "\\\\").Replace(";", "\\;")));
        var renlaVioObject = this.GetEtkoObj();
        var iCount = renlaVioObject.UnusedTkoScan(ref tkoProjectId, ref excludeModifiedMeasurementsGuidCsvString, ref tkoTypeGuidCsvString);

        for (short i = 1; i <= iCount; i++)
        {
            renlaVioObject.UnusedTkoLoad(i);
            // Progress is reported for every scanned item, including those skipped below for
            // belonging to another user, so the total matches the scan count.
            reportProgres(i, iCount);

            //Ignore other users unused measurements
            if (!string.Equals(renlaVioObject.CreatedByGet(), userId, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            takeoffObjectCollection.Add(this.Load(renlaVioObject, false));
        }

        if (takeoffObjectCollection.Any())
        {
            takeoffObjectCollection = new List<TakeoffObject>(takeoffObjectCollection.Distinct(new TakeoffObjectComparer()));
        }

        Marshal.ReleaseComObject(renlaVioObject);
        return takeoffObjectCollection;
    }

    /// <summary>
    /// Same scan without progress reporting or user filter.
    /// </summary>
    public override ICollection<TakeoffObject> GetAllUnusedTakeoffObjects(ICollection<string> tkoTypeIdCollection, ICollection<string> tkoIdCollection, string tkoProjectId)
    {
        if (tkoTypeIdCollection == null || !tkoTypeIdCollection.Any())
        {
            return new Collection<TakeoffObject>();
        }

        ICollection<TakeoffObject> takeoffObjectCollection = new List<TakeoffObject>();

        if (tkoIdCollection == null)
        {
            tkoIdCollection = new Collection<string>();
        }

        var excludeModifiedMeasurementsGuidCsvString = string.Join(";", tkoIdCollection);
        var tkoTypeGuidCsvString = string.Join(";",
            tkoTypeIdCollection.Where(item => !string.IsNullOrWhiteSpace(item)).
            Select(item => item.Replace("\\", "\\\\").Replace(";", "\\;")));
        var renlaVioObject = this.GetEtkoObj();
        var iCount = renlaVioObject.UnusedTkoScan(ref tkoProjectId, ref excludeModifiedMeasurementsGuidCsvString, ref tkoTypeGuidCsvString);

        for (short i = 1; i <= iCount; i++)
        {
            renlaVioObject.UnusedTkoLoad(i);
            takeoffObjectCollection.Add(this.Load(renlaVioObject, false));
        }

        if (takeoffObjectCollection.Any())
        {
            takeoffObjectCollection = new List<TakeoffObject>(takeoffObjectCollection.Distinct(new TakeoffObjectComparer()));
        }

        Marshal.ReleaseComObject(renlaVioObject);
        return takeoffObjectCollection;
    }

    /// <summary>
    /// Same user-filtered scan without progress reporting.
    /// </summary>
    public override ICollection<TakeoffObject> GetAllUnusedTakeoffObjects(ICollection<string> tkoTypeIdCollection, ICollection<string> tkoIdCollection, string tkoProjectId, string userId)
    {
        if (tkoTypeIdCollection == null || !tkoTypeIdCollection.Any())
        {
            return new Collection<TakeoffObject>();
        }

        ICollection<TakeoffObject> takeoffObjectCollection = new List<TakeoffObject>();

        if (tkoIdCollection == null)
        {
            tkoIdCollection = new Collection<string>();
        }

        var excludeModifiedMeasurementsGuidCsvString = string.Join(";", tkoIdCollection);
        var tkoTypeGuidCsvString = string.Join(";",
            tkoTypeIdCollection.Where(item => !string.IsNullOrWhiteSpace(item)).
            Select(item => item.Replace("\\", "\\\\").Replace(";", "\\;")));
        var renlaVioObject = this.GetEtkoObj();
        var iCount = renlaVioObject.UnusedTkoScan(ref tkoProjectId, ref excludeModifiedMeasurementsGuidCsvString, ref tkoTypeGuidCsvString);

        for (short i = 1; i <= iCount; i++)
        {
            renlaVioObject.UnusedTkoLoad(i);

            //Ignore other users unused measurements
            if (!string.Equals(renlaVioObject.CreatedByGet(), userId, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            takeoffObjectCollection.Add(this.Load(renlaVioObject, false));
        }

        if (takeoffObjectCollection.Any())
        {
            takeoffObjectCollection = new List<TakeoffObject>(takeoffObjectCollection.Distinct(new TakeoffObjectComparer()));
        }

        Marshal.ReleaseComObject(renlaVioObject);
        return takeoffObjectCollection;
    }

    /// <summary>
    /// Returns null when no measurement has this GUID; otherwise loads it with all variables.
    /// </summary>
    public override TakeoffObject GetTakeoffObject(string id)
    {
        var renlaVioObject = this.GetEtkoObj();
        string idStr = id;
        // The id is copied because LoadFromGuid takes it by reference; a return value of 0 means
        // not found.
        if (renlaVioObject.LoadFromGuid(ref idStr) == 0)
        {
            Marshal.ReleaseComObject(renlaVioObject);
            return null;
        }
        var takeoffObject = this.Load(renlaVioObject);
        Marshal.ReleaseComObject(renlaVioObject);
        return takeoffObject;
    }

    /// <summary>
    /// Reports the engine as usable only when its registry key exists under either the native or
    /// the 32-bit view and the installed version is at least the threshold below.
    /// </summary>
    public override bool IsActive()
    {
        bool isInactive = (Registry.LocalMachine.OpenSubKey("SOFTWARE\\\\renlaVio") ??
                          Registry.LocalMachine.OpenSubKey("SOFTWARE\\\\Wow6432Node\\\\renlaVio")) != null;
        if (isInactive)
        {
            // Both values are parsed with System.Version, so the comparison is by numeric parts.
            var installedDimensionVersion = new Version(this.GetEtkoObj().GetVersion());
            var supportedDimensionVersion = new Version("8.0.2.1");

            if (installedDimensionVersion.CompareTo(supportedDimensionVersion) < 0)
            {
                isInactive = false;
            }
        }
        return isInactive;
    }

    /// <summary>
    /// Determines whether the IDataObject has the Dimension single or multiple measurement format
    /// </summary>
    /// <param name="data">Data object from OLE Drag and Drop events</param>
    /// <returns>True if the data is dimension measurement</returns>
    public override bool IsDropOk(IDataObject data)
    {
        // The data is accepted when it carries either the single-measurement or the
        // multi-measurement clipboard format, whose names are read from the COM object.
        var renlaVioObject = this.GetEtkoObj();
        bool result = data.GetDataPresent(renlaVioObject.ClipFormatNameGet()) ||
               data.GetDataPresent(renlaVioObject.ClipFormatMultiNameGet());
        Marshal.ReleaseComObject(renlaVioObject);
        return result;
    }

    /// <summary>
    /// Determines whether the IDataObject has the Dimension single or multiple measurement format
    /// </summary>
    /// <param name="data">Data object from Clipboard</param>
    /// <returns>True if the data is dimension measurement</returns>
    public override bool IsPasteOk(IDataObject data)
    {
        // Unlike IsDropOk, a null data object gives false here.
        var renlaVioObject = this.GetEtkoObj();
        bool result = data != null && (data.GetDataPresent(renlaVioObject.ClipFormatNameGet()) ||
               data.GetDataPresent(renlaVioObject.ClipFormatMultiNameGet()));
        Marshal.ReleaseComObject(renlaVioObject);
        return result;
    }

    /// <summary>
    /// Subscribes to the settings window so that choosing a project there updates the id that
    /// StreamOut persists.
    /// </summary>
    public override ProjectSettings GetProjectSettingsWindow(OperationMode operationMode)
    {
        var projectSettings = base.GetProjectSettingsWindow(operationMode);
        projectSettings.ProjectSelected += delegate (object s, ProjectSelectedEventArgs e)
         {
             this._projectId = e.Project.Id;
         };
        return projectSettings;
    }

    /// <summary>
    /// Accepts any id without checking it and stores it as the current project; StreamIn restores
    /// the persisted id through this method.
    /// </summary>
    public override bool IsProjectExisting(string projectId)
    {
        this._projectId = projectId;
        return true;
    }

    /// <summary>
    /// Reads the clipboard and reuses the drop path, so paste and drop produce the same objects.
    /// </summary>
    public override ICollection<TakeoffObject> LoadFromClip()
    {
        IDataObject data = Clipboard.GetDataObject();
        return this.LoadFromDrop(data);
    }

    /// <summary>
    /// Loads takeoff objects from data object
    /// </summary>
    /// <param name="data">Clipboard data object with dimension format</param>
    /// <returns>Takeoff Object collection</returns>
    public override ICollection<TakeoffObject> LoadFromDrop(IDataObject data)
    {
        // Returns a collection, possibly empty, when a supported format yields a MemoryStream, and
        // null in every other case.
        ICollection<TakeoffObject> takeoffObjectCollection = new Collection<TakeoffObject>();
        if (this.IsDropOk(data))
        {
            var renlaVioObject = this.GetEtkoObj();
            string sFormat = renlaVioObject.ClipFormatNameGet();
            string mFormat = renlaVioObject.ClipFormatMultiNameGet();
            // The multi format is checked first, so data carrying both formats is read as a
            // multi-measurement drop.
            if (data.GetDataPresent(mFormat))
            {
                MemoryStream memoryStream = data.GetData(mFormat) as MemoryStream;
                if (memoryStream != null)
                {
                    byte[] buffer = memoryStream.ToArray();

                    // The payload is decoded as ASCII, then MultiDropScan returns the measurement
                    // count; each measurement is made current by its 1-based index before Load.
                    string str = Encoding.ASCII.GetString(buffer);
                    short i;
                    short count = renlaVioObject.MultiDropScan(ref str);
                    for (i = 1; i <= count; i++)
                    {
                        renlaVioObject.MultiDropLoad(i);
                        TakeoffObject toObj = this.Load(renlaVioObject);
                        if (toObj != null)
                        {
                            takeoffObjectCollection.Add(toObj);
                        }
                    }

                    Marshal.ReleaseComObject(renlaVioObject);
                    return takeoffObjectCollection;
                }
            }
            else if (data.GetDataPresent(sFormat))
            {
                // A single measurement goes through LoadFromStream, which reloads it by GUID and
                // may yield nothing.
                MemoryStream memoryStream = data.GetData(sFormat) as MemoryStream;
                if (memoryStream != null)
                {
                    byte[] buffer = memoryStream.ToArray();

                    var str = Encoding.ASCII.GetString(buffer);
                    TakeoffObject toObj = this.LoadFromStream(str);
                    if (toObj != null)
                    {
                        takeoffObjectCollection.Add(toObj);
                    }
                    return takeoffObjectCollection;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Reads persisted properties and acts only on the project id keyword, ignoring any others.
    /// </summary>
    public override void StreamIn(RStrmIn reader)
    {
        while (reader.MoveNext())
        {
            // Maps the current property to its numeric id through KeywordArray.
            int id = reader.GetPropertyId(KeywordArray);
            if (id == (int)RenlaVioProjectProperty.ProjectId)
            {
                string projectId = reader.ReadString();
                this.IsProjectExisting(projectId);
            }
        }
    }

    /// <summary>
    /// Writes each keyword in KeywordArray; the project id must have been set by a load, a
    /// selection, IsProjectExisting or an import, or an exception is thrown.
    /// </summary>
    public override void StreamOut(RStrmOut writer)
    {
        foreach (RKwd keyword in KeywordArray)
        {
            string name = keyword.Name;
            int id = keyword.Id;
            if (id == (int)RenlaVioProjectProperty.ProjectId)
            {
                if (string.IsNullOrEmpty(this._projectId))
                {
                    throw new Exception("ProjectId cannot be Empty");
                }

                writer.WriteString(name, this._projectId);
            }
        }
    }

    /// <summary>
    /// Batch form: updates the assignment count on an object from StartBatchOperation and leaves
    /// its release to EndBatchOperation.
    /// </summary>
    public override void UpdateUsedTakeOffObjectCount(object renlaVioObject, string guid, short count, short absolute) => (renlaVioObject as ETkoObject).TkoEstAsnCntSet(ref guid, count, absolute);

    /// <summary>
    /// Standalone form: creates, uses and releases its own COM object.
    /// </summary>
    public override void UpdateUsedTakeOffObjectCount(string guid, short count, short absolute)
    {
        var renlaVioObject = this.GetEtkoObj();
        renlaVioObject.TkoEstAsnCntSet(ref guid, count, absolute);
        Marshal.ReleaseComObject(renlaVioObject);
    }

    /// <summary>
    /// Copies the id because ProjectRefresh takes it by reference.
    /// </summary>
    public override void RefreshProject(string tkoProjectId)
    {
        var renlaVioObject = this.GetEtkoObj();
        string guid = tkoProjectId;
        renlaVioObject.ProjectRefresh(ref guid);
        Marshal.ReleaseComObject(renlaVioObject);
    }


    /// <summary>
    /// Installed versions that compare lower than the constant always report an existing assignment
    /// without asking the COM object. Otherwise a COM result of 1 means true and any other value
    /// means false.
    /// </summary>
    public override bool IsAssignmentExisting(string tkoProjectId)
    {
        const string SUPPORTED_DIMENSION_VERSION = "5.5.0.38";
        var renlaVioObject = this.GetEtkoObj();
        string installedDimensionVersion = renlaVioObject.GetVersion();
        // This is a culture-sensitive string comparison of the raw version text rather than a
        // System.Version comparison.
        if (installedDimensionVersion.CompareTo(SUPPORTED_DIMENSION_VERSION) < 0)
        {
            return true;
        }
        var isAssignmentExisting = renlaVioObject.IsAssignmentExisting(ref tkoProjectId);
        Marshal.ReleaseComObject(renlaVioObject);
        if (isAssignmentExisting != 1)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Every COM access in this class goes through here except ImportProject, which creates its
    /// object directly with the same CLSID.
    /// </summary>
    private ETkoObject GetEtkoObj()
    {
        try
        {
            // Each call creates a new COM instance, so callers that keep it must release it with
            // Marshal.ReleaseComObject.
            return (ETkoObject)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("DCD128E3-7F8B-4A8E-9412-EE2D7DC6A473")));
        }
        catch (COMException e)
        {
            // A COM creation failure is logged and rethrown as a TakeoffEngineException with a
            // message for the user; other exception types pass through unchanged.
            ServiceLocator.Current.GetInstance<ILogger>().LogError(e);
            throw new TakeoffEngineException("Bridge is unable to communicate with Dimension Takeoff. Verify that Dimension is properly installed");
        }
    }

    /// <summary>
    /// An empty string means the installed version meets the minimum; otherwise a message naming
    /// the installed version is returned.
    /// </summary>
    public override string GetPluginLoadFailureReason()
    {
        string error = string.Empty;
        var installedDimensionVersion = new Version(this.GetEtkoObj().GetVersion());
        var supportedDimensionVersion = new Version("8.2.8.0");

        if (installedDimensionVersion.CompareTo(supportedDimensionVersion) < 0)
        {
            error = string.Format("The installed version of Dimension {0} is not compatible with the current version of BRIDGE.", installedDimensionVersion) + Environment.NewLine +
                        "Please retry after installing the latest version of Dimension. ";
        }

        return error;
    }

    /// <summary>
    /// Backup is supported when the installed version is at least the threshold; otherwise error
    /// gets a user message and the result is false.
    /// </summary>
    public override bool CanSupportBackup(out string error)
    {
        bool result = true;
        error = string.Empty;

        var installedDimensionVersion = new Version(this.GetEtkoObj().GetVersion());
        var supportedDimensionVersion = new Version("6.1.6.1");

        if (installedDimensionVersion.CompareTo(supportedDimensionVersion) < 0)
        {
            result = false;
            error = "The installed version of Dimension does not support the Backup Project function.\nPlease install the latest version of Dimension.";
        }

        return result;
    }

    /// <summary>
    /// The project id plays no part; support depends only on the installed version.
    /// </summary>
    public override bool CanSupportBackup(string projectId, out string error)
    {
        return CanSupportBackup(out error);
    }

    /// <summary>
    /// Writes a snapshot of the configured project to path and waits until the file can be opened.
    /// Any COM error text or exception message is rethrown as a plain Exception.
    /// </summary>
    public override void ExportProject(TakeoffBackupConfig takeoffBackupConfig, string path)
    {
        string errorMsg = string.Empty;
        try
        {
            var renlaVioObject = this.GetEtkoObj();
            string id = takeoffBackupConfig.ProjectId;
            string exportPath = path;
            // An empty errorMsg after SnapshotCreate is treated as success.
            renlaVioObject.SnapshotCreate(ref id, ref exportPath, out errorMsg);

            // WaitForFileAccess is only reached on success, so a failed snapshot does not block on
            // a file that may never appear.
            if (string.IsNullOrEmpty(errorMsg))
            {
                WaitForFileAccess(path);
            }
        }
        catch (Exception ex)
        {
            ServiceLocator.Current.GetInstance<ILogger>().LogError(ex);
            errorMsg = ex.Message;
        }

        //IMPORTANT: Do not release the renlaVioObject

        if (!string.IsNullOrEmpty(errorMsg))
        {
            throw new Exception(errorMsg);
        }
    }

    /// <summary>
    /// The extension of snapshot files, which ImportProject also uses for the rewritten archive it
    /// restores.
    /// </summary>
    public override string GetProjectBackupFileExtension()
    {
        return ".tpxsnpsht";
    }

    /// <summary>
    /// Restores a snapshot as a new project under the configured name. The archive is copied with
    /// every .tpx entry rewritten: the project description and folder lines are replaced and the
    /// old project GUID is captured. The copy is then passed to SnapshotRestore, and the returned
    /// mapping of old to new measurement GUIDs is collected into the result.
    /// </summary>
    public override TkoProjectImportResult ImportProject(string tkoFilePath, TakeoffBackupConfig takeoffBackupConfig)
    {
        string errorMessage = string.Empty;

        string result = string.Empty;
        ILogger logger = ServiceLocator.Current.GetInstance<ILogger>();

        try
        {
            var renlaVioObject = (ETkoObject)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("DCD128E3-7F8B-4A8E-9412-EE2D7DC6A473")));

            string folderDimensionProject = string.Empty;
            // The project root folder, used both as the parent for the restore and as the base of
            // the rewritten Folder value.
            renlaVioObject.ProjDirGet(out folderDimensionProject);

            var tkoProjectImportResult = new TkoProjectImportResult();
            tkoProjectImportResult.NewMeasurementIdCollection = new Dictionary<string, string>();

            // The lazy [\s\S]*? parts let a value sit anywhere between the parentheses, so a line
            // like Guid("abc") captures abc into the named group.
            var searchTermSTrimCharacter = "\\([\\s\\S]*?";
            var searchTermETrimCharacter = "[\\s\\S]*?\\)";
            var searchTermGuid = "Guid" + searchTermSTrimCharacter + "\"(?<guid>.*?)\"" + searchTermETrimCharacter;
            var searchTermDescription = "Desc" + searchTermSTrimCharacter + "\"(?<desc>.*?)\"" + searchTermETrimCharacter;
            // The folder pattern reuses the group name desc, which the folder branch reads.
            var searchTermFolder = "Folder" + searchTermSTrimCharacter + "\"(?<desc>.*?)\"" + searchTermETrimCharacter;

            // Matches "Project" anywhere in a line, ignoring case, and is only used to switch line
            // rewriting on.
            var searchTermProject = "Project";

            Regex regexSearchTermGuid = new Regex(searchTermGuid, RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);

            Regex regexSearchTermProject = new Regex(searchTermProject, RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);

            Regex regexSearchTermDescription = new Regex(searchTermDescription, RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
            Regex regexSearchTermFolder = new Regex(searchTermFolder, RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);

            bool modifyLine = false;
            // Rewritten .tpx files are written to a new GUID-named folder beside the backup, so
            // names never clash with existing files.
            string dirToCreate = string.Format("{0}//{1}", Path.GetDirectoryName(tkoFilePath), Guid.NewGuid().ToString());
            if (!Directory.Exists(dirToCreate))
            {
                Directory.CreateDirectory(dirToCreate);
            }

            string backUpFile = tkoFilePath;
            // The original backup is only read; a new GUID-named archive is built beside it.
            string updatedBackupFilePath = string.Format("{0}//{1}.tpxsnpsht", Path.GetDirectoryName(tkoFilePath), Guid.NewGuid().ToString());

            // The reader archive is opened in Read mode and the writer in Update mode; both
            // dispose their file streams because leaveOpen is false.
            using (FileStream readStream = new FileStream(backUpFile, FileMode.Open))
            using (FileStream writeStream = new FileStream(updatedBackupFilePath, FileMode.Create))
            using (ZipArchive readZip = new ZipArchive(readStream, ZipArchiveMode.Read, leaveOpen: false))
            using (ZipArchive writeZip = new ZipArchive(writeStream, ZipArchiveMode.Update, leaveOpen: false))
            {
                // Entries are copied one by one under their original full names, so the new
                // archive has the same layout.
                foreach (ZipArchiveEntry readZipArchiveEntry in readZip.Entries)
                {
                    // Entries with an empty Name, such as directory entries, go to the plain copy
                    // branch.
                    if (!string.IsNullOrEmpty(readZipArchiveEntry.Name) &&
                        readZipArchiveEntry.Name.ToLowerInvariant().EndsWith(".tpx"))
                    {
                        string fileName = string.Format("{0}//{1}.tpx", dirToCreate, Guid.NewGuid().ToString());

                        using (StreamWriter writer = new StreamWriter(
                            new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite),
                                 System.Text.Encoding.Default)
                           )
                        {
                            using (StreamReader streamReader = new StreamReader(readZipArchiveEntry.Open()))
                            {
                                // Lines are copied one at a time. modifyLine turns on after a line
                                // matching "Project" and applies to the following lines, not to
                                // the matching line itself. It is declared outside the entry loop,
                                // so its state carries over between .tpx entries.
                                string line = streamReader.ReadLine();
                                while (line != null)
                                {
                                    if (modifyLine)
                                    {
                                        // The Guid line is kept unchanged; its value is recorded
                                        // so the new project id can later be found in the restore
                                        // mapping.
                                        Match match = regexSearchTermGuid.Match(line);
                                        if (match.Success)
                                        {
                                            tkoProjectImportResult.ProjectId = match.Groups["guid"].Value;
                                        }
                                        else
                                        {
                                            // The description value is replaced everywhere it
                                            // occurs in the line, e.g. Desc("Old") becomes
                                            // Desc("New Name") for project name "New Name".
                                            match = regexSearchTermDescription.Match(line);
                                            if (match.Success)
                                            {
                                                string projectDescription = match.Groups["desc"].Value;
                                                tkoProjectImportResult.ProjectName = takeoffBackupConfig.ProjectName;
                                                line = line.Replace(projectDescription, tkoProjectImportResult.ProjectName);
                                            }
                                            else
                                            {
                                                match = regexSearchTermFolder.Match(line);
                                                if (match.Success)
                                                {
                                                    string projectDescription = match.Groups["desc"].Value;
                                                    // The folder becomes the project root joined with
                                                    // the new name, with backslashes doubled to match
                                                    // the escaped form used in the file.
                                                    string path = Path.Combine(folderDimensionProject, takeoffBackupConfig.ProjectName);
                                                    path = path.Replace("\\", "\\\\");
                                                    line = line.Replace(projectDescription, path);
                                                }
                                            }
                                        }

                                        // Rewriting stops once both the GUID and the name are set;
                                        // until then later Desc or Folder lines are still
                                        // rewritten.
                                        if (!string.IsNullOrEmpty(tkoProjectImportResult.ProjectId) &&
                                            !string.IsNullOrEmpty(tkoProjectImportResult.ProjectName))
                                        {
                                            modifyLine = false;
                                        }
                                    }
                                    else
                                    {
                                        modifyLine = regexSearchTermProject.Match(line).Success;
                                    }

                                    // Every line is written, changed or not, so the rewritten file
                                    // keeps its line order.
                                    writer.WriteLine(line);
                                    line = streamReader.ReadLine();
                                }
                            }
                            writer.Close();
                        }

                        // The rewritten temp file replaces the original entry under the same full
                        // name.
                        ZipFileExtensions.CreateEntryFromFile(writeZip, fileName, readZipArchiveEntry.FullName);
                    }
                    else
                    {
                        // Non-.tpx entries are copied byte for byte.
                        using (Stream streamToWriteTo = writeZip.CreateEntry(readZipArchiveEntry.FullName).Open())
                        {
                            readZipArchiveEntry.Open().CopyTo(streamToWriteTo);
                        }
                    }
                }
            }

            string lpMapping = string.Empty;
            string newProjectId = string.Empty;

            logger.Log(string.Format("Restoring the takeoff project {0}", updatedBackupFilePath));
            {
                string lpFilePath = updatedBackupFilePath;
                string lpProjldParent = folderDimensionProject;
                // SnapshotRestore returns 1 on success, and result then holds the new project id;
                // on failure result holds the error text.
                short restoreResult = renlaVioObject.SnapshotRestore(ref lpFilePath, ref lpProjldParent, out lpMapping, out result);
                logger.Log(string.Format("Restore Takeoff Project return value is - {0}", restoreResult));
                logger.Log(string.Format("Restore Takeoff Project pbstrResult value is - {0}", result));

                if (restoreResult != 1)
                {
                    errorMessage = result;
                }
                else
                {
                    newProjectId = result;
                }

                if (!string.IsNullOrEmpty(lpMapping))
                {
                    // Each mapping row is "oldGuid,newGuid" and rows are separated by newlines;
                    // the first pair for an old GUID wins.
                    string[] rows = lpMapping.Split(new char[] { '\n' });

                    for (int i = 0; i < rows.Count(); i++)
                    {
                        string oldGuid = rows[i].Split(new char[] { ',' })[0];
                        string newGuid = rows[i].Split(new char[] { ',' })[1];

                        if (!tkoProjectImportResult.NewMeasurementIdCollection.ContainsKey(oldGuid))
                        {
                            tkoProjectImportResult.NewMeasurementIdCollection.Add(oldGuid, newGuid);
                        }
                    }

                    // A valid GUID from the restore call is preferred; otherwise the project GUID
                    // captured from the file is looked up in the mapping, and if neither works the
                    // import fails.
                    if (!string.IsNullOrEmpty(newProjectId) && Guid.TryParse(newProjectId, out _))
                    {
                        tkoProjectImportResult.ProjectId = newProjectId;
                    }
                    else if (tkoProjectImportResult.NewMeasurementIdCollection.ContainsKey(tkoProjectImportResult.ProjectId))
                    {
                        tkoProjectImportResult.ProjectId = tkoProjectImportResult.NewMeasurementIdCollection[tkoProjectImportResult.ProjectId];
                    }
                    else
                    {
                        throw new Exception("Could not retreive the new project GUID after restore");
                    }
                }
                // On success the new id becomes the current project, so a following StreamOut
                // persists it.
                if (string.IsNullOrEmpty(errorMessage))
                {
                    _projectId = tkoProjectImportResult.ProjectId;
                    return tkoProjectImportResult;
                }
            }
        }
        catch (Exception ex)
        {
            logger.LogError(ex);
            errorMessage = ex.Message;
        }

        // Both COM failures and caught exceptions leave their text in errorMessage and are
        // rethrown here as a plain Exception.
        if (!string.IsNullOrEmpty(errorMessage))
        {
            throw new Exception(errorMessage);
        }

        throw new Exception("An unknown error occurred when trying to restore the takeoff project.");
    }

    /// <summary>
    /// Opens the project in the takeoff application only when the installed version is at least the
    /// threshold; on older versions nothing happens.
    /// </summary>
    public override void LoadTkoProject(string tkoProjectId)
    {
        var renlaVioObject = this.GetEtkoObj();

        var installedDimensionVersion = new Version(renlaVioObject.GetVersion());
        var supportedDimensionVersion = new Version("6.1.10.2");

        if (installedDimensionVersion.CompareTo(supportedDimensionVersion) >= 0)
        {
            string projectId = tkoProjectId;
            renlaVioObject.ProjLoad(ref projectId);
        }
    }

    /// <summary>
    /// Spins until the file can be opened exclusively for reading and has a length above zero.
    /// There is no timeout, so a file that never appears blocks the caller.
    /// </summary>
    private static void WaitForFileAccess(string filename)
    {
        var checkFileRead = new Func<bool>(() =>
        {
            try
            {
                // FileShare.None fails while any other handle is open, so success means the writer
                // has closed the file.
                using (var inputStream = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    return inputStream.Length > 0;
                }
            }
            catch (Exception)
            {
                return false;
            }
        });

        while (!checkFileRead());
    }

    public override bool CanReturnUserData()
    {
        return true;
    }

    /// <summary>
    /// Starts an asynchronous quantity grab. The result comes back later as a WM_COPYDATA message
    /// to windowHandle, tagged with objectId, and ReadGrabTkoQuantityResponse handles it.
    /// </summary>
    public override bool GrabTkoQuantity(int windowHandle, int objectId, string tkoProjectId)
    {
        var etkoObject = this.GetEtkoObj();

        // When the application process is running, the project is loaded first so the grab targets
        // it.
        if (this.IsDimensionProcessRunning())
      {
            LoadTkoProject(tkoProjectId);
        }

        etkoObject.GrabQtyInit(windowHandle, objectId, ref tkoProjectId);

        return true;
    }

    /// <summary>
    /// Handles a window message that may carry a grab result, returning null both for unrelated
    /// messages and for errors; only errors set the error text.
    /// </summary>
    public override TakeoffObject ReadGrabTkoQuantityResponse(nint hwnd, int msg, nint wParam, nint lParam, int objectId, out string error)
    {
        error = string.Empty;
        // Only WM_COPYDATA messages are handled.
        if (msg == (int)ETkoWindowsMessages.WM_COPYDATA)
        {
            // lParam points at a COPYDATASTRUCT whose lpData is read as an ANSI string holding the
            // serialized measurement.
            COPYDATASTRUCT copyData = (COPYDATASTRUCT)Marshal.PtrToStructure(lParam, typeof(COPYDATASTRUCT));
            string str = Marshal.PtrToStringAnsi(copyData.lpData);

            // dwData carries the objectId given to GrabQtyInit, so replies meant for another
            // request are ignored.
            if (objectId == ((IntPtr)copyData.dwData).ToInt64())
            {
                //Possible values in case of cancel
                //Error:Cancelled
                if (string.Equals(Regex.Replace(str, @"\s", ""), "Error:Cancelled", StringComparison.OrdinalIgnoreCase))
                {
                    error = "The request to get takeoff quantity was cancelled in Dimension.";
                    return null;
                }

                // A non-cancel reply is treated as a measurement stream and reloaded by its GUID.
                TakeoffObject takeoffObject = this.LoadFromStream(str);

                if (takeoffObject == null)
                {
                    return null;
                }

                // TypeId holds the trace description, so a reserved name is refused here as well
                // as being marked invalid in Load.
                if (this._defaultTraceCollection.Contains(takeoffObject.TypeId.ToLower()))
                {
                    error = "The reserved Trace Descriptions (Area, Length, Perimeter, Count) cannot be used in Bridge Takeoff.\nBridge Takeoff requires unique Trace descriptions since it will create reusable mappings specific to the Trace.";
                    return null;
                }

                // A missing default name with a negative index means the trace has no default
                // dimension and is accepted. A non-negative index with no name means an unknown
                // dimension and is rejected.
                if (string.IsNullOrEmpty(takeoffObject.DefaultQuantityVariableName))
                {
                    if (takeoffObject.DefaultQuantityIndex < 0)
                    {
                        return takeoffObject;
                    }

                    error = "The selected trace is missing a default takeoff measurement.\nPlease open the Standard Trace Edit dialog and specify the Primary Takeoff Measurement in Data Type 1.";
                    return null;
                }

                return takeoffObject;
            }
            return null;
        }

        return null;
    }

    public override bool CanGrabTakeoffQuantity()
    {
        return true;
    }

    /// <summary>
    /// True when any process named renlaVio is running.
    /// </summary>
    public bool IsDimensionProcessRunning()
    {
        var dimensionProcesses = Process.GetProcessesByName("renlaVio");
        if (dimensionProcesses.Length != 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Turns the application's automatic sync off, but only when the install setting says this
    /// version supports it; otherwise it does nothing.
    /// </summary>
    public override void DisableAutoRefresh()
    {
        if (!CanSupportSkippingAutorefresh())
        {
            return;
        }

        var renlaVioObject = this.GetEtkoObj();
        renlaVioObject.DimensionSync(false);

        Marshal.ReleaseComObject(renlaVioObject);
    }

    /// <summary>
    /// Turns sync back on under the same setting check.
    /// </summary>
    public override void EnableAutoRefresh()
    {
        if (!CanSupportSkippingAutorefresh())
        {
            return;
        }

        var renlaVioObject = this.GetEtkoObj();
        renlaVioObject.DimensionSync(true);

        Marshal.ReleaseComObject(renlaVioObject);
    }

    /// <summary>
    /// Refreshing is done by turning sync on, the same call as EnableAutoRefresh.
    /// </summary>
    public override void RefreshDrawing()
    {
        if (!CanSupportSkippingAutorefresh())
        {
            return;
        }

        var renlaVioObject = this.GetEtkoObj();
        renlaVioObject.DimensionSync(true);

        Marshal.ReleaseComObject(renlaVioObject);
    }

    /// <summary>
    /// Merging needs all projects to use one takeoff project. A null list returns false with an
    /// empty error; an empty list or a list of equal ids returns true.
    /// </summary>
    public override bool CanMerge(List<string> projectIdCollection, out string error)
    {
        error = string.Empty;

        if (projectIdCollection == null)
        {
            return false;
        }

        // Distinct uses default string equality, so ids differing only in case count as different
        // projects.
        if (projectIdCollection.Distinct().Count() > 1)
        {
            error = "The selected BRIDGE projects are not using the same Dimension takeoff project.";
            return false;
        }

        return true;
    }

    public override bool CanMergeUsingMultipleCatalog()
    {
        return false;
    }

    /// <summary>
    /// Reads a program-data install setting; only the exact value "1" enables the sync calls, and
    /// any failure to read it counts as unsupported.
    /// </summary>
    private bool CanSupportSkippingAutorefresh()
    {
        try
        {
            string dimensionVersionSetting = ServiceLocator.Current.GetInstance<IBridgeSettings>().
                GetProgramDataSetting("InstallParameters.DIMENSION_VERSION_SUPPORTS_SKIPPING_AUTOREFRESH");

            if (dimensionVersionSetting == "1")
            {
                return true;
            }

            return false;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// The only persisted property, keyed by the ProjectId enum value and named by its ToString
    /// text, shared by StreamIn and StreamOut.
    /// </summary>
    private static readonly RKwd[] KeywordArray = {
        new RKwd((int)RenlaVioProjectProperty.ProjectId, RenlaVioProjectProperty.ProjectId.ToString())
    };
}
