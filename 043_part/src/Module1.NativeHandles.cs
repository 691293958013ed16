/*
 * Gives managed code typed access to native value records that sit behind handle structs, and
 * reads SQL columns straight into native memory. Almost every handle type here keeps the address
 * of its record in its first pointer-sized slot. Get methods read that slot, Assign methods write
 * it, Release methods read it and clear it, and Move methods shift it from one holder to another
 * while nulling the source. Five record types have teardown methods: image data, model attachment,
 * model line image, report layout detail and WBS definition. Their Delete, Dispose and Destroy
 * methods run the matching Destruct routine, then pass the address and a fixed per-type constant
 * to delete. Read methods take a SqlDataReader and a column index and write the converted column
 * through a caller-supplied pointer.
 */
using System.Data.SqlClient;
using NativeInterop;

internal partial class Module1
{
    /// <summary>
    /// Casts the holder to a pointer-to-pointer and returns the address stored in its first slot.
    /// The holder must point to readable memory at least one pointer wide. The result is null when
    /// the slot is empty. Nothing is copied, checked or freed, so the record stays owned by
    /// whatever owns the holder. Every Get...Values method in this file has this same body with
    /// different holder and record types.
    /// </summary>
    internal static unsafe CAlternateStatusValues* GetAlternateStatusValues(AlternateStatusPointerSlot* holder)
    {
        return *(CAlternateStatusValues**)holder;
    }

    internal static unsafe CSubcategoryValues* GetSubcategoryValues(SubcategoryPointerSlot* holder)
    {
        return *(CSubcategoryValues**)holder;
    }

    internal static unsafe CAddonValues* GetAddonValues(AddonPointerSlot* holder)
    {
        return *(CAddonValues**)holder;
    }

    internal static unsafe CDataSourceValues* GetDataSourceValues(DataSourcePointerSlot* holder)
    {
        return *(CDataSourceValues**)holder;
    }

    /// <summary>
    /// The Alt suffix only separates this method by name from GetAddonValues. It takes a different
    /// holder type but reads the first slot the same way, so both return the same kind of address.
    /// </summary>
    internal static unsafe CAddonValues* GetAddonValuesAlt(PmHandle* holder)
    {
        return *(CAddonValues**)holder;
    }

    internal static unsafe CSubcategoryValues* GetSubcategoryValuesAlt(WideBlock39* holder)
    {
        return *(CSubcategoryValues**)holder;
    }

    internal static unsafe CAlternateStatusValues* GetAlternateStatusValuesAlt(PointerSlot148* holder)
    {
        return *(CAlternateStatusValues**)holder;
    }

    /// <summary>
    /// Several record types can be reached through more than one holder type, such as
    /// PointerSlot142 here and NarrowBlock13 further down. Only the first slot is read, so whatever
    /// else each holder contains makes no difference to the result.
    /// </summary>
    internal static unsafe CAssemblyValues* GetAssemblyValues(PointerSlot142* holder)
    {
        return *(CAssemblyValues**)holder;
    }

    internal static unsafe CDataSourceValues* GetDataSourceValuesAlt(PkHandle* holder)
    {
        return *(CDataSourceValues**)holder;
    }

    internal static unsafe CTakeoffAuditValues* GetTakeoffAuditValues(WideBlock44* holder)
    {
        return *(CTakeoffAuditValues**)holder;
    }

    internal static unsafe CBidGroupValues* GetBidGroupValues(PointerSlot140* holder)
    {
        return *(CBidGroupValues**)holder;
    }

    internal static unsafe CSubcontractorBidValues* GetSubcontractorBidValues(WideBlock40* holder)
    {
        return *(CSubcontractorBidValues**)holder;
    }

    /// <summary>
    /// GetEstimateItemValues is overloaded further down for NarrowBlock29. The overload is chosen
    /// by the static pointer type at the call site, and both overloads return the first slot.
    /// </summary>
    internal static unsafe CEstimateItemValues* GetEstimateItemValues(PointerSlot002* holder)
    {
        return *(CEstimateItemValues**)holder;
    }

    internal static unsafe CCityCostIndexValues* GetCityCostIndexValues(PointerSlot132* holder)
    {
        return *(CCityCostIndexValues**)holder;
    }

    internal static unsafe CRateTableValues* GetRateTableValues(WideBlock28* holder)
    {
        return *(CRateTableValues**)holder;
    }

    internal static unsafe CCrewValues* GetCrewValues(PointerSlot120* holder)
    {
        return *(CCrewValues**)holder;
    }

    internal static unsafe CCrewResourceValues* GetCrewResourceValues(PointerSlot122* holder)
    {
        return *(CCrewResourceValues**)holder;
    }

    /// <summary>
    /// WideBlock35 here and NarrowBlock72 further down both hold a spreadsheet layout pointer at
    /// offset zero. The two accessors return the same kind of address.
    /// </summary>
    internal static unsafe CSpreadsheetLayoutValues* GetSpreadsheetLayoutValues(WideBlock35* holder)
    {
        return *(CSpreadsheetLayoutValues**)holder;
    }

    internal static unsafe CTotalsPageTemplateValues* GetTotalsPageTemplateValues(WideBlock46* holder)
    {
        return *(CTotalsPageTemplateValues**)holder;
    }

    internal static unsafe CSpreadsheetSequenceValues* GetSpreadsheetSequenceValues(WideBlock36* holder)
    {
        return *(CSpreadsheetSequenceValues**)holder;
    }

    internal static unsafe CItemValues* GetItemValues(WideBlock05* holder)
    {
        return *(CItemValues**)holder;
    }

    internal static unsafe CItemTableValues* GetItemTableValues(WideBlock04* holder)
    {
        return *(CItemTableValues**)holder;
    }

    internal static unsafe CModelValues* GetModelValues(WideBlock16* holder)
    {
        return *(CModelValues**)holder;
    }

    internal static unsafe CModelLineValues* GetModelLineValues(WideBlock13* holder)
    {
        return *(CModelLineValues**)holder;
    }

    internal static unsafe CModelTakeoffPassValues* GetModelTakeoffPassValues(WideBlock15* holder)
    {
        return *(CModelTakeoffPassValues**)holder;
    }

    internal static unsafe CModelVariablePassValues* GetModelVariablePassValues(WideBlock17* holder)
    {
        return *(CModelVariablePassValues**)holder;
    }

    internal static unsafe CAlternateValues* GetAlternateValues(PointerSlot150* holder)
    {
        return *(CAlternateValues**)holder;
    }

    internal static unsafe CReportLayoutValues* GetReportLayoutValues(WideBlock30* holder)
    {
        return *(CReportLayoutValues**)holder;
    }

    internal static unsafe CTakeoffAuditActionValues* GetTakeoffAuditActionValues(WideBlock41* holder)
    {
        return *(CTakeoffAuditActionValues**)holder;
    }

    internal static unsafe CUnitConversionSystemValues* GetUnitConversionSystemValues(WideBlock49* holder)
    {
        return *(CUnitConversionSystemValues**)holder;
    }

    internal static unsafe CAssemblyDetailValues* GetAssemblyDetailValues(PointerSlot144* holder)
    {
        return *(CAssemblyDetailValues**)holder;
    }

    /// <summary>
    /// Writes the column through value without a DBNull check. SqlDataReader.GetBoolean throws on a
    /// NULL column, and *value is then left untouched because the assignment never runs. value must
    /// point to writable memory of the target type.
    /// </summary>
    internal static unsafe void ReadBool(SqlDataReader reader, int index, bool* value)
    {
        *value = reader.GetBoolean(index);
    }

    /// <summary>
    /// GetInt64 does no conversion, so the column must already be a bigint. An int column throws
    /// instead of widening.
    /// </summary>
    internal static unsafe void ReadInt64(SqlDataReader reader, int index, long* value)
    {
        *value = reader.GetInt64(index);
    }

    /// <summary>
    /// Reads the column as a 32-bit int and casts it to the enum with no range check. A stored
    /// value that has no named member, say 99, is written as (eAssemblyDetailType)99 rather than
    /// rejected. The column must be non-null and typed int. Every enum reader in this file takes
    /// this same path.
    /// </summary>
    internal static unsafe void ReadAssemblyDetailType(SqlDataReader reader, int index, eAssemblyDetailType* value)
    {
        *value = (eAssemblyDetailType)reader.GetInt32(index);
    }

    internal static unsafe void ReadAddonCalcType(SqlDataReader reader, int index, AddonCalcType* value)
    {
        *value = (AddonCalcType)reader.GetInt32(index);
    }

    internal static unsafe void ReadAssemblyDetailCalcCode(SqlDataReader reader, int index, eAssemblyDetailCalcCode* value)
    {
        *value = (eAssemblyDetailCalcCode)reader.GetInt32(index);
    }

    internal static unsafe void ReadCciStatus(SqlDataReader reader, int index, eCciStatus* value)
    {
        *value = (eCciStatus)reader.GetInt32(index);
    }

    internal static unsafe void ReadFormulaVariableType(SqlDataReader reader, int index, FormulaVariableType* value)
    {
        *value = (FormulaVariableType)reader.GetInt32(index);
    }

    internal static unsafe void ReadModelStatus(SqlDataReader reader, int index, ModelStatus* value)
    {
        *value = (ModelStatus)reader.GetInt32(index);
    }

    internal static unsafe void ReadModelFieldType(SqlDataReader reader, int index, ModelFieldType* value)
    {
        *value = (ModelFieldType)reader.GetInt32(index);
    }

    internal static unsafe void ReadModelFontJustification(SqlDataReader reader, int index, ModelFontJustification* value)
    {
        *value = (ModelFontJustification)reader.GetInt32(index);
    }

    internal static unsafe void ReadModelLineSortOrder(SqlDataReader reader, int index, ModelLineSortOrder* value)
    {
        *value = (ModelLineSortOrder)reader.GetInt32(index);
    }

    internal static unsafe void ReadModelLineType(SqlDataReader reader, int index, ModelLineType* value)
    {
        *value = (ModelLineType)reader.GetInt32(index);
    }

    internal static unsafe void ReadTOAuditType(SqlDataReader reader, int index, TOAuditType* value)
    {
        *value = (TOAuditType)reader.GetInt32(index);
    }

    internal static unsafe void ReadTOAuditActionType(SqlDataReader reader, int index, TOAuditActionType* value)
    {
        *value = (TOAuditActionType)reader.GetInt32(index);
    }

    internal static unsafe void ReadTOAuditDetailLevel(SqlDataReader reader, int index, TOAuditDetailLevel* value)
    {
        *value = (TOAuditDetailLevel)reader.GetInt32(index);
    }

    internal static unsafe void ReadTOAuditDimensionType(SqlDataReader reader, int index, TOAuditDimensionType* value)
    {
        *value = (TOAuditDimensionType)reader.GetInt32(index);
    }

    internal static unsafe void ReadTOAuditItemSource(SqlDataReader reader, int index, TOAuditItemSource* value)
    {
        *value = (TOAuditItemSource)reader.GetInt32(index);
    }

    internal static unsafe void ReadTOAuditRemovedType(SqlDataReader reader, int index, TOAuditRemovedType* value)
    {
        *value = (TOAuditRemovedType)reader.GetInt32(index);
    }

    /// <summary>
    /// Like the other enum readers, any int is accepted, and the target keeps its previous contents
    /// only if GetInt32 throws.
    /// </summary>
    internal static unsafe void ReadUnitTypes(SqlDataReader reader, int index, UnitTypes* value)
    {
        *value = (UnitTypes)reader.GetInt32(index);
    }

    /// <summary>
    /// This is the NULL-tolerant int reader. On a NULL column the target is not written at all, so
    /// the caller's earlier value survives. Example: set *value to -1 before the call; a NULL
    /// column leaves -1, while a column holding 7 overwrites it with 7. A caller that wants a
    /// particular result for NULL has to store it before calling.
    /// </summary>
    internal static unsafe void ReadNullableInt32(SqlDataReader reader, int index, int* value)
    {
        if (!reader.IsDBNull(index))
        {
            *value = reader.GetInt32(index);
        }
    }

    /// <summary>
    /// Uses the same NULL guard as ReadNullableInt32, but hands a non-null column to
    /// ReadNativeRecord with the same reader, index and target. A NULL column leaves the record
    /// exactly as the caller passed it.
    /// </summary>
    internal static unsafe void ReadNullableEnum(SqlDataReader reader, int index, NativeRecord102* value)
    {
        if (!reader.IsDBNull(index))
        {
            ReadNativeRecord(reader, index, value);
        }
    }

    /// <summary>
    /// Uses the same first-slot read as the other accessors; NativeHandle02 is simply a further
    /// holder family for standard database items.
    /// </summary>
    internal static unsafe CStandardDBItemValues* GetStandardDBItemValues(NativeHandle02* holder)
    {
        return *(CStandardDBItemValues**)holder;
    }

    /// <summary>
    /// Overload of GetEstimateItemValues for NarrowBlock29. It has the same body as the
    /// PointerSlot002 version.
    /// </summary>
    internal static unsafe CEstimateItemValues* GetEstimateItemValues(NarrowBlock29* holder)
    {
        return *(CEstimateItemValues**)holder;
    }

    internal static unsafe CWbsValueValues* GetWbsValueValues(NativeHandle20* holder)
    {
        return *(CWbsValueValues**)holder;
    }

    internal static unsafe CWbsDefinitionValues* GetWbsDefinitionValues(NativeHandle19* holder)
    {
        return *(CWbsDefinitionValues**)holder;
    }

    /// <summary>
    /// Tears down the record the holder points to. The Destruct routine runs first so the record's
    /// own contents are released, then the block itself goes to delete with 48.
    /// DisposeWbsDefinition and DestroyWbsDefinition pass the same constant for this record type,
    /// so the three must change together. An empty slot makes this call do nothing.
    /// </summary>
    internal static unsafe void DeleteWbsDefinition(NativeHandle19* holder)
    {
        CWbsDefinitionValues* pointer = *(CWbsDefinitionValues**)holder;
        // The null test means a holder emptied by ReleaseWbsDefinition or AssignWbsDefinition (as
        // the source) can be passed here without touching any record.
        if (pointer != null)
        {
            // Destruct must come before delete, because the destructor reads the record, and after
            // delete that memory no longer belongs to it.
            DestructWbsDefinitionValues(pointer);
            // The holder's slot is not written here. Only the memory the slot points at is
            // released.
            delete((void*)pointer, 48ul);
        }
    }

    internal static unsafe CUserFieldNamesValues* GetUserFieldNamesValues(NativeHandle17* holder)
    {
        return *(CUserFieldNamesValues**)holder;
    }

    internal static unsafe CUnitConversionValues* GetUnitConversionValues(NativeHandle15* holder)
    {
        return *(CUnitConversionValues**)holder;
    }

    /// <summary>
    /// Overload of GetTakeoffAuditValues for NativeHandle09. The WideBlock44 version reads the same
    /// first slot.
    /// </summary>
    internal static unsafe CTakeoffAuditValues* GetTakeoffAuditValues(NativeHandle09* holder)
    {
        return *(CTakeoffAuditValues**)holder;
    }

    internal static unsafe CSubcontractorBidValues* GetSubcontractorBidValues(NativeHandle04* holder)
    {
        return *(CSubcontractorBidValues**)holder;
    }

    internal static unsafe CSpreadsheetLayoutValues* GetSpreadsheetLayoutValues(NarrowBlock72* holder)
    {
        return *(CSpreadsheetLayoutValues**)holder;
    }

    internal static unsafe CSpreadsheetLayoutDetailValues* GetSpreadsheetLayoutDetailValues(NarrowBlock71* holder)
    {
        return *(CSpreadsheetLayoutDetailValues**)holder;
    }

    internal static unsafe CSpreadsheetFilterValues* GetSpreadsheetFilterValues(NarrowBlock69* holder)
    {
        return *(CSpreadsheetFilterValues**)holder;
    }

    internal static unsafe CSelfPerformValues* GetSelfPerformValues(NarrowBlock68* holder)
    {
        return *(CSelfPerformValues**)holder;
    }

    /// <summary>
    /// Overload of GetReportLayoutValues for NarrowBlock67, alongside the WideBlock30 version.
    /// </summary>
    internal static unsafe CReportLayoutValues* GetReportLayoutValues(NarrowBlock67* holder)
    {
        return *(CReportLayoutValues**)holder;
    }

    internal static unsafe CReportLayoutDetailValues* GetReportLayoutDetailValues(NarrowBlock66* holder)
    {
        return *(CReportLayoutDetailValues**)holder;
    }

    /// <summary>
    /// Follows the same null-checked destruct-then-delete order as DeleteWbsDefinition, with 56 as
    /// the constant for report layout detail records. DisposeReportLayoutDetail and
    /// DestroyReportLayoutDetail use that same 56.
    /// </summary>
    internal static unsafe void DeleteReportLayoutDetail(NarrowBlock66* holder)
    {
        CReportLayoutDetailValues* pointer = *(CReportLayoutDetailValues**)holder;
        if (pointer != null)
        {
            DestructReportLayoutDetailValues(pointer);
            delete((void*)pointer, 56ul);
        }
    }

    internal static unsafe CRateTableValues* GetRateTableValues(NarrowBlock65* holder)
    {
        return *(CRateTableValues**)holder;
    }

    internal static unsafe CRateTableDetailValues* GetRateTableDetailValues(NarrowBlock64* holder)
    {
        return *(CRateTableDetailValues**)holder;
    }

    internal static unsafe CProjectInfoValues* GetProjectInfoValues(NarrowBlock62* holder)
    {
        return *(CProjectInfoValues**)holder;
    }

    internal static unsafe CPhaseValues* GetPhaseValues(NarrowBlock61* holder)
    {
        return *(CPhaseValues**)holder;
    }

    internal static unsafe COverlineValues* GetOverlineValues(NarrowBlock60* holder)
    {
        return *(COverlineValues**)holder;
    }

    internal static unsafe CModelVariableValueValues* GetModelVariableValueValues(NarrowBlock56* holder)
    {
        return *(CModelVariableValueValues**)holder;
    }

    internal static unsafe CModelVariableValues* GetModelVariableValues(NarrowBlock57* holder)
    {
        return *(CModelVariableValues**)holder;
    }

    /// <summary>
    /// Model variable pass records are reachable through both WideBlock17 and NarrowBlock55, and
    /// both accessors return offset zero.
    /// </summary>
    internal static unsafe CModelVariablePassValues* GetModelVariablePassValues(NarrowBlock55* holder)
    {
        return *(CModelVariablePassValues**)holder;
    }

    internal static unsafe CModelTakeoffPassValues* GetModelTakeoffPassValues(NarrowBlock53* holder)
    {
        return *(CModelTakeoffPassValues**)holder;
    }

    internal static unsafe CModelListItemValues* GetModelListItemValues(NarrowBlock52* holder)
    {
        return *(CModelListItemValues**)holder;
    }

    internal static unsafe CModelLineValues* GetModelLineValues(NarrowBlock51* holder)
    {
        return *(CModelLineValues**)holder;
    }

    internal static unsafe CModelLineImageValues* GetModelLineImageValues(NarrowBlock50* holder)
    {
        return *(CModelLineImageValues**)holder;
    }

    /// <summary>
    /// Model line image teardown: destruct, then delete with 64, skipped entirely when the slot is
    /// null. The 64 matches DisposeModelLineImage and DestroyModelLineImage.
    /// </summary>
    internal static unsafe void DeleteModelLineImage(NarrowBlock50* holder)
    {
        CModelLineImageValues* pointer = *(CModelLineImageValues**)holder;
        if (pointer != null)
        {
            DestructModelLineImageValues(pointer);
            delete((void*)pointer, 64ul);
        }
    }

    internal static unsafe CModelFormulaValues* GetModelFormulaValues(NarrowBlock49* holder)
    {
        return *(CModelFormulaValues**)holder;
    }

    internal static unsafe CModelFieldValueValues* GetModelFieldValueValues(NarrowBlock47* holder)
    {
        return *(CModelFieldValueValues**)holder;
    }

    internal static unsafe CModelFieldValues* GetModelFieldValues(NarrowBlock48* holder)
    {
        return *(CModelFieldValues**)holder;
    }

    internal static unsafe CModelAttachmentValues* GetModelAttachmentValues(NarrowBlock46* holder)
    {
        return *(CModelAttachmentValues**)holder;
    }

    /// <summary>
    /// Model attachment teardown with the constant 72, shared with DisposeModelAttachment and
    /// DestroyModelAttachment.
    /// </summary>
    internal static unsafe void DeleteModelAttachment(NarrowBlock46* holder)
    {
        CModelAttachmentValues* pointer = *(CModelAttachmentValues**)holder;
        if (pointer != null)
        {
            DestructModelAttachmentValues(pointer);
            delete((void*)pointer, 72ul);
        }
    }

    internal static unsafe CMaterialClassValues* GetMaterialClassValues(NarrowBlock45* holder)
    {
        return *(CMaterialClassValues**)holder;
    }

    internal static unsafe CLocationValues* GetLocationValues(NarrowBlock44* holder)
    {
        return *(CLocationValues**)holder;
    }

    internal static unsafe CItemCellFormatValues* GetItemCellFormatValues(NarrowBlock38* holder)
    {
        return *(CItemCellFormatValues**)holder;
    }

    internal static unsafe CItemAttachmentValues* GetItemAttachmentValues(NarrowBlock36* holder)
    {
        return *(CItemAttachmentValues**)holder;
    }

    internal static unsafe CImageDataValues* GetImageDataValues(NarrowBlock35* holder)
    {
        return *(CImageDataValues**)holder;
    }

    /// <summary>
    /// Image data teardown with the constant 96, shared with DisposeImageData and DestroyImageData.
    /// As in the other Delete methods, the holder keeps whatever address it had.
    /// </summary>
    internal static unsafe void DeleteImageData(NarrowBlock35* holder)
    {
        CImageDataValues* pointer = *(CImageDataValues**)holder;
        if (pointer != null)
        {
            DestructImageDataValues(pointer);
            delete((void*)pointer, 96ul);
        }
    }

    internal static unsafe CGeneralSettingsValues* GetGeneralSettingsValues(NarrowBlock34* holder)
    {
        return *(CGeneralSettingsValues**)holder;
    }

    internal static unsafe CDefaultSpreadsheetLayoutValues* GetDefaultSpreadsheetLayoutValues(NarrowBlock28* holder)
    {
        return *(CDefaultSpreadsheetLayoutValues**)holder;
    }

    internal static unsafe CDataSourceValues* GetDataSourceValues(NarrowBlock27* holder)
    {
        return *(CDataSourceValues**)holder;
    }

    internal static unsafe CCrewValues* GetCrewValues(NarrowBlock26* holder)
    {
        return *(CCrewValues**)holder;
    }

    internal static unsafe CCrewResourceValues* GetCrewResourceValues(NarrowBlock25* holder)
    {
        return *(CCrewResourceValues**)holder;
    }

    internal static unsafe CCrewDetailValues* GetCrewDetailValues(NarrowBlock23* holder)
    {
        return *(CCrewDetailValues**)holder;
    }

    internal static unsafe CCrewCalcValues* GetCrewCalcValues(NarrowBlock22* holder)
    {
        return *(CCrewCalcValues**)holder;
    }

    internal static unsafe CCoverPageValues* GetCoverPageValues(NarrowBlock21* holder)
    {
        return *(CCoverPageValues**)holder;
    }

    internal static unsafe CConstructValues* GetConstructValues(NarrowBlock19* holder)
    {
        return *(CConstructValues**)holder;
    }

    internal static unsafe CCityCostIndexDetailValues* GetCityCostIndexDetailValues(NarrowBlock17* holder)
    {
        return *(CCityCostIndexDetailValues**)holder;
    }

    internal static unsafe CBuildInfoValues* GetBuildInfoValues(NarrowBlock16* holder)
    {
        return *(CBuildInfoValues**)holder;
    }

    internal static unsafe CBidGroupSelectionValues* GetBidGroupSelectionValues(NarrowBlock14* holder)
    {
        return *(CBidGroupSelectionValues**)holder;
    }

    /// <summary>
    /// The second accessor for assembly records; this one takes NarrowBlock13 where the first took
    /// PointerSlot142.
    /// </summary>
    internal static unsafe CAssemblyValues* GetAssemblyValues(NarrowBlock13* holder)
    {
        return *(CAssemblyValues**)holder;
    }

    internal static unsafe CAssemblyAttachmentValues* GetAssemblyAttachmentValues(NarrowBlock11* holder)
    {
        return *(CAssemblyAttachmentValues**)holder;
    }

    internal static unsafe CAlternateValues* GetAlternateValues(NarrowBlock10* holder)
    {
        return *(CAlternateValues**)holder;
    }

    internal static unsafe CAlternateStatusValues* GetAlternateStatusValues(NarrowBlock09* holder)
    {
        return *(CAlternateStatusValues**)holder;
    }

    internal static unsafe CAddressBookCompanyValues* GetAddressBookCompanyValues(NarrowBlock07* holder)
    {
        return *(CAddressBookCompanyValues**)holder;
    }

    internal static unsafe CAddonBondValues* GetAddonBondValues(NarrowBlock05* holder)
    {
        return *(CAddonBondValues**)holder;
    }

    /// <summary>
    /// Returns the holder's own address retyped as the wrapper. No slot is read, so the result
    /// aliases the LongRecord87 and is usable only while that record is.
    /// </summary>
    internal static unsafe WbsDefinitionArgWrapper* ReturnWbsDefinitionHandle(LongRecord87* holder)
    {
        return (WbsDefinitionArgWrapper*)holder;
    }

    /// <summary>
    /// Destructs and frees a record pointer passed in directly rather than read from a holder. A
    /// null pointer is ignored. It does the same two steps with the same 48 as DeleteWbsDefinition
    /// and clears no slot anywhere, so any holder that still contains this address keeps it.
    /// </summary>
    internal static unsafe void DisposeWbsDefinition(WbsDefinitionArgWrapper* deleter, CWbsDefinitionValues* pointer)
    {
        if (pointer != null)
        {
            DestructWbsDefinitionValues(pointer);
            delete((void*)pointer, 48ul);
        }
    }

    /// <summary>
    /// Same aliasing cast as ReturnWbsDefinitionHandle, for report layout detail holders.
    /// </summary>
    internal static unsafe ReportLayoutDetailArgWrapper* ReturnReportLayoutDetailHandle(LongRecord57* holder)
    {
        return (ReportLayoutDetailArgWrapper*)holder;
    }

    /// <summary>
    /// Raw-pointer teardown for report layout detail records, using 56 like
    /// DeleteReportLayoutDetail.
    /// </summary>
    internal static unsafe void DisposeReportLayoutDetail(ReportLayoutDetailArgWrapper* deleter, CReportLayoutDetailValues* pointer)
    {
        if (pointer != null)
        {
            DestructReportLayoutDetailValues(pointer);
            delete((void*)pointer, 56ul);
        }
    }

    internal static unsafe ModelLineImageArgWrapper* ReturnModelLineImageHandleAlt(LongRecord41* holder)
    {
        return (ModelLineImageArgWrapper*)holder;
    }

    /// <summary>
    /// Raw-pointer teardown for model line image records, using the constant 64.
    /// </summary>
    internal static unsafe void DisposeModelLineImage(ModelLineImageArgWrapper* deleter, CModelLineImageValues* pointer)
    {
        if (pointer != null)
        {
            DestructModelLineImageValues(pointer);
            delete((void*)pointer, 64ul);
        }
    }

    internal static unsafe ModelAttachmentArgWrapper* ReturnModelAttachmentHandleAlt(LongRecord37* holder)
    {
        return (ModelAttachmentArgWrapper*)holder;
    }

    /// <summary>
    /// Raw-pointer teardown for model attachment records, using the constant 72.
    /// </summary>
    internal static unsafe void DisposeModelAttachment(ModelAttachmentArgWrapper* deleter, CModelAttachmentValues* pointer)
    {
        if (pointer != null)
        {
            DestructModelAttachmentValues(pointer);
            delete((void*)pointer, 72ul);
        }
    }

    internal static unsafe ImageDataArgWrapper* ReturnImageDataHandleAlt(LongRecord26* holder)
    {
        return (ImageDataArgWrapper*)holder;
    }

    /// <summary>
    /// Raw-pointer teardown for image data records, using the constant 96. Null is accepted and
    /// leads to no call.
    /// </summary>
    internal static unsafe void DisposeImageData(ImageDataArgWrapper* deleter, CImageDataValues* pointer)
    {
        if (pointer != null)
        {
            DestructImageDataValues(pointer);
            delete((void*)pointer, 96ul);
        }
    }

    /// <summary>
    /// Always runs the destructor. Bit 0 of flags then decides whether the memory is freed too.
    /// With flags 1 or 3, the block goes to delete with 48. With flags 0 or 2, only the contents
    /// are torn down and the block stays allocated. The input address is returned in every case.
    /// There is no null check, so a null pointer reaches DestructWbsDefinitionValues as is.
    /// </summary>
    internal static unsafe void* DestroyWbsDefinition(CWbsDefinitionValues* pointer, uint flags)
    {
        DestructWbsDefinitionValues(pointer);
        // Only the lowest bit is tested. Any higher bits in flags have no effect on whether delete
        // runs.
        if ((flags & 1u) != 0u)
        {
            delete((void*)pointer, 48ul);
        }
        // After a freeing call this is the address of released memory. It is still returned,
        // unchanged.
        return (void*)pointer;
    }

    /// <summary>
    /// Uses the same flag rule as DestroyWbsDefinition, with 56 for report layout detail records.
    /// flags 0 destructs only; flags 1 destructs and deletes.
    /// </summary>
    internal static unsafe void* DestroyReportLayoutDetail(CReportLayoutDetailValues* pointer, uint flags)
    {
        DestructReportLayoutDetailValues(pointer);
        if ((flags & 1u) != 0u)
        {
            delete((void*)pointer, 56ul);
        }
        return (void*)pointer;
    }

    /// <summary>
    /// Uses the same flag rule, with 72 for model attachment records.
    /// </summary>
    internal static unsafe void* DestroyModelAttachment(CModelAttachmentValues* pointer, uint flags)
    {
        DestructModelAttachmentValues(pointer);
        if ((flags & 1u) != 0u)
        {
            delete((void*)pointer, 72ul);
        }
        return (void*)pointer;
    }

    /// <summary>
    /// Uses the same flag rule, with 96 for image data records. The return value is the input
    /// pointer whichever branch runs.
    /// </summary>
    internal static unsafe void* DestroyImageData(CImageDataValues* pointer, uint flags)
    {
        DestructImageDataValues(pointer);
        if ((flags & 1u) != 0u)
        {
            delete((void*)pointer, 96ul);
        }
        return (void*)pointer;
    }

    /// <summary>
    /// Same body as ReadAssemblyDetailType: GetInt32 followed by an unchecked cast. The Alt readers
    /// below pair one for one with the first set, so changing how an enum column is read means
    /// editing both copies.
    /// </summary>
    internal static unsafe void ReadAssemblyDetailTypeAlt(SqlDataReader reader, int index, eAssemblyDetailType* value)
    {
        *value = (eAssemblyDetailType)reader.GetInt32(index);
    }

    internal static unsafe void ReadAddonCalcTypeAlt(SqlDataReader reader, int index, AddonCalcType* value)
    {
        *value = (AddonCalcType)reader.GetInt32(index);
    }

    internal static unsafe void ReadAssemblyDetailCalcCodeAlt(SqlDataReader reader, int index, eAssemblyDetailCalcCode* value)
    {
        *value = (eAssemblyDetailCalcCode)reader.GetInt32(index);
    }

    internal static unsafe void ReadCciStatusAlt(SqlDataReader reader, int index, eCciStatus* value)
    {
        *value = (eCciStatus)reader.GetInt32(index);
    }

    internal static unsafe void ReadFormulaVariableTypeAlt(SqlDataReader reader, int index, FormulaVariableType* value)
    {
        *value = (FormulaVariableType)reader.GetInt32(index);
    }

    internal static unsafe void ReadModelStatusAlt(SqlDataReader reader, int index, ModelStatus* value)
    {
        *value = (ModelStatus)reader.GetInt32(index);
    }

    internal static unsafe void ReadModelFieldTypeAlt(SqlDataReader reader, int index, ModelFieldType* value)
    {
        *value = (ModelFieldType)reader.GetInt32(index);
    }

    internal static unsafe void ReadModelFontJustificationAlt(SqlDataReader reader, int index, ModelFontJustification* value)
    {
        *value = (ModelFontJustification)reader.GetInt32(index);
    }

    internal static unsafe void ReadModelLineSortOrderAlt(SqlDataReader reader, int index, ModelLineSortOrder* value)
    {
        *value = (ModelLineSortOrder)reader.GetInt32(index);
    }

    internal static unsafe void ReadModelLineTypeAlt(SqlDataReader reader, int index, ModelLineType* value)
    {
        *value = (ModelLineType)reader.GetInt32(index);
    }

    internal static unsafe void ReadTOAuditTypeAlt(SqlDataReader reader, int index, TOAuditType* value)
    {
        *value = (TOAuditType)reader.GetInt32(index);
    }

    /// <summary>
    /// Mirrors ReadTOAuditActionType; a NULL column throws from GetInt32 here as well.
    /// </summary>
    internal static unsafe void ReadTOAuditActionTypeAlt(SqlDataReader reader, int index, TOAuditActionType* value)
    {
        *value = (TOAuditActionType)reader.GetInt32(index);
    }

    internal static unsafe void ReadTOAuditDetailLevelAlt(SqlDataReader reader, int index, TOAuditDetailLevel* value)
    {
        *value = (TOAuditDetailLevel)reader.GetInt32(index);
    }

    internal static unsafe void ReadTOAuditDimensionTypeAlt(SqlDataReader reader, int index, TOAuditDimensionType* value)
    {
        *value = (TOAuditDimensionType)reader.GetInt32(index);
    }

    internal static unsafe void ReadTOAuditItemSourceAlt(SqlDataReader reader, int index, TOAuditItemSource* value)
    {
        *value = (TOAuditItemSource)reader.GetInt32(index);
    }

    internal static unsafe void ReadTOAuditRemovedTypeAlt(SqlDataReader reader, int index, TOAuditRemovedType* value)
    {
        *value = (TOAuditRemovedType)reader.GetInt32(index);
    }

    /// <summary>
    /// This is the last Alt reader. It behaves like ReadUnitTypes in every case, including
    /// out-of-range values.
    /// </summary>
    internal static unsafe void ReadUnitTypesAlt(SqlDataReader reader, int index, UnitTypes* value)
    {
        *value = (UnitTypes)reader.GetInt32(index);
    }

    /// <summary>
    /// Moves the stored pointer from source into holder, leaves source empty, and returns holder so
    /// calls can be chained. The pointer is read before either write, which keeps a self-move
    /// intact: with holder equal to source, the slot is nulled and then rewritten with the same
    /// address. Any address already in holder is overwritten with no Destruct or delete call.
    /// </summary>
    internal static unsafe NarrowBlock35* MoveImageData(NarrowBlock35* holder, NarrowBlock35* source)
    {
        // This local copy is the only place the address lives between clearing source and filling
        // holder.
        CImageDataValues* pointer = *(CImageDataValues**)source;
        *(CImageDataValues**)source = null;
        *(CImageDataValues**)holder = pointer;
        return holder;
    }

    /// <summary>
    /// Performs the same transfer as MoveImageData, for model attachment holders.
    /// </summary>
    internal static unsafe NarrowBlock46* MoveModelAttachment(NarrowBlock46* holder, NarrowBlock46* source)
    {
        CModelAttachmentValues* pointer = *(CModelAttachmentValues**)source;
        *(CModelAttachmentValues**)source = null;
        *(CModelAttachmentValues**)holder = pointer;
        return holder;
    }

    /// <summary>
    /// Performs the same transfer for model line image holders.
    /// </summary>
    internal static unsafe NarrowBlock50* MoveModelLineImage(NarrowBlock50* holder, NarrowBlock50* source)
    {
        CModelLineImageValues* pointer = *(CModelLineImageValues**)source;
        *(CModelLineImageValues**)source = null;
        *(CModelLineImageValues**)holder = pointer;
        return holder;
    }

    /// <summary>
    /// Despite the Assign name, this is a transfer like MoveImageData. The source slot ends null
    /// and holder receives its former pointer.
    /// </summary>
    internal static unsafe NarrowBlock66* AssignReportLayoutDetail(NarrowBlock66* holder, NarrowBlock66* source)
    {
        CReportLayoutDetailValues* pointer = *(CReportLayoutDetailValues**)source;
        *(CReportLayoutDetailValues**)source = null;
        *(CReportLayoutDetailValues**)holder = pointer;
        return holder;
    }

    /// <summary>
    /// Transfers ownership in the same way for self-perform holders. After the call, a Get on
    /// source returns null.
    /// </summary>
    internal static unsafe NarrowBlock68* AssignSelfPerform(NarrowBlock68* holder, NarrowBlock68* source)
    {
        CSelfPerformValues* pointer = *(CSelfPerformValues**)source;
        *(CSelfPerformValues**)source = null;
        *(CSelfPerformValues**)holder = pointer;
        return holder;
    }

    /// <summary>
    /// Transfer for spreadsheet layout detail holders, in the same read, clear, store order.
    /// </summary>
    internal static unsafe NarrowBlock71* MoveSpreadsheetLayoutDetail(NarrowBlock71* holder, NarrowBlock71* source)
    {
        CSpreadsheetLayoutDetailValues* pointer = *(CSpreadsheetLayoutDetailValues**)source;
        *(CSpreadsheetLayoutDetailValues**)source = null;
        *(CSpreadsheetLayoutDetailValues**)holder = pointer;
        return holder;
    }

    /// <summary>
    /// Transfer for WBS definition holders. Afterwards DeleteWbsDefinition on source is a no-op and
    /// on holder frees the moved record.
    /// </summary>
    internal static unsafe NativeHandle19* AssignWbsDefinition(NativeHandle19* holder, NativeHandle19* source)
    {
        CWbsDefinitionValues* pointer = *(CWbsDefinitionValues**)source;
        *(CWbsDefinitionValues**)source = null;
        *(CWbsDefinitionValues**)holder = pointer;
        return holder;
    }

    /// <summary>
    /// Hands the record out of the holder. The slot is cleared, so a later DeleteWbsDefinition on
    /// this holder does nothing, and nothing reached through this holder frees the returned record.
    /// DisposeWbsDefinition, or DestroyWbsDefinition with bit 0 set, can free it by address.
    /// </summary>
    internal static unsafe CWbsDefinitionValues* ReleaseWbsDefinition(NativeHandle19* holder)
    {
        CWbsDefinitionValues* pointer = *(CWbsDefinitionValues**)holder;
        *(CWbsDefinitionValues**)holder = null;
        return pointer;
    }

    /// <summary>
    /// Returns the holder address retyped as the wrapper. The wrapper view and the pointer slot
    /// share one address, and nothing is copied.
    /// </summary>
    internal static unsafe WbsDefinitionArgWrapper* GetWbsDefinitionDeleter(NativeHandle19* holder)
    {
        return (WbsDefinitionArgWrapper*)holder;
    }

    /// <summary>
    /// Clears the slot and returns the former address, in the same way as ReleaseWbsDefinition. No
    /// teardown method for this record type appears in this file.
    /// </summary>
    internal static unsafe CSpreadsheetLayoutDetailValues* ReleaseSpreadsheetLayoutDetail(NarrowBlock71* holder)
    {
        CSpreadsheetLayoutDetailValues* pointer = *(CSpreadsheetLayoutDetailValues**)holder;
        *(CSpreadsheetLayoutDetailValues**)holder = null;
        return pointer;
    }

    /// <summary>
    /// Returns the same holder address typed as LayoutDetailHolder.
    /// </summary>
    internal static unsafe LayoutDetailHolder* GetSpreadsheetLayoutDetailDeleter(NarrowBlock71* holder)
    {
        return (LayoutDetailHolder*)holder;
    }

    /// <summary>
    /// Clears and returns the self-perform pointer. A null slot simply yields null.
    /// </summary>
    internal static unsafe CSelfPerformValues* ReleaseSelfPerform(NarrowBlock68* holder)
    {
        CSelfPerformValues* pointer = *(CSelfPerformValues**)holder;
        *(CSelfPerformValues**)holder = null;
        return pointer;
    }

    internal static unsafe SelfPerformArgWrapper* GetSelfPerformDeleter(NarrowBlock68* holder)
    {
        return (SelfPerformArgWrapper*)holder;
    }

    /// <summary>
    /// Release for report layout detail. DisposeReportLayoutDetail accepts the returned pointer for
    /// teardown.
    /// </summary>
    internal static unsafe CReportLayoutDetailValues* ReleaseReportLayoutDetail(NarrowBlock66* holder)
    {
        CReportLayoutDetailValues* pointer = *(CReportLayoutDetailValues**)holder;
        *(CReportLayoutDetailValues**)holder = null;
        return pointer;
    }

    internal static unsafe ReportLayoutDetailArgWrapper* GetReportLayoutDetailDeleter(NarrowBlock66* holder)
    {
        return (ReportLayoutDetailArgWrapper*)holder;
    }

    /// <summary>
    /// Release for model line image holders. The caller receives the only remaining copy of the
    /// address that was in the slot.
    /// </summary>
    internal static unsafe CModelLineImageValues* ReleaseModelLineImage(NarrowBlock50* holder)
    {
        CModelLineImageValues* pointer = *(CModelLineImageValues**)holder;
        *(CModelLineImageValues**)holder = null;
        return pointer;
    }

    internal static unsafe ModelLineImageArgWrapper* GetModelLineImageDeleter(NarrowBlock50* holder)
    {
        return (ModelLineImageArgWrapper*)holder;
    }

    /// <summary>
    /// Release for model attachment holders, matching ReleaseModelLineImage.
    /// </summary>
    internal static unsafe CModelAttachmentValues* ReleaseModelAttachment(NarrowBlock46* holder)
    {
        CModelAttachmentValues* pointer = *(CModelAttachmentValues**)holder;
        *(CModelAttachmentValues**)holder = null;
        return pointer;
    }

    internal static unsafe ModelAttachmentArgWrapper* GetModelAttachmentDeleter(NarrowBlock46* holder)
    {
        return (ModelAttachmentArgWrapper*)holder;
    }

    /// <summary>
    /// Release for image data. After this call DeleteImageData on the same holder has nothing to
    /// free.
    /// </summary>
    internal static unsafe CImageDataValues* ReleaseImageData(NarrowBlock35* holder)
    {
        CImageDataValues* pointer = *(CImageDataValues**)holder;
        *(CImageDataValues**)holder = null;
        return pointer;
    }

    internal static unsafe ImageDataArgWrapper* GetImageDataDeleter(NarrowBlock35* holder)
    {
        return (ImageDataArgWrapper*)holder;
    }

    /// <summary>
    /// Stores the given pointer in the holder's first slot and returns the holder. There is no null
    /// check. Any earlier address in the slot is overwritten without being freed, and the caller's
    /// copy of pointer is not cleared, so both now refer to the same record. Every Assign method
    /// below that takes a raw pointer works this way.
    /// </summary>
    internal static unsafe NarrowBlock04* AssignAddonBasis(NarrowBlock04* holder, CAddonBasisValues* pointer)
    {
        *(CAddonBasisValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock05* AssignAddonBond(NarrowBlock05* holder, CAddonBondValues* pointer)
    {
        *(CAddonBondValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock06* AssignAddon(NarrowBlock06* holder, CAddonValues* pointer)
    {
        *(CAddonValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock07* AssignAddressBookCompany(NarrowBlock07* holder, CAddressBookCompanyValues* pointer)
    {
        *(CAddressBookCompanyValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock09* AssignAlternateStatus(NarrowBlock09* holder, CAlternateStatusValues* pointer)
    {
        *(CAlternateStatusValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock10* AssignAlternate(NarrowBlock10* holder, CAlternateValues* pointer)
    {
        *(CAlternateValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock11* AssignAssemblyAttachment(NarrowBlock11* holder, CAssemblyAttachmentValues* pointer)
    {
        *(CAssemblyAttachmentValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock14* AssignBidGroupSelection(NarrowBlock14* holder, CBidGroupSelectionValues* pointer)
    {
        *(CBidGroupSelectionValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock15* AssignBidGroup(NarrowBlock15* holder, CBidGroupValues* pointer)
    {
        *(CBidGroupValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock16* AssignBuildInfo(NarrowBlock16* holder, CBuildInfoValues* pointer)
    {
        *(CBuildInfoValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock17* AssignCityCostIndexDetail(NarrowBlock17* holder, CCityCostIndexDetailValues* pointer)
    {
        *(CCityCostIndexDetailValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock18* AssignCityCostIndex(NarrowBlock18* holder, CCityCostIndexValues* pointer)
    {
        *(CCityCostIndexValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock19* AssignConstruct(NarrowBlock19* holder, CConstructValues* pointer)
    {
        *(CConstructValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock21* AssignCoverPage(NarrowBlock21* holder, CCoverPageValues* pointer)
    {
        *(CCoverPageValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock22* AssignCrewCalc(NarrowBlock22* holder, CCrewCalcValues* pointer)
    {
        *(CCrewCalcValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock23* AssignCrewDetail(NarrowBlock23* holder, CCrewDetailValues* pointer)
    {
        *(CCrewDetailValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock25* AssignCrewResource(NarrowBlock25* holder, CCrewResourceValues* pointer)
    {
        *(CCrewResourceValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock26* AssignCrew(NarrowBlock26* holder, CCrewValues* pointer)
    {
        *(CCrewValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock27* AssignDataSource(NarrowBlock27* holder, CDataSourceValues* pointer)
    {
        *(CDataSourceValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock28* AssignDefaultSpreadsheetLayout(NarrowBlock28* holder, CDefaultSpreadsheetLayoutValues* pointer)
    {
        *(CDefaultSpreadsheetLayoutValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock32* AssignFormulaTable(NarrowBlock32* holder, CFormulaTableValues* pointer)
    {
        *(CFormulaTableValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock33* AssignFormula(NarrowBlock33* holder, CFormulaValues* pointer)
    {
        *(CFormulaValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock34* AssignGeneralSettings(NarrowBlock34* holder, CGeneralSettingsValues* pointer)
    {
        *(CGeneralSettingsValues**)holder = pointer;
        return holder;
    }

    /// <summary>
    /// Raw-pointer store for image data. Unlike MoveImageData, the source of the address keeps its
    /// copy.
    /// </summary>
    internal static unsafe NarrowBlock35* AssignImageData(NarrowBlock35* holder, CImageDataValues* pointer)
    {
        *(CImageDataValues**)holder = pointer;
        return holder;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe ImageDataArgWrapper* ReturnImageDataHandle(ImageDataArgWrapper* argument)
    {
        return argument;
    }

    /// <summary>
    /// Copies the address stored at *pointer into the holder's first slot and returns holder.
    /// *pointer itself is left as it was, so two locations then hold the same address. Only holder
    /// and pointer affect the result.
    /// </summary>
    internal static unsafe LongRecord26* ConstructImageDataHandle(LongRecord26* holder, _One_then_variadic_args_t tag, ImageDataArgWrapper* deleter, CImageDataValues** pointer)
    {
        *(CImageDataValues**)holder = *pointer;
        return holder;
    }

    internal static unsafe NarrowBlock36* AssignItemAttachment(NarrowBlock36* holder, CItemAttachmentValues* pointer)
    {
        *(CItemAttachmentValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock38* AssignItemCellFormat(NarrowBlock38* holder, CItemCellFormatValues* pointer)
    {
        *(CItemCellFormatValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock40* AssignItemTableDetail(NarrowBlock40* holder, CItemTableDetailValues* pointer)
    {
        *(CItemTableDetailValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock42* AssignItemTable(NarrowBlock42* holder, CItemTableValues* pointer)
    {
        *(CItemTableValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock44* AssignLocation(NarrowBlock44* holder, CLocationValues* pointer)
    {
        *(CLocationValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock45* AssignMaterialClass(NarrowBlock45* holder, CMaterialClassValues* pointer)
    {
        *(CMaterialClassValues**)holder = pointer;
        return holder;
    }

    /// <summary>
    /// Raw-pointer store for model attachments. A record placed here becomes reachable by
    /// DeleteModelAttachment through this holder.
    /// </summary>
    internal static unsafe NarrowBlock46* AssignModelAttachment(NarrowBlock46* holder, CModelAttachmentValues* pointer)
    {
        *(CModelAttachmentValues**)holder = pointer;
        return holder;
    }

    internal static unsafe ModelAttachmentArgWrapper* ReturnModelAttachmentHandle(ModelAttachmentArgWrapper* argument)
    {
        return argument;
    }

    /// <summary>
    /// Same copy as ConstructImageDataHandle: the value at *pointer goes to the holder's first slot
    /// and *pointer is not cleared.
    /// </summary>
    internal static unsafe LongRecord37* ConstructModelAttachmentHandle(LongRecord37* holder, _One_then_variadic_args_t tag, ModelAttachmentArgWrapper* deleter, CModelAttachmentValues** pointer)
    {
        *(CModelAttachmentValues**)holder = *pointer;
        return holder;
    }

    internal static unsafe NarrowBlock48* AssignModelField(NarrowBlock48* holder, CModelFieldValues* pointer)
    {
        *(CModelFieldValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock47* AssignModelFieldValue(NarrowBlock47* holder, CModelFieldValueValues* pointer)
    {
        *(CModelFieldValueValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock49* AssignModelFormula(NarrowBlock49* holder, CModelFormulaValues* pointer)
    {
        *(CModelFormulaValues**)holder = pointer;
        return holder;
    }

    /// <summary>
    /// Raw-pointer store for model line images. The record can later be freed through
    /// DeleteModelLineImage on this holder.
    /// </summary>
    internal static unsafe NarrowBlock50* AssignModelLineImage(NarrowBlock50* holder, CModelLineImageValues* pointer)
    {
        *(CModelLineImageValues**)holder = pointer;
        return holder;
    }

    internal static unsafe ModelLineImageArgWrapper* ReturnModelLineImageHandle(ModelLineImageArgWrapper* argument)
    {
        return argument;
    }

    /// <summary>
    /// Copies *pointer into the LongRecord41 holder, as ConstructModelAttachmentHandle does for
    /// attachments.
    /// </summary>
    internal static unsafe LongRecord41* ConstructModelLineImageHandle(LongRecord41* holder, _One_then_variadic_args_t tag, ModelLineImageArgWrapper* deleter, CModelLineImageValues** pointer)
    {
        *(CModelLineImageValues**)holder = *pointer;
        return holder;
    }

    internal static unsafe NarrowBlock51* AssignModelLine(NarrowBlock51* holder, CModelLineValues* pointer)
    {
        *(CModelLineValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock52* AssignModelListItem(NarrowBlock52* holder, CModelListItemValues* pointer)
    {
        *(CModelListItemValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock53* AssignModelTakeoffPass(NarrowBlock53* holder, CModelTakeoffPassValues* pointer)
    {
        *(CModelTakeoffPassValues**)holder = pointer;
        return holder;
    }

    /// <summary>
    /// Model records are reachable through WideBlock16 for reading and NarrowBlock54 here for
    /// writing, and both use offset zero.
    /// </summary>
    internal static unsafe NarrowBlock54* AssignModel(NarrowBlock54* holder, CModelValues* pointer)
    {
        *(CModelValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock55* AssignModelVariablePass(NarrowBlock55* holder, CModelVariablePassValues* pointer)
    {
        *(CModelVariablePassValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock57* AssignModelVariable(NarrowBlock57* holder, CModelVariableValues* pointer)
    {
        *(CModelVariableValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock56* AssignModelVariableValue(NarrowBlock56* holder, CModelVariableValueValues* pointer)
    {
        *(CModelVariableValueValues**)holder = pointer;
        return holder;
    }

    /// <summary>
    /// Same first-slot store for multi-currency conversion records, with no check on the pointer
    /// value.
    /// </summary>
    internal static unsafe NarrowBlock58* AssignMultiCurrencyConversion(NarrowBlock58* holder, CMultiCurrencyConversionValues* pointer)
    {
        *(CMultiCurrencyConversionValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock59* AssignNamedNote(NarrowBlock59* holder, CNamedNoteValues* pointer)
    {
        *(CNamedNoteValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock60* AssignOverline(NarrowBlock60* holder, COverlineValues* pointer)
    {
        *(COverlineValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock61* AssignPhase(NarrowBlock61* holder, CPhaseValues* pointer)
    {
        *(CPhaseValues**)holder = pointer;
        return holder;
    }

    internal static unsafe NarrowBlock62* AssignProjectInfo(NarrowBlock62* holder, CProjectInfoValues* pointer)
    {
        *(CProjectInfoValues**)holder = pointer;
        return holder;
    }

    /// <summary>
    /// Last raw-pointer store. It overwrites the slot and returns holder, like every Assign above
    /// it.
    /// </summary>
    internal static unsafe NarrowBlock63* AssignRateTableColumnHeading(NarrowBlock63* holder, CRateTableColumnHeadingValues* pointer)
    {
        *(CRateTableColumnHeadingValues**)holder = pointer;
        return holder;
    }
}
