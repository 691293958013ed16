using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using NativeInterop;
using DorriVia;
using DorriVia.Data;
using DorriVia.Messaging;

partial class Module1
{
	/// <summary>
	/// Shows the catalog-read-failure dialog. The native record becomes a ConnectionInfo, and
	/// bmgy's characters from the message buffer are copied into a managed string. The WindowHandle
	/// pointer value itself, not anything it points to, becomes the owner IntPtr. Because new
	/// string(char*) copies up to the terminator, the dialog holds no reference into the native
	/// buffer once the string is built.
	/// </summary>
	internal static unsafe void ShowCatalogDbReadFailed(CDataSourceInfo* Info, ATL.AtlStringBuffer* sMessage, WindowHandle* hParent)
	{
		ConnectionInfo connectionInfo;
		IntPtr parent;
		connectionInfo = SdkConnectionHelper.ConvertToConnectionInfo(Info);
		parent = (IntPtr)hParent;
		DataSourceTaskDialog.ShowCatalogDBReadFailed(connectionInfo, new string(bmgy((ATL.NativeStringData*)sMessage)), parent);
	}

	/// <summary>
	/// Same conversion steps as ShowCatalogDbReadFailed; only the DataSourceTaskDialog entry point
	/// differs, here the not-authorized case for catalog reads.
	/// </summary>
	internal static unsafe void ShowCatalogDbReadNotAuthorized(CDataSourceInfo* Info, ATL.AtlStringBuffer* sMessage, WindowHandle* hParent)
	{
		ConnectionInfo connectionInfo;
		IntPtr parent;
		connectionInfo = DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(Info);
		parent = (IntPtr)hParent;
		DorriVia.Messaging.DataSourceTaskDialog.ShowCatalogDBReadNotAuthorized(connectionInfo, new string(bmgy((ATL.NativeStringData*)sMessage)), parent);
	}

	/// <summary>
	/// Same conversion steps as the other Show* wrappers, routed to the catalog save-failure
	/// dialog.
	/// </summary>
	internal static unsafe void ShowCatalogDbSaveFailed(CDataSourceInfo* Info, ATL.AtlStringBuffer* sMessage, WindowHandle* hParent)
	{
		ConnectionInfo connectionInfo;
		IntPtr parent;
		connectionInfo = DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(Info);
		parent = (IntPtr)hParent;
		DorriVia.Messaging.DataSourceTaskDialog.ShowCatalogDBSaveFailed(connectionInfo, new string(bmgy((ATL.NativeStringData*)sMessage)), parent);
	}

	/// <summary>
	/// Same conversion steps, routed to the dialog for a failed read of authorization manager data.
	/// </summary>
	internal static unsafe void ShowAuthorizationManagerReadFailed(CDataSourceInfo* Info, ATL.AtlStringBuffer* sMessage, WindowHandle* hParent)
	{
		ConnectionInfo connectionInfo;
		IntPtr parent;
		connectionInfo = DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(Info);
		parent = (IntPtr)hParent;
		DorriVia.Messaging.DataSourceTaskDialog.ShowAuthorizationManagerReadFailed(connectionInfo, new string(bmgy((ATL.NativeStringData*)sMessage)), parent);
	}

	/// <summary>
	/// Carries no data-source record: only the task text is copied into a managed string and the
	/// owner pointer is cast to IntPtr.
	/// </summary>
	internal static unsafe void ShowTaskNotAuthorized(ATL.AtlStringBuffer* sTask, WindowHandle* hParent)
	{
		IntPtr parent;
		parent = (IntPtr)hParent;
		DorriVia.Messaging.DataSourceTaskDialog.ShowTaskNotAuthorized(new string(bmgy((ATL.NativeStringData*)sTask)), parent);
	}

	/// <summary>
	/// Same conversion steps as the catalog wrappers, routed to the edit-not-authorized dialog.
	/// </summary>
	internal static unsafe void ShowEditNotAuthorized(CDataSourceInfo* Info, ATL.AtlStringBuffer* sMessage, WindowHandle* hParent)
	{
		ConnectionInfo connectionInfo;
		IntPtr parent;
		connectionInfo = DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(Info);
		parent = (IntPtr)hParent;
		DorriVia.Messaging.DataSourceTaskDialog.ShowEditNotAuthorized(connectionInfo, new string(bmgy((ATL.NativeStringData*)sMessage)), parent);
	}

	/// <summary>
	/// The owner parameter is named parent and its IntPtr copy intPtr, but the steps match the
	/// other wrappers: convert the record, copy the message, cast the pointer.
	/// </summary>
	internal static unsafe void ShowSqlPermissionsError(CDataSourceInfo* Info, ATL.AtlStringBuffer* sMessage, WindowHandle* parent)
	{
		ConnectionInfo connectionInfo;
		IntPtr intPtr;
		connectionInfo = DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(Info);
		intPtr = (IntPtr)parent;
		DorriVia.Messaging.DataSourceTaskDialog.ShowSqlPermissionsError(connectionInfo, new string(bmgy((ATL.NativeStringData*)sMessage)), intPtr);
	}

	/// <summary>
	/// Needs only the owner. Casting a null WindowHandle pointer yields IntPtr.Zero, so a null
	/// owner reaches the dialog as a zero handle.
	/// </summary>
	internal static unsafe void ShowStandardDbCheckedOutCannotBeEdited(WindowHandle* hParent)
	{
		IntPtr parent;
		parent = (IntPtr)hParent;
		DorriVia.Messaging.DataSourceTaskDialog.ShowStandardDBCheckedOutCannotBeEdited(parent);
	}

	/// <summary>
	/// Reads the first four bytes of the activation object as the flags value, so the object must
	/// begin with that int. self must point to readable memory; there is no null test.
	/// </summary>
	internal static unsafe int ReadActivationFlags(CDBActivation* self)
	{
		return (*(int*)self);
	}

	/// <summary>
	/// Reinterprets the validation object as an AtlStringBuffer at offset zero and hands it to
	/// bmgv, so that buffer must be the object's first member.
	/// </summary>
	internal static unsafe void ReleaseValidationInfo(CDBValidationInfo* self)
	{
		bmgv((ATL.AtlStringBuffer*)self);
	}

	/// <summary>
	/// Runs auij on the object first, then lets flags decide about memory. If bit 1 is clear, the
	/// memory is kept. If bit 1 is set and bit 4 clear, unsized delete runs; if both are set,
	/// delete gets size 56. Worked values: flags 1 gives delete(self), flags 5 gives delete(self,
	/// 56), and flags 0 or 4 free nothing. The same address is returned in every case.
	/// </summary>
	internal static unsafe void* DeleteDotNetException(CDotNetException* self, uint flags)
	{
		auij(self);
		if ((flags & 1u) != 0u)
		{
			if ((flags & 4u) == 0u)
			{
				delete((void*)self);
			}
			else
			{
				delete((void*)self, 56uL);
			}
		}
		return (void*)self;
	}

	/// <summary>
	/// Range check, then copy. Trace: cchDest 0 fails with the negative status and writes nothing,
	/// because there is no room even for a terminator. cchDest 3,000,000,000 fails and sets
	/// pszDest[0] to '\0', so the caller sees an empty string. cchDest 10 passes, and the result is
	/// whatever ayxo returns for the destination, size 10, a zero, the source and the 2147483646
	/// limit.
	/// </summary>
	internal static unsafe int StringCchCopyW(char* pszDest, ulong cchDest, char* pszSrc)
	{
		int status;
		int result;
		status = 0;
		// Two bounds: zero characters cannot hold a terminator, and anything above int.MaxValue is
		// refused before reaching ayxo.
		if (cchDest == 0L || cchDest > 2147483647uL)
		{
			status = -2147024809;
		}
		result = status;
		// A non-negative status means the size test passed, and only then is the copy tried. On
		// failure the terminator is written only when the buffer has at least one character.
		if (status >= 0)
		{
			result = ayxo(pszDest, cchDest, 0L, pszSrc, 2147483646uL);
		}
		else if (cchDest > 0L)
		{
			*pszDest = '\0';
		}
		return result;
	}

	/// <summary>
	/// Same size test as StringCchCopyW but with the caller's upper bound. With cchMax 100, cchDest
	/// 100 gives 0, while cchDest 101 or 0 gives the negative status.
	/// </summary>
	internal static unsafe int ValidateStringBufferSize(char* pszDest, ulong cchDest, ulong cchMax)
	{
		int status;
		status = 0;
		if (cchDest == 0L || cchDest > cchMax)
		{
			status = -2147024809;
		}
		return status;
	}

	/// <summary>
	/// Returns whatever bmkg yields; this method keeps no state of its own.
	/// </summary>
	internal static unsafe CRuntimeClass* GetRuntimeClass()
	{
		return bmkg();
	}

	/// <summary>
	/// Empty body: calling it has no effect on self or dc.
	/// </summary>
	internal static unsafe void DumpObject(CObject* self, CDumpContext* dc)
	{
	}

	/// <summary>
	/// Empty body: no check is made on self.
	/// </summary>
	internal static unsafe void AssertObjectValid(CObject* self)
	{
	}

	/// <summary>
	/// Empty body: nothing is read from or written to ar.
	/// </summary>
	internal static unsafe void SerializeObject(CObject* self, CArchive* ar)
	{
	}

	/// <summary>
	/// The holder's first eight bytes hold a CSqlException pointer; a non-null value is passed to
	/// ayyd with flag 1. The slot is left as it was, so the holder must not be released a second
	/// time.
	/// </summary>
	internal static unsafe void ReleaseHandleValue(NarrowBlock77* self)
	{
		CSqlException* exception;
		exception = (CSqlException*)(*(long*)self);
		if (exception != null)
		{
			ayyd(exception, 1u);
		}
	}

	/// <summary>
	/// The first eight bytes of self hold a GCHandle in IntPtr form. Its Target is cast to
	/// Exception: a target of another type throws InvalidCastException, and a null target returns
	/// null. The handle stays allocated after this call.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe Exception GetExceptionFromHandle(GcHandleRef* self)
	{
		return (Exception)GCHandle.FromIntPtr(new IntPtr(*(long*)self)).Target;
	}

	/// <summary>
	/// Same steps as GetExceptionFromHandle, so both return the same object for the same handle.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe Exception ResolveExceptionFromHandle(GcHandleRef* self)
	{
		return (Exception)GCHandle.FromIntPtr(new IntPtr(*(long*)self)).Target;
	}

	/// <summary>
	/// Pure pointer reinterpretation: nothing is read or copied, so both layouts must agree at
	/// offset zero.
	/// </summary>
	internal static unsafe SqlExceptionRef* ReinterpretAsSqlExceptionRef(LongRecord68* self)
	{
		return (SqlExceptionRef*)self;
	}

	/// <summary>
	/// Only _Ptr matters. Null is ignored; any other pointer goes to ayyd with flag 1, matching
	/// ReleaseHandleValue.
	/// </summary>
	internal static unsafe void ReleaseSqlException(SqlExceptionRef* self, CSqlException* _Ptr)
	{
		if (_Ptr != null)
		{
			ayyd(_Ptr, 1u);
		}
	}

	/// <summary>
	/// Moves ownership: the pointer is read from _Right, _Right is zeroed, then self receives the
	/// pointer. Zeroing the source means a later release of _Right sees null, so the object is
	/// released once, through self. Because the read comes first, passing the same slot as self and
	/// _Right leaves the pointer in place.
	/// </summary>
	internal static unsafe NarrowBlock31* MoveSqlExceptionPointer(NarrowBlock31* self, NarrowBlock77* _Right)
	{
		CSqlException* exception;
		exception = (CSqlException*)(*(long*)_Right);
		*(long*)_Right = 0L;
		*(long*)self = (long)exception;
		return self;
	}

	/// <summary>
	/// Gives up ownership: returns the stored pointer and leaves 0 in the slot, so releasing the
	/// holder afterwards passes nothing to ayyd. The caller now owns the object.
	/// </summary>
	internal static unsafe CSqlException* TakeSqlExceptionPointer(NarrowBlock77* self)
	{
		long value;
		value = *(long*)self;
		*(long*)self = 0L;
		return (CSqlException*)value;
	}

	/// <summary>
	/// Reinterpretation only; no bytes change.
	/// </summary>
	internal static unsafe SqlExceptionRef* ReinterpretHolderAsRef(NarrowBlock77* self)
	{
		return (SqlExceptionRef*)self;
	}

	internal static unsafe CDataSourceInfo* IdentityDataSourceInfo(CDataSourceInfo* _Arg)
	{
		return _Arg;
	}

	internal static unsafe CDotNetSqlErrorInfo* IdentityDotNetSqlErrorInfo(CDotNetSqlErrorInfo* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Overwrites the slot without releasing any pointer it held. Call it only on an empty slot or
	/// after the old pointer has been taken.
	/// </summary>
	internal static unsafe NarrowBlock77* AssignSqlExceptionPointer(NarrowBlock77* self, CSqlException* _Ptr)
	{
		*(long*)self = (long)_Ptr;
		return self;
	}

	internal static unsafe SqlExceptionRef* IdentitySqlExceptionRef(SqlExceptionRef* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The tag selects this overload. The pointer is copied, not moved, so *pointer still holds it
	/// and only one of the two may release it.
	/// </summary>
	internal static unsafe LongRecord22* InitializeFromPointerRef(LongRecord22* self, _One_then_variadic_args_t tag, SqlExceptionRef* _Val1, CSqlException** pointer)
	{
		*(long*)self = (*(long*)pointer);
		return self;
	}

	/// <summary>
	/// Swap-in: the old 64-bit value is saved, then the new one is stored. Example: with A in *_Val
	/// and B in *_New_val, *_Val becomes B, A is returned, and *_New_val still holds B. The old
	/// pointer is returned, not released.
	/// </summary>
	internal static unsafe CSqlException* ExchangeSqlExceptionPointer(CSqlException** _Val, void** _New_val)
	{
		long previous;
		previous = (*(long*)_Val);
		*(long*)_Val = (*(long*)_New_val);
		return (CSqlException*)previous;
	}

	/// <summary>
	/// Returns self without writing to it.
	/// </summary>
	internal static unsafe PointerHolderIgnored* ConstructIgnoringArg(PointerHolderIgnored* self, SqlExceptionRef* ignored)
	{
		return self;
	}

	/// <summary>
	/// Same copy as InitializeFromPointerRef under the zero-argument tag: *pointer keeps its value,
	/// so ownership is shared until one side is cleared.
	/// </summary>
	internal static unsafe LongRecord68* InitializeFromPointerCopy(LongRecord68* self, _Zero_then_variadic_args_t tag, CSqlException** pointer)
	{
		*(long*)self = (*(long*)pointer);
		return self;
	}

	internal static unsafe CSqlException** ReturnSqlExceptionPointer(CSqlException** _Arg)
	{
		return _Arg;
	}

	internal static unsafe CSqlException** ReturnSqlExceptionPointerRef(CSqlException** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns self; nothing is copied from other.
	/// </summary>
	internal static unsafe CEstimateDBService* ReturnEstimateDbService(CEstimateDBService* self, CEstimateDBService* other)
	{
		return self;
	}

	internal static unsafe CEstimateDBService* ReturnEstimateDbServiceAlt(CEstimateDBService* self, CEstimateDBService* other)
	{
		return self;
	}

	/// <summary>
	/// Returns true only when an estimate record is found, its state is LockedToUser, and LoginName
	/// equals LastLockedBy under ordinal case-insensitive comparison. Null connection info, a null
	/// record, or any other lock state gives false. Example: LoginName "ABC" with LastLockedBy
	/// "abc" gives true, while "ABC" with "ABD" gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsEstimateLockedByOtherUser(CDataSourceInfo* dataSourceInfo)
	{
		EstimateConnectionInfo estimateConnectionInfo;
		EstimateInfo estimateInfo;
		estimateConnectionInfo = SdkConnectionHelper.ConvertToEstimateConnectionInfo(dataSourceInfo);
		// A null conversion result returns false before any EstimateDBService is created.
		if (estimateConnectionInfo == null)
		{
			return false;
		}
		// A new EstimateDBService is built for each call from the connection's DBConnectionInfo,
		// and Identity selects which estimate is read.
		estimateInfo = new EstimateDBService(estimateConnectionInfo.DBConnectionInfo).ReadEstimateInfoInternal(estimateConnectionInfo.Identity);
		if (estimateInfo != null && estimateInfo.LockState == EstimateLockState.LockedToUser)
		{
			string text;
			text = estimateInfo.LastLockedBy;
			// OrdinalIgnoreCase ignores culture, so the result does not change with the current
			// thread culture.
			if (StringComparer.OrdinalIgnoreCase.Compare(estimateInfo.LoginName, text) == 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Forwards all four arguments to azep and returns its result.
	/// </summary>
	internal static unsafe CExternalReportDBConfigurationInfo* ConstructExternalReportConfig(NativeRecord08* self, ATL.AtlStringBuffer* firstText, ATL.AtlStringBuffer* secondText, int* number)
	{
		return azep(self, firstText, secondText, number);
	}

	/// <summary>
	/// Stores the data-source pointer into the node's first eight bytes without touching the value
	/// that was there.
	/// </summary>
	internal static unsafe iy.__l2.ListNodeRef* AssignDataSourceInfoPointer(iy.__l2.ListNodeRef* self, CDataSourceInfo* info)
	{
		*(long*)self = (long)info;
		return self;
	}

	/// <summary>
	/// Teardown is left entirely to azbc.
	/// </summary>
	internal static unsafe void DestroyExternalReportConfigVector(NativeRecord08* self)
	{
		azbc(self);
	}

	internal static unsafe void DestroyLayoutDetailsVector(NativeRecord049* self)
	{
		azbd(self);
	}

	/// <summary>
	/// The holder's slot points to a CSpreadsheetLayoutDetailValues. A non-null value runs bmko and
	/// is then freed with size 56. The slot is not zeroed afterwards, so the holder must not be
	/// destroyed twice.
	/// </summary>
	internal static unsafe void DestroyLayoutDetailsValues(NarrowBlock71* self)
	{
		CSpreadsheetLayoutDetailValues* values;
		values = (CSpreadsheetLayoutDetailValues*)(*(long*)self);
		if (values != null)
		{
			bmko(values);
			delete(values, 56uL);
		}
	}

	/// <summary>
	/// Same pattern as DestroyLayoutDetailsValues, with bmkp as the cleanup routine and 40 as the
	/// freed size.
	/// </summary>
	internal static unsafe void DestroyLayoutValuesVector(NarrowBlock72* self)
	{
		CSpreadsheetLayoutValues* values;
		values = (CSpreadsheetLayoutValues*)(*(long*)self);
		if (values != null)
		{
			bmkp(values);
			delete(values, 40uL);
		}
	}

	/// <summary>
	/// Same pattern, with bmkn as cleanup and size 48.
	/// </summary>
	internal static unsafe void DestroyFilterValuesVector(NarrowBlock69* self)
	{
		CSpreadsheetFilterValues* values;
		values = (CSpreadsheetFilterValues*)(*(long*)self);
		if (values != null)
		{
			bmkn(values);
			delete(values, 48uL);
		}
	}

	internal static unsafe void DestroyFilterValuesHolder(NativeRecord081* self)
	{
		azbk(self);
	}

	internal static unsafe void DestroyUnitVector(NativeRecord083* self)
	{
		azbl(self);
	}

	/// <summary>
	/// Same pattern, with bmkm as cleanup and size 48.
	/// </summary>
	internal static unsafe void DestroyReportLayoutVector(NarrowBlock67* self)
	{
		CReportLayoutValues* values;
		values = (CReportLayoutValues*)(*(long*)self);
		if (values != null)
		{
			bmkm(values);
			delete(values, 48uL);
		}
	}

	internal static unsafe void DestroyReportLayoutListHolder(NativeRecord080* self)
	{
		azbo(self);
	}

	internal static unsafe void DestroyLayoutListHolder(NativeRecord096* self)
	{
		azbp(self);
	}

	/// <summary>
	/// Same pattern, with bmkq as cleanup and size 24.
	/// </summary>
	internal static unsafe void DestroyUnitConversionSystemValues(NativeHandle14* self)
	{
		CUnitConversionSystemValues* values;
		values = (CUnitConversionSystemValues*)(*(long*)self);
		if (values != null)
		{
			bmkq(values);
			delete(values, 24uL);
		}
	}

	/// <summary>
	/// Teardown is left entirely to azbs.
	/// </summary>
	internal static unsafe void DestroyStringVector(NativeRecord095* self)
	{
		azbs(self);
	}

	/// <summary>
	/// Reinterpretation only; the allocator view shares self's address.
	/// </summary>
	internal static unsafe ExternalConfigAllocator* CastToExternalConfigAllocator(NativeRecord08* self)
	{
		return (ExternalConfigAllocator*)self;
	}

	internal static unsafe LayoutDetailHolder* CastToLayoutDetailHolder(LongRecord62* self)
	{
		return (LayoutDetailHolder*)self;
	}

	/// <summary>
	/// Same teardown as DestroyLayoutDetailsValues, but for a pointer passed directly; self is not
	/// consulted, and a null _Ptr does nothing.
	/// </summary>
	internal static unsafe void ReleaseSpreadsheetLayoutDetailValues(LayoutDetailHolder* self, CSpreadsheetLayoutDetailValues* _Ptr)
	{
		if (_Ptr != null)
		{
			bmko(_Ptr);
			delete(_Ptr, 56uL);
		}
	}

	internal static unsafe LayoutValuesHolder* CastToLayoutValuesHolder(LongRecord63* self)
	{
		return (LayoutValuesHolder*)self;
	}

	/// <summary>
	/// Direct-pointer form of the layout-values teardown: a non-null pointer runs bmkp and frees 40
	/// bytes.
	/// </summary>
	internal static unsafe void ReleaseSpreadsheetLayoutValues(LayoutValuesHolder* self, CSpreadsheetLayoutValues* _Ptr)
	{
		if (_Ptr != null)
		{
			bmkp(_Ptr);
			delete(_Ptr, 40uL);
		}
	}

	internal static unsafe FilterHolder* CastToFilterHolder(LongRecord60* self)
	{
		return (FilterHolder*)self;
	}

	/// <summary>
	/// Direct-pointer form with bmkn and 48 bytes.
	/// </summary>
	internal static unsafe void ReleaseSpreadsheetFilterValues(FilterHolder* self, CSpreadsheetFilterValues* _Ptr)
	{
		if (_Ptr != null)
		{
			bmkn(_Ptr);
			delete(_Ptr, 48uL);
		}
	}

	internal static unsafe ReportLayoutHolder* CastToReportLayoutHolder(LongRecord58* self)
	{
		return (ReportLayoutHolder*)self;
	}

	/// <summary>
	/// Direct-pointer form with bmkm and 48 bytes.
	/// </summary>
	internal static unsafe void ReleaseReportLayoutValues(ReportLayoutHolder* self, CReportLayoutValues* _Ptr)
	{
		if (_Ptr != null)
		{
			bmkm(_Ptr);
			delete(_Ptr, 48uL);
		}
	}

	internal static unsafe UnitConversionHolder* CastToUnitConversionHolder(LongRecord82* self)
	{
		return (UnitConversionHolder*)self;
	}

	/// <summary>
	/// Direct-pointer form with bmkq and 24 bytes.
	/// </summary>
	internal static unsafe void ReleaseUnitConversionSystemValues(UnitConversionHolder* self, CUnitConversionSystemValues* _Ptr)
	{
		if (_Ptr != null)
		{
			bmkq(_Ptr);
			delete(_Ptr, 24uL);
		}
	}

	/// <summary>
	/// bmko runs unconditionally; bit 1 of flags decides whether the 56 bytes are freed. Flags 0
	/// gives cleanup only, flags 1 gives cleanup then delete. The address is returned either way.
	/// </summary>
	internal static unsafe void* DeleteSpreadsheetLayoutDetailValues(CSpreadsheetLayoutDetailValues* self, uint flags)
	{
		bmko(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 56uL);
		}
		return (void*)self;
	}

	/// <summary>
	/// Same flag rule as DeleteSpreadsheetLayoutDetailValues, with bmkp and a 40-byte free.
	/// </summary>
	internal static unsafe void* DeleteSpreadsheetLayoutValues(CSpreadsheetLayoutValues* self, uint flags)
	{
		bmkp(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 40uL);
		}
		return (void*)self;
	}

	/// <summary>
	/// Same flag rule, with bmkn and a 48-byte free.
	/// </summary>
	internal static unsafe void* DeleteSpreadsheetFilterValues(CSpreadsheetFilterValues* self, uint flags)
	{
		bmkn(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 48uL);
		}
		return (void*)self;
	}

	/// <summary>
	/// Same flag rule, with bmkm and a 48-byte free.
	/// </summary>
	internal static unsafe void* DeleteReportLayoutValues(CReportLayoutValues* self, uint flags)
	{
		bmkm(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 48uL);
		}
		return (void*)self;
	}

	/// <summary>
	/// Same flag rule, with bmkq and a 24-byte free.
	/// </summary>
	internal static unsafe void* DeleteUnitConversionSystemValues(CUnitConversionSystemValues* self, uint flags)
	{
		bmkq(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 24uL);
		}
		return (void*)self;
	}

	internal static unsafe ExternalConfigAllocator* CastToExternalConfigAllocatorArg(ExternalConfigArg* self)
	{
		return (ExternalConfigAllocator*)self;
	}

	/// <summary>
	/// This and the other CastToStd* helpers only reinterpret the pointer; no memory is read.
	/// </summary>
	internal static unsafe StdCdnHolder* CastToStdCdn(NativeRecord049* self)
	{
		return (StdCdnHolder*)self;
	}

	internal static unsafe StdCdpHolder* CastToStdCdp(NativeRecord081* self)
	{
		return (StdCdpHolder*)self;
	}

	internal static unsafe StdCdqHolder* CastToStdCdq(NativeRecord083* self)
	{
		return (StdCdqHolder*)self;
	}

	internal static unsafe StdCdrHolder* CastToStdCdr(NativeRecord080* self)
	{
		return (StdCdrHolder*)self;
	}

	internal static unsafe StdCdsHolder* CastToStdCds(NativeRecord096* self)
	{
		return (StdCdsHolder*)self;
	}

	internal static unsafe StdCduHolder* CastToStdCdu(NativeRecord095* self)
	{
		return (StdCduHolder*)self;
	}

	internal static unsafe StdCdnHolder* CastToStdCdnAlt(NativeBlock074* self)
	{
		return (StdCdnHolder*)self;
	}

	internal static unsafe StdCdpHolder* CastToStdCdpAlt(NativeBlock106* self)
	{
		return (StdCdpHolder*)self;
	}

	internal static unsafe StdCdqHolder* CastToStdCdqAlt(NativeBlock1082* self)
	{
		return (StdCdqHolder*)self;
	}

	internal static unsafe StdCdrHolder* CastToStdCdrAlt(NativeBlock1052* self)
	{
		return (StdCdrHolder*)self;
	}

	internal static unsafe StdCdsHolder* CastToStdCdsAlt(NativeBlock1212* self)
	{
		return (StdCdsHolder*)self;
	}

	internal static unsafe StdCduHolder* CastToStdCduAlt(NativeBlock120* self)
	{
		return (StdCduHolder*)self;
	}

	/// <summary>
	/// Empties the slot, so a later DestroyReportLayoutVector on this holder finds null and frees
	/// nothing.
	/// </summary>
	internal static unsafe NarrowBlock67* ZeroReportLayoutVector(NarrowBlock67* self)
	{
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe NarrowBlock72* ZeroLayoutValuesVector(NarrowBlock72* self)
	{
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe ExternalConfigAllocator* IdentityExternalConfigAllocator(ExternalConfigAllocator* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same swap as ExchangeSqlExceptionPointer, applied to configuration pointers: the old value
	/// is returned and not destroyed.
	/// </summary>
	internal static unsafe CExternalReportDBConfigurationInfo* ExchangeExternalReportConfig(CExternalReportDBConfigurationInfo** _Val, void** _New_val)
	{
		long previous;
		previous = (*(long*)_Val);
		*(long*)_Val = (*(long*)_New_val);
		return (CExternalReportDBConfigurationInfo*)previous;
	}

	/// <summary>
	/// Returns self; nothing is copied from other.
	/// </summary>
	[SpecialName]
	internal static unsafe kt.__l2.ComparerRef* AssignComparerRef(kt.__l2.ComparerRef* self, kt.__l2.ComparerRef* other)
	{
		return self;
	}

	[SpecialName]
	internal static unsafe ExternalConfigAllocator* AssignExternalConfigAllocator(ExternalConfigAllocator* self, ExternalConfigAllocator* other)
	{
		return self;
	}

	internal static unsafe ExternalConfigAllocator* IdentityExternalConfigAllocatorAlt(ExternalConfigAllocator* self)
	{
		return self;
	}

	/// <summary>
	/// Copies the container's first eight bytes into the iterator. Later dereferences read whatever
	/// address that field held at this moment.
	/// </summary>
	internal static unsafe SizedBlock8_46* AssignStringIteratorFromVector(SizedBlock8_46* self, NativeRecord095* _Cont)
	{
		*(long*)self = (*(long*)_Cont);
		return self;
	}

	/// <summary>
	/// Reads the address stored in the iterator; there is no bounds or null check.
	/// </summary>
	internal static unsafe NativeHandle14* GetStringFromIterator(SizedBlock8_46* _It)
	{
		return (NativeHandle14*)(*(long*)_It);
	}

	internal static unsafe kt.__l2.ComparerRef* ReturnComparerRef(kt.__l2.ComparerRef* self, kt.__l2.ComparerRef* _Func)
	{
		return self;
	}

	internal static unsafe NativeHandle14* ZeroStringPtrHolder(NativeHandle14* self)
	{
		*(long*)self = 0L;
		return self;
	}

	/// <summary>
	/// Forwards to azis and returns its result unchanged.
	/// </summary>
	internal static unsafe NativeHandle15* ForwardLayoutListHolder(NativeRecord096* self, NativeHandle15* value)
	{
		return azis(self, value);
	}

	internal static unsafe NarrowBlock67* ForwardReportLayoutListHolder(NativeRecord080* self, NarrowBlock67* value)
	{
		return aziu(self, value);
	}

	/// <summary>
	/// Empties the holder, so a release through it later sees null.
	/// </summary>
	internal static unsafe LongRecord58* ZeroReportLayoutHolder(LongRecord58* self, _Zero_then_variadic_args_t tag)
	{
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe NarrowBlock72* ForwardUnitVector(NativeRecord083* self, NarrowBlock72* value)
	{
		return aziw(self, value);
	}

	internal static unsafe NarrowBlock69* ForwardFilterValuesHolder(NativeRecord081* self, NarrowBlock69* value)
	{
		return aziy(self, value);
	}

	internal static unsafe NarrowBlock69* ZeroFilterValuesVector(NarrowBlock69* self)
	{
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe LongRecord63* ZeroLayoutHolderA(LongRecord63* self, _Zero_then_variadic_args_t tag)
	{
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe NarrowBlock71* ZeroLayoutDetailsValues(NarrowBlock71* self)
	{
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe NarrowBlock28* ForwardLayoutDetailsVector(NativeRecord049* self, NarrowBlock28* value)
	{
		return azjc(self, value);
	}

	internal static unsafe ExternalConfigAllocator* ReturnExternalConfigAllocator(ExternalConfigAllocator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe CExternalReportDBConfigurationInfo** ReturnExternalReportConfigPtrPtr(CExternalReportDBConfigurationInfo** _Arg)
	{
		return _Arg;
	}

	internal static unsafe CExternalReportDBConfigurationInfo* ReturnExternalReportConfigPtr(CExternalReportDBConfigurationInfo* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Only bmki runs on _Ptr; no memory is freed here, unlike DeleteExternalReportConfig.
	/// </summary>
	internal static unsafe void DestroyExternalReportConfig(ExternalConfigAllocator* allocator, CExternalReportDBConfigurationInfo* _Ptr)
	{
		bmki(_Ptr);
	}

	internal static unsafe NarrowBlock28* ReturnDefaultLayoutHolder(NarrowBlock28* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Destroys what the holder points to through DestroyDefaultSpreadsheetLayoutValues; the
	/// holder's own eight bytes are not freed.
	/// </summary>
	internal static unsafe void DestroyStdCdoHolder(StdCdnHolder* allocator, NarrowBlock28* _Ptr)
	{
		DestroyDefaultSpreadsheetLayoutValues(_Ptr);
	}

	internal static unsafe NarrowBlock69* ReturnFilterValuesVector(NarrowBlock69* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe void DestroyFilterValuesHolderB(StdCdpHolder* allocator, NarrowBlock69* _Ptr)
	{
		DestroyFilterValuesVector(_Ptr);
	}

	internal static unsafe NarrowBlock72* ReturnLayoutValuesVector(NarrowBlock72* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe void DestroyLayoutValuesHolderB(StdCdqHolder* allocator, NarrowBlock72* _Ptr)
	{
		DestroyLayoutValuesVector(_Ptr);
	}

	internal static unsafe NarrowBlock67* ReturnReportLayoutVector(NarrowBlock67* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe void DestroyReportLayoutHolderB(StdCdrHolder* allocator, NarrowBlock67* _Ptr)
	{
		DestroyReportLayoutVector(_Ptr);
	}

	internal static unsafe NativeHandle15* ReturnUnitConversionHolderB(NativeHandle15* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe void DestroyUnitConversionHolderB(StdCdsHolder* allocator, NativeHandle15* _Ptr)
	{
		DestroyUnitConversionValues(_Ptr);
	}

	internal static unsafe NativeHandle14* ReturnStringPtrHolder(NativeHandle14* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Passes the holder to DestroyUnitConversionSystemValues, which reads its slot as a
	/// CUnitConversionSystemValues pointer and frees 24 bytes.
	/// </summary>
	internal static unsafe void DestroyStringPtrHolder(StdCduHolder* allocator, NativeHandle14* _Ptr)
	{
		DestroyUnitConversionSystemValues(_Ptr);
	}

	internal static unsafe StdCduHolder* ReturnStdCduHolder(StdCduHolder* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeHandle14* ExchangeStringPtrHolder(NativeHandle14** _Val, void** _New_val)
	{
		long previous;
		previous = (*(long*)_Val);
		*(long*)_Val = (*(long*)_New_val);
		return (NativeHandle14*)previous;
	}

	/// <summary>
	/// bmki runs unconditionally; bit 1 of flags frees the 24-byte object.
	/// </summary>
	internal static unsafe void* DeleteExternalReportConfig(CExternalReportDBConfigurationInfo* self, uint flags)
	{
		bmki(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 24uL);
		}
		return (void*)self;
	}

	/// <summary>
	/// Two-level teardown: the pointed-to object is destroyed first (56 bytes), then the 8-byte
	/// holder is freed if bit 1 is set. The holder must still be valid when its slot is read, which
	/// is why it is freed last.
	/// </summary>
	internal static unsafe void* DeleteDefaultLayoutHolder(NarrowBlock28* self, uint flags)
	{
		DestroyDefaultSpreadsheetLayoutValues(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 8uL);
		}
		return (void*)self;
	}

	internal static unsafe void* DeleteFilterValuesVectorHolder(NarrowBlock69* self, uint flags)
	{
		DestroyFilterValuesVector(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 8uL);
		}
		return (void*)self;
	}

	internal static unsafe void* DeleteLayoutValuesVectorHolder(NarrowBlock72* self, uint flags)
	{
		DestroyLayoutValuesVector(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 8uL);
		}
		return (void*)self;
	}

	internal static unsafe void* DeleteReportLayoutVectorHolder(NarrowBlock67* self, uint flags)
	{
		DestroyReportLayoutVector(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 8uL);
		}
		return (void*)self;
	}

	/// <summary>
	/// Same two-level order: DestroyUnitConversionValues empties the target, then bit 1 frees the
	/// 8-byte holder.
	/// </summary>
	internal static unsafe void* DeleteUnitConversionHolderB(NativeHandle15* self, uint flags)
	{
		DestroyUnitConversionValues(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 8uL);
		}
		return (void*)self;
	}

	/// <summary>
	/// Same order: the slot's object goes through DestroyUnitConversionSystemValues (24 bytes),
	/// then bit 1 frees the holder.
	/// </summary>
	internal static unsafe void* DeleteStringPtrHolder(NativeHandle14* self, uint flags)
	{
		DestroyUnitConversionSystemValues(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 8uL);
		}
		return (void*)self;
	}

	[SpecialName]
	internal static unsafe StdCduHolder* AssignStdCduHolder(StdCduHolder* self, StdCduHolder* other)
	{
		return self;
	}

	internal static unsafe NativeHandle14* GetStringPtrFromIterator(SizedBlock8_46* self)
	{
		return (NativeHandle14*)(*(long*)self);
	}

	/// <summary>
	/// Same slot pattern as the other Destroy* helpers, with bmkr as cleanup and a 56-byte free;
	/// the slot keeps its value.
	/// </summary>
	internal static unsafe void DestroyUnitConversionValues(NativeHandle15* self)
	{
		CUnitConversionValues* values;
		values = (CUnitConversionValues*)(*(long*)self);
		if (values != null)
		{
			bmkr(values);
			delete(values, 56uL);
		}
	}

	/// <summary>
	/// Same slot pattern, with bmkl and a 56-byte free.
	/// </summary>
	internal static unsafe void DestroyDefaultSpreadsheetLayoutValues(NarrowBlock28* self)
	{
		CDefaultSpreadsheetLayoutValues* values;
		values = (CDefaultSpreadsheetLayoutValues*)(*(long*)self);
		if (values != null)
		{
			bmkl(values);
			delete(values, 56uL);
		}
	}

	internal static unsafe void NoOpExternalReportConfigPair(NativeRecord08* self, CExternalReportDBConfigurationInfo* first, CExternalReportDBConfigurationInfo* last)
	{
	}

	/// <summary>
	/// Returns the same limit AllocateExternalReportArray checks. That limit times 24 is
	/// 18446744073709551600, which still fits in a ulong, so count * 24 cannot wrap for any count
	/// that passes.
	/// </summary>
	internal static unsafe ulong GetExternalConfigMaxSize(NativeRecord08* self)
	{
		return 768614336404564650uL;
	}

	internal static unsafe StdCdsHolder* ReturnStdCdsHolder(StdCdsHolder* self)
	{
		return self;
	}

	/// <summary>
	/// Copies the vector's first eight bytes into the iterator and returns the iterator.
	/// </summary>
	internal static unsafe SizedBlock8_46* CopyStringVectorToIterator(NativeRecord095* self, SizedBlock8_46* iterator)
	{
		*(long*)iterator = (*(long*)self);
		return iterator;
	}

	/// <summary>
	/// Stores only the element pointer; the container argument is not kept.
	/// </summary>
	internal static unsafe SizedBlock8_46* AssignStringIteratorFromPtr(SizedBlock8_46* self, NativeHandle14* pointer, _Container_base0* container)
	{
		*(long*)self = (long)pointer;
		return self;
	}

	internal static unsafe SizedBlock8_21* AssignStringIteratorPair(SizedBlock8_21* self, NativeHandle14* _Parg, _Container_base0* _Pvector)
	{
		*(long*)self = (long)_Parg;
		return self;
	}

	internal static unsafe UnitConversionValuesHolder* CastToContainerBaseHolder(LongRecord83* self)
	{
		return (UnitConversionValuesHolder*)self;
	}

	internal static unsafe void ReleaseUnitConversionValues(UnitConversionValuesHolder* self, CUnitConversionValues* _Ptr)
	{
		if (_Ptr != null)
		{
			bmkr(_Ptr);
			delete(_Ptr, 56uL);
		}
	}

	internal static unsafe DefaultLayoutValuesHolder* CastToDefaultLayoutValuesHolder(LongRecord19* self)
	{
		return (DefaultLayoutValuesHolder*)self;
	}

	internal static unsafe void ReleaseDefaultSpreadsheetLayoutValues(DefaultLayoutValuesHolder* self, CDefaultSpreadsheetLayoutValues* _Ptr)
	{
		if (_Ptr != null)
		{
			bmkl(_Ptr);
			delete(_Ptr, 56uL);
		}
	}

	internal static unsafe ExternalConfigAllocator* CastToExternalConfigAllocatorAlt(NativeRecord08* self)
	{
		return (ExternalConfigAllocator*)self;
	}

	internal static unsafe ulong GetExternalConfigMaxSizeAlt(ExternalConfigAllocator* allocator)
	{
		return 768614336404564650uL;
	}

	internal static unsafe void* DeleteUnitConversionValues(CUnitConversionValues* self, uint flags)
	{
		bmkr(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 56uL);
		}
		return (void*)self;
	}

	internal static unsafe void* DeleteDefaultSpreadsheetLayoutValues(CDefaultSpreadsheetLayoutValues* self, uint flags)
	{
		bmkl(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 56uL);
		}
		return (void*)self;
	}

	internal static unsafe ExternalConfigAllocator* CastToExternalConfigArgAlt(ExternalConfigArg* self)
	{
		return (ExternalConfigAllocator*)self;
	}

	internal static unsafe NativeHandle14* ForwardStringVector(NativeRecord095* self, NativeHandle14* value)
	{
		return azkt(self, value);
	}

	internal static unsafe void NoOpStringIteratorRange(SizedBlock8_46* _First, SizedBlock8_46* _Last)
	{
	}

	internal static unsafe LongRecord82* ZeroUnitHolderA(LongRecord82* self, _Zero_then_variadic_args_t tag)
	{
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe NativeHandle15* ReturnUnitConversionHolderBArg(NativeHandle15* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NarrowBlock67* ReturnReportLayoutVectorArg(NarrowBlock67* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NarrowBlock72* ReturnLayoutValuesVectorArg(NarrowBlock72* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NarrowBlock69* ReturnFilterValuesVectorArg(NarrowBlock69* _Arg)
	{
		return _Arg;
	}

	internal static unsafe LongRecord60* ZeroLayoutHolderB(LongRecord60* self, _Zero_then_variadic_args_t tag)
	{
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe LongRecord62* ZeroLayoutWrapperA(LongRecord62* self, _Zero_then_variadic_args_t tag)
	{
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe NarrowBlock28* ReturnDefaultLayoutHolderArg(NarrowBlock28* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Dereferences number so bmkj receives the int value, not its address.
	/// </summary>
	internal static unsafe void BuildExternalReportConfigs(ExternalConfigAllocator* allocator, CExternalReportDBConfigurationInfo* _Ptr, ATL.AtlStringBuffer* firstText, ATL.AtlStringBuffer* secondText, int* number)
	{
		bmkj(_Ptr, firstText, secondText, *number);
	}

	/// <summary>
	/// Dereferences the count and defers to AllocateExternalReportArray for the limit and size
	/// checks.
	/// </summary>
	internal static unsafe CExternalReportDBConfigurationInfo* AllocateExternalReportConfigs(ExternalConfigAllocator* _Al, ulong* _Count)
	{
		return AllocateExternalReportArray(_Al, *_Count);
	}

	internal static unsafe CExternalReportDBConfigurationInfo* GetExternalReportConfigFromIterator(CExternalReportDBConfigurationInfo** _It)
	{
		return (CExternalReportDBConfigurationInfo*)(*(long*)_It);
	}

	internal static unsafe CExternalReportDBConfigurationInfo* GetExternalReportConfigFromIteratorAlt(CExternalReportDBConfigurationInfo** _It)
	{
		return (CExternalReportDBConfigurationInfo*)(*(long*)_It);
	}

	internal static unsafe StdCduHolder* ReturnStdCduHolderArg(StdCduHolder* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeHandle14** ReturnStringPtrHolderPtrPtr(NativeHandle14** _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeHandle14* ReturnStringPtrHolderPtr(NativeHandle14* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe StdCdnHolder* ReturnStdCdnHolderArg(StdCdnHolder* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NarrowBlock28* ExchangeDefaultLayoutHolder(NarrowBlock28** _Val, void** _New_val)
	{
		long previous;
		previous = (*(long*)_Val);
		*(long*)_Val = (*(long*)_New_val);
		return (NarrowBlock28*)previous;
	}

	internal static unsafe StdCdpHolder* ReturnStdCdpHolderArg(StdCdpHolder* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NarrowBlock69* ExchangeFilterValuesVector(NarrowBlock69** _Val, void** _New_val)
	{
		long previous;
		previous = (*(long*)_Val);
		*(long*)_Val = (*(long*)_New_val);
		return (NarrowBlock69*)previous;
	}

	internal static unsafe StdCdqHolder* ReturnStdCdqHolderArg(StdCdqHolder* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NarrowBlock72* ExchangeLayoutValuesVector(NarrowBlock72** _Val, void** _New_val)
	{
		long previous;
		previous = (*(long*)_Val);
		*(long*)_Val = (*(long*)_New_val);
		return (NarrowBlock72*)previous;
	}

	internal static unsafe StdCdrHolder* ReturnStdCdrHolderArg(StdCdrHolder* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NarrowBlock67* ExchangeReportLayoutVector(NarrowBlock67** _Val, void** _New_val)
	{
		long previous;
		previous = (*(long*)_Val);
		*(long*)_Val = (*(long*)_New_val);
		return (NarrowBlock67*)previous;
	}

	internal static unsafe StdCdsHolder* ReturnStdCdsHolderArg(StdCdsHolder* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeHandle15* ExchangeUnitConversionHolderB(NativeHandle15** _Val, void** _New_val)
	{
		long previous;
		previous = (*(long*)_Val);
		*(long*)_Val = (*(long*)_New_val);
		return (NativeHandle15*)previous;
	}

	internal static unsafe PointerHolderRef* ReturnPointerHolderRef(PointerHolderRef* _Val)
	{
		return _Val;
	}

	[SpecialName]
	internal static unsafe StdCdnHolder* AssignStdCdnHolder(StdCdnHolder* self, StdCdnHolder* other)
	{
		return self;
	}

	[SpecialName]
	internal static unsafe StdCdpHolder* AssignStdCdpHolder(StdCdpHolder* self, StdCdpHolder* other)
	{
		return self;
	}

	[SpecialName]
	internal static unsafe StdCdqHolder* AssignStdCdqHolder(StdCdqHolder* self, StdCdqHolder* other)
	{
		return self;
	}

	[SpecialName]
	internal static unsafe StdCdrHolder* AssignStdCdrHolder(StdCdrHolder* self, StdCdrHolder* other)
	{
		return self;
	}

	[SpecialName]
	internal static unsafe StdCdsHolder* AssignStdCdsHolder(StdCdsHolder* self, StdCdsHolder* other)
	{
		return self;
	}

	internal static unsafe CExternalReportDBConfigurationInfo* AllocateExternalReportArray(ExternalConfigAllocator* self, ulong _Count)
	{
		ulong size;
		void* result;
		// Counts above this limit go to atcj before the multiply, keeping size within ulong range.
		if (_Count > 768614336404564650uL)
		{
			atcj();
		}
		size = _Count * 24;
		// A zero size hands back null, so callers must accept a null block for an empty request.
		if (size == 0L)
		{
			result = null;
		}
		else
		{
			// The 4096-byte threshold is inclusive: exactly 4096 bytes, or 171 records at 24 each
			// (4104 bytes), take the arju path.
			result = ((size >= 4096) ? arju(size) : @new(size));
		}
		return (CExternalReportDBConfigurationInfo*)result;
	}

	internal static unsafe StdCdnHolder* IdentityStdCdnHolder(StdCdnHolder* self)
	{
		return self;
	}

	internal static unsafe StdCdpHolder* IdentityStdCdpHolder(StdCdpHolder* self)
	{
		return self;
	}

	internal static unsafe StdCdqHolder* IdentityStdCdqHolder(StdCdqHolder* self)
	{
		return self;
	}

	internal static unsafe StdCdrHolder* IdentityStdCdrHolder(StdCdrHolder* self)
	{
		return self;
	}

	internal static unsafe NativeHandle14* ReturnStringPtrHolderAlt(NativeHandle14* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Ordering test for sorting: each argument's first eight bytes hold an address, and the string
	/// data starts 16 bytes past that address. bmgy turns it into characters, bmkk compares them,
	/// and a negative result means less. Equal strings give false both ways, so duplicates compare
	/// as equivalent.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CompareStringPtrsLess(kt.__l2.ComparerRef* self, NativeHandle14* value1, NativeHandle14* value2)
	{
		int value;
		char* ptrToStringUni;
		char* ptrToStringUni2;
		// The 16-byte offset is added to the stored address, not to value1 itself, so the slot
		// must already hold a valid object pointer.
		ptrToStringUni = bmgy((ATL.NativeStringData*)(*(long*)value1 + 16L));
		ptrToStringUni2 = bmgy((ATL.NativeStringData*)(*(long*)value2 + 16L));
		// Only the sign of bmkk's result is used; zero and positive both give false.
		value = bmkk(ptrToStringUni, ptrToStringUni2);
		return value < 0;
	}

	internal static unsafe CExternalReportDBConfigurationInfo** ReturnExternalReportConfigPtrPtrAlt(CExternalReportDBConfigurationInfo** _Arg)
	{
		return _Arg;
	}

	internal static unsafe CExternalReportDBConfigurationInfo* ReturnExternalReportConfigPtrAlt(CExternalReportDBConfigurationInfo* _Arg)
	{
		return _Arg;
	}

	internal static unsafe StdCdnHolder* ReturnStdCdnHolderAlt(StdCdnHolder* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NarrowBlock28** ReturnDefaultLayoutHolderPtrPtr(NarrowBlock28** _Arg)
	{
		return _Arg;
	}

	internal static unsafe StdCdpHolder* ReturnStdCdpHolderAlt(StdCdpHolder* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NarrowBlock69** ReturnFilterValuesVectorPtrPtr(NarrowBlock69** _Arg)
	{
		return _Arg;
	}

	internal static unsafe StdCdqHolder* ReturnStdCdqHolderAlt(StdCdqHolder* _Arg)
	{
		return _Arg;
	}
}
