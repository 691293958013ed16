/*
 * Bridges native estimate-model data and managed SQL Server access. It moves, assigns and frees
 * native record buffers, and sizes crew-detail arrays at 112 bytes per element with an overflow
 * guard. It classifies SQL error codes stored as the first 32-bit int of a CSqlErrorInfo. It opens
 * connections and stored-procedure commands from a CDataSourceInfo through SdkConnectionHelper. It
 * forwards dialog and database-existence requests to managed services. Many members are identity
 * helpers that hand back their argument or target pointer unchanged, so callers can chain them
 * without any data being copied.
 */
using System;
using System.Runtime.CompilerServices;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using DorriVia;
using DorriVia.Messaging;
using DorriVia.SqlClient;


    internal partial class Module1
    {
        /// <summary>
        /// Delegates the move to bmms with the destination first and the source second. The
        /// allocator argument is accepted for signature compatibility but is not read here.
        /// </summary>
        internal static unsafe void MoveFieldValueValues(NativeInterop.dft* allocator, CModelFieldValueValues* _Ptr, CModelFieldValueValues* value)
        {
            bmms(_Ptr, value);
        }

        /// <summary>
        /// Identity helper: returns the same pointer it receives, so null in gives null out and
        /// nothing is dereferenced.
        /// </summary>
        internal static unsafe CModelVariableValueValues* PassThroughVariableValueValues(CModelVariableValueValues* _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Delegates to bmnb with destination and source. The allocator parameter is not used, so
        /// any allocator pointer, including null, is accepted.
        /// </summary>
        internal static unsafe void MoveVariableValueValues(NativeInterop.dfw* allocator, CModelVariableValueValues* _Ptr, CModelVariableValueValues* value)
        {
            bmnb(_Ptr, value);
        }

        internal static unsafe CAllCrewDetailValues** PassThroughCrewDetailValuesPointer(CAllCrewDetailValues** _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Reads the element pointer stored at the given slot. The slot itself must be a valid,
        /// non-null address, because it is dereferenced unconditionally.
        /// </summary>
        internal static unsafe CAllCrewDetailValues* ReadCrewDetailValues(CAllCrewDetailValues** _It)
        {
            return *_It;
        }

        internal static unsafe NativeInterop.dgi* PassThroughCrewDetailStream(NativeInterop.dgi* _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Swaps in a new element pointer and returns the one it replaced, reading and writing the
        /// slot as raw 64-bit integers. Both are plain memory accesses with no interlocked
        /// operation, so concurrent callers on the same slot would need their own locking. Example:
        /// if the slot holds A and _New_val points to B, the slot ends up holding B and A is
        /// returned.
        /// </summary>
        internal static unsafe CAllCrewDetailValues* ExchangeCrewDetailValues(CAllCrewDetailValues** _Val, void** _New_val)
        {
            long num = *(long*)_Val;
            *(long*)_Val = *(long*)_New_val;
            return (CAllCrewDetailValues*)num;
        }

        /// <summary>
        /// Unpacks the count from its pointer and defers to AllocateCrewDetailValues, so it gets
        /// the same overflow check, the zero-size null result and the size-based choice of
        /// allocator.
        /// </summary>
        internal static unsafe CAllCrewDetailValues* AllocateCrewDetailValuesArray(NativeInterop.dgi* _Al, ulong* _Count)
        {
            return AllocateCrewDetailValues(_Al, *_Count);
        }

        /// <summary>
        /// The first 8 bytes of the record are read as an address. A zero address means nothing was
        /// allocated, and bfgi is skipped, so releasing an empty record is harmless.
        /// </summary>
        internal static unsafe void FreeCrewDetailValues(NativeInterop.dhg* value)
        {
            ulong _Places = *(ulong*)value;
            if (_Places != 0)
            {
                bfgi(_Places);
            }
        }

        /// <summary>
        /// When the requested capacity exceeds what bgej reports for the vector, bgeg runs first.
        /// bgeh is then called in every case, so the capacity change is always attempted after that
        /// check.
        /// </summary>
        internal static unsafe void ReserveCrewDetailCapacity(NativeInterop.NativeRecord02* vector, ulong _Newcapacity)
        {
            if (_Newcapacity > bgej(vector))
            {
                bgeg();
            }

            bgeh(vector, _Newcapacity);
        }

        /// <summary>
        /// Allocates room for _Count elements of 112 bytes each and returns the block as a typed
        /// pointer.
        /// </summary>
        internal static unsafe CAllCrewDetailValues* AllocateCrewDetailValues(NativeInterop.dgi* allocator, ulong _Count)
        {
            // The limit is the largest count whose byte size still fits in a ulong:
            // 164703072086692425 × 112 = 18446744073709551600, which is below ulong.MaxValue. One
            // more element would wrap the multiplication, so larger counts go to atcj instead.
            if (_Count > 164703072086692425ul)
            {
                atcj();
            }

            ulong num = _Count * 112ul;
            void* result;
            // A zero count yields a null pointer rather than a zero-byte allocation, so callers
            // must accept null for empty arrays.
            if (num == 0)
            {
                result = null;
            }
            else if (num >= 4096)
            {
                result = arju(num);
            }
            else
            {
                result = @new(num);
            }

            return (CAllCrewDetailValues*)result;
        }

        internal static unsafe CModelFormulaValues* PassThroughFormulaValues(CModelFormulaValues* _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// This Assign helper and the ones after it share one shape: they pass destination and
        /// source to a dedicated native routine and ignore the allocator argument. The routine
        /// alone decides the copy semantics.
        /// </summary>
        internal static unsafe void AssignFormulaValues(NativeInterop.dex* allocator, CModelFormulaValues* _Ptr, CModelFormulaValues* value)
        {
            bsza(_Ptr, value);
        }

        internal static unsafe CAllModelLineValues* PassThroughModelLineValues(CAllModelLineValues* _Arg)
        {
            return _Arg;
        }

        internal static unsafe void AssignModelLineValues(NativeInterop.deu* allocator, CAllModelLineValues* _Ptr, CAllModelLineValues* value)
        {
            bszu(_Ptr, value);
        }

        internal static unsafe CModelFieldValues* PassThroughFieldValues(CModelFieldValues* _Arg)
        {
            return _Arg;
        }

        internal static unsafe void AssignFieldValues(NativeInterop.dfj* allocator, CModelFieldValues* _Ptr, CModelFieldValues* value)
        {
            bsyy(_Ptr, value);
        }

        internal static unsafe CModelListItemValues* PassThroughListItemValues(CModelListItemValues* _Arg)
        {
            return _Arg;
        }

        internal static unsafe void AssignListItemValues(NativeInterop.dfg* allocator, CModelListItemValues* _Ptr, CModelListItemValues* value)
        {
            bszd(_Ptr, value);
        }

        internal static unsafe CModelVariableValues* PassThroughVariableValues(CModelVariableValues* _Arg)
        {
            return _Arg;
        }

        internal static unsafe void AssignVariableValues(NativeInterop.dfd* allocator, CModelVariableValues* _Ptr, CModelVariableValues* value)
        {
            bsze(_Ptr, value);
        }

        internal static unsafe CAllModelTakeoffPassValues* PassThroughTakeoffPassValues(CAllModelTakeoffPassValues* _Arg)
        {
            return _Arg;
        }

        internal static unsafe void AssignTakeoffPassValues(NativeInterop.dfa* allocator, CAllModelTakeoffPassValues* _Ptr, CAllModelTakeoffPassValues* value)
        {
            bszl(_Ptr, value);
        }

        internal static unsafe CModelFieldValueValues* PassThroughFieldValueValues(CModelFieldValueValues* _Arg)
        {
            return _Arg;
        }

        internal static unsafe void AssignFieldValueValues(NativeInterop.dft* allocator, CModelFieldValueValues* _Ptr, CModelFieldValueValues* value)
        {
            bsyz(_Ptr, value);
        }

        internal static unsafe CAllModelVariablePassValues* PassThroughVariablePassValues(CAllModelVariablePassValues* _Arg)
        {
            return _Arg;
        }

        internal static unsafe void AssignVariablePassValues(NativeInterop.dfq* allocator, CAllModelVariablePassValues* _Ptr, CAllModelVariablePassValues* value)
        {
            bszk(_Ptr, value);
        }

        internal static unsafe CModelVariableValueValues* ForwardVariableValueValues(CModelVariableValueValues* _Arg)
        {
            return _Arg;
        }

        internal static unsafe void AssignVariableValueValues(NativeInterop.dfw* allocator, CModelVariableValueValues* _Ptr, CModelVariableValueValues* value)
        {
            bszf(_Ptr, value);
        }

        internal static unsafe NativeInterop.dgi* ForwardCrewDetailStream(NativeInterop.dgi* _Arg)
        {
            return _Arg;
        }

        internal static unsafe CAllCrewDetailValues** ForwardCrewDetailValuesPointer(CAllCrewDetailValues** _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Like the other pointer forwarders here, this returns its argument unchanged and does no
        /// validation.
        /// </summary>
        internal static unsafe CAllCrewDetailValues** ForwardCrewDetailValuesReference(CAllCrewDetailValues** _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Computes the same byte size that AllocateCrewDetailValues would request, without
        /// allocating anything. It uses the same overflow limit, so both agree on which counts are
        /// rejected. Example: 3 elements give 336 bytes, and 0 gives 0.
        /// </summary>
        internal static ulong CalculateCrewDetailAllocationSize(ulong _Count)
        {
            if (_Count > 164703072086692425ul)
            {
                atcj();
            }

            return _Count * 112ul;
        }

        internal static unsafe CAllCrewDetailValues* PassThroughCrewDetailValues(CAllCrewDetailValues* _Arg)
        {
            return _Arg;
        }

        internal static SqlParameter AddNamedSqlParameter(SqlParameterCollection parameters, string name, SqlDbType parameterType, [MarshalAs(UnmanagedType.U1)] bool isNullable, int maximumLength)
        {
            string parameterName = "@" + name;
            SqlParameter result = parameters.Add(parameterName, parameterType, maximumLength);
            result.IsNullable = isNullable;
            return result;
        }

        /// <summary>
        /// Returns the first 8 bytes of the ATL date object as a double. That is the OLE automation
        /// date value COleDateTime holds, so no date conversion happens here.
        /// </summary>
        internal static unsafe double ReadOleDateTimeValue(ATL.COleDateTime* value)
        {
            return *(double*)value;
        }

        /// <summary>
        /// This Resolve/Forward pair and the similar pairs below return the target unchanged and
        /// never read the source. Nothing is copied between the two objects, so any state transfer
        /// has to happen elsewhere.
        /// </summary>
        internal static unsafe CPhaseService* ResolvePhaseService(CPhaseService* target, CPhaseService* source)
        {
            return target;
        }

        internal static unsafe CPhaseService* ForwardPhaseService(CPhaseService* target, CPhaseService* source)
        {
            return target;
        }

        /// <summary>
        /// Clears the first 8 bytes of the block and returns the same pointer, so the call can be
        /// used inside an initializer expression. Bytes past the first eight are left untouched.
        /// </summary>
        internal static unsafe NativeInterop.NarrowBlock61* ZeroInitializeBov(NativeInterop.NarrowBlock61* value)
        {
            *(long*)value = 0L;
            return value;
        }

        /// <summary>
        /// Clears the first 8 bytes the same way. The tag argument carries no data and is not read;
        /// it only selects this overload.
        /// </summary>
        internal static unsafe NativeInterop.LongRecord52* ZeroInitializeStdVariadic(NativeInterop.LongRecord52* value, NativeInterop._Zero_then_variadic_args_t tag)
        {
            *(long*)value = 0L;
            return value;
        }

        /// <summary>
        /// Reloads the shared SqlDBSettings instance. The timeout getters below read from that same
        /// instance, so call this first when their values must reflect newly saved settings.
        /// </summary>
        internal static void RefreshSqlDbSettings()
        {
            SqlDBSettings.Settings.Refresh();
        }

        /// <summary>
        /// A configured value of 0 means no timeout is set, and the static default is used instead.
        /// Example: a setting of 0 returns DefaultSqlConnectionTimeout, while a setting of 45
        /// returns 45. Negative values are not replaced and pass through as they are.
        /// </summary>
        internal static int GetSqlConnectionTimeout()
        {
            int num = SqlDBSettings.Settings.SqlConnectionTimeout;
            bool flag = num == 0;
            if (flag)
            {
                // The Settings getter is still evaluated before the static default is read, and
                // its result is discarded.
                _ = SqlDBSettings.Settings;
                num = SqlDBSettings.DefaultSqlConnectionTimeout;
            }

            return num;
        }

        /// <summary>
        /// Same fallback rule as the connection timeout: a zero command timeout is replaced with
        /// DefaultSqlCommandTimeout, and any other value is returned unchanged.
        /// </summary>
        internal static int GetSqlCommandTimeout()
        {
            int num = SqlDBSettings.Settings.SqlCommandTimeout;
            bool flag = num == 0;
            if (flag)
            {
                _ = SqlDBSettings.Settings;
                num = SqlDBSettings.DefaultSqlCommandTimeout;
            }

            return num;
        }

        internal static unsafe CRunManagementConsoleSecuredFeature* ResolveRunManagementConsoleFeature(CRunManagementConsoleSecuredFeature* target, CRunManagementConsoleSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CRunManagementConsoleSecuredFeature* ForwardRunManagementConsoleFeature(CRunManagementConsoleSecuredFeature* target, CRunManagementConsoleSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CEditGlobalSettingsSecuredFeature* ResolveEditGlobalSettingsFeature(CEditGlobalSettingsSecuredFeature* target, CEditGlobalSettingsSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CEditGlobalSettingsSecuredFeature* ForwardEditGlobalSettingsFeature(CEditGlobalSettingsSecuredFeature* target, CEditGlobalSettingsSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CSetUpUsersAndRolesSecuredFeature* ResolveSetUpUsersAndRolesFeature(CSetUpUsersAndRolesSecuredFeature* target, CSetUpUsersAndRolesSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CSetUpUsersAndRolesSecuredFeature* ForwardSetUpUsersAndRolesFeature(CSetUpUsersAndRolesSecuredFeature* target, CSetUpUsersAndRolesSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CChangeEstimateSecuritySecuredFeature* ResolveChangeEstimateSecurityFeature(CChangeEstimateSecuritySecuredFeature* target, CChangeEstimateSecuritySecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CChangeEstimateSecuritySecuredFeature* ForwardChangeEstimateSecurityFeature(CChangeEstimateSecuritySecuredFeature* target, CChangeEstimateSecuritySecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CManageSqlDatabasesSecuredFeature* ResolveManageSqlDatabasesFeature(CManageSqlDatabasesSecuredFeature* target, CManageSqlDatabasesSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CManageSqlDatabasesSecuredFeature* ForwardManageSqlDatabasesFeature(CManageSqlDatabasesSecuredFeature* target, CManageSqlDatabasesSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CEditStandardDatabaseSecuredFeature* ResolveEditStandardDatabaseFeature(CEditStandardDatabaseSecuredFeature* target, CEditStandardDatabaseSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CEditStandardDatabaseSecuredFeature* ForwardEditStandardDatabaseFeature(CEditStandardDatabaseSecuredFeature* target, CEditStandardDatabaseSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CEditStandardDatabaseSettingsSecuredFeature* ResolveEditStandardDatabaseSettingsFeature(CEditStandardDatabaseSettingsSecuredFeature* target, CEditStandardDatabaseSettingsSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CEditStandardDatabaseSettingsSecuredFeature* ForwardEditStandardDatabaseSettingsFeature(CEditStandardDatabaseSettingsSecuredFeature* target, CEditStandardDatabaseSettingsSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CAllowTakeoffSecuredFeature* ResolveAllowTakeoffFeature(CAllowTakeoffSecuredFeature* target, CAllowTakeoffSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CAllowTakeoffSecuredFeature* ForwardAllowTakeoffFeature(CAllowTakeoffSecuredFeature* target, CAllowTakeoffSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CCreateEstimateSecuredFeature* ResolveCreateEstimateFeature(CCreateEstimateSecuredFeature* target, CCreateEstimateSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CCreateEstimateSecuredFeature* ForwardCreateEstimateFeature(CCreateEstimateSecuredFeature* target, CCreateEstimateSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CCreateReportSecuredFeature* ResolveCreateReportFeature(CCreateReportSecuredFeature* target, CCreateReportSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CCreateReportSecuredFeature* ForwardCreateReportFeature(CCreateReportSecuredFeature* target, CCreateReportSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CManageSharedSpreadsheetLayoutsSecuredFeature* ResolveManageSharedSpreadsheetLayoutsFeature(CManageSharedSpreadsheetLayoutsSecuredFeature* target, CManageSharedSpreadsheetLayoutsSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CManageSharedSpreadsheetLayoutsSecuredFeature* ForwardManageSharedSpreadsheetLayoutsFeature(CManageSharedSpreadsheetLayoutsSecuredFeature* target, CManageSharedSpreadsheetLayoutsSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CEditSharedCatalogSecuredFeature* ResolveEditSharedCatalogFeature(CEditSharedCatalogSecuredFeature* target, CEditSharedCatalogSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CEditSharedCatalogSecuredFeature* ForwardEditSharedCatalogFeature(CEditSharedCatalogSecuredFeature* target, CEditSharedCatalogSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CEditUserCatalogSecuredFeature* ResolveEditUserCatalogFeature(CEditUserCatalogSecuredFeature* target, CEditUserCatalogSecuredFeature* source)
        {
            return target;
        }

        internal static unsafe CEditUserCatalogSecuredFeature* ForwardEditUserCatalogFeature(CEditUserCatalogSecuredFeature* target, CEditUserCatalogSecuredFeature* source)
        {
            return target;
        }

        /// <summary>
        /// Opens a SQL connection described by the native data source and hands it to the caller
        /// through the ref wrapper. From then on the caller owns it and must dispose it. The
        /// connection is already open when the assignment happens, because CreateOpenConnection
        /// runs before the try block.
        /// </summary>
        internal static unsafe void OpenSqlConnectionInto(ref msclr.beg connection, CDataSourceInfo* dataSourceInfo)
        {
            uint ehState = 0;
            msclr.beg temp = new msclr.beg(SdkConnectionHelper.ConvertToConnectionInfo(dataSourceInfo).CreateOpenConnection());
            bool success = false;
            try
            {
                // Bit 0 of ehState records that the caller's wrapper now holds the connection. The
                // finally block disposes it only when that bit is set and success was never
                // reached, so a connection that was fully handed over is never disposed here.
                ehState = 1;
                connection = temp;
                success = true;
            }
            finally
            {
                if (!success)
                {
                    if ((ehState & 1) != 0)
                    {
                        // Masking with 4294967294 (0xFFFFFFFE) clears only bit 0, so this cleanup
                        // runs at most once.
                        ehState &= 4294967294;
                        ((IDisposable)connection).Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Builds a stored-procedure command on the given connection and returns it through the ref
        /// wrapper. The ConnectionInfo is derived from the native data source and used both to
        /// create the command and to add the estimate id parameter. The caller must supply an open
        /// connection and a null-terminated procedure name.
        /// </summary>
        internal static unsafe void CreateStoredProcedureCommand(ref msclr.beh command, CDataSourceInfo* dataSourceInfo, SqlConnection connection, char* storedProcedureName)
        {
            msclr.beh temp = null;
            uint ehState = 0;
            ConnectionInfo info = SdkConnectionHelper.ConvertToConnectionInfo(dataSourceInfo);
            msclr.beh created = new msclr.beh(info.CreateCommand(connection));
            bool success = false;
            try
            {
                // The inner try disposes the temporary wrapper if anything fails before the result
                // is handed to the caller, such as an error while adding the parameter or reading
                // the name.
                bool assigned = false;
                try
                {
                    temp = created;
                    CParameterHelper.AddEstimateId(temp.op_MemberSelection().Parameters, info);
                    temp.op_MemberSelection().CommandType = CommandType.StoredProcedure;
                    SqlCommand sqlCommand = temp.op_MemberSelection();
                    // new string(char*) reads up to the first null character, so the native name
                    // must be null-terminated, and a null pointer yields an empty string.
                    string wrapper = new string(storedProcedureName);
                    sqlCommand.CommandText = wrapper;
                    // The returned wrapper is built from temp before ehState is set and the
                    // caller's reference is assigned. The outer finally can dispose the caller's
                    // command only after this point.
                    msclr.beh result = new msclr.beh(temp);
                    ehState = 1;
                    command = result;
                    assigned = true;
                }
                finally
                {
                    if (!assigned)
                    {
                        ((IDisposable)temp).Dispose();
                    }
                }

                ((IDisposable)temp).Dispose();
                // success is set only after the temporary wrapper has been disposed on the normal
                // path, so the outer cleanup never disposes the command already handed to the
                // caller.
                success = true;
            }
            finally
            {
                if (!success)
                {
                    if ((ehState & 1) != 0)
                    {
                        ehState &= 4294967294;
                        ((IDisposable)command).Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Runs the base CDotNetException cleanup through auij, then frees memory according to
        /// flags. Bit 0 requests that the memory be freed. Bit 2 (value 4) selects the sized delete
        /// with 56 bytes instead of the unsized delete. Example: flags 1 gives the unsized delete,
        /// flags 5 gives the sized delete, and flags 0 frees nothing. The pointer is returned
        /// either way.
        /// </summary>
        internal static unsafe void* ReleaseSqlDbNotSupportedError(CSqlDBNotSupportedException* exception, uint flags)
        {
            auij((CDotNetException*)exception);
            if ((flags & 1) != 0)
            {
                if ((flags & 4) == 0)
                {
                    delete((void*)exception);
                }
                else
                {
                    delete((void*)exception, 56ul);
                }
            }

            return (void*)exception;
        }

        /// <summary>
        /// Returns whatever ayxq reports as the runtime class, with no caching here.
        /// </summary>
        internal static unsafe CRuntimeClass* GetSqlErrorRuntimeClass()
        {
            return ayxq();
        }

        /// <summary>
        /// All of the error predicates below read the first 32-bit int of CSqlErrorInfo as the
        /// error code. Here a negative code counts as a failure, and zero or a positive code does
        /// not.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorFailure(CSqlErrorInfo* error)
        {
            return *(int*)error < 0;
        }

        internal static unsafe int GetSqlErrorCode(CSqlErrorInfo* error)
        {
            return *(int*)error;
        }

        internal static unsafe void SetSqlErrorCode(CSqlErrorInfo* error, int hr)
        {
            *(int*)error = hr;
        }

        /// <summary>
        /// Keeps only the low 16 bits of the stored code. Example: a stored 0x00012345 yields
        /// status 0x2345. A negative code has its high bits dropped in the same way.
        /// </summary>
        internal static unsafe eSqlStatusCode GetSqlStatusCode(CSqlErrorInfo* error)
        {
            return (eSqlStatusCode)(*(int*)error & 65535);
        }

        /// <summary>
        /// Defers entirely to IsSqlConnectionError, so it accepts the same two codes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlConnectionFailure(CSqlErrorInfo* error)
        {
            return IsSqlConnectionError(error);
        }

        /// <summary>
        /// Compares against a single code, the same one IsSqlErrorCodeLoginDenied tests. The two
        /// methods give identical answers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeLoginFailed(CSqlErrorInfo* error)
        {
            return *(int*)error == -2147201501;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeNoDatabase(CSqlErrorInfo* error)
        {
            return *(int*)error == -2147201400;
        }

        /// <summary>
        /// Inclusive range covering ten consecutive codes, from -2147201384 up to -2147201375.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeInRange(CSqlErrorInfo* error)
        {
            int code = *(int*)error;
            return code >= -2147201384 && code <= -2147201375;
        }

        /// <summary>
        /// Exactly three consecutive codes match, -2147201403 through -2147201401. The deadlock
        /// check below tests the middle one, so any deadlock code also satisfies this set.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeInTransientSet(CSqlErrorInfo* error)
        {
            int code = *(int*)error;
            return code == -2147201403 || code == -2147201402 || code == -2147201401;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeDeadlock(CSqlErrorInfo* error)
        {
            return *(int*)error == -2147201402;
        }

        /// <summary>
        /// The answer comes from IsSqlErrorCodeRetryableAlt, so both accept the same 29-code
        /// window.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeRetryable(CSqlErrorInfo* error)
        {
            return IsSqlErrorCodeRetryableAlt(error);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeTimeoutSet(CSqlErrorInfo* error)
        {
            return *(int*)error == -2147201394;
        }

        /// <summary>
        /// This check, and the transient, concurrency and lock checks below, take their result
        /// entirely from native helpers (bsqw, bsrc, bsrd and bsre). Nothing in these wrappers
        /// inspects the code itself.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeRecoverable(CSqlErrorInfo* error)
        {
            return bsqw(error);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeCommunication(CSqlErrorInfo* error)
        {
            return *(int*)error == -2147201396;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeProtocol(CSqlErrorInfo* error)
        {
            return *(int*)error == -2147201397;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeSecurity(CSqlErrorInfo* error)
        {
            return *(int*)error == -2147201395;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeFatal(CSqlErrorInfo* error)
        {
            return *(int*)error == -2147217873;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeTransient(CSqlErrorInfo* error)
        {
            return bsrc(error);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeConcurrency(CSqlErrorInfo* error)
        {
            return bsrd(error);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeLock(CSqlErrorInfo* error)
        {
            return bsre(error);
        }

        /// <summary>
        /// Unlike the other single-code checks, this value is positive, so IsSqlErrorFailure
        /// returns false for it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeLicense(CSqlErrorInfo* error)
        {
            return *(int*)error == 3631;
        }

        /// <summary>
        /// Stores the flag in the shared static field adjs. It is process-wide and unsynchronized,
        /// so it affects every later caller that reads that field.
        /// </summary>
        internal static void SetShowErrorDialogs([MarshalAs(UnmanagedType.U1)] bool bShowDialog)
        {
            adjs = bShowDialog;
        }

        /// <summary>
        /// Two codes count as connection errors. -2147201501 is the same value the login checks
        /// test, so a login failure also counts as a connection error.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlConnectionError(CSqlErrorInfo* Error)
        {
            int code = *(int*)Error;
            return code == -2147201501 || code == -2147467259;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeLoginDenied(CSqlErrorInfo* Error)
        {
            return *(int*)Error == -2147201501;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeNoDatabaseAlt(CSqlErrorInfo* Error)
        {
            return *(int*)Error == -2147201400;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeRangeAlt(CSqlErrorInfo* Error)
        {
            int code = *(int*)Error;
            return code >= -2147201384 && code <= -2147201375;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeTransientAlt(CSqlErrorInfo* Error)
        {
            int code = *(int*)Error;
            return code == -2147201403 || code == -2147201402 || code == -2147201401;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeDeadlockAlt(CSqlErrorInfo* Error)
        {
            return *(int*)Error == -2147201402;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeFatalAlt(CSqlErrorInfo* Error)
        {
            return *(int*)Error == -2147217873;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeLicenseAlt(CSqlErrorInfo* Error)
        {
            return *(int*)Error == 3631;
        }

        /// <summary>
        /// Shifts the code so the window -2147201404..-2147201375 maps onto 0..29 as an unsigned
        /// value. Codes below the window wrap to huge unsigned numbers and fail the test, and
        /// -2147201400 is then excluded explicitly. Example: -2147201404 maps to 0 and is
        /// retryable, -2147201375 maps to 29 and is retryable, and -2147201405 wraps to
        /// uint.MaxValue and is not. The window contains the transient set, the timeout code and
        /// the whole ten-code range.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeRetryableAlt(CSqlErrorInfo* Error)
        {
            int code = *(int*)Error;
            return (uint)(code + 2147201404) <= 29u && code != -2147201400;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeTimeoutAlt(CSqlErrorInfo* Error)
        {
            return *(int*)Error == -2147201394;
        }

        /// <summary>
        /// Tests the same single value as IsSqlErrorCodeCommunication. Likewise, the next two Alt
        /// checks test the values used by IsSqlErrorCodeProtocol and IsSqlErrorCodeSecurity.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeRecoverableAlt(CSqlErrorInfo* Error)
        {
            return *(int*)Error == -2147201396;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeCommunicationAlt(CSqlErrorInfo* Error)
        {
            return *(int*)Error == -2147201397;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsSqlErrorCodeProtocolAlt(CSqlErrorInfo* Error)
        {
            return *(int*)Error == -2147201395;
        }

        /// <summary>
        /// Converts each native ATL string through bmgy into a managed string and the parent window
        /// pointer into an IntPtr. All values, with the enum and code arguments unchanged, then go
        /// to SqlErrorTaskDialog.ShowSqlError. Every string buffer must be valid, because each is
        /// read unconditionally before the dialog is shown.
        /// </summary>
        internal static unsafe void ShowSqlErrorDialog(CDataSourceInfo* Info, ATL.AtlStringBuffer* sMainInstruction, ATL.AtlStringBuffer* sContent, ATL.AtlStringBuffer* sErrorMessage, ATL.AtlStringBuffer* sDetailedErrorMessage, eTaskDialogIcon Icon, eSqlErrorCategory Category, int lNativeErrorCode, [MarshalAs(UnmanagedType.U1)] bool bIsForcedShutdown, WindowHandle* hParent, [MarshalAs(UnmanagedType.U1)] bool bHideErrorInfo, ATL.AtlStringBuffer* sTitle)
        {
            ConnectionInfo connectionInfo = SdkConnectionHelper.ConvertToConnectionInfo(Info);
            string title = new string(bmgy((ATL.NativeStringData*)sTitle));
            IntPtr parent = new IntPtr((void*)hParent);
            string detailedErrorMessage = new string(bmgy((ATL.NativeStringData*)sDetailedErrorMessage));
            string errorMessage = new string(bmgy((ATL.NativeStringData*)sErrorMessage));
            string content = new string(bmgy((ATL.NativeStringData*)sContent));
            string mainInstruction = new string(bmgy((ATL.NativeStringData*)sMainInstruction));
            SqlErrorTaskDialog.ShowSqlError(connectionInfo, mainInstruction, content, errorMessage, detailedErrorMessage, Icon, Category, lNativeErrorCode, bIsForcedShutdown, parent, bHideErrorInfo, title);
        }

        internal static unsafe CSqlEventLoggerHelper* ResolveSqlEventLoggerHelper(CSqlEventLoggerHelper* target, CSqlEventLoggerHelper* source)
        {
            return target;
        }

        internal static unsafe CSqlEventLoggerHelper* ForwardSqlEventLoggerHelper(CSqlEventLoggerHelper* target, CSqlEventLoggerHelper* source)
        {
            return target;
        }

        /// <summary>
        /// Returns the runtime class reported by bmpa, with no caching here.
        /// </summary>
        internal static unsafe CRuntimeClass* GetSqlEventLoggerRuntimeClass()
        {
            return bmpa();
        }

        internal static unsafe CSqlException* ForwardSqlException(CSqlException* exception)
        {
            return exception;
        }

        internal static unsafe CSqlSessionInfo* ResolveSqlSessionInfo(CSqlSessionInfo* target, CSqlSessionInfo* source)
        {
            return target;
        }

        internal static unsafe CSqlSessionInfo* ForwardSqlSessionInfo(CSqlSessionInfo* target, CSqlSessionInfo* source)
        {
            return target;
        }

        internal static unsafe CSqlUtilities* ResolveSqlUtilities(CSqlUtilities* target, CSqlUtilities* source)
        {
            return target;
        }

        internal static unsafe CSqlUtilities* ForwardSqlUtilities(CSqlUtilities* target, CSqlUtilities* source)
        {
            return target;
        }

        /// <summary>
        /// Converts the native data source into estimate-database connection details and returns
        /// the result of the DorriVia.Database.SqlUtilities admin check for that connection.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsEstimateDbUserSageAdmin(CDataSourceInfo* estimateDBDataSourceInfo)
        {
            return DorriVia.Database.SqlUtilities.IsUserSageAdmin(SdkConnectionHelper.ConvertToEstimateDBConnectionInfo(estimateDBDataSourceInfo));
        }

        internal static unsafe CStandardDBService* ResolveStandardDbService(CStandardDBService* target, CStandardDBService* source)
        {
            return target;
        }

        internal static unsafe CStandardDBService* ForwardStandardDbService(CStandardDBService* target, CStandardDBService* source)
        {
            return target;
        }

        /// <summary>
        /// Returns a fixed string constant; nothing else is computed.
        /// </summary>
        internal static string GetConstructName()
        {
            return "_Construct";
        }

        /// <summary>
        /// The first 8 bytes of the connection record must hold a CDataSourceInfo pointer, as
        /// written by StoreDataSourceInfo, so that method has to run first. The existence check
        /// runs against the server instance taken from the converted connection info, looking for
        /// the database name recorded in that same info.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool DbExistsForConnection(jg.__l2.dhq* connection)
        {
            DBConnectionInfo connectionInfo = SdkConnectionHelper.ConvertToDBConnectionInfo(*(CDataSourceInfo**)connection);
            DorriVia.Data.DBService dbService = new DorriVia.Data.DBService(connectionInfo.InstanceConnectionInfo);
            string name = connectionInfo.Name;
            return dbService.DBExists(name);
        }

        /// <summary>
        /// Writes the data source pointer into the first 8 bytes of the record and returns the
        /// record for chaining. A previously stored pointer is overwritten without being released.
        /// </summary>
        internal static unsafe jg.__l2.dhq* StoreDataSourceInfo(jg.__l2.dhq* connection, CDataSourceInfo* dataSourceInfo)
        {
            *(CDataSourceInfo**)connection = dataSourceInfo;
            return connection;
        }

        internal static unsafe void ReleaseDikStorage(NativeInterop.NativeRecord093* storage)
        {
            bgqk(storage);
        }

        /// <summary>
        /// The storage's first 8 bytes hold the owned object's address. When it is non-zero, the
        /// object is cleaned up by bmph and then freed with a sized delete of 24 bytes. When it is
        /// zero, nothing happens. The stored address is not reset afterwards.
        /// </summary>
        internal static unsafe void ReleaseTotalsPageTemplateStorage(NativeInterop.NativeHandle11* storage)
        {
            ulong pointer = *(ulong*)storage;
            if (pointer != 0)
            {
                CTotalsPageTemplateValues* values = (CTotalsPageTemplateValues*)pointer;
                bmph(values);
                delete((void*)values, 24ul);
            }
        }

        internal static unsafe void ReleaseDiiStorage(NativeInterop.NativeRecord094* storage)
        {
            bgqn(storage);
        }

        internal static unsafe void ReleaseDihStorage(NativeInterop.NativeRecord085* storage)
        {
            bgqo(storage);
        }

        /// <summary>
        /// Same pattern as the totals-page release, but it uses bmpe and a 112-byte sized delete.
        /// The cleanup routine and the delete size must stay paired with this object type.
        /// </summary>
        internal static unsafe void ReleaseConstructStorage(NativeInterop.NarrowBlock19* storage)
        {
            ulong pointer = *(ulong*)storage;
            if (pointer != 0)
            {
                CConstructValues* values = (CConstructValues*)pointer;
                bmpe(values);
                delete((void*)values, 112ul);
            }
        }

        /// <summary>
        /// Reads the detail pointer stored in the handle's first 8 bytes, without taking ownership
        /// or checking for null.
        /// </summary>
        internal static unsafe CTotalsPageTemplateDetailValues* GetTotalsPageTemplateDetailValues(NativeInterop.NativeHandle10* storage)
        {
            return *(CTotalsPageTemplateDetailValues**)storage;
        }

        /// <summary>
        /// Reinterprets the storage address as the deleter type. No conversion or copy takes place.
        /// </summary>
        internal static unsafe NativeInterop.dim* CastToDimStorage(NativeInterop.LongRecord79* storage)
        {
            return (NativeInterop.dim*)storage;
        }

        /// <summary>
        /// Deleter for totals-page values. Null is ignored. Otherwise bmph runs before the 24-byte
        /// sized delete, which matches ReleaseTotalsPageTemplateStorage. The deleter argument
        /// itself is not read.
        /// </summary>
        internal static unsafe void ReleaseTotalsPageTemplateValues(NativeInterop.dim* deleter, CTotalsPageTemplateValues* _Ptr)
        {
            if (_Ptr != null)
            {
                bmph(_Ptr);
                delete((void*)_Ptr, 24ul);
            }
        }

        internal static unsafe NativeInterop.dio* CastToDioStorage(NativeInterop.LongRecord10* storage)
        {
            return (NativeInterop.dio*)storage;
        }

        /// <summary>
        /// Deleter for construct values. Null is ignored. Otherwise bmpe runs and the 112-byte
        /// sized delete frees the block, matching ReleaseConstructStorage.
        /// </summary>
        internal static unsafe void ReleaseConstructValues(NativeInterop.dio* deleter, CConstructValues* _Ptr)
        {
            if (_Ptr != null)
            {
                bmpe(_Ptr);
                delete((void*)_Ptr, 112ul);
            }
        }

        /// <summary>
        /// Always runs bmph. The 24-byte block is freed only when bit 0 of flags is set, so flags 0
        /// cleans up without freeing, for objects whose memory is owned elsewhere.
        /// </summary>
        internal static unsafe void* DeleteTotalsPageTemplateValues(CTotalsPageTemplateValues* values, uint flags)
        {
            bmph(values);
            if ((flags & 1) != 0)
            {
                delete((void*)values, 24ul);
            }

            return (void*)values;
        }

        /// <summary>
        /// Always runs bmpe and frees the 112-byte block only when bit 0 of flags is set. It
        /// returns the pointer either way.
        /// </summary>
        internal static unsafe void* DeleteConstructValues(CConstructValues* values, uint flags)
        {
            bmpe(values);
            if ((flags & 1) != 0)
            {
                delete((void*)values, 112ul);
            }

            return (void*)values;
        }

        /// <summary>
        /// This cast and the ones below reinterpret one storage type as another, with no checks or
        /// conversion. The bytes at that address must actually have the target layout.
        /// </summary>
        internal static unsafe NativeInterop.dip* CastToDipStorage(NativeInterop.NativeRecord093* storage)
        {
            return (NativeInterop.dip*)storage;
        }

        internal static unsafe NativeInterop.diq* CastToDiqStorage(NativeInterop.NativeRecord094* storage)
        {
            return (NativeInterop.diq*)storage;
        }

        internal static unsafe NativeInterop.dir* CastToDirStorage(NativeInterop.NativeRecord085* storage)
        {
            return (NativeInterop.dir*)storage;
        }

        internal static unsafe NativeInterop.dip* CastToDipStorageFromDit(NativeInterop.NativeBlock1182* storage)
        {
            return (NativeInterop.dip*)storage;
        }

        internal static unsafe NativeInterop.diq* CastToDiqStorageFromDiu(NativeInterop.NativeBlock1192* storage)
        {
            return (NativeInterop.diq*)storage;
        }

        internal static unsafe NativeInterop.dir* CastToDirStorageFromDiv(NativeInterop.NativeBlock1102* storage)
        {
            return (NativeInterop.dir*)storage;
        }

        /// <summary>
        /// Returns the target unchanged and ignores the source; this method and the next never copy
        /// anything.
        /// </summary>
        internal static unsafe kj.__l2.dhr* AssignDhrReference(kj.__l2.dhr* target, kj.__l2.dhr* source)
        {
            return target;
        }

        internal static unsafe ks.__l2.dhs* AssignDhsReference(ks.__l2.dhs* target, ks.__l2.dhs* source)
        {
            return target;
        }
    }
