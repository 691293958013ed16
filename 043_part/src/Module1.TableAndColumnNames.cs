/*
 * Supplies pointer helpers for native value records, plus constant table names, identifier column
 * names and database-type checks for a set of stored entities. The pointer helpers either hand
 * back their argument unchanged or read or write the first pointer-sized slot of a native block,
 * so each Get returns whatever the last Set or Init stored in that slot. Each Has...DbType method
 * fetches the connection's EntityDBTypes flags from DorriVia.Data.Entity and passes only when none
 * of those flags fall outside one fixed mask. The name getters return constant strings that do not
 * depend on the connection. No member keeps state between calls.
 */
using System.Runtime.InteropServices;
using DorriVia.Data;

internal partial class Module1
    {
        /// <summary>
        /// Returns the same pointer-to-pointer it receives without reading or writing through it,
        /// so null or any other address comes back untouched; every Pass...PtrPtr method below has
        /// this identity shape for its own value type.
        /// </summary>
        internal static unsafe CTakeoffAuditItemValues** PassTakeoffAuditItemValuesPtrPtr(CTakeoffAuditItemValues** _Arg)
        {
            // Nothing is dereferenced here, so the argument needs no validity check.
            return _Arg;
        }

        /// <summary>
        /// Identity pass-through for CTakeoffAuditValues pointer-to-pointers; the caller gets back
        /// exactly the address it supplied.
        /// </summary>
        internal static unsafe CTakeoffAuditValues** PassTakeoffAuditValuesPtrPtr(CTakeoffAuditValues** _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Identity pass-through for the totals page template detail record pointer-to-pointer.
        /// </summary>
        internal static unsafe CTotalsPageTemplateDetailValues** PassTotalsPageTemplateDetailValuesPtrPtr(CTotalsPageTemplateDetailValues** _Arg)
        {
            return _Arg;
        }

        internal static unsafe CTotalsPageTemplateValues** PassTotalsPageTemplateValuesPtrPtr(CTotalsPageTemplateValues** _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Identity pass-through; the unit conversion system pointer is returned without any read
        /// or write through it.
        /// </summary>
        internal static unsafe CUnitConversionSystemValues** PassUnitConversionSystemValuesPtrPtr(CUnitConversionSystemValues** _Arg)
        {
            return _Arg;
        }

        internal static unsafe CUnitConversionValues** PassUnitConversionValuesPtrPtr(CUnitConversionValues** _Arg)
        {
            return _Arg;
        }

        internal static unsafe CUnitValues** PassUnitValuesPtrPtr(CUnitValues** _Arg)
        {
            return _Arg;
        }

        internal static unsafe CUserFieldNamesValues** PassUserFieldNamesValuesPtrPtr(CUserFieldNamesValues** _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Identity pass-through for variable value pointers, same shape as the methods above it.
        /// </summary>
        internal static unsafe CVariableValues** PassVariableValuesPtrPtr(CVariableValues** _Arg)
        {
            return _Arg;
        }

        internal static unsafe CWbsDefinitionValues** PassWbsDefinitionValuesPtrPtr(CWbsDefinitionValues** _Arg)
        {
            return _Arg;
        }

        internal static unsafe CWbsValueValues** PassWbsValueValuesPtrPtr(CWbsValueValues** _Arg)
        {
            return _Arg;
        }

        internal static unsafe CXmlStorageValues** PassXmlStorageValuesPtrPtr(CXmlStorageValues** _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Identity pass-through for estimate item value pointers.
        /// </summary>
        internal static unsafe CEstimateItemValues** PassEstimateItemValuesPtrPtr(CEstimateItemValues** _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Copies a double column into caller memory only when the column holds data. On a DBNull
        /// column the target keeps what it already held, so the caller must set the default (for
        /// example 0.0) before the call. index is the reader's zero-based column ordinal, and value
        /// must point at writable memory whenever the column is not null.
        /// </summary>
        internal static unsafe void ReadNullableDouble(System.Data.SqlClient.SqlDataReader reader, int index, double* value)
        {
            // IsDBNull is tested first because SqlDataReader.GetDouble throws on a null column
            // instead of returning a value.
            if (!reader.IsDBNull(index))
            {
                *value = reader.GetDouble(index);
            }
        }

        /// <summary>
        /// Treats the start of the native block as a stored CItemBomValues pointer and returns it.
        /// The result is whatever SetItemBomValuesPtr or InitItemBomValuesPtr last wrote into that
        /// slot. c itself must be a valid address because it is dereferenced.
        /// </summary>
        internal static unsafe CItemBomValues* GetItemBomValuesPtr(NativeInterop.NarrowBlock37* c)
        {
            // Casting c to a pointer-to-pointer and dereferencing it reads exactly one
            // pointer-sized value at offset zero; no other bytes of the block are read.
            return *(CItemBomValues**)c;
        }

        /// <summary>
        /// Reads the CTotalsViewValues pointer stored at offset zero of the handle, the same slot
        /// SetTotalsViewValuesPtr writes.
        /// </summary>
        internal static unsafe CTotalsViewValues* GetTotalsViewValuesPtr(NativeInterop.NativeHandle13* c)
        {
            return *(CTotalsViewValues**)c;
        }

        /// <summary>
        /// Reads the CTotalsValues pointer stored at offset zero of the handle; the result pairs
        /// with SetTotalsValuesPtr and InitTotalsValuesPtr.
        /// </summary>
        internal static unsafe CTotalsValues* GetTotalsValuesPtr(NativeInterop.NativeHandle12* c)
        {
            return *(CTotalsValues**)c;
        }

        /// <summary>
        /// Reads the CListItemValues pointer held in the block's first slot, matching
        /// SetListItemValuesPtr.
        /// </summary>
        internal static unsafe CListItemValues* GetListItemValuesPtr(NativeInterop.NarrowBlock43* c)
        {
            return *(CListItemValues**)c;
        }

        /// <summary>
        /// Writes _Ptr into the first pointer-sized slot of c and returns c, so a later
        /// GetListItemValuesPtr on the same block yields _Ptr. Only the address is stored and the
        /// values it points to are not copied. A null _Ptr stores null.
        /// </summary>
        internal static unsafe NativeInterop.NarrowBlock43* SetListItemValuesPtr(NativeInterop.NarrowBlock43* c, CListItemValues* _Ptr)
        {
            *(CListItemValues**)c = _Ptr;
            // Returning the block itself lets a caller write the slot and pass the block on in one
            // expression.
            return c;
        }

        /// <summary>
        /// Stores the totals values address at offset zero of the handle, overwriting whatever was
        /// there before; GetTotalsValuesPtr reads it back.
        /// </summary>
        internal static unsafe NativeInterop.NativeHandle12* SetTotalsValuesPtr(NativeInterop.NativeHandle12* c, CTotalsValues* _Ptr)
        {
            *(CTotalsValues**)c = _Ptr;
            return c;
        }

        /// <summary>
        /// Stores the totals view values address at offset zero of the handle and returns the
        /// handle for chaining.
        /// </summary>
        internal static unsafe NativeInterop.NativeHandle13* SetTotalsViewValuesPtr(NativeInterop.NativeHandle13* c, CTotalsViewValues* _Ptr)
        {
            *(CTotalsViewValues**)c = _Ptr;
            return c;
        }

        /// <summary>
        /// Stores the item BOM values address in the block's first slot; GetItemBomValuesPtr on the
        /// same block then returns this address.
        /// </summary>
        internal static unsafe NativeInterop.NarrowBlock37* SetItemBomValuesPtr(NativeInterop.NarrowBlock37* c, CItemBomValues* _Ptr)
        {
            *(CItemBomValues**)c = _Ptr;
            return c;
        }

        /// <summary>
        /// Sets up a LongRecord34 by copying the pointer that h points to into the record's first
        /// slot, so the record then refers to the same CListItemValues as *h. h must be a valid
        /// address because it is dereferenced, but *h may be null and is stored as it is.
        /// </summary>
        internal static unsafe NativeInterop.LongRecord34* InitListItemValuesPtr(NativeInterop.LongRecord34* c, NativeInterop._Zero_then_variadic_args_t tag, CListItemValues** h)
        {
            *(CListItemValues**)c = *h;
            // The record is returned so construction can continue in the same expression.
            return c;
        }

        /// <summary>
        /// Same shape as InitListItemValuesPtr: LongRecord80 takes the CTotalsValues pointer read
        /// from *h into its first slot.
        /// </summary>
        internal static unsafe NativeInterop.LongRecord80* InitTotalsValuesPtr(NativeInterop.LongRecord80* c, NativeInterop._Zero_then_variadic_args_t tag, CTotalsValues** h)
        {
            *(CTotalsValues**)c = *h;
            return c;
        }

        /// <summary>
        /// LongRecord81 receives the CTotalsViewValues pointer read from *h, written at offset
        /// zero.
        /// </summary>
        internal static unsafe NativeInterop.LongRecord81* InitTotalsViewValuesPtr(NativeInterop.LongRecord81* c, NativeInterop._Zero_then_variadic_args_t tag, CTotalsViewValues** h)
        {
            *(CTotalsViewValues**)c = *h;
            return c;
        }

        /// <summary>
        /// LongRecord28 receives the CItemBomValues pointer read from *h, written at offset zero; h
        /// must be dereferenceable.
        /// </summary>
        internal static unsafe NativeInterop.LongRecord28* InitItemBomValuesPtr(NativeInterop.LongRecord28* c, NativeInterop._Zero_then_variadic_args_t tag, CItemBomValues** h)
        {
            *(CItemBomValues**)c = *h;
            return c;
        }

        /// <summary>
        /// Identity pass-through for list item value pointer-to-pointers.
        /// </summary>
        internal static unsafe CListItemValues** PassListItemValuesPtrPtr(CListItemValues** _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Identity pass-through for totals value pointer-to-pointers.
        /// </summary>
        internal static unsafe CTotalsValues** PassTotalsValuesPtrPtr(CTotalsValues** _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Identity pass-through for totals view value pointer-to-pointers.
        /// </summary>
        internal static unsafe CTotalsViewValues** PassTotalsViewValuesPtrPtr(CTotalsViewValues** _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Identity pass-through for item BOM value pointer-to-pointers.
        /// </summary>
        internal static unsafe CItemBomValues** PassItemBomValuesPtrPtr(CItemBomValues** _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// The result is always c, whatever other holds, so a chained expression built from this
        /// call evaluates to the first writer.
        /// </summary>
        internal static unsafe CValuesWriter* ChainValuesWriter(CValuesWriter* c, CValuesWriter* other)
        {
            return c;
        }

        /// <summary>
        /// Behaves like ChainValuesWriter: c is returned unchanged and nothing is read through
        /// either pointer.
        /// </summary>
        internal static unsafe CValuesWriter* ChainValuesWriterHandle(CValuesWriter* c, CValuesWriter* other)
        {
            return c;
        }

        /// <summary>
        /// The U1 attribute marshals the bool result as a single byte when the method is called
        /// from native code; every Has...DbType method below carries it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasAddonDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            // The connection's EntityDBTypes flags are fetched on every call; nothing is cached
            // here.
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            // The AND keeps only the bits dbType shares with Estimate, so equality holds only when
            // dbType has no bits outside that mask. A dbType of zero also passes, because zero AND
            // any mask is zero. A type carrying Estimate plus a bit outside Estimate fails,
            // because the AND drops that extra bit.
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetAddonTableName()
        {
            // The table name is constant and is returned even when HasAddonDbType would report
            // false for a connection.
            return "Addon";
        }

        internal static string GetAddonIdColumnName()
        {
            // The identifier column is the table name followed by Id; most entities below follow
            // this, but the Spreadsheet filter and item order entries use a plain Id column name.
            return "AddonId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasAddonBondDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetAddonBondTableName()
        {
            return "AddonBond";
        }

        internal static string GetAddonBondIdColumnName()
        {
            return "AddonBondId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasAddonBasisDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            // AddonBasis also tests against Estimate; its name getters sit after
            // GetValueOperationsHandle but belong to this check.
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        /// <summary>
        /// Reinterprets the operations pointer as a handle pointer with no conversion, so both name
        /// the same address and a null operations gives a null handle.
        /// </summary>
        internal static unsafe ValueOperationsHandle* GetValueOperationsHandle(CValueOperations* operations)
        {
            // Any read through the returned handle sees the bytes of the CValueOperations object
            // as they are laid out.
            return (ValueOperationsHandle*)operations;
        }

        internal static string GetAddonBasisTableName()
        {
            return "AddonBasis";
        }

        internal static string GetAddonBasisIdColumnName()
        {
            return "AddonBasisId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasAddressBookCompanyDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Financial) == dbType;
        }

        internal static string GetAddressBookCompanyTableName()
        {
            return "AddressBookCompany";
        }

        internal static string GetAddressBookCompanyIdColumnName()
        {
            return "AddressBookCompanyId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasAlternateDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Financial) == dbType;
        }

        internal static string GetAlternateTableName()
        {
            return "Alternate";
        }

        internal static string GetAlternateIdColumnName()
        {
            return "AlternateId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasAlternateStatusDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetAlternateStatusTableName()
        {
            return "AlternateStatus";
        }

        internal static string GetAlternateStatusIdColumnName()
        {
            return "AlternateStatusId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasAssemblyDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetAssemblyTableName()
        {
            return "Assembly";
        }

        internal static string GetAssemblyIdColumnName()
        {
            return "AssemblyId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasAssemblyAttachmentDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetAssemblyAttachmentTableName()
        {
            return "AssemblyAttachment";
        }

        internal static string GetAssemblyAttachmentIdColumnName()
        {
            return "AssemblyAttachmentId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasAssemblyDetailDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetAssemblyDetailTableName()
        {
            return "AssemblyDetail";
        }

        internal static string GetAssemblyDetailIdColumnName()
        {
            return "AssemblyDetailId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasBidGroupDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Financial) == dbType;
        }

        internal static string GetBidGroupTableName()
        {
            return "BidGroup";
        }

        internal static string GetBidGroupIdColumnName()
        {
            return "BidGroupId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasBidGroupSelectionDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Financial) == dbType;
        }

        internal static string GetBidGroupSelectionTableName()
        {
            return "BidGroupSelection";
        }

        internal static string GetBidGroupSelectionIdColumnName()
        {
            return "BidGroupSelectionId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasCityCostIndexDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetCityCostIndexTableName()
        {
            return "CityCostIndex";
        }

        internal static string GetCityCostIndexIdColumnName()
        {
            return "CityCostIndexId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasCityCostIndexDetailDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetCityCostIndexDetailTableName()
        {
            return "CityCostIndexDetail";
        }

        internal static string GetCityCostIndexDetailIdColumnName()
        {
            return "CityCostIndexDetailId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasCrewDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetCrewTableName()
        {
            return "Crew";
        }

        internal static string GetCrewIdColumnName()
        {
            return "CrewId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasCrewDetailDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetCrewDetailTableName()
        {
            return "CrewDetail";
        }

        internal static string GetCrewDetailIdColumnName()
        {
            return "CrewDetailId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasCrewResourceDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetCrewResourceTableName()
        {
            return "CrewResource";
        }

        internal static string GetCrewResourceIdColumnName()
        {
            return "CrewResourceId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasDataSourceDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Financial) == dbType;
        }

        internal static string GetDataSourceTableName()
        {
            return "DataSource";
        }

        internal static string GetDataSourceIdColumnName()
        {
            return "DataSourceId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasFormulaDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Database) == dbType;
        }

        internal static string GetFormulaTableName()
        {
            return "Formula";
        }

        internal static string GetFormulaIdColumnName()
        {
            return "FormulaId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasFormulaTableDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Database) == dbType;
        }

        /// <summary>
        /// The entity is itself named FormulaTable, so its table name is FormulaTable and its key
        /// column is FormulaTableId.
        /// </summary>
        internal static string GetFormulaTableTableName()
        {
            return "FormulaTable";
        }

        internal static string GetFormulaTableIdColumnName()
        {
            return "FormulaTableId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasImageDataDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Financial) == dbType;
        }

        internal static string GetImageDataTableName()
        {
            return "ImageData";
        }

        internal static string GetImageDataIdColumnName()
        {
            return "ImageDataId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasItemAttachmentDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetItemAttachmentTableName()
        {
            return "ItemAttachment";
        }

        internal static string GetItemAttachmentIdColumnName()
        {
            return "ItemAttachmentId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasItemCellFormatDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Financial) == dbType;
        }

        internal static string GetItemCellFormatTableName()
        {
            return "ItemCellFormat";
        }

        internal static string GetItemCellFormatIdColumnName()
        {
            return "ItemCellFormatId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasItemTableDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Database) == dbType;
        }

        internal static string GetItemTableTableName()
        {
            return "ItemTable";
        }

        internal static string GetItemTableIdColumnName()
        {
            return "ItemTableId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasItemTableDetailDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Database) == dbType;
        }

        internal static string GetItemTableDetailTableName()
        {
            return "ItemTableDetail";
        }

        internal static string GetItemTableDetailIdColumnName()
        {
            return "ItemTableDetailId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasLocationDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Financial) == dbType;
        }

        internal static string GetLocationTableName()
        {
            return "Location";
        }

        internal static string GetLocationIdColumnName()
        {
            return "LocationId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasMaterialClassDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetMaterialClassTableName()
        {
            return "MaterialClass";
        }

        internal static string GetMaterialClassIdColumnName()
        {
            return "MaterialClassId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasModelDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetModelTableName()
        {
            return "Model";
        }

        internal static string GetModelIdColumnName()
        {
            return "ModelId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasModelFieldDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetModelFieldTableName()
        {
            return "ModelField";
        }

        internal static string GetModelFieldIdColumnName()
        {
            return "ModelFieldId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasModelFieldValueDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Financial) == dbType;
        }

        internal static string GetModelFieldValueTableName()
        {
            return "ModelFieldValue";
        }

        internal static string GetModelFieldValueIdColumnName()
        {
            return "ModelFieldValueId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasModelFormulaDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetModelFormulaTableName()
        {
            return "ModelFormula";
        }

        internal static string GetModelFormulaIdColumnName()
        {
            return "ModelFormulaId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasModelLineDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetModelLineTableName()
        {
            return "ModelLine";
        }

        internal static string GetModelLineIdColumnName()
        {
            return "ModelLineId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasModelLineImageDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetModelLineImageTableName()
        {
            return "ModelLineImage";
        }

        internal static string GetModelLineImageIdColumnName()
        {
            return "ModelLineImageId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasModelListItemDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetModelListItemTableName()
        {
            return "ModelListItem";
        }

        internal static string GetModelListItemIdColumnName()
        {
            return "ModelListItemId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasModelTakeoffPassDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Financial) == dbType;
        }

        internal static string GetModelTakeoffPassTableName()
        {
            return "ModelTakeoffPass";
        }

        internal static string GetModelTakeoffPassIdColumnName()
        {
            return "ModelTakeoffPassId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasModelVariableDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetModelVariableTableName()
        {
            return "ModelVariable";
        }

        internal static string GetModelVariableIdColumnName()
        {
            return "ModelVariableId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasModelVariablePassDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Financial) == dbType;
        }

        internal static string GetModelVariablePassTableName()
        {
            return "ModelVariablePass";
        }

        internal static string GetModelVariablePassIdColumnName()
        {
            return "ModelVariablePassId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasModelVariableValueDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Financial) == dbType;
        }

        internal static string GetModelVariableValueTableName()
        {
            return "ModelVariableValue";
        }

        internal static string GetModelVariableValueIdColumnName()
        {
            return "ModelVariableValueId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasMultiCurrencyConversionDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Financial) == dbType;
        }

        internal static string GetMultiCurrencyConversionTableName()
        {
            return "MultiCurrencyConversion";
        }

        internal static string GetMultiCurrencyConversionIdColumnName()
        {
            return "MultiCurrencyConversionId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasNamedNoteDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Financial) == dbType;
        }

        internal static string GetNamedNoteTableName()
        {
            return "NamedNote";
        }

        internal static string GetNamedNoteIdColumnName()
        {
            return "NamedNoteId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasOverlineDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Financial) == dbType;
        }

        internal static string GetOverlineTableName()
        {
            return "Overline";
        }

        internal static string GetOverlineIdColumnName()
        {
            return "OverlineId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasPhaseDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetPhaseTableName()
        {
            return "Phase";
        }

        internal static string GetPhaseIdColumnName()
        {
            return "PhaseId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasRateTableDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        /// <summary>
        /// Because the entity is named RateTable, its table name is RateTable and its key column is
        /// RateTableId.
        /// </summary>
        internal static string GetRateTableTableName()
        {
            return "RateTable";
        }

        internal static string GetRateTableIdColumnName()
        {
            return "RateTableId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasRateTableColumnHeadingDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetRateTableColumnHeadingTableName()
        {
            return "RateTableColumnHeading";
        }

        internal static string GetRateTableColumnHeadingIdColumnName()
        {
            return "RateTableColumnHeadingId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasRateTableDetailDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetRateTableDetailTableName()
        {
            return "RateTableDetail";
        }

        internal static string GetRateTableDetailIdColumnName()
        {
            return "RateTableDetailId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasIdEntityDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Financial) == dbType;
        }

        internal static string GetIdColumnName()
        {
            // Returns the bare Id rather than a table-name-plus-Id form.
            return "Id";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasSelfPerformDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Financial) == dbType;
        }

        internal static string GetSelfPerformTableName()
        {
            return "SelfPerform";
        }

        internal static string GetSelfPerformIdColumnName()
        {
            return "SelfPerformId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasSpreadsheetFilterDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Export) == dbType;
        }

        internal static string GetSpreadsheetFilterTableName()
        {
            return "SpreadsheetFilter";
        }

        internal static string GetIdColumnNameSecond()
        {
            // Same Id string as GetIdColumnName, grouped with the SpreadsheetFilter table name
            // rather than a SpreadsheetFilterId form.
            return "Id";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasSpreadsheetItemOrderDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Financial) == dbType;
        }

        internal static string GetSpreadsheetItemOrderTableName()
        {
            return "SpreadsheetItemOrder";
        }

        internal static string GetIdColumnNameThird()
        {
            // Third getter returning the plain Id string, grouped with SpreadsheetItemOrder.
            return "Id";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasSpreadsheetSequenceDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetSpreadsheetSequenceTableName()
        {
            return "SpreadsheetSequence";
        }

        internal static string GetSpreadsheetSequenceIdColumnName()
        {
            return "SpreadsheetSequenceId";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasSubcategoryDbType(DorriVia.ConnectionInfo connectionInfo)
        {
            EntityDBTypes dbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
            return (dbType & EntityDBTypes.Estimate) == dbType;
        }

        internal static string GetSubcategoryTableName()
        {
            // Constant table name, returned without regard to the connection's type.
            return "Subcategory";
        }
    }
