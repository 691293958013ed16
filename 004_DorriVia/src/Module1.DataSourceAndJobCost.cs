/*
 * Raw-pointer helpers that read and write native structures at fixed byte offsets: data-source
 * records, validation flags, job-cost list, session and validation records, and a job-cost system
 * whose plugin lives in managed memory. Managed objects such as temporary estimate locks and
 * job-cost plugins are reached from native memory through GCHandle values stored as pointers.
 * Alloc and Set helpers create or retarget those handles, Get helpers cast the target back, and
 * the Release and Free helpers dispose or free them and zero the slot. The remaining helpers
 * manage vectors laid out as first, last and end pointers at offsets 0, 4 and 8, and hash tables
 * that grow their bucket count under a load-factor limit. Pointers are stored and compared as
 * 32-bit values throughout, so the layouts assume 4-byte pointers.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using DorriVia;
using DorriVia.Data;
using DorriVia.Data.SqlClient;
using DorriVia.Extensions;
using Sage.Utility;

internal partial class Module1
{
	/// <summary>
	/// Copies each field of other into p at the same offset. The ints at 4, 36, 44 and 48 and the
	/// byte at 52 are plain copies, the fields at 8, 12 and 40 go through jtl, and the CGuid at 16
	/// goes through jtk. When p and other are the same address nothing is copied and p comes back
	/// unchanged.
	/// </summary>
	internal static unsafe CDataSourceInfo* CDataSourceInfo_Assign(CDataSourceInfo* p, CDataSourceInfo* other)
	{
		bool flag = p != other;
		if (flag)
		{
			*(int*)((byte*)p + 4) = *(int*)((byte*)other + 4);
			jtl((ATL.aw*)((byte*)p + 8), (ATL.aw*)((byte*)other + 8));
			jtl((ATL.aw*)((byte*)p + 12), (ATL.aw*)((byte*)other + 12));
			jtk((CGuid*)((byte*)p + 16), (CGuid*)((byte*)other + 16));
			*(int*)((byte*)p + 36) = *(int*)((byte*)other + 36);
			jtl((ATL.aw*)((byte*)p + 40), (ATL.aw*)((byte*)other + 40));
			*(int*)((byte*)p + 44) = *(int*)((byte*)other + 44);
			*(int*)((byte*)p + 48) = *(int*)((byte*)other + 48);
			*((byte*)p + 52) = *((byte*)other + 52);
		}
		return p;
	}

	/// <summary>
	/// Equality is decided by ConnectionInfo.Equals on the values gyv builds from each record, not
	/// by comparing the raw fields byte for byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CDataSourceInfo_Equals(CDataSourceInfo* p, CDataSourceInfo* other)
	{
		ConnectionInfo left = gyv(p);
		ConnectionInfo right = gyv(other);
		return left.Equals(right);
	}

	/// <summary>
	/// Resets the record to its empty state. The int at 4 becomes -1 rather than 0, and the fields
	/// at 8, 12 and 40 go through jwy while the CGuid goes through jyf. The int at 36 becomes 0,
	/// the ints at 44 and 48 take SqlConnectionString's default connection and command timeouts,
	/// and the byte at 52 becomes 1.
	/// </summary>
	internal unsafe static void CDataSourceInfo_Clear(CDataSourceInfo* p)
	{
		*(int*)((byte*)p + 4) = -1;
		jwy((ATL.ti*)((byte*)p + 8));
		jwy((ATL.ti*)((byte*)p + 12));
		jyf((CGuid*)((byte*)p + 16));
		*(int*)((byte*)p + 36) = 0;
		jwy((ATL.ti*)((byte*)p + 40));
		*(int*)((byte*)p + 44) = SqlConnectionString.SettingsDefaultConnectionTimeout;
		*(int*)((byte*)p + 48) = SqlConnectionString.SettingsDefaultCommandTimeout;
		*((byte*)p + 52) = 1;
	}

	internal unsafe static void CDataSourceInfo_SetConnectionString(CDataSourceInfo* p, ATL.aw* connectionString)
	{
		// The native text is copied into a managed string up to its terminating null, parsed as a
		// SqlConnectionString, and gyw then writes the parsed settings into p.
		SqlConnectionString connectionString2 = new SqlConnectionString(new string(jty((ATL.ti*)connectionString)));
		gyw(connectionString2, p);
	}

	/// <summary>
	/// The record counts as valid only when jtw returns false for both the field at 8 and the field
	/// at 12. The second field is not checked once the first fails.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CDataSourceInfo_IsValid(CDataSourceInfo* p)
	{
		bool result;
		if (!jtw((ATL.ti*)((byte*)p + 8)))
		{
			result = !jtw((ATL.ti*)((byte*)p + 12));
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Empties every SqlClient connection pool in the process. Idle pooled connections are closed,
	/// and connections in use are discarded when they are returned instead of being reused.
	/// </summary>
	internal static void ClearAllConnectionPools()
	{
		SqlConnection.ClearAllPools();
	}

	/// <summary>
	/// Runs jto on the field at offset 0, the only teardown done for this record.
	/// </summary>
	internal unsafe static void CDBValidationInfo_Destruct(CDBValidationInfo* p)
	{
		jto((ATL.aw*)p);
	}

	/// <summary>
	/// Reports true only when all seven flag bytes at offsets 4 through 10 are nonzero. A single
	/// zero byte makes the status false, and bytes 0 to 3 are never looked at.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool GetValidationStatus(CDBValidationInfo* info)
	{
		bool result;
		byte* flags = (byte*)info;
		if (flags[4] != 0 && flags[5] != 0 && flags[6] != 0 && flags[7] != 0 && flags[8] != 0 && flags[9] != 0 && flags[10] != 0)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Returns false both when the estimate is absent and when the conversion or query throws an
	/// exception that ExceptionHelper.IsCatchableExceptionType accepts. Any other exception is
	/// rethrown by the bare throw, which keeps its original stack.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CDataSourceInfo_EstimateExists(CDataSourceInfo* Info)
	{
		try
		{
			EstimateConnectionInfo estimateConnectionInfo = SdkConnectionHelper.ConvertToEstimateConnectionInfo(Info);
			bool estimateExists = new EstimateDBService(estimateConnectionInfo.DBConnectionInfo).EstimateExists(estimateConnectionInfo.Name);
			return estimateExists;
		}
		catch (Exception ex)
		{
			bool flag = !ExceptionHelper.IsCatchableExceptionType(ex);
			if (flag)
			{
				throw;
			}
		}
		return false;
	}

	/// <summary>
	/// Stores the estimateLock pointer as the record's single 4-byte field, which Release later
	/// reads back.
	/// </summary>
	internal unsafe static CEstimateTemporaryLock* CEstimateTemporaryLock_Construct(CEstimateTemporaryLock* p, void* estimateLock)
	{
		*(void**)p = estimateLock;
		return p;
	}

	/// <summary>
	/// The stored pointer addresses a slot holding a GCHandle, and GetEstimateTemporaryLock turns
	/// that slot into the managed lock, which is disposed if present. Zeroing the field afterwards
	/// makes a second Release do nothing. DeleteEstimateTemporaryLock calls this before deleting
	/// the record.
	/// </summary>
	internal unsafe static void CEstimateTemporaryLock_Release(CEstimateTemporaryLock* p)
	{
		// The pointer is read as a 32-bit value, matching the 4-byte record.
		uint num = (uint)(*(void**)p);
		bool flag = num != 0U;
		if (flag)
		{
			EstimateTemporaryLock estimateTemporaryLock = GetEstimateTemporaryLock((aij*)num);
			bool flag2 = estimateTemporaryLock != null;
			if (flag2)
			{
				estimateTemporaryLock.Dispose();
			}
			*(void**)p = (void*)0;
		}
	}

	/// <summary>
	/// The slot must hold a handle value set by SetEstimateTemporaryLock. A zero value makes the
	/// conversion to GCHandle throw InvalidOperationException.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static EstimateTemporaryLock GetEstimateTemporaryLock(aij* p)
	{
		IntPtr intPtr = new IntPtr(*(void**)p);
		GCHandle gchandle = (GCHandle)intPtr;
		return (EstimateTemporaryLock)gchandle.Target;
	}

	/// <summary>
	/// Allocates a new normal GCHandle for t, which keeps t reachable by the garbage collector
	/// until the handle is freed, and stores the handle value in the slot. Whatever the slot held
	/// before is overwritten.
	/// </summary>
	internal unsafe static aij* SetEstimateTemporaryLock(aij* p, EstimateTemporaryLock t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(void**)p = intPtr.ToPointer();
		return p;
	}

	/// <summary>
	/// The slot holds a pointer to a heap-allocated CEstimateTemporaryLock, read as a 32-bit int.
	/// When it is nonzero, the lock is released first so the managed lock is disposed, and then the
	/// 4-byte record is deleted. A zero slot does nothing, and the slot itself is not cleared.
	/// </summary>
	internal unsafe static void DeleteEstimateTemporaryLock(std.aii* p)
	{
		int num = *(int*)p;
		bool flag = num != 0;
		if (flag)
		{
			CEstimateTemporaryLock* pObject = (CEstimateTemporaryLock*)num;
			CEstimateTemporaryLock_Release(pObject);
			delete(pObject, 4U);
		}
	}

	/// <summary>
	/// The int at 0 is the status that CDBActivation_GetStatus returns, and offset 4 holds a field
	/// handled by jtn, jtl and jto. Construction starts the status at 0.
	/// </summary>
	internal unsafe static CDBActivation* CDBActivation_Construct(CDBActivation* p)
	{
		*(int*)p = 0;
		jtn((ATL.aw*)((byte*)p + 4));
		return p;
	}

	/// <summary>
	/// Only the field at 4 needs teardown; the status int has none.
	/// </summary>
	internal unsafe static void CDBActivation_Destruct(CDBActivation* p)
	{
		jto((ATL.aw*)((byte*)p + 4));
	}

	/// <summary>
	/// Copies the status and builds the field at 4 from other's with jtn.
	/// CDBActivation_CopyConstruct below does exactly the same.
	/// </summary>
	[SpecialName]
	internal unsafe static CDBActivation* CDBActivation_Construct(CDBActivation* p, CDBActivation* other)
	{
		*(int*)p = *(int*)other;
		jtn((ATL.aw*)((byte*)p + 4), (ATL.aw*)((byte*)other + 4));
		return p;
	}

	internal unsafe static CDBActivation* CDBActivation_CopyConstruct(CDBActivation* p, CDBActivation* other)
	{
		*(int*)p = *(int*)other;
		jtn((ATL.aw*)((byte*)p + 4), (ATL.aw*)((byte*)other + 4));
		return p;
	}

	/// <summary>
	/// Assignment differs from copy construction only in using jtl on the already-built field at 4
	/// instead of jtn. CDBActivation_AssignFrom is identical to this method.
	/// </summary>
	internal unsafe static CDBActivation* CDBActivation_Assign(CDBActivation* p, CDBActivation* other)
	{
		*(int*)p = *(int*)other;
		jtl((ATL.aw*)((byte*)p + 4), (ATL.aw*)((byte*)other + 4));
		return p;
	}

	internal unsafe static CDBActivation* CDBActivation_AssignFrom(CDBActivation* p, CDBActivation* other)
	{
		*(int*)p = *(int*)other;
		jtl((ATL.aw*)((byte*)p + 4), (ATL.aw*)((byte*)other + 4));
		return p;
	}

	internal unsafe static int CDBActivation_GetStatus(CDBActivation* p)
	{
		return *(int*)p;
	}

	/// <summary>
	/// Keeps the Info pointer itself, not a copy of the record. The CDataSourceInfo must therefore
	/// stay alive and in place for as long as the proxy is used.
	/// </summary>
	internal unsafe static CItemAttachmentProxy* CItemAttachmentProxy_Construct(CItemAttachmentProxy* p, CDataSourceInfo* Info)
	{
		*(void**)p = Info;
		return p;
	}

	/// <summary>
	/// Picks the service from the runtime type of the converted connection info: an
	/// EstimateConnectionInfo gets an EstimateItemService, and anything else is cast to
	/// StandardDBConnectionInfo. That explicit cast throws InvalidCastException for any other type.
	/// A null passes the cast and is caught only by the Debug.Assert in debug builds.
	/// </summary>
	internal unsafe static ItemService CreateItemService(CDataSourceInfo* Info)
	{
		ConnectionInfo connectionInfo = SdkConnectionHelper.ConvertToConnectionInfo(Info);
		EstimateConnectionInfo estimateConnectionInfo = connectionInfo as EstimateConnectionInfo;
		ItemService result;
		if (estimateConnectionInfo != null)
		{
			result = new EstimateItemService(estimateConnectionInfo);
		}
		else
		{
			StandardDBConnectionInfo standardDBConnectionInfo = (StandardDBConnectionInfo)connectionInfo;
			Debug.Assert(standardDBConnectionInfo != null);
			result = new StandardDBItemService(standardDBConnectionInfo);
		}
		return result;
	}

	/// <summary>
	/// Teardown is delegated to eba, with the record viewed as a CDotNetException.
	/// </summary>
	internal unsafe static void CJobCostInterfaceException_Destruct(CJobCostInterfaceException* p)
	{
		eba((CDotNetException*)p);
	}

	internal unsafe static CRuntimeClass* CJobCostInterfaceException_GetRuntimeClass()
	{
		return ebi();
	}

	/// <summary>
	/// Copies the id field at 8 (written by SetId) before the description field at 4 (written by
	/// SetDescription). The copy is skipped when p and ListData are the same address.
	/// </summary>
	internal unsafe static CJobCostListData* CJobCostListData_Assign(CJobCostListData* p, CJobCostListData* ListData)
	{
		bool flag = p != ListData;
		if (flag)
		{
			jtl((ATL.aw*)((byte*)p + 8), (ATL.aw*)((byte*)ListData + 8));
			jtl((ATL.aw*)((byte*)p + 4), (ATL.aw*)((byte*)ListData + 4));
		}
		return p;
	}

	/// <summary>
	/// Hands the source to hba with p as the target; nothing else here touches p's fields.
	/// </summary>
	internal unsafe static CJobCostListData* CJobCostListData_Assign(CJobCostListData* p, ATL.aw* sListData)
	{
		hba(sListData, p);
		return p;
	}

	internal unsafe static void CJobCostListData_Clear(CJobCostListData* p)
	{
		jwy((ATL.ti*)((byte*)p + 8));
		jwy((ATL.ti*)((byte*)p + 4));
	}

	internal unsafe static void CJobCostListData_SetDescription(CJobCostListData* p, ATL.aw* sDescription)
	{
		jtl((ATL.aw*)((byte*)p + 4), sDescription);
	}

	internal unsafe static void CJobCostListData_SetId(CJobCostListData* p, ATL.aw* sId)
	{
		jtl((ATL.aw*)((byte*)p + 8), sId);
	}

	/// <summary>
	/// Same as the list-data assignment, plus the field at 12 that SetUnitDescription writes.
	/// </summary>
	internal unsafe static CCostCodeListData* CCostCodeListData_Assign(CCostCodeListData* p, CCostCodeListData* ListData)
	{
		bool flag = p != ListData;
		if (flag)
		{
			jtl((ATL.aw*)((byte*)p + 8), (ATL.aw*)((byte*)ListData + 8));
			jtl((ATL.aw*)((byte*)p + 4), (ATL.aw*)((byte*)ListData + 4));
			jtl((ATL.aw*)((byte*)p + 12), (ATL.aw*)((byte*)ListData + 12));
		}
		return p;
	}

	/// <summary>
	/// Goes through the same hba call as the CJobCostListData overload by viewing p as that type.
	/// It returns p typed as CJobCostListData.
	/// </summary>
	internal unsafe static CJobCostListData* CCostCodeListData_Assign(CCostCodeListData* p, ATL.aw* sListData)
	{
		hba(sListData, (CJobCostListData*)p);
		return (CJobCostListData*)p;
	}

	/// <summary>
	/// Resets all three fields, including the unit-description field at 12 that the list-data Clear
	/// does not know about.
	/// </summary>
	internal unsafe static void CCostCodeListData_Clear(CCostCodeListData* p)
	{
		jwy((ATL.ti*)((byte*)p + 8));
		jwy((ATL.ti*)((byte*)p + 4));
		jwy((ATL.ti*)((byte*)p + 12));
	}

	internal unsafe static void CCostCodeListData_SetUnitDescription(CCostCodeListData* p, ATL.aw* sUnitDescription)
	{
		jtl((ATL.aw*)((byte*)p + 12), sUnitDescription);
	}

	/// <summary>
	/// The CJobCostSystem helpers use this layout: a GCHandle slot for the plugin at 4, a
	/// CJobCostSession at 8, cached maximum category, cost-code and job field sizes at 20, 24 and
	/// 28, and a disabled byte at 32. Instead of allocating a handle, this method retargets p's
	/// existing handle at other's plugin. Both records then share one plugin object while each
	/// keeps its own handle, so p must already hold an allocated handle.
	/// </summary>
	internal unsafe static CJobCostSystem* CJobCostSystem_Assign(CJobCostSystem* p, CJobCostSystem* other)
	{
		EstimatingJobCostPlugin jobCostPlugin = GetJobCostPlugin((aim*)((byte*)other + 4));
		IntPtr intPtr = new IntPtr(*(void**)((byte*)p + 4));
		GCHandle gchandle = (GCHandle)intPtr;
		gchandle.Target = jobCostPlugin;
		// The session copy repeats CJobCostSession_Assign inline, including its self-assignment
		// check.
		CJobCostSession* source = (CJobCostSession*)((byte*)other + 8);
		CJobCostSession* target = (CJobCostSession*)((byte*)p + 8);
		bool flag = target != source;
		if (flag)
		{
			jtl((ATL.aw*)target, (ATL.aw*)source);
			jtl((ATL.aw*)((byte*)target + 4), (ATL.aw*)((byte*)source + 4));
			*((byte*)target + 8) = *((byte*)source + 8);
		}
		*(int*)((byte*)p + 20) = *(int*)((byte*)other + 20);
		*(int*)((byte*)p + 24) = *(int*)((byte*)other + 24);
		*(int*)((byte*)p + 28) = *(int*)((byte*)other + 28);
		*((byte*)p + 32) = *((byte*)other + 32);
		return p;
	}

	internal unsafe static void IJobCostSystem_Destruct(IJobCostSystem* p)
	{
	}

	/// <summary>
	/// A session holds two fields at 0 and 4, handled by jtl, jwy, jtw and jtx, and a flag byte at
	/// 8 that GetFlag reads.
	/// </summary>
	internal unsafe static CJobCostSession* CJobCostSession_Assign(CJobCostSession* p, CJobCostSession* Session)
	{
		bool flag = p != Session;
		if (flag)
		{
			jtl((ATL.aw*)p, (ATL.aw*)Session);
			jtl((ATL.aw*)((byte*)p + 4), (ATL.aw*)((byte*)Session + 4));
			*((byte*)p + 8) = *((byte*)Session + 8);
		}
		return p;
	}

	/// <summary>
	/// Two sessions are equal when jtx returns 0 for both field pairs. The flag byte at 8 is not
	/// compared, so sessions that differ only in the flag count as equal.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CJobCostSession_Equals(CJobCostSession* p, CJobCostSession* Session)
	{
		bool flag = jtx((ATL.aw*)p, jty((ATL.ti*)Session)) == 0;
		bool result;
		if (flag)
		{
			result = (jtx((ATL.aw*)((byte*)p + 4), jty((ATL.ti*)((byte*)Session + 4))) == 0);
		}
		else
		{
			result = false;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CJobCostSession_NotEquals(CJobCostSession* p, CJobCostSession* Session)
	{
		return !CJobCostSession_Equals(p, Session);
	}

	/// <summary>
	/// True only when jtw returns true for both fields; the flag byte plays no part.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CJobCostSession_IsEmpty(CJobCostSession* p)
	{
		bool result;
		if (jtw((ATL.ti*)p))
		{
			result = jtw((ATL.ti*)((byte*)p + 4));
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Also clears the flag byte, which Equals and IsEmpty both ignore.
	/// </summary>
	internal unsafe static void CJobCostSession_Clear(CJobCostSession* p)
	{
		jwy((ATL.ti*)p);
		jwy((ATL.ti*)((byte*)p + 4));
		*((byte*)p + 8) = 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CJobCostSession_GetFlag(CJobCostSession* p)
	{
		return *((byte*)p + 8) != 0;
	}

	/// <summary>
	/// Frees the handle stored in the slot and zeroes the slot. A zero slot makes the conversion to
	/// GCHandle throw InvalidOperationException, so each handle from AllocJobCostPluginHandle or
	/// CopyJobCostPluginHandle should be freed exactly once.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeJobCostPluginHandle(aim* p)
	{
		IntPtr intPtr = new IntPtr(*(void**)p);
		GCHandle gchandle = (GCHandle)intPtr;
		gchandle.Free();
		*(void**)p = (void*)0;
	}

	/// <summary>
	/// Allocates a fresh handle to the same plugin object instead of copying the handle value. Each
	/// slot can then be freed on its own without freeing the other's handle. Whatever p held before
	/// is overwritten.
	/// </summary>
	[SpecialName]
	internal unsafe static aim* CopyJobCostPluginHandle(aim* p, aim* other)
	{
		IntPtr intPtr = new IntPtr(*(void**)other);
		GCHandle gchandle = (GCHandle)intPtr;
		IntPtr intPtr2 = (IntPtr)GCHandle.Alloc(gchandle.Target);
		*(void**)p = intPtr2.ToPointer();
		return p;
	}

	/// <summary>
	/// Same lookup as GetJobCostPluginInstance. IsDefined and the queries like it use this one for
	/// the null test.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static EstimatingJobCostPlugin GetJobCostPlugin(aim* p)
	{
		IntPtr intPtr = new IntPtr(*(void**)p);
		GCHandle gchandle = (GCHandle)intPtr;
		return (EstimatingJobCostPlugin)gchandle.Target;
	}

	/// <summary>
	/// Copies the plugin's three maximum field sizes into the cache at 20, 24 and 28. When
	/// IsDefined is false (disabled, no plugin, or the plugin reports undefined), all three are set
	/// to zero instead. The GetMax getters only read this cache, so they return 0 or stale values
	/// until this method runs.
	/// </summary>
	internal unsafe static void CJobCostSystem_RefreshFieldSizes(CJobCostSystem* p)
	{
		bool flag = CJobCostSystem_IsDefined(p);
		if (flag)
		{
			aim* plugin = (aim*)((byte*)p + 4);
			*(int*)((byte*)p + 20) = GetJobCostPluginInstance(plugin).MaxCategoryFieldSize;
			*(int*)((byte*)p + 24) = GetJobCostPluginInstance(plugin).MaxCostCodeFieldSize;
			*(int*)((byte*)p + 28) = GetJobCostPluginInstance(plugin).MaxJobFieldSize;
		}
		else
		{
			*(int*)((byte*)p + 20) = 0;
			*(int*)((byte*)p + 24) = 0;
			*(int*)((byte*)p + 28) = 0;
		}
	}

	/// <summary>
	/// Calls the plugin directly, without the disabled and null checks that the Is* queries make,
	/// so the handle must currently target a plugin.
	/// </summary>
	internal unsafe static void CJobCostSystem_Refresh(CJobCostSystem* p)
	{
		GetJobCostPluginInstance((aim*)((byte*)p + 4)).Refresh();
	}

	/// <summary>
	/// Returns false when the disabled byte at 32 is set or the handle targets no plugin; otherwise
	/// it returns the plugin's IsJobCostSystemDefined. IsConfigured and IsAdvanced below follow the
	/// same pattern.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CJobCostSystem_IsDefined(CJobCostSystem* p)
	{
		bool flag = *((byte*)p + 32) == 0;
		bool result;
		if (flag)
		{
			aim* plugin = (aim*)((byte*)p + 4);
			bool flag2 = GetJobCostPlugin(plugin) != null;
			if (flag2)
			{
				result = GetJobCostPluginInstance(plugin).IsJobCostSystemDefined;
			}
			else
			{
				result = false;
			}
		}
		else
		{
			result = false;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CJobCostSystem_IsConfigured(CJobCostSystem* p)
	{
		bool flag = *((byte*)p + 32) == 0;
		bool result;
		if (flag)
		{
			aim* plugin = (aim*)((byte*)p + 4);
			bool flag2 = GetJobCostPlugin(plugin) != null;
			if (flag2)
			{
				result = GetJobCostPluginInstance(plugin).IsJobCostSystemConfigured;
			}
			else
			{
				result = false;
			}
		}
		else
		{
			result = false;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CJobCostSystem_IsAdvanced(CJobCostSystem* p)
	{
		bool flag = *((byte*)p + 32) == 0;
		bool result;
		if (flag)
		{
			aim* plugin = (aim*)((byte*)p + 4);
			bool flag2 = GetJobCostPlugin(plugin) != null;
			if (flag2)
			{
				result = GetJobCostPluginInstance(plugin).IsAdvancedJobCostSystem;
			}
			else
			{
				result = false;
			}
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Returns the value cached by the last RefreshFieldSizes call, not a live plugin query; the
	/// other two GetMax getters work the same way.
	/// </summary>
	internal unsafe static int CJobCostSystem_GetMaxCategoryFieldSize(CJobCostSystem* p)
	{
		return *(int*)((byte*)p + 20);
	}

	internal unsafe static int CJobCostSystem_GetMaxCostCodeFieldSize(CJobCostSystem* p)
	{
		return *(int*)((byte*)p + 24);
	}

	internal unsafe static int CJobCostSystem_GetMaxJobFieldSize(CJobCostSystem* p)
	{
		return *(int*)((byte*)p + 28);
	}

	/// <summary>
	/// The vector holds first at 0, last at 4 and end of capacity at 8, each a 32-bit pointer. When
	/// last differs from end there is spare room, and hcw handles the append. Otherwise hdm is
	/// called with last as the insertion position.
	/// </summary>
	internal unsafe static std.abm* ExceptionDataVector_EmplaceBack(std.aaf* p, std.abm* value)
	{
		uint last = (uint)(*(int*)((byte*)p + 4));
		bool hasUnusedCapacity = *(int*)((byte*)p + 8) != (int)last;
		if (hasUnusedCapacity)
		{
			return hcw(p, value);
		}
		return hdm(p, (int)last, value);
	}

	/// <summary>
	/// Copies the session into the embedded record at 8 rather than keeping the pointer, so the
	/// caller's session may go away afterwards.
	/// </summary>
	internal unsafe static void CJobCostSystem_SetSession(CJobCostSystem* p, CJobCostSession* Session)
	{
		CJobCostSession_Assign((CJobCostSession*)((byte*)p + 8), Session);
	}

	/// <summary>
	/// Once the byte is set, every Is* query returns false and SupportsCostCodeList returns true.
	/// Among these helpers, only CJobCostSystem_Assign can change the byte back, by copying another
	/// record's value.
	/// </summary>
	internal unsafe static void CJobCostSystem_SetDisabled(CJobCostSystem* p)
	{
		*((byte*)p + 32) = 1;
	}

	/// <summary>
	/// Unlike the Is* queries, this returns true when the system is disabled or has no plugin; only
	/// a live plugin can answer false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CJobCostSystem_SupportsCostCodeList(CJobCostSystem* p)
	{
		bool flag = *((byte*)p + 32) == 0;
		bool result;
		if (flag)
		{
			aim* plugin = (aim*)((byte*)p + 4);
			bool flag2 = GetJobCostPlugin(plugin) != null;
			if (flag2)
			{
				result = GetJobCostPluginInstance(plugin).SupportCostCodeList;
			}
			else
			{
				result = true;
			}
		}
		else
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// The target is null while a handle from AllocJobCostPluginHandle has not yet been given a
	/// plugin.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static EstimatingJobCostPlugin GetJobCostPluginInstance(aim* p)
	{
		IntPtr intPtr = new IntPtr(*(void**)p);
		GCHandle gchandle = (GCHandle)intPtr;
		return (EstimatingJobCostPlugin)gchandle.Target;
	}

	/// <summary>
	/// Retargets the existing handle in place, so the slot must already hold an allocated handle.
	/// No new handle is made and none is freed.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static aim* SetJobCostPlugin(aim* p, EstimatingJobCostPlugin t)
	{
		IntPtr intPtr = new IntPtr(*(void**)p);
		GCHandle gchandle = (GCHandle)intPtr;
		gchandle.Target = t;
		return p;
	}

	/// <summary>
	/// Allocates a handle with a null target so that later Set or Assign calls can retarget it.
	/// Until then GetJobCostPlugin returns null, which the Is* queries treat as having no plugin.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static aim* AllocJobCostPluginHandle(aim* p)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(void**)p = intPtr.ToPointer();
		return p;
	}

	/// <summary>
	/// Destroys each 4-byte element from first up to last, then moves last back to first. The
	/// buffer and the end pointer are kept, so capacity does not change. An already empty vector
	/// skips the loop.
	/// </summary>
	internal unsafe static void ExceptionDataVector_Clear(std.aaf* p)
	{
		int last = *(int*)((byte*)p + 4);
		std.abm* ptr = (std.abm*)(*(int*)p);
		bool flag = (int)ptr != last;
		if (flag)
		{
			do
			{
				ExceptionDataPtr_Destruct(ptr);
				ptr = (std.abm*)((byte*)ptr + 4);
			}
			while ((int)ptr != last);
		}
		*(int*)((byte*)p + 4) = *(int*)p;
	}

	/// <summary>
	/// A null element needs no work; a nonzero one is passed to eyd with 1. The slot keeps its old
	/// value afterwards.
	/// </summary>
	internal unsafe static void ExceptionDataPtr_Destruct(std.abm* p)
	{
		uint num = *(uint*)p;
		bool flag = num != 0U;
		if (flag)
		{
			eyd((void*)num, 1U);
		}
	}

	/// <summary>
	/// Walks the half-open range [_First, _Last) in 4-byte steps; p itself is neither used nor
	/// modified.
	/// </summary>
	internal unsafe static void ExceptionDataVector_Destroy(std.aaf* p, std.abm* _First, std.abm* _Last)
	{
		std.abm* ptr = _First;
		bool flag = _First != _Last;
		if (flag)
		{
			do
			{
				ExceptionDataPtr_Destruct(ptr);
				ptr = (std.abm*)((byte*)ptr + 4);
			}
			while (ptr != _Last);
		}
	}

	/// <summary>
	/// Capacity in elements is (end - first) / 4. The result is the larger of capacity * 1.5 and
	/// _Newsize, except that exactly _Newsize is returned when growing by half would pass the
	/// 1073741823 maximum. For example, capacity 10 grows to 15, so a request for 12 gets 15 but a
	/// request for 20 gets 20. Capacity 0 always gets _Newsize.
	/// </summary>
	internal unsafe static uint ExceptionDataVector_CalculateGrowth(std.aaf* p, uint _Newsize)
	{
		uint num = (uint)(*(int*)((byte*)p + 8) - *(int*)p >> 2);
		// The test is written as num > max - num/2 so that it cannot overflow the way computing
		// num + num/2 directly could.
		bool flag = num > 1073741823U - (num >> 1);
		uint result;
		if (flag)
		{
			result = _Newsize;
		}
		else
		{
			uint num2 = num + (num >> 1);
			bool flag2 = num2 < _Newsize;
			if (flag2)
			{
				result = _Newsize;
			}
			else
			{
				result = num2;
			}
		}
		return result;
	}

	/// <summary>
	/// Elements are 4 bytes each. Counts above 1073741823 would wrap the byte count (1073741824 * 4
	/// is 2^32, which becomes 0), so _Count is tested first and that case goes to dlm with
	/// uint.MaxValue. Otherwise 4096 bytes or more go to dlm, smaller nonzero sizes go to new, and
	/// zero yields null. For example, 1024 elements are 4096 bytes and take the dlm path, while 3
	/// elements are 12 bytes and use new.
	/// </summary>
	internal unsafe static std.abm* Allocator_Allocate(std.aiq* p, uint _Count)
	{
		uint num = _Count << 2;
		void* memory;
		if (_Count > 1073741823U)
		{
			memory = dlm(uint.MaxValue);
		}
		else if (num >= 4096U)
		{
			memory = dlm(num);
		}
		else if (num != 0U)
		{
			memory = @new(num);
		}
		else
		{
			memory = null;
		}
		return (std.abm*)memory;
	}

	/// <summary>
	/// Destroys the elements between the range's first pointer at 0 and last pointer at 4, without
	/// resetting either pointer.
	/// </summary>
	internal unsafe static void ExceptionDataRange_Destroy(std.air* p)
	{
		std.abm* last = (std.abm*)(*(int*)((byte*)p + 4));
		std.abm* ptr = (std.abm*)(*(int*)p);
		bool flag = ptr != last;
		if (flag)
		{
			do
			{
				ExceptionDataPtr_Destruct(ptr);
				ptr = (std.abm*)((byte*)ptr + 4);
			}
			while (ptr != last);
		}
	}

	internal static void TerminateJobCostExtensions()
	{
		JobCostExtensionLoader.Terminate();
	}

	/// <summary>
	/// The formatted code is at 0, the message at 4 and the validation state int at 8. The copy is
	/// skipped when p and Info are the same address.
	/// </summary>
	internal unsafe static CJobCostValidationInfo* CJobCostValidationInfo_Assign(CJobCostValidationInfo* p, CJobCostValidationInfo* Info)
	{
		bool flag = p != Info;
		if (flag)
		{
			jtl((ATL.aw*)p, (ATL.aw*)Info);
			*(int*)((byte*)p + 8) = *(int*)((byte*)Info + 8);
			jtl((ATL.aw*)((byte*)p + 4), (ATL.aw*)((byte*)Info + 4));
		}
		return p;
	}

	/// <summary>
	/// Resets both text fields and stores 0 as the state.
	/// </summary>
	internal unsafe static void CJobCostValidationInfo_Clear(CJobCostValidationInfo* p)
	{
		jwy((ATL.ti*)p);
		*(int*)((byte*)p + 8) = 0;
		jwy((ATL.ti*)((byte*)p + 4));
	}

	internal unsafe static void CJobCostValidationInfo_SetFormattedCode(CJobCostValidationInfo* p, ATL.aw* sFormattedCode)
	{
		jtl((ATL.aw*)p, sFormattedCode);
	}

	/// <summary>
	/// The int at 8 is cast to eValidationState without a range check, so any stored number comes
	/// back unchanged.
	/// </summary>
	internal unsafe static eValidationState CJobCostValidationInfo_GetState(CJobCostValidationInfo* p)
	{
		return (eValidationState)(*(int*)((byte*)p + 8));
	}

	internal unsafe static void CJobCostValidationInfo_SetState(CJobCostValidationInfo* p, eValidationState State)
	{
		*(int*)((byte*)p + 8) = (int)State;
	}

	internal unsafe static void CJobCostValidationInfo_SetMessage(CJobCostValidationInfo* p, ATL.aw* sMessage)
	{
		jtl((ATL.aw*)((byte*)p + 4), sMessage);
	}

	/// <summary>
	/// The table keeps its maximum load factor as a float at 0, the element count at 8 and the
	/// bucket count at 28. When count / buckets exceeds the maximum, buckets grow eightfold below
	/// 512, double below 536870911, and stay the same otherwise. hfi then receives the new count,
	/// and hfh runs after it. For example, 8 buckets with limit 1.0 and 9 elements gives 1.125, so
	/// the buckets become 64; at 512 buckets they become 1024.
	/// </summary>
	internal unsafe static void HashTable_CheckGrow(std.ajc* p)
	{
		float num = *(float*)p;
		uint num2 = (uint)(*(int*)((byte*)p + 28));
		bool flag = num < (float)(uint)(*(int*)((byte*)p + 8)) / (float)num2;
		if (flag)
		{
			uint num3 = num2;
			bool flag2 = num3 < 512U;
			if (flag2)
			{
				num3 <<= 3;
			}
			else
			{
				bool flag3 = num3 < 536870911U;
				if (flag3)
				{
					num3 <<= 1;
				}
			}
			hfi(p, num3);
			hfh(p);
		}
	}

	/// <summary>
	/// Same growth rule as the overload above, using hfm and hfl for this table type.
	/// </summary>
	internal unsafe static void HashTable_CheckGrow(std.abl* p)
	{
		float num = *(float*)p;
		uint num2 = (uint)(*(int*)((byte*)p + 28));
		bool flag = num < (float)(uint)(*(int*)((byte*)p + 8)) / (float)num2;
		if (flag)
		{
			uint num3 = num2;
			bool flag2 = num3 < 512U;
			if (flag2)
			{
				num3 <<= 3;
			}
			else
			{
				bool flag3 = num3 < 536870911U;
				if (flag3)
				{
					num3 <<= 1;
				}
			}
			hfm(p, num3);
			hfl(p);
		}
	}

	/// <summary>
	/// 1073741823 is 2^32 / 4 - 1, the largest count of 4-byte elements whose byte size stays below
	/// 2^32.
	/// </summary>
	internal unsafe static uint Vector_MaxSize(std.ajg* p)
	{
		return 1073741823U;
	}

	internal unsafe static uint Vector_MaxSize(std.aci* p)
	{
		return 1073741823U;
	}

	/// <summary>
	/// Acts only when the request exceeds the current capacity of (end - first) / 4, so it never
	/// shrinks. A request above the maximum calls hfu first, and hfw then receives the new
	/// capacity.
	/// </summary>
	internal unsafe static void Vector_Reserve(std.ajg* p, uint _Newcapacity)
	{
		bool flag = _Newcapacity > (uint)(*(int*)((byte*)p + 8) - *(int*)p >> 2);
		if (flag)
		{
			bool flag2 = _Newcapacity > 1073741823U;
			if (flag2)
			{
				hfu();
			}
			hfw(p, _Newcapacity);
		}
	}

	/// <summary>
	/// Nodes are 16 bytes; the field at 8 goes to jto before the node is deleted.
	/// </summary>
	internal unsafe static void HashNode_Free(std.ajl* p, std.aje* _Pnode)
	{
		jto((ATL.aw*)((byte*)_Pnode + 8));
		delete(_Pnode, 16U);
	}

	/// <summary>
	/// Same rule as the other Reserve, using hfz and hgb.
	/// </summary>
	internal unsafe static void Vector_Reserve(std.aci* p, uint _Newcapacity)
	{
		bool flag = _Newcapacity > (uint)(*(int*)((byte*)p + 8) - *(int*)p >> 2);
		if (flag)
		{
			bool flag2 = _Newcapacity > 1073741823U;
			if (flag2)
			{
				hfz();
			}
			hgb(p, _Newcapacity);
		}
	}

	/// <summary>
	/// These 16-byte nodes hold nothing that needs teardown, so only the node is deleted.
	/// </summary>
	internal unsafe static void HashNode_Free(std.ajo* p, std.ack* _Pnode)
	{
		delete(_Pnode, 16U);
	}

	/// <summary>
	/// The allocator carries no state of its own and is simply viewed at the container's start
	/// address.
	/// </summary>
	internal unsafe static std.ajj* GetAllocator(std.ajh* p)
	{
		return (std.ajj*)p;
	}

	/// <summary>
	/// Sets first, last and end to zero before anything else, so a zero request leaves a valid
	/// empty vector and returns false. Otherwise an oversized request calls hfu, the buffer is
	/// allocated, and first and last point at it with end = buffer + 4 * count. For 5 elements, end
	/// is 20 bytes past the start.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool Vector_Buy(std.ajg* p, uint _Newcapacity)
	{
		*(uint*)p = 0U;
		*(uint*)((byte*)p + 4) = 0U;
		*(uint*)((byte*)p + 8) = 0U;
		bool isEmpty = _Newcapacity == 0U;
		if (isEmpty)
		{
			return false;
		}
		bool flag = _Newcapacity > 1073741823U;
		if (flag)
		{
			hfu();
		}
		uint num = (uint)Allocator_Allocate((std.ajj*)p, _Newcapacity);
		*(uint*)p = num;
		*(uint*)((byte*)p + 4) = num;
		*(uint*)((byte*)p + 8) = num + (_Newcapacity << 2);
		return true;
	}

	internal unsafe static std.ajm* GetAllocator(std.acm* p)
	{
		return (std.ajm*)p;
	}

	/// <summary>
	/// Identical to the Buy above, except that hfz is called for an oversized request.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool Vector_Buy(std.aci* p, uint _Newcapacity)
	{
		*(uint*)p = 0U;
		*(uint*)((byte*)p + 4) = 0U;
		*(uint*)((byte*)p + 8) = 0U;
		bool isEmpty = _Newcapacity == 0U;
		if (isEmpty)
		{
			return false;
		}
		bool flag = _Newcapacity > 1073741823U;
		if (flag)
		{
			hfz();
		}
		uint num = (uint)Allocator_Allocate((std.ajm*)p, _Newcapacity);
		*(uint*)p = num;
		*(uint*)((byte*)p + 4) = num;
		*(uint*)((byte*)p + 8) = num + (_Newcapacity << 2);
		return true;
	}

	internal unsafe static std.aiu* Allocator_Allocate(std.ajj* p, uint _Count)
	{
		uint num = _Count << 2;
		void* memory;
		if (_Count > 1073741823U)
		{
			memory = dlm(uint.MaxValue);
		}
		else if (num >= 4096U)
		{
			memory = dlm(num);
		}
		else if (num != 0U)
		{
			memory = @new(num);
		}
		else
		{
			memory = null;
		}
		return (std.aiu*)memory;
	}

	internal unsafe static std.acj* Allocator_Allocate(std.ajm* p, uint _Count)
	{
		uint num = _Count << 2;
		void* memory;
		if (_Count > 1073741823U)
		{
			memory = dlm(uint.MaxValue);
		}
		else if (num >= 4096U)
		{
			memory = dlm(num);
		}
		else if (num != 0U)
		{
			memory = @new(num);
		}
		else
		{
			memory = null;
		}
		return (std.acj*)memory;
	}

	/// <summary>
	/// Converts the list iterator to the type hgp takes and returns r after passing it to hgp.
	/// </summary>
	internal unsafe static std.aiv* HashTable_Erase(std.ajc* p, std.aiv* r, std.aiv _Plist)
	{
		std.aiw iterator = _Plist;
		hgp(p, r, iterator);
		return r;
	}

	internal unsafe static std.acg* HashTable_Erase(std.abl* p, std.acg* r, std.acg _Plist)
	{
		std.abj iterator = _Plist;
		hgs(p, r, iterator);
		return r;
	}

	/// <summary>
	/// Version for 16-byte elements. 268435455 is the largest count whose byte size fits in 32
	/// bits, so the oversize test again comes before num is used. 256 elements are exactly 4096
	/// bytes and take the dlm path.
	/// </summary>
	internal unsafe static std.aje* Allocator_Allocate(std.ajk* p, uint _Count)
	{
		uint num = _Count << 4;
		void* memory;
		if (_Count > 268435455U)
		{
			memory = dlm(uint.MaxValue);
		}
		else if (num >= 4096U)
		{
			memory = dlm(num);
		}
		else if (num != 0U)
		{
			memory = @new(num);
		}
		else
		{
			memory = null;
		}
		return (std.aje*)memory;
	}

	internal unsafe static std.ack* Allocator_Allocate(std.ajn* p, uint _Count)
	{
		uint num = _Count << 4;
		void* memory;
		if (_Count > 268435455U)
		{
			memory = dlm(uint.MaxValue);
		}
		else if (num >= 4096U)
		{
			memory = dlm(num);
		}
		else if (num != 0U)
		{
			memory = @new(num);
		}
		else
		{
			memory = null;
		}
		return (std.ack*)memory;
	}

	internal unsafe static void ContainerProxy_Destruct(std.ajp* p)
	{
	}

	internal unsafe static void ContainerProxy_Destruct(std.ajq* p)
	{
	}

	/// <summary>
	/// Does nothing for a data source that fails CDataSourceInfo_IsValid; otherwise the record and
	/// the stored-procedure name are passed to exx.
	/// </summary>
	internal unsafe static void DeleteUnreferencedModelLineImages(CDataSourceInfo* dataSourceInfo)
	{
		bool flag = CDataSourceInfo_IsValid(dataSourceInfo);
		if (flag)
		{
			exx(dataSourceInfo, "[dbo].[est_ModelLineImage_DeleteUnreferenced]");
		}
	}

	/// <summary>
	/// Same reserve rule as above, with hhs for an oversized request and hhv for the growth.
	/// </summary>
	internal unsafe static void Vector_Reserve(std.ajz* p, uint _Newcapacity)
	{
		bool flag = _Newcapacity > (uint)(*(int*)((byte*)p + 8) - *(int*)p >> 2);
		if (flag)
		{
			bool flag2 = _Newcapacity > 1073741823U;
			if (flag2)
			{
				hhs();
			}
			hhv(p, _Newcapacity);
		}
	}

	/// <summary>
	/// Nodes here are 20 bytes and the value starts at offset 8. When the value's own field at 8
	/// (node offset 16) is nonzero, it is passed to dlo before the node is deleted.
	/// </summary>
	internal unsafe static void HashNode_Free(std.akc* p, std.akb* _Pnode)
	{
		std.ajx* value = (std.ajx*)((byte*)_Pnode + 8);
		uint num = (uint)(*(int*)((byte*)value + 8));
		bool flag = num != 0U;
		if (flag)
		{
			dlo(num);
		}
		delete(_Pnode, 20U);
	}

	internal unsafe static std.ake* GetAllocator(std.akd* p)
	{
		return (std.ake*)p;
	}

	/// <summary>
	/// Same as the other Buy overloads, except that the buffer comes from hhy and hhs handles an
	/// oversized request.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool Vector_Buy(std.ajz* p, uint _Newcapacity)
	{
		*(uint*)p = 0U;
		*(uint*)((byte*)p + 4) = 0U;
		*(uint*)((byte*)p + 8) = 0U;
		bool isEmpty = _Newcapacity == 0U;
		if (isEmpty)
		{
			return false;
		}
		bool flag = _Newcapacity > 1073741823U;
		if (flag)
		{
			hhs();
		}
		uint num = (uint)hhy((std.ake*)p, _Newcapacity);
		*(uint*)p = num;
		*(uint*)((byte*)p + 4) = num;
		*(uint*)((byte*)p + 8) = num + (_Newcapacity << 2);
		return true;
	}

	internal unsafe static uint Vector_MaxSize(std.ajz* p)
	{
		return 1073741823U;
	}
}
