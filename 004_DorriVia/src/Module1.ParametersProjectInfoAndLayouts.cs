/*
 * Fills ADO.NET parameter collections and DataTable column sets for project-info, totals,
 * user-field-name, item-sequence, WBS-value, layout and unit-conversion records. Each
 * Add...Parameters method reads fields through a pointer to an unmanaged record struct and passes
 * each one to CParameterHelper by name. Text fields also get a size, and the key is left out when
 * isInsert is true. Each Add...Columns method either appends a prebuilt column array from the
 * matching entity-values class, picking the estimate or standard set, or throws
 * NotSupportedException. The two kinds of method share no state.
 */
using System;
using System.Data;
using System.Data.SqlClient;

internal partial class Module1
{
    /// <summary>
    /// The caller must keep value pointing at a live record for the whole call, since fields are
    /// read in place and text fields are passed by address. Only the key is conditional, so this
    /// adds 17 parameters when isInsert is false and 16 when it is true: seven text fields, six
    /// nullable ids and three names.
    /// </summary>
    internal static unsafe void AddProjectInfoParameters(SqlParameterCollection parameters, CProjectInfoValues* value, bool isInsert, bool isEstimate)
    {
        // The key goes in only when isInsert is false, so an insert carries no Id parameter.
        if(!isInsert)
            CParameterHelper.Add(parameters, "Id", value->id);
        
        CParameterHelper.Add(parameters, "Name", &value->name, 100);
        
        CParameterHelper.Add(parameters, "Address", &value->address, 150);
        
        CParameterHelper.Add(parameters, "City", &value->city, 60);
        
        CParameterHelper.Add(parameters, "State", &value->state, 4);
        
        CParameterHelper.Add(parameters, "ZipCode", &value->zipCode, 10);
        
        CParameterHelper.Add(parameters, "Country", &value->country, 30);
        
        // Note is sent as the record holds it; -1 gives it maximum
        // size.
        CParameterHelper.Add(parameters, "Note", &value->note, -1);
        
        // The six company and person ids go through AddNullable by address. The nullable ids in
        // AddTotalsParameters and AddWbsValueParameters are passed by value instead, which selects
        // a different overload.
        CParameterHelper.AddNullable(parameters, "ClientCompanyId", &value->clientCompanyId);
        
        CParameterHelper.AddNullable(parameters, "ClientPersonId", &value->clientPersonId);
        
        CParameterHelper.AddNullable(parameters, "ArchitectCompanyId", &value->architectCompanyId);
        
        CParameterHelper.AddNullable(parameters, "ArchitectPersonId", &value->architectPersonId);
        
        CParameterHelper.AddNullable(parameters, "EngineerCompanyId", &value->engineerCompanyId);
        
        CParameterHelper.AddNullable(parameters, "EngineerPersonId", &value->engineerPersonId);
        
        // The three person names are sent as their own text fields of size 100, separately from
        // the matching person ids above.
        CParameterHelper.Add(parameters, "ClientPersonName", &value->clientPersonName, 100);
        
        CParameterHelper.Add(parameters, "ArchitectPersonName", &value->architectPersonName, 100);
        
        CParameterHelper.Add(parameters, "EngineerPersonName", &value->engineerPersonName, 100);
    }

    /// <summary>
    /// Always throws NotSupportedException whatever isEstimate is, so no project-info column set
    /// can be obtained through this method.
    /// </summary>
    internal static void AddProjectInfoColumns(DataColumnCollection columns, bool isEstimate)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Keys on StandardDBItemSequenceId rather than Id. Its own fields come first.
    /// AddStandardDBItemSequenceBaseParameters then appends the shared base fields, receiving the
    /// same record and isInsert but not isEstimate.
    /// </summary>
    internal static unsafe void AddStandardDBItemSequenceParameters(SqlParameterCollection parameters, CStandardDBItemSequenceValues* value, bool isInsert, bool isEstimate)
    {
        if(!isInsert)
            CParameterHelper.Add(parameters, "StandardDBItemSequenceId", value->standardDBItemSequenceId);
        
        CParameterHelper.Add(parameters, "Name", &value->name, 100);
        
        CParameterHelper.Add(parameters, "GroupingHierarchy", &value->groupingHierarchy, 10);
        
        // DisplayOrder is passed by value with no size, which picks the non-text Add overload.
        CParameterHelper.Add(parameters, "DisplayOrder", value->displayOrder);
        
        AddStandardDBItemSequenceBaseParameters(parameters, value, isInsert);
    }

    /// <summary>
    /// Always appends the standard-database column set, whatever isEstimate is.
    /// DataColumnCollection rejects a column whose name is already present, so calling this twice
    /// on one collection throws.
    /// </summary>
    internal static void AddStandardDBItemSequenceColumns(DataColumnCollection columns, bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.StandardDBItemSequenceValues.StandardDbCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Adds the key only when isInsert is false, then four fields: the recalculation flag by value,
    /// Note at maximum size, TemplateName at 100 and the nullable parent id.
    /// </summary>
    internal static unsafe void AddTotalsParameters(SqlParameterCollection parameters, CTotalsValues* value, bool isInsert, bool isEstimate)
    {
        if(!isInsert)
            CParameterHelper.Add(parameters, "Id", value->id);
        
        CParameterHelper.Add(parameters, "RequiresRecalculation", value->requiresRecalculation);
        
        CParameterHelper.Add(parameters, "Note", &value->note, -1);
        
        CParameterHelper.Add(parameters, "TemplateName", &value->templateName, 100);
        
        // TemplateParentDataSourceId is passed by value, not by address, unlike the nullable ids
        // in AddProjectInfoParameters.
        CParameterHelper.AddNullable(parameters, "TemplateParentDataSourceId", value->templateParentDataSourceId);
    }

    /// <summary>
    /// Always throws NotSupportedException, so totals have no column set here.
    /// </summary>
    internal static void AddTotalsColumns(DataColumnCollection columns, bool isEstimate)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Sends all sixteen user-defined field names in numeric order, each at size 100. Adding the
    /// key when isInsert is false makes 17 parameters.
    /// </summary>
    internal static unsafe void AddUserFieldNamesParameters(SqlParameterCollection parameters, CUserFieldNamesValues* value, bool isInsert, bool isEstimate)
    {
        if(!isInsert)
            CParameterHelper.Add(parameters, "Id", value->id);
        
        CParameterHelper.Add(parameters, "UserDefField01", &value->userDefField01, 100);
        
        CParameterHelper.Add(parameters, "UserDefField02", &value->userDefField02, 100);
        
        CParameterHelper.Add(parameters, "UserDefField03", &value->userDefField03, 100);
        
        CParameterHelper.Add(parameters, "UserDefField04", &value->userDefField04, 100);
        
        CParameterHelper.Add(parameters, "UserDefField05", &value->userDefField05, 100);
        
        CParameterHelper.Add(parameters, "UserDefField06", &value->userDefField06, 100);
        
        CParameterHelper.Add(parameters, "UserDefField07", &value->userDefField07, 100);
        
        CParameterHelper.Add(parameters, "UserDefField08", &value->userDefField08, 100);
        
        CParameterHelper.Add(parameters, "UserDefField09", &value->userDefField09, 100);
        
        CParameterHelper.Add(parameters, "UserDefField10", &value->userDefField10, 100);
        
        CParameterHelper.Add(parameters, "UserDefField11", &value->userDefField11, 100);
        
        CParameterHelper.Add(parameters, "UserDefField12", &value->userDefField12, 100);
        
        CParameterHelper.Add(parameters, "UserDefField13", &value->userDefField13, 100);
        
        CParameterHelper.Add(parameters, "UserDefField14", &value->userDefField14, 100);
        
        CParameterHelper.Add(parameters, "UserDefField15", &value->userDefField15, 100);
        
        CParameterHelper.Add(parameters, "UserDefField16", &value->userDefField16, 100);
    }

    internal static void AddUserFieldNamesColumns(DataColumnCollection columns, bool isEstimate)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Keys on WbsId. Both branches send the same five fields with the same sizes, and only the
    /// estimate branch adds ParentDataSourceId. For example, isInsert false with isEstimate true
    /// gives WbsId plus six fields, seven in all, before the base parameters are appended.
    /// </summary>
    internal static unsafe void AddWbsValueParameters(SqlParameterCollection parameters, CWbsValueValues* value, bool isInsert, bool isEstimate)
    {
        if(!isInsert)
            CParameterHelper.Add(parameters, "WbsId", value->wbsId);
        
        if(isEstimate)
        {
            CParameterHelper.Add(parameters, "Sequence", &value->sequence, 1);
            
            CParameterHelper.Add(parameters, "Value", &value->value, 50);
            
            CParameterHelper.Add(parameters, "Description", &value->description, 260);
            
            // UnitName uses the sized AddNullable overload with a size of 8, the same size the
            // unit names get in AddUnitConversionParameters.
            CParameterHelper.AddNullable(parameters, "UnitName", &value->unitName, 8);
            
            CParameterHelper.Add(parameters, "Note", &value->note, -1);
            
            // Only the estimate branch sends a parent data-source id, and it is passed by value.
            CParameterHelper.AddNullable(parameters, "ParentDataSourceId", value->parentDataSourceId);
        }
        else
        {
            CParameterHelper.Add(parameters, "Sequence", &value->sequence, 1);
            
            CParameterHelper.Add(parameters, "Value", &value->value, 50);
            
            CParameterHelper.Add(parameters, "Description", &value->description, 260);
            
            CParameterHelper.AddNullable(parameters, "UnitName", &value->unitName, 8);
            
            CParameterHelper.Add(parameters, "Note", &value->note, -1);
        }
        
        // Base fields are appended last in both branches. isEstimate is not passed on, so what
        // this call adds does not vary with it.
        AddWbsValueBaseParameters(parameters, value, isInsert);
    }

    /// <summary>
    /// Like AddWbsValueParameters, this switches on isEstimate: the estimate column set when it is
    /// true, the standard set otherwise.
    /// </summary>
    internal static void AddWbsValueColumns(DataColumnCollection columns, bool isEstimate)
    {
        if(isEstimate)
            columns.AddRange(DorriVia.Data.EntityValues.WbsValueValues.EstimateDbCreateTableValuedParameterColumns());
        else
            columns.AddRange(DorriVia.Data.EntityValues.WbsValueValues.StandardDbCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Sends Name at 50, Comment at maximum size, ReportType at 50 and UserName at 128, with the
    /// key only when isInsert is false.
    /// </summary>
    internal static unsafe void AddReportLayoutParameters(SqlParameterCollection parameters, CReportLayoutValues* value, bool isInsert, bool isEstimate)
    {
        if(!isInsert)
            CParameterHelper.Add(parameters, "Id", value->id);
        
        CParameterHelper.Add(parameters, "Name", &value->name, 50);
        
        CParameterHelper.Add(parameters, "Comment", &value->comment, -1);
        
        CParameterHelper.Add(parameters, "ReportType", &value->reportType, 50);
        
        CParameterHelper.Add(parameters, "UserName", &value->userName, 128);
    }

    /// <summary>
    /// Report layouts always take the estimate-database column set, whatever isEstimate is.
    /// </summary>
    internal static void AddReportLayoutColumns(DataColumnCollection columns, bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.ReportLayoutValues.EstimateDbCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Appends the detail column set from ReportLayoutDetailValues, again the estimate set
    /// regardless of isEstimate.
    /// </summary>
    internal static void AddReportLayoutDetailColumns(DataColumnCollection columns, bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.ReportLayoutDetailValues.EstimateDbCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Same shape as AddReportLayoutParameters but without ReportType: Name at 50, Comment at
    /// maximum size and UserName at 128.
    /// </summary>
    internal static unsafe void AddSpreadsheetLayoutParameters(SqlParameterCollection parameters, CSpreadsheetLayoutValues* value, bool isInsert, bool isEstimate)
    {
        if(!isInsert)
            CParameterHelper.Add(parameters, "Id", value->id);
        
        CParameterHelper.Add(parameters, "Name", &value->name, 50);
        
        CParameterHelper.Add(parameters, "Comment", &value->comment, -1);
        
        CParameterHelper.Add(parameters, "UserName", &value->userName, 128);
    }

    /// <summary>
    /// Always uses the estimate-database column set for spreadsheet layouts.
    /// </summary>
    internal static void AddSpreadsheetLayoutColumns(DataColumnCollection columns, bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.SpreadsheetLayoutValues.EstimateDbCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Appends the spreadsheet-layout detail columns, the estimate set regardless of isEstimate.
    /// </summary>
    internal static void AddSpreadsheetLayoutDetailColumns(DataColumnCollection columns, bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.SpreadsheetLayoutDetailValues.EstimateDbCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Sends only the key and a Name of size 50, so an insert adds a single parameter.
    /// </summary>
    internal static unsafe void AddUnitConversionSystemParameters(SqlParameterCollection parameters, CUnitConversionSystemValues* value, bool isInsert, bool isEstimate)
    {
        if(!isInsert)
            CParameterHelper.Add(parameters, "Id", value->id);
        
        CParameterHelper.Add(parameters, "Name", &value->name, 50);
    }

    internal static void AddUnitConversionSystemColumns(DataColumnCollection columns, bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.UnitConversionSystemValues.EstimateDbCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// UnitConversionSystemId and ConversionFactor are passed by value. Both unit names get size 8,
    /// and with the key this adds five parameters when isInsert is false.
    /// </summary>
    internal static unsafe void AddUnitConversionParameters(SqlParameterCollection parameters, CUnitConversionValues* value, bool isInsert, bool isEstimate)
    {
        if(!isInsert)
            CParameterHelper.Add(parameters, "Id", value->id);
        
        CParameterHelper.Add(parameters, "UnitConversionSystemId", value->unitConversionSystemId);
        
        CParameterHelper.Add(parameters, "NativeUnitName", &value->nativeUnitName, 8);
        
        CParameterHelper.Add(parameters, "AlternateUnitName", &value->alternateUnitName, 8);
        
        CParameterHelper.Add(parameters, "ConversionFactor", value->conversionFactor);
    }

    internal static void AddUnitConversionColumns(DataColumnCollection columns, bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.UnitConversionValues.EstimateDbCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Sends UserName at 128, SpreadsheetSequenceDisplayName at 256 and then SpreadsheetLayoutId by
    /// value. With isInsert false the key comes first, four parameters in all.
    /// </summary>
    internal static unsafe void AddDefaultSpreadsheetLayoutParameters(SqlParameterCollection parameters, CDefaultSpreadsheetLayoutValues* value, bool isInsert, bool isEstimate)
    {
        if(!isInsert)
            CParameterHelper.Add(parameters, "Id", value->id);
        
        CParameterHelper.Add(parameters, "UserName", &value->userName, 128);
        
        CParameterHelper.Add(parameters, "SpreadsheetSequenceDisplayName", &value->spreadsheetSequenceDisplayName, 256);
        
        CParameterHelper.Add(parameters, "SpreadsheetLayoutId", value->spreadsheetLayoutId);
    }

    /// <summary>
    /// Like the other layout and unit-conversion column methods, this appends the estimate column
    /// set regardless of isEstimate.
    /// </summary>
    internal static void AddDefaultSpreadsheetLayoutColumns(DataColumnCollection columns, bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.DefaultSpreadsheetLayoutValues.EstimateDbCreateTableValuedParameterColumns());
    }
}
