/*
 * Builds table-valued parameter schemas and row values for crew, data source, formula, image, item
 * and material class records. Each column method adds a fixed column set to a
 * DataColumnCollection, either the Estimate or Standard set from the matching *Values class. Each
 * row method reads an unmanaged value struct through a pointer and adds named entries to a
 * SqlParameterCollection in a set order: the primary key on updates only, then the entity's own
 * fields, then its audit fields through a per-entity audit helper. For crew resources, item
 * attachments and material classes, the estimate path adds a trailing ParentDataSourceId; the
 * other row methods ignore isEstimate.
 */
using System.Data;
using DorriVia.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

using EstimatingEntityFrameworkProxy;

using DorriVia.Data.EntityValues;

unsafe partial class Module1
{
    /// <summary>
    /// Chooses the crew column set from isEstimate: true adds the Estimate column definitions and
    /// false adds the Standard ones, appended to whatever the collection already holds.
    /// </summary>
    internal static void PopulateCrewTypeTableValuedParameterColumns(DataColumnCollection columns, bool isEstimate)
    {
        if (isEstimate == true)
        {
            columns.AddRange(CrewValues.EstimateDbCreateTableValuedParameterColumns());
        }
        else
        {
            columns.AddRange(CrewValues.StandardDbCreateTableValuedParameterColumns());
        }
    }

    /// <summary>
    /// isEstimate is accepted but unused, so estimate and standard crew detail rows carry the same
    /// fields; value is dereferenced without a null check, so it must point to a live struct.
    /// Example: an update adds CrewDetailId, CrewId, CrewResourceId and Quantity before the audit
    /// fields, while an insert skips CrewDetailId.
    /// </summary>
    internal static void PopulateCrewDetailTypeTableValuedParameterRow(SqlParameterCollection parameters, CCrewDetailValues* value, bool isInsert, bool isEstimate)
    {
        //  ---- handle the primary key
        if (!isInsert)
        {
            // On insert the key is left out and isInsert is passed on to the audit helper, so one
            // flag drives both the key and the audit handling.
            CParameterHelper.Add(parameters, "CrewDetailId", value->CrewDetailId);
        }

        //  ---- handle standard fields
        CParameterHelper.Add(parameters, "CrewId", value->CrewId);
        CParameterHelper.Add(parameters, "CrewResourceId", value->CrewResourceId);
        CParameterHelper.Add(parameters, "Quantity", value->Quantity);

        //  ---- handle audit fields
        PopulateCrewDetailAuditFieldTableValuedParameterRow(parameters, value, isInsert);
    }

    /// <summary>
    /// Same Estimate/Standard choice as the crew columns, but taken from CrewDetailValues.
    /// </summary>
    internal static void PopulateCrewDetailTypeTableValuedParameterColumns(DataColumnCollection columns, bool isEstimate)
    {
        if (isEstimate == true)
        {
            columns.AddRange(CrewDetailValues.EstimateDbCreateTableValuedParameterColumns());
        }
        else
        {
            columns.AddRange(CrewDetailValues.StandardDbCreateTableValuedParameterColumns());
        }
    }

    /// <summary>
    /// The column set chosen here must line up with the branch taken in the crew resource row
    /// method, which adds ParentDataSourceId only when isEstimate is true.
    /// </summary>
    internal static void PopulateCrewResourceTypeTableValuedParameterColumns(DataColumnCollection columns, bool isEstimate)
    {
        if (isEstimate == true)
        {
            columns.AddRange(CrewResourceValues.EstimateDbCreateTableValuedParameterColumns());
        }
        else
        {
            columns.AddRange(CrewResourceValues.StandardDbCreateTableValuedParameterColumns());
        }
    }

    /// <summary>
    /// Example: isInsert=false with isEstimate=true adds seven parameters before the audit fields
    /// (CrewResourceId, Category, Name, Description, AlternateName, Note, ParentDataSourceId).
    /// isInsert=true with isEstimate=false adds five (Category through Note).
    /// </summary>
    internal static void PopulateCrewResourceTypeTableValuedParameterRow(SqlParameterCollection parameters, CCrewResourceValues* value, bool isInsert, bool isEstimate)
    {
        //  ---- handle the primary key
        if (!isInsert)
        {
            CParameterHelper.Add(parameters, "CrewResourceId", value->CrewResourceId);
        }

        //  ---- handle standard fields
        if (isEstimate == true)
        {
            // String-like fields are passed by address together with a per-field length (20 for
            // Name, 70 for Description, -1 for Note), while numeric fields such as Category are
            // passed by value.
            CParameterHelper.Add(parameters, "Category", value->Category);
            CParameterHelper.Add(parameters, "Name", &value->Name, 20);
            CParameterHelper.Add(parameters, "Description", &value->Description, 70);
            CParameterHelper.Add(parameters, "AlternateName", &value->AlternateName, 20);
            CParameterHelper.Add(parameters, "Note", &value->Note, -1);
            // The only difference from the standard branch: the estimate row also carries the
            // parent data source reference.
            CParameterHelper.AddNullable(parameters, "ParentDataSourceId", value->ParentDataSourceId);
        }
        else
        {
            // Keep this branch in step with the estimate branch above; a field added to one and
            // not the other makes the two row shapes drift apart.
            CParameterHelper.Add(parameters, "Category", value->Category);
            CParameterHelper.Add(parameters, "Name", &value->Name, 20);
            CParameterHelper.Add(parameters, "Description", &value->Description, 70);
            CParameterHelper.Add(parameters, "AlternateName", &value->AlternateName, 20);
            CParameterHelper.Add(parameters, "Note", &value->Note, -1);
        }

        //  ---- handle audit fields
        PopulateCrewResourceAuditFieldTableValuedParameterRow(parameters, value, isInsert);
    }

    /// <summary>
    /// isEstimate is ignored and the Estimate data source columns are always used, whatever the
    /// caller passes.
    /// </summary>
    internal static void PopulateDataSourceTypeTableValuedParameterColumns(DataColumnCollection columns, bool isEstimate)
    {
        columns.AddRange(DataSourceValues.EstimateDbCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Data source rows have one shape for both modes: the optional DataSourceId, then
    /// GlobalDataSourceId, IsActive and DBName, then the audit fields.
    /// </summary>
    internal static void PopulateDataSourceTypeTableValuedParameterRow(SqlParameterCollection parameters, CDataSourceValues* value, bool isInsert, bool isEstimate)
    {
        //  ---- handle the primary key
        if (!isInsert)
        {
            CParameterHelper.Add(parameters, "DataSourceId", value->DataSourceId);
        }

        //  ---- handle standard fields
        CParameterHelper.Add(parameters, "GlobalDataSourceId", &value->GlobalDataSourceId);
        // IsActive is stored as a number in the struct and turned into a bool here, so any nonzero
        // value (1, 255, and so on) becomes true and only 0 becomes false.
        CParameterHelper.Add(parameters, "IsActive", value->IsActive != 0);
        CParameterHelper.Add(parameters, "DBName", &value->DBName, 128);

        //  ---- handle audit fields
        PopulateDataSourceAuditFieldTableValuedParameterRow(parameters, value, isInsert);
    }

    /// <summary>
    /// Formulas always use the Standard column set, the reverse of data sources, which always use
    /// Estimate.
    /// </summary>
    internal static void PopulateFormulaTypeTableValuedParameterColumns(DataColumnCollection columns, bool isEstimate)
    {
        columns.AddRange(FormulaValues.StandardDbCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Fields go in the order Name, FormulaText, NamePointers, UnitName and Note, all by address
    /// with their lengths; UnitName goes through AddNullable instead of Add.
    /// </summary>
    internal static void PopulateFormulaTypeTableValuedParameterRow(SqlParameterCollection parameters, CFormulaValues* value, bool isInsert, bool isEstimate)
    {
        //  ---- handle the primary key
        if (!isInsert)
        {
            CParameterHelper.Add(parameters, "FormulaId", value->FormulaId);
        }

        //  ---- handle standard fields
        CParameterHelper.Add(parameters, "Name", &value->Name, 70);
        // FormulaText has the largest fixed length in this class, 1470, compared with 160 for
        // NamePointers and 70 for Name.
        CParameterHelper.Add(parameters, "FormulaText", &value->FormulaText, 1470);
        CParameterHelper.Add(parameters, "NamePointers", &value->NamePointers, 160);
        CParameterHelper.AddNullable(parameters, "UnitName", &value->UnitName, 8);
        CParameterHelper.Add(parameters, "Note", &value->Note, -1);

        //  ---- handle audit fields
        PopulateFormulaAuditFieldTableValuedParameterRow(parameters, value, isInsert);
    }

    /// <summary>
    /// Formula tables always use the Standard column set; isEstimate has no effect.
    /// </summary>
    internal static void PopulateFormulaTableTypeTableValuedParameterColumns(DataColumnCollection columns, bool isEstimate)
    {
        columns.AddRange(FormulaTableValues.StandardDbCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// This is the widest row here: 26 standard fields, or 27 on update once FormulaTableId is
    /// counted, followed by the audit fields.
    /// </summary>
    internal static void PopulateFormulaTableTypeTableValuedParameterRow(SqlParameterCollection parameters, CFormulaTableValues* value, bool isInsert, bool isEstimate)
    {
        //  ---- handle the primary key
        if (!isInsert)
        {
            CParameterHelper.Add(parameters, "FormulaTableId", value->FormulaTableId);
        }

        //  ---- handle standard fields
        CParameterHelper.Add(parameters, "Name", &value->Name, 70);
        // RecordCode, the row and column counts, and the ten limits are passed by value; the row
        // and column variables and the ten cells are passed by address with length 71.
        CParameterHelper.Add(parameters, "RecordCode", value->RecordCode);
        CParameterHelper.Add(parameters, "RowVariable", &value->RowVariable, 71);
        CParameterHelper.Add(parameters, "ColumnVariable", &value->ColumnVariable, 71);
        CParameterHelper.Add(parameters, "NumberOfRows", value->NumberOfRows);
        CParameterHelper.Add(parameters, "NumberOfCols", value->NumberOfCols);
        // TableLimit01 through TableLimit10 are separate struct fields, each added on its own
        // line; a change to the number of limits means editing this list and the column
        // definitions.
        CParameterHelper.Add(parameters, "TableLimit01", value->TableLimit01);
        CParameterHelper.Add(parameters, "TableLimit02", value->TableLimit02);
        CParameterHelper.Add(parameters, "TableLimit03", value->TableLimit03);
        CParameterHelper.Add(parameters, "TableLimit04", value->TableLimit04);
        CParameterHelper.Add(parameters, "TableLimit05", value->TableLimit05);
        CParameterHelper.Add(parameters, "TableLimit06", value->TableLimit06);
        CParameterHelper.Add(parameters, "TableLimit07", value->TableLimit07);
        CParameterHelper.Add(parameters, "TableLimit08", value->TableLimit08);
        CParameterHelper.Add(parameters, "TableLimit09", value->TableLimit09);
        CParameterHelper.Add(parameters, "TableLimit10", value->TableLimit10);
        // TableCell01 through TableCell10 follow the same one-line-per-field pattern as the
        // limits, each with length 71.
        CParameterHelper.Add(parameters, "TableCell01", &value->TableCell01, 71);
        CParameterHelper.Add(parameters, "TableCell02", &value->TableCell02, 71);
        CParameterHelper.Add(parameters, "TableCell03", &value->TableCell03, 71);
        CParameterHelper.Add(parameters, "TableCell04", &value->TableCell04, 71);
        CParameterHelper.Add(parameters, "TableCell05", &value->TableCell05, 71);
        CParameterHelper.Add(parameters, "TableCell06", &value->TableCell06, 71);
        CParameterHelper.Add(parameters, "TableCell07", &value->TableCell07, 71);
        CParameterHelper.Add(parameters, "TableCell08", &value->TableCell08, 71);
        CParameterHelper.Add(parameters, "TableCell09", &value->TableCell09, 71);
        CParameterHelper.Add(parameters, "TableCell10", &value->TableCell10, 71);

        //  ---- handle audit fields
        PopulateFormulaTableAuditFieldTableValuedParameterRow(parameters, value, isInsert);
    }

    /// <summary>
    /// Image data always uses the Estimate column set, whatever isEstimate says.
    /// </summary>
    internal static void PopulateImageDataTypeTableValuedParameterColumns(DataColumnCollection columns, bool isEstimate)
    {
        columns.AddRange(ImageDataValues.EstimateDbCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// isEstimate is unused here, so every image row has the same shape whichever column set the
    /// caller expects.
    /// </summary>
    internal static void PopulateImageDataTypeTableValuedParameterRow(SqlParameterCollection parameters, CImageDataValues* value, bool isInsert, bool isEstimate)
    {
        //  ---- handle the primary key
        if (!isInsert)
        {
            CParameterHelper.Add(parameters, "ImageDataId", value->ImageDataId);
        }

        //  ---- handle standard fields
        CParameterHelper.Add(parameters, "Name", &value->Name, 80);
        CParameterHelper.Add(parameters, "Quantity", value->Quantity);
        CParameterHelper.AddNullable(parameters, "UnitName", &value->UnitName, 8);
        // FullPath is given length 260; the three scale strings use 40 each and ScaleUnits uses
        // 15.
        CParameterHelper.Add(parameters, "FullPath", &value->FullPath, 260);
        CParameterHelper.Add(parameters, "HorzScale", &value->HorzScale, 40);
        CParameterHelper.Add(parameters, "VertScale", &value->VertScale, 40);
        CParameterHelper.Add(parameters, "CountScale", &value->CountScale, 40);
        CParameterHelper.Add(parameters, "ScaleUnits", &value->ScaleUnits, 15);
        // OstXml uses length -1, as do the Note fields elsewhere in this class, unlike the
        // fixed-length text fields around it.
        CParameterHelper.Add(parameters, "OstXml", &value->OstXml, -1);
        CParameterHelper.Add(parameters, "ImageType", &value->ImageType, 20);

        //  ---- handle audit fields
        PopulateImageDataAuditFieldTableValuedParameterRow(parameters, value, isInsert);
    }

    /// <summary>
    /// Item attachments branch on isEstimate here, matching the two-shape row method that follows.
    /// </summary>
    internal static void PopulateItemAttachmentTypeTableValuedParameterColumns(DataColumnCollection columns, bool isEstimate)
    {
        if (isEstimate == true)
        {
            columns.AddRange(ItemAttachmentValues.EstimateDbCreateTableValuedParameterColumns());
        }
        else
        {
            columns.AddRange(ItemAttachmentValues.StandardDbCreateTableValuedParameterColumns());
        }
    }

    /// <summary>
    /// Example: an estimate insert adds ItemId, Name, Data and ParentDataSourceId; a standard
    /// update adds ItemAttachmentId, ItemId, Name and Data. The audit fields follow in both cases.
    /// </summary>
    internal static void PopulateItemAttachmentTypeTableValuedParameterRow(SqlParameterCollection parameters, CItemAttachmentValues* value, bool isInsert, bool isEstimate)
    {
        //  ---- handle the primary key
        if (!isInsert)
        {
            CParameterHelper.Add(parameters, "ItemAttachmentId", value->ItemAttachmentId);
        }

        //  ---- handle standard fields
        if (isEstimate == true)
        {
            CParameterHelper.Add(parameters, "ItemId", value->ItemId);
            CParameterHelper.Add(parameters, "Name", &value->Name, 100);
            CParameterHelper.Add(parameters, "Data", &value->Data, -1);
            // Only the estimate branch adds the parent data source, matching the Estimate
            // attachment columns chosen when isEstimate is true.
            CParameterHelper.AddNullable(parameters, "ParentDataSourceId", value->ParentDataSourceId);
        }
        else
        {
            CParameterHelper.Add(parameters, "ItemId", value->ItemId);
            CParameterHelper.Add(parameters, "Name", &value->Name, 100);
            CParameterHelper.Add(parameters, "Data", &value->Data, -1);
        }

        //  ---- handle audit fields
        PopulateItemAttachmentAuditFieldTableValuedParameterRow(parameters, value, isInsert);
    }

    /// <summary>
    /// Item cell formats always use the Estimate column set.
    /// </summary>
    internal static void PopulateItemCellFormatTypeTableValuedParameterColumns(DataColumnCollection columns, bool isEstimate)
    {
        columns.AddRange(ItemCellFormatValues.EstimateDbCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// BackgroundColor and ColumnId are passed by value; Tag is passed by address with length -1.
    /// </summary>
    internal static void PopulateItemCellFormatTypeTableValuedParameterRow(SqlParameterCollection parameters, CItemCellFormatValues* value, bool isInsert, bool isEstimate)
    {
        //  ---- handle the primary key
        if (!isInsert)
        {
            CParameterHelper.Add(parameters, "ItemCellFormatId", value->ItemCellFormatId);
        }

        //  ---- handle standard fields
        CParameterHelper.Add(parameters, "ItemId", value->ItemId);
        CParameterHelper.Add(parameters, "ColumnId", value->ColumnId);
        CParameterHelper.Add(parameters, "BackgroundColor", value->BackgroundColor);
        CParameterHelper.Add(parameters, "Tag", &value->Tag, -1);

        //  ---- handle audit fields
        PopulateItemCellFormatAuditFieldTableValuedParameterRow(parameters, value, isInsert);
    }

    /// <summary>
    /// Item tables always use the Standard column set.
    /// </summary>
    internal static void PopulateItemTableTypeTableValuedParameterColumns(DataColumnCollection columns, bool isEstimate)
    {
        columns.AddRange(ItemTableValues.StandardDbCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Row and column selectors share length 71 with the formula table's row and column variables.
    /// </summary>
    internal static void PopulateItemTableTypeTableValuedParameterRow(SqlParameterCollection parameters, CItemTableValues* value, bool isInsert, bool isEstimate)
    {
        //  ---- handle the primary key
        if (!isInsert)
        {
            CParameterHelper.Add(parameters, "ItemTableId", value->ItemTableId);
        }

        //  ---- handle standard fields
        CParameterHelper.Add(parameters, "Name", &value->Name, 70);
        CParameterHelper.Add(parameters, "RowSelector", &value->RowSelector, 71);
        CParameterHelper.Add(parameters, "ColSelector", &value->ColSelector, 71);
        CParameterHelper.Add(parameters, "Note", &value->Note, -1);

        //  ---- handle audit fields
        PopulateItemTableAuditFieldTableValuedParameterRow(parameters, value, isInsert);
    }

    /// <summary>
    /// Item table details always use the Standard column set.
    /// </summary>
    internal static void PopulateItemTableDetailTypeTableValuedParameterColumns(DataColumnCollection columns, bool isEstimate)
    {
        columns.AddRange(ItemTableDetailValues.StandardDbCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Example: an update adds ItemTableDetailId, then ItemTableId, RowNumber, ColumnNumber,
    /// DetailType, PhaseCode, ItemCode, CalculationText and Limit, which is nine parameters before
    /// the audit fields.
    /// </summary>
    internal static void PopulateItemTableDetailTypeTableValuedParameterRow(SqlParameterCollection parameters, CItemTableDetailValues* value, bool isInsert, bool isEstimate)
    {
        //  ---- handle the primary key
        if (!isInsert)
        {
            CParameterHelper.Add(parameters, "ItemTableDetailId", value->ItemTableDetailId);
        }

        //  ---- handle standard fields
        CParameterHelper.Add(parameters, "ItemTableId", value->ItemTableId);
        CParameterHelper.Add(parameters, "RowNumber", value->RowNumber);
        CParameterHelper.Add(parameters, "ColumnNumber", value->ColumnNumber);
        // DetailType is passed with length 1, while PhaseCode (20) and ItemCode (15) go through
        // AddNullable.
        CParameterHelper.Add(parameters, "DetailType", &value->DetailType, 1);
        CParameterHelper.AddNullable(parameters, "PhaseCode", &value->PhaseCode, 20);
        CParameterHelper.AddNullable(parameters, "ItemCode", &value->ItemCode, 15);
        CParameterHelper.Add(parameters, "CalculationText", &value->CalculationText, 200);
        CParameterHelper.Add(parameters, "Limit", value->Limit);

        //  ---- handle audit fields
        PopulateItemTableDetailAuditFieldTableValuedParameterRow(parameters, value, isInsert);
    }

    /// <summary>
    /// Locations always use the Estimate column set.
    /// </summary>
    internal static void PopulateLocationTypeTableValuedParameterColumns(DataColumnCollection columns, bool isEstimate)
    {
        columns.AddRange(LocationValues.EstimateDbCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// The smallest row here: an optional LocationId, then Name with length 50, then the audit
    /// fields.
    /// </summary>
    internal static void PopulateLocationTypeTableValuedParameterRow(SqlParameterCollection parameters, CLocationValues* value, bool isInsert, bool isEstimate)
    {
        //  ---- handle the primary key
        if (!isInsert)
        {
            CParameterHelper.Add(parameters, "LocationId", value->LocationId);
        }

        //  ---- handle standard fields
        CParameterHelper.Add(parameters, "Name", &value->Name, 50);

        //  ---- handle audit fields
        PopulateLocationAuditFieldTableValuedParameterRow(parameters, value, isInsert);
    }

    /// <summary>
    /// Material classes branch on isEstimate like crew resources and item attachments, the three
    /// row types whose estimate rows add ParentDataSourceId.
    /// </summary>
    internal static void PopulateMaterialClassTypeTableValuedParameterColumns(DataColumnCollection columns, bool isEstimate)
    {
        if (isEstimate == true)
        {
            columns.AddRange(MaterialClassValues.EstimateDbCreateTableValuedParameterColumns());
        }
        else
        {
            columns.AddRange(MaterialClassValues.StandardDbCreateTableValuedParameterColumns());
        }
    }

    /// <summary>
    /// Both branches add Name, VendorCompanyId, VendorName and Note in the same order; the estimate
    /// branch then adds ParentDataSourceId.
    /// </summary>
    internal static void PopulateMaterialClassTypeTableValuedParameterRow(SqlParameterCollection parameters, CMaterialClassValues* value, bool isInsert, bool isEstimate)
    {
        //  ---- handle the primary key
        if (!isInsert)
        {
            CParameterHelper.Add(parameters, "MaterialClassId", value->MaterialClassId);
        }

        //  ---- handle standard fields
        if (isEstimate == true)
        {
            CParameterHelper.Add(parameters, "Name", &value->Name, 50);
            // VendorCompanyId is passed by address without a length, like GlobalDataSourceId in
            // the data source row, and goes through AddNullable.
            CParameterHelper.AddNullable(parameters, "VendorCompanyId", &value->VendorCompanyId);
            CParameterHelper.Add(parameters, "VendorName", &value->VendorName, 100);
            CParameterHelper.Add(parameters, "Note", &value->Note, -1);
            // Added last and only for estimate rows, so estimate material class rows carry one
            // more field than standard ones before the audit helper runs.
            CParameterHelper.AddNullable(parameters, "ParentDataSourceId", value->ParentDataSourceId);
        }
        else
        {
            CParameterHelper.Add(parameters, "Name", &value->Name, 50);
            CParameterHelper.AddNullable(parameters, "VendorCompanyId", &value->VendorCompanyId);
            CParameterHelper.Add(parameters, "VendorName", &value->VendorName, 100);
            CParameterHelper.Add(parameters, "Note", &value->Note, -1);
        }

        //  ---- handle audit fields
        PopulateMaterialClassAuditFieldTableValuedParameterRow(parameters, value, isInsert);
    }
}
