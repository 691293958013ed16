/*
 * Declares the native routines this component calls (C runtime, Win32, GDI, COM and string-class
 * routines) and wraps many of them in thin helpers. A group of teardown helpers first run a type's
 * cleanup call and then free its memory according to bits in a flags argument. Checked arithmetic
 * helpers write their output only on success; on failure they return a negative code built the
 * same way HRESULT_FROM_WIN32 builds one. Managed objects that native structures must hold are
 * kept alive by GCHandles, stored as 64-bit integers in the first slot of small root structures;
 * matching construct, read and destruct methods manage each handle. Module load and unload share
 * static state: a domain counter, a message slot whose last text becomes the load-failure message,
 * and a reference-counted lock that _initatexit_m and _initatexit_app_domain take before they
 * allocate their 32-entry exit lists.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

using Sage.EstExcelIntegrator;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps each of these statics at one address, so native code can hold
	/// pointers to them. This one is set to 1 by the first DomainUnload call that gets past its
	/// Interlocked.Exchange, which makes the unload work run once, and ResetUninitializedDomain
	/// puts it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int uninitializedDomain;

	/// <summary>
	/// ResetManagedProgress moves this back to NotStarted; dllMainProgress, perProcessProgress and
	/// nativeCtorProgress each have their own Reset method in the same way.
	/// </summary>
	[FixedAddressValueType]
	internal static d.Progress managedProgress;

	[FixedAddressValueType]
	internal static d.Progress nativeCtorProgress;

	/// <summary>
	/// DomainUnload does its work only while this is nonzero; ResetInitializedDomain clears it.
	/// </summary>
	[FixedAddressValueType]
	internal static int initializedDomain;

	[FixedAddressValueType]
	internal static bool initializedVtables;

	[FixedAddressValueType]
	internal static d.Progress dllMainProgress;

	[FixedAddressValueType]
	internal static d.Progress perProcessProgress;

	/// <summary>
	/// End of the per-domain exit list. _initatexit_app_domain sets it equal to the begin pointer,
	/// so begin equal to end marks the list as empty.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Raw GCHandle value for the module lock, or null when there is none. GetLockHandle turns it
	/// back into a GCHandle, and CreateLock clears it before cox runs.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* lockHandle;

	/// <summary>
	/// Number of AddLockRef calls not yet matched by ReleaseLockRef; coz is called when the count
	/// drops back to exactly 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockRefCount;

	/// <summary>
	/// Capacity of the per-domain exit list in entries. _initatexit_app_domain sets it to 32 when
	/// it allocates the 256-byte block, which gives 8 bytes per function pointer.
	/// </summary>
	[FixedAddressValueType]
	internal static ulong __exit_list_size_app_domain;

	/// <summary>
	/// Start of the per-domain exit list. It is stored after EncodePointer, so it must go through
	/// DecodePointer before it is dereferenced.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Reverses EncodePointer. The begin pointers of both exit lists are stored in encoded form, so
	/// any reader must decode them here before use.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	public static extern unsafe void* DecodePointer(void* _Ptr);

	/// <summary>
	/// Produces an encoded value that is not a usable address until DecodePointer is applied. Both
	/// _initatexit methods apply it to their fresh 256-byte blocks.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	public static extern unsafe void* EncodePointer(void* _Ptr);

	/// <summary>
	/// Returns zero on failure. CriticalSectionInit checks for this and turns the failure into an
	/// HRESULT from GetLastError.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe int InitializeCriticalSectionEx(_RTL_CRITICAL_SECTION* criticalSection, uint spinCount, uint flags);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe ATL.CAtlComModule* ComModuleConstruct(ATL.CAtlComModule* module);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void ComModuleTerm(ATL.CAtlComModule* module);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void ComModuleDestruct(ATL.CAtlComModule* module);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe ATL.fg* CStringConstruct(ATL.fg* str);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void* GetProcessHeap();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* criticalSection);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void free(void* memory);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int UnregisterClassW(char* className, HINSTANCE__* instance);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int HeapDestroy(void* heap);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void* HeapAlloc(void* heap, uint flags, ulong bytes);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void AfxThrowMemoryException();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* HeapReAlloc(void* heap, uint flags, void* memory, ulong bytes);

	/// <summary>
	/// Gives the BSTR length in bytes, not characters. BstrCopy pairs it with SysAllocStringByteLen
	/// so the copy keeps the exact byte count, including any embedded nulls.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint SysStringByteLen(char* bstr);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern void AfxThrowOleException(int hr);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* SysAllocStringByteLen(sbyte* source, uint length);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint GetLastError();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __ExceptionPtrDestroy(void* exceptionPtr);

	/// <summary>
	/// Used by VariantCopyFrom and VariantCopyConstruct; a negative return is a failure HRESULT.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int VariantCopy(tagVARIANT* destination, tagVARIANT* source);

	/// <summary>
	/// Sized delete. Each *Delete helper below calls it with the object's byte size when bit 4 of
	/// its flags is set, and calls the unsized overload otherwise.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* memory, ulong size);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ulong HeapSize(void* heap, uint flags, void* memory);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void __std_exception_copy(__std_exception_data* source, __std_exception_data* destination);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void __ExceptionPtrCopy(void* destination, void* source);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int HeapFree(void* heap, uint flags, void* memory);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void Deallocate(void* memory, ulong size);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void __std_exception_destroy(__std_exception_data* data);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe ATL.fg* CStringAppend(ATL.fg* str, char* text);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe ATL.fg* CStringAppend(ATL.fg* str, ATL.ic* other);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int CStringCompare(ATL.fg* str, char* text);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int AfxMessageBox(char* text, uint type, uint helpId);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int GlobalUnlock(void* memory);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void* GlobalLock(void* memory);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.fg* CStringConstruct(ATL.fg* str, char* text);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int SetDefaultFileName(void* driver, sbyte* fileName);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int SetFileNameOptions(void* driver, int options);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int EnablePrinter(void* driver, sbyte* printer, sbyte* option);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DriverEnd(void* driver);

	/// <summary>
	/// AtlW2AHelper passes -1 as wideLength, so the source is read through its terminating null and
	/// the terminator is also written to the output and counted.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int WideCharToMultiByte(uint codePage, uint flags, char* wide, int wideLength, sbyte* multiByte, int multiByteLength, sbyte* defaultChar, int* usedDefaultChar);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* DriverInit(sbyte* name);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* CStringGetString(ATL.ic* str);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int MessageBoxW(HWND__* window, char* text, char* caption, uint type);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void* LocalFree(void* memory);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe ATL.fg* CStringAssign(ATL.fg* str, char* text);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe uint FormatMessageW(uint flags, void* source, uint messageId, uint languageId, char* buffer, uint size, sbyte** arguments);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void AfxFormatString1(ATL.fg* result, uint id, char* text);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HINSTANCE__* LoadLibraryW(char* fileName);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int FreeLibrary(HINSTANCE__* module);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int CStringLoadString(ATL.fg* str, uint id);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void CStringDestruct(ATL.fg* str);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CRptAlphaField* CastToAlphaField(CRptField* field);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe ATL.fg* CStringLeft(ATL.fg* str, ATL.fg* result, int count);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe ATL.fg* CStringRight(ATL.fg* str, ATL.fg* result, int count);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe ATL.fg* CStringMid(ATL.fg* str, ATL.fg* result, int first, int count);

	/// <summary>
	/// MarkBlankField edits the string in place through this and CStringCharAt; index must be
	/// inside the current length.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void CStringSetAt(ATL.ic* str, int index, [MarshalAs(UnmanagedType.U2)] char ch);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool CStringIsEmpty(ATL.ic* str);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U2)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe char CStringGetAt(ATL.ic* str, int index);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U2)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char CStringCharAt(ATL.ic* str, int index);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void Deallocate(void* memory);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void CStringTruncate(ATL.fg* str, int length);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void CStringPreallocate(ATL.fg* str, int length);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void CStringReleaseBuffer(ATL.fg* str, int length);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void CStringSetLength(ATL.ic* str, int length);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int CStringDelete(ATL.fg* str, int index, int count);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int CStringFind(ATL.fg* str, [MarshalAs(UnmanagedType.U2)] char ch, int start);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.qh* EstRTFNotesRTFAsText(std.qh* result, char* rtf);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int EstRTFNotesIsRTFText(char* text);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int IsKindOf(CObject* obj, CRuntimeClass* runtimeClass);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int GetTextExtentPoint32W(HDC__* dc, char* text, int length, tagSIZE* size);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int GetTextMetricsW(HDC__* dc, tagTEXTMETRICW* metrics);

	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe bool CheckString(ATL.fg* str, [MarshalAs(UnmanagedType.U1)] bool option);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint SetTextAlign(CDC* dc, uint align);

	/// <summary>
	/// FontCreateIndirect and PenCreateIndirect pass a newly created GDI handle here, so the
	/// wrapper object takes over that handle.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int GdiObjectAttach(CGdiObject* obj, void* handle);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe HFONT__* CreateFontIndirectW(tagLOGFONTW* logFont);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int GetObjectW(void* handle, int size, void* buffer);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe uint GetTextAlign(HDC__* dc);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int SetRect(tagRECT* rect, int left, int top, int right, int bottom);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void UIntArraySetAtGrow(CUIntArray* array, long index, uint value);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void UIntArraySetSize(CUIntArray* array, long size, long growBy);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowInvalidArgException();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CUIntArray* UIntArrayConstruct(CUIntArray* array);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe CStringArray* StringArrayConstruct(CStringArray* array);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void StringArrayDestruct(CStringArray* array);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void CStringEmpty(ATL.ic* str);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* CStringGetBuffer(ATL.ic* str, int minLength);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CStringGetLength(ATL.ic* str);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.fg* CStringAssign(ATL.fg* str, ATL.fg* other);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void UIntArrayDestruct(CUIntArray* array);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int GdiObjectDelete(CGdiObject* obj);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* storage, int rethrow);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern int __CxxQueryExceptionSize();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxDetectRethrow(void* exceptionPointers);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __CxxExceptionFilter(void* exception, void* type, int adjectives, void* buildCatchObject);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void delete(void* memory);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.fg* CStringConstruct(ATL.fg* str, ATL.fg* other);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int GetDeviceCaps(HDC__* dc, int index);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int DCLineTo(CDC* dc, int x, int y);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CPoint* DCMoveTo(CDC* dc, CPoint* result, int x, int y);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CPen* DCSelectPen(CDC* dc, CPen* pen);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CPen* PenConstruct(CPen* pen, int style, int width, uint color);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* @new(ulong size);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int SetRectEmpty(tagRECT* rect);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe CRuntimeClass* GetObjectRuntimeClass();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void BaseExceptionDestruct(CBaseException* exception);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void ObArraySetSize(CObArray* array, long size, long growBy);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void ObArraySetAtGrow(CObArray* array, long index, CObject* obj);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CBaseException* BaseExceptionConstruct(CBaseException* exception, ExceptionSeverity severity);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void ObArrayDestruct(CObArray* array);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CObArray* ObArrayConstruct(CObArray* array);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CImageWrapper* ImageWrapperConstruct(CImageWrapper* image);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void ImageWrapperDestruct(CImageWrapper* image);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void _CxxThrowException(void* exception, _s__ThrowInfo* throwInfo);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void ReportFailure(sbyte* message);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void _invoke_watson(char* expression, char* function, char* file, uint line, ulong reserved);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool ImageDraw(CImageWrapper* image, CDC* dc, tagRECT* rect);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void ImageGetSize(CImageWrapper* image, CDC* dc, int* width, int* height);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe bool ImageLoad(CImageWrapper* image, std.qq* data);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool ImageLoad(CImageWrapper* image, ATL.fg* fileName);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int DeleteDC(HDC__* dc);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void GdiplusShutdown(ulong token);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* criticalSection);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* criticalSection);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Gdiplus.Status GdipClonePath(Gdiplus.GpPath* path, Gdiplus.GpPath** clone);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Gdiplus.Status GdipCloneStringFormat(Gdiplus.GpStringFormat* format, Gdiplus.GpStringFormat** clone);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* memmove(void* destination, void* source, ulong count);

	/// <summary>
	/// FillNumFieldDashes uses this to write count copies of one character into a string it has
	/// just emptied.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void FillCString(ATL.fg* str, [MarshalAs(UnmanagedType.U2)] char ch, int count);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void PreferencesDestruct(CEstimatingPreferences* preferences);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CRptNumField* CastToNumField(CRptField* field);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe bool FloatToCurrString(double value, ATL.fg* text, [MarshalAs(UnmanagedType.U1)] bool withSymbol, uint decimals, [MarshalAs(UnmanagedType.U1)] bool withGrouping, [MarshalAs(UnmanagedType.U1)] bool withParentheses);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int HasSignificantDigit(double value, int decimals);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe ATL.fg* CStringAppend(ATL.fg* str, [MarshalAs(UnmanagedType.U2)] char ch);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void CleanNumericString(ATL.fg* text, [MarshalAs(UnmanagedType.U1)] bool keepSign);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[return: MarshalAs(UnmanagedType.U1)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe bool FloatToNumString(double value, ATL.fg* text, [MarshalAs(UnmanagedType.U1)] bool withGrouping, uint decimals, [MarshalAs(UnmanagedType.U1)] bool trimZeros);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool PreferencesLoad(CEstimatingPreferences* preferences);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe CEstimatingPreferences* PreferencesConstruct(CEstimatingPreferences* preferences);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int CStringReverseFind(ATL.fg* str, [MarshalAs(UnmanagedType.U2)] char ch);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CStringFindFrom(ATL.fg* str, [MarshalAs(UnmanagedType.U2)] char ch, int start);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int CStringFindText(ATL.fg* str, char* text);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe HPEN__* CreatePenIndirect(tagLOGPEN* logPen);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool StringToPen(ATL.fg* text, CPen* pen);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void CStringFormatId(ATL.fg* str, uint id);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe XSER_Status XSerialGetValue(CXSerialElement* element, ATL.fg* name, ATL.fg* value);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe uint CStringToUInt(ATL.fg* text);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe XSER_Status XSerialSetValue(CXSerialElement* element, ATL.fg* name, ATL.fg* value);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool StringToFont(ATL.fg* text, CFont* font);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* GetStockObject(int index);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe bool StringToFontForDC(ATL.fg* text, CFont* font, CDC* dc);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int _wtoi(char* text);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void VariantInit(tagVARIANT* variant);

	/// <summary>
	/// Called by CheckComError and VariantCopyConstruct for any negative HRESULT.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _com_issue_error(int hr);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.fg* CStringConstruct(ATL.fg* str, [MarshalAs(UnmanagedType.U2)] char ch, int count);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int EnableWindow(HWND__* window, int enable);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* calloc(ulong count, ulong size);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _recalloc(void* memory, ulong count, ulong size);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void StringArraySetAtGrow(CStringArray* array, long index, char* text);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int wcsncpy_s(char* destination, ulong size, char* source, ulong count);

	/// <summary>
	/// CopyFixedText calls this with a fixed capacity of 5001 characters.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int wcscpy_s(char* destination, ulong size, char* source);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void StringArraySetAtGrow(CStringArray* array, long index, ATL.fg* text);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int WndShow(CWnd* window, int command);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ProgressSetPos(CProgressWnd* progress, int position);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void ProgressSetRange(CProgressWnd* progress, int lower, int upper);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void ProgressSetStepRange(CProgressWnd* progress, int lower, int upper);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe CProgressWnd* ProgressConstruct(CProgressWnd* progress, char* title, float scale, CProgressWnd.tspwStopOpt stopOption, [MarshalAs(UnmanagedType.U1)] bool modal, CProgressWnd.tspwConfOpt confirmOption);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void StringArraySetSize(CStringArray* array, long size, long growBy);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ProgressOffsetPos(CProgressWnd* progress, int offset);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void ProgressSetText(CProgressWnd* progress, char* text);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void ProgressDestruct(CProgressWnd* progress);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void CStringTrim(ATL.fg* str);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int DeleteFileW(char* fileName);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* CStringGetData(ATL.ic* str);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe ATL.ic* SimpleStringConstruct(ATL.ic* str, ATL.IAtlStringMgr* manager);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe ATL.IAtlStringMgr* AfxGetStringManager();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SimpleStringDestruct(ATL.ic* str);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CRptLineField* GetLineField(CRptField* field);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CRptSSGroupField* GetSSGroupField(CRptField* field);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CRptGroupField* GetGroupField(CRptField* field);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CRptHdgField* GetHdgField(CRptField* field);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CRptSSHdgField* GetSSHdgField(CRptField* field);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe CRptAlphaField* GetAlphaField(CRptField* field);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CRptNumField* GetNumField(CRptField* field);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CRptImageField* GetImageField(CRptField* field);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void* _getFiberPtrId();

	/// <summary>
	/// ExitCallback calls this only while bki is set and clears bki right after, so it runs at most
	/// once for each time bki is set.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint milliseconds);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern void abort();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern void __security_init_cookie();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern void _Init_thread_wait_v2();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern void _Init_thread_notify();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern void _Init_thread_unlock();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_lock();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void** __current_exception_context();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void terminate();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void** __current_exception();

	internal static unsafe void* @new(ulong size, void* _Where, aa.__clr_placement_new_t tag)
	{
		void* where = _Where;
		return where;
	}

	/// <summary>
	/// Forwards to __ExceptionPtrDestroy; this does not free the memory that holds the
	/// exception_ptr itself.
	/// </summary>
	internal static unsafe void DestroyExceptionPtr(std.exception_ptr* exceptionPtr)
	{
		__ExceptionPtrDestroy(exceptionPtr);
	}

	/// <summary>
	/// Copies only the first 8 bytes of _Right into _this and returns _this so assignments can
	/// chain; nothing past that slot is touched.
	/// </summary>
	internal static unsafe std._Iterator_base12* IteratorBaseAssign(std._Iterator_base12* _this, std._Iterator_base12* _Right)
	{
		long value = *(long*)_Right;
		*(long*)_this = value;
		std._Iterator_base12* result = _this;
		return result;
	}

	/// <summary>
	/// Turns a Win32 error code into an HRESULT. Values that are zero or negative when read as int
	/// come back unchanged. Any other value keeps its low 16 bits, gets 0x7 in bits 16-19 and gets
	/// the top bit set. Examples: 5 becomes 0x80070005, a negative int, and 0 stays 0.
	/// </summary>
	internal static int HRESULT_FROM_WIN32(uint x)
	{
		uint code;

		// Testing the sign as int is what lets values that already have the top bit set pass
		// through unchanged.
		if ((int)x <= 0)
		{
			code = x;
		}
		else
		{
			// The high 16 bits are dropped: 0x12345 becomes 0x72345 here and then 0x80072345.
			x = (x & 0xFFFFu) | 0x70000u;
			code = (x | 0x80000000u);
		}

		int result = (int)code;
		return result;
	}

	/// <summary>
	/// Multiplies in 64 bits so the true product is known before it is narrowed. It returns 0 and
	/// writes *piResult only when the product fits in uint; otherwise *piResult is left untouched
	/// and a negative code is returned. Example: 65536 * 65536 = 4294967296 is one past
	/// uint.MaxValue and fails, while 65535 * 65537 = 4294967295 fits.
	/// </summary>
	internal static unsafe int UIntMult(uint* piResult, uint iLeft, uint iRight)
	{
		// Starting code for the overflow case. Since 534 is 0x216 and positive, the branch below
		// wraps it as HRESULT_FROM_WIN32 would, giving 0x80070216 as a negative int; ULongAdd,
		// ULongMult, IntAdd and UIntAdd produce the same value.
		int result = 534;

		ulong product = (ulong)iLeft * (ulong)iRight;

		if (product > 4294967295uL)
		{
			int error;

			if (result <= 0)
			{
				error = 534;
			}
			else
			{
				result = (result & 0xFFFF) | 0x70000;
				error = (result | -2147483648);
			}

			result = error;
		}
		else
		{
			*piResult = (uint)product;
			result = 0;
		}

		return result;
	}

	/// <summary>
	/// Every TraceCategoryConstruct overload returns _this unchanged and ignores name, and every
	/// numbered TraceCategoryCleanup method is empty, so none of these pairs keeps any state.
	/// </summary>
	internal static unsafe ATL.dd* TraceCategoryConstruct(ATL.dd* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup1()
	{
	}

	internal static unsafe ATL.df* TraceCategoryConstruct(ATL.df* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup2()
	{
	}

	internal static unsafe ATL.dh* TraceCategoryConstruct(ATL.dh* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup3()
	{
	}

	internal static unsafe ATL.dj* TraceCategoryConstruct(ATL.dj* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup4()
	{
	}

	internal static unsafe ATL.dl* TraceCategoryConstruct(ATL.dl* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup5()
	{
	}

	internal static unsafe ATL.dn* TraceCategoryConstruct(ATL.dn* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup6()
	{
	}

	internal static unsafe ATL.dq* TraceCategoryConstruct(ATL.dq* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup7()
	{
	}

	internal static unsafe ATL.ds* TraceCategoryConstruct(ATL.ds* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup8()
	{
	}

	internal static unsafe ATL.du* TraceCategoryConstruct(ATL.du* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup9()
	{
	}

	internal static unsafe ATL.dw* TraceCategoryConstruct(ATL.dw* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup10()
	{
	}

	internal static unsafe ATL.dy* TraceCategoryConstruct(ATL.dy* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup11()
	{
	}

	internal static unsafe ATL.ea* TraceCategoryConstruct(ATL.ea* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup12()
	{
	}

	internal static unsafe ATL.ec* TraceCategoryConstruct(ATL.ec* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup13()
	{
	}

	internal static unsafe ATL.ee* TraceCategoryConstruct(ATL.ee* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup14()
	{
	}

	internal static unsafe ATL.eg* TraceCategoryConstruct(ATL.eg* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup15()
	{
	}

	internal static unsafe ATL.ei* TraceCategoryConstruct(ATL.ei* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup16()
	{
	}

	internal static unsafe ATL.ek* TraceCategoryConstruct(ATL.ek* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup17()
	{
	}

	internal static unsafe ATL.em* TraceCategoryConstruct(ATL.em* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup18()
	{
	}

	internal static unsafe ATL.eo* TraceCategoryConstruct(ATL.eo* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup19()
	{
	}

	internal static unsafe ATL.eq* TraceCategoryConstruct(ATL.eq* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup20()
	{
	}

	internal static unsafe ATL.es* TraceCategoryConstruct(ATL.es* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup21()
	{
	}

	internal static unsafe ATL.eu* TraceCategoryConstruct(ATL.eu* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup22()
	{
	}

	internal static unsafe ATL.ew* TraceCategoryConstruct(ATL.ew* _this, char* name)
	{
		return _this;
	}

	internal static void TraceCategoryCleanup23()
	{
	}

	/// <summary>
	/// Picks the throw by code: the one value compared here goes to AfxThrowMemoryException, and
	/// any other hr goes to AfxThrowOleException with hr attached. BstrCopyConstruct passes that
	/// same value when a copy fails, so its failure surfaces as a memory exception.
	/// </summary>
	internal static void AtlThrow(int hr)
	{
		if (hr == -2147024882)
		{
			AfxThrowMemoryException();
		}
		else
		{
			AfxThrowOleException(hr);
		}
	}

	internal static unsafe void CriticalSectionConstruct(ATL.CComCriticalSection* _this)
	{
	}

	/// <summary>
	/// Initializes the section in place, treating _this as the raw critical-section structure, with
	/// spin count 0 and no flags. It returns 0 on success. On failure it reads GetLastError and
	/// converts it the same way HRESULT_FROM_WIN32 does; for example, 8 becomes 0x80070008 as a
	/// negative int. The section should be entered only after this returns 0.
	/// </summary>
	internal static unsafe int CriticalSectionInit(ATL.CComCriticalSection* _this)
	{
		uint error;
		int result = 0;

		if (InitializeCriticalSectionEx(
			(_RTL_CRITICAL_SECTION*)_this, 
			0u, 
			0u) == 0)
		{
			error = GetLastError();

			uint hr;

			if ((int)error <= 0)
			{
				hr = error;
			}
			else
			{
				error = (error & 0xFFFFu) | 0x70000u;
				hr = (error | 0x80000000u);
			}

			result = (int)hr;
		}

		return result;
	}

	/// <summary>
	/// Deletes the section and reports 0 whatever the native delete did.
	/// </summary>
	internal static unsafe int CriticalSectionTerm(ATL.CComCriticalSection* _this)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)_this);
		int result = 0;
		return result;
	}

	/// <summary>
	/// Copy-constructs a BSTR wrapper: its first 8 bytes get an independent copy from BstrCopy. A
	/// null source gives a null copy and is not an error. A non-null source whose copy comes back
	/// null throws through AtlThrow with the memory code, so a constructed object never silently
	/// loses a non-null value.
	/// </summary>
	[SpecialName]
	internal static unsafe ATL.CComBSTR* BstrCopyConstruct(ATL.CComBSTR* _this, ATL.CComBSTR* src)
	{
		*(char**)_this = BstrCopy(src);

		byte srcIsNull;

		// The source is tested after the copy, so a null result can be told apart as either a null
		// source or a failed allocation.
		if (*(long*)src == 0L)
		{
			srcIsNull = 1;
		}
		else
		{
			srcIsNull = 0;
		}

		ATL.CComBSTR* result;
		byte copyFailed;

		byte check = srcIsNull;

		if (check == 0)
		{
			byte thisIsNull;

			if (*(long*)_this == 0L)
			{
				thisIsNull = 1;
			}
			else
			{
				thisIsNull = 0;
			}

			copyFailed = thisIsNull;

			if (copyFailed != 0)
			{
				AtlThrow(-2147024882);
			}
		}

		result = _this;
		return result;
	}

	/// <summary>
	/// Returns a newly allocated duplicate that the caller owns, or null when the wrapped BSTR is
	/// null. The length is taken in bytes and copied with SysAllocStringByteLen, so a 3-character
	/// string copies 6 bytes. A null result for a non-null source means the allocation failed.
	/// </summary>
	internal static unsafe char* BstrCopy(ATL.CComBSTR* _this)
	{
		byte isNull;

		if (*(long*)_this == 0L)
		{
			isNull = 1;
		}
		else
		{
			isNull = 0;
		}

		char* result;

		byte check = isNull;
		uint nByteLen;

		if (check != 0)
		{
			result = null;
		}
		else if (*(long*)_this != 0L)
		{
			nByteLen = SysStringByteLen(*(char**)_this);
			result = SysAllocStringByteLen(*(sbyte**)_this, nByteLen);
		}
		else
		{
			result = SysAllocStringByteLen(null, 0u);
		}

		return result;
	}

	/// <summary>
	/// True when the first 8 bytes, which hold the BSTR pointer, are zero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool BstrIsNull(ATL.CComBSTR* _this)
	{
		byte isNull;

		if (*(long*)_this == 0L)
		{
			isNull = 1;
		}
		else
		{
			isNull = 0;
		}

		bool result = isNull != 0;
		return result;
	}

	/// <summary>
	/// Treats the wrapper as a raw VARIANT and copies pSrc into it. The HRESULT is returned
	/// unchecked, so callers must test it themselves; VariantCopyConstruct throws instead.
	/// </summary>
	internal static unsafe int VariantCopyFrom(ATL.CComVariant* _this, tagVARIANT* pSrc)
	{
		int result = VariantCopy((tagVARIANT*)_this, pSrc);
		return result;
	}

	/// <summary>
	/// Writes the manager pointer into the first slot of the nil-string data; nothing else in the
	/// block changes.
	/// </summary>
	internal static unsafe void NilStringDataSetManager(ATL.CNilStringData* _this, ATL.IAtlStringMgr* pMgr)
	{
		*(ATL.IAtlStringMgr**)_this = pMgr;
	}

	/// <summary>
	/// Copies the single 64-bit span value and returns _this so assignments can chain.
	/// </summary>
	[SpecialName]
	internal static unsafe ATL.CFileTimeSpan* FileTimeSpanCopy(ATL.CFileTimeSpan* _this, ATL.CFileTimeSpan* span)
	{
		*(long*)_this = *(long*)span;
		return _this;
	}

	/// <summary>
	/// Reports success (0) without doing any work.
	/// </summary>
	internal static int _AfxInitManaged()
	{
		int result = 0;
		return result;
	}

	/// <summary>
	/// Copies nothing and returns the target unchanged.
	/// </summary>
	[SpecialName]
	internal static unsafe CDumpContext* DumpContextCopy(CDumpContext* _this, CDumpContext* dcSrc)
	{
		return _this;
	}

	/// <summary>
	/// Moves ownership: the source slot is read, zeroed, and only then stored in _this, so
	/// afterwards exactly one of the two holds the handle. If h holds 0x40, _this ends with 0x40
	/// and h with 0.
	/// </summary>
	[SpecialName]
	internal static unsafe ATL.CHandle* HandleMoveConstruct(ATL.CHandle* _this, ATL.CHandle* h)
	{
		*(long*)_this = 0L;
		void* moved;
		void* value = *(void**)h;
		*(long*)h = 0L;
		moved = value;
		*(void**)_this = moved;
		return _this;
	}

	/// <summary>
	/// Overwrites the stored handle without closing the old one, so the caller must detach or close
	/// a held handle before attaching another.
	/// </summary>
	internal static unsafe void HandleAttach(ATL.CHandle* _this, void* h)
	{
		*(void**)_this = h;
	}

	/// <summary>
	/// Returns the held handle and zeroes the slot, which passes responsibility for the handle to
	/// the caller.
	/// </summary>
	internal static unsafe void* HandleDetach(ATL.CHandle* _this)
	{
		void* result;
		void* value = *(void**)_this;

		*(long*)_this = 0L;

		result = value;
		return result;
	}

	internal static unsafe ATL.CAtlReleaseManagedClassFactories* ReleaseManagedClassFactoriesConstruct(ATL.CAtlReleaseManagedClassFactories* _this)
	{
		return _this;
	}

	internal static unsafe void RegisterStaticCleanup()
	{
		_atexit_m((delegate*<void>)(&btk));
	}

	/// <summary>
	/// The manager object is used as its own interface, so the same pointer is returned.
	/// </summary>
	internal static unsafe ATL.IAtlStringMgr* StringMgrGetInterface(ATL.CAtlStringMgr* _this)
	{
		ATL.IAtlStringMgr* result = (ATL.IAtlStringMgr*)_this;
		return result;
	}

	/// <summary>
	/// Calls bts and returns _this; InitializeStringManager makes the same call without an object.
	/// </summary>
	internal static unsafe ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* StringMgrStaticInitializerConstruct(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* _this)
	{
		bts();
		return _this;
	}

	internal static unsafe void* StringMgrStaticInitializerAddress(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* _this)
	{
		void* result = (void*)_this;
		return result;
	}

	internal static unsafe void InitializeStringManager()
	{
		bts();
	}

	[SpecialName]
	internal static unsafe std.go* AllocatorCopyConstruct(std.go* _this, std.go* other)
	{
		return _this;
	}

	/// <summary>
	/// Overflow-checked 64-bit add. The test compares the headroom ulong.MaxValue - tLeft with
	/// tRight, and that subtraction cannot overflow. Example: tLeft = ulong.MaxValue - 1 and tRight
	/// = 2 leave headroom 1 &lt; 2, so the negative code comes back and *ptResult is unchanged;
	/// with tRight = 1 it writes ulong.MaxValue.
	/// </summary>
	internal static unsafe int ULongAdd(ulong* ptResult, ulong tLeft, ulong tRight)
	{
		int result = 534;

		int status;

		if (ulong.MaxValue - tLeft < tRight)
		{
			int error;

			if (result <= 0)
			{
				error = 534;
			}
			else
			{
				result = (result & 0xFFFF) | 0x70000;
				error = (result | -2147483648);
			}

			status = error;
		}
		else
		{
			*(long*)ptResult = (long)(tLeft + tRight);
			status = 0;
		}

		return status;
	}

	/// <summary>
	/// Overflow-checked 64-bit multiply. A tLeft of 0 is handled first, both because the product is
	/// then 0 and because the division test below would divide by zero. Otherwise ulong.MaxValue /
	/// tLeft is the largest tRight that fits: for tLeft = 2^32 that is 2^32 - 1, so tRight = 2^32
	/// fails and 2^32 - 1 succeeds.
	/// </summary>
	internal static unsafe int ULongMult(ulong* ptResult, ulong tLeft, ulong tRight)
	{
		int result = 534;

		int status;

		if (tLeft == 0uL)
		{
			*(long*)ptResult = 0L;
			status = 0;
		}
		else if (ulong.MaxValue / tLeft < tRight)
		{
			int error;

			if (result <= 0)
			{
				error = 534;
			}
			else
			{
				result = (result & 0xFFFF) | 0x70000;
				error = (result | -2147483648);
			}

			status = error;
		}
		else
		{
			*(long*)ptResult = (long)(tLeft * tRight);
			status = 0;
		}

		return status;
	}

	/// <summary>
	/// Checked int add that compares int.MaxValue - tLeft with tRight. With tLeft = 2000000000 and
	/// tRight = 200000000 the headroom is 147483647, which is smaller than tRight, so the error
	/// code comes back and *ptResult is not written.
	/// </summary>
	internal static unsafe int IntAdd(int* ptResult, int tLeft, int tRight)
	{
		int result = 534;

		int status;

		if (int.MaxValue - tLeft < tRight)
		{
			int error;

			if (result <= 0)
			{
				error = 534;
			}
			else
			{
				result = (result & 0xFFFF) | 0x70000;
				error = (result | -2147483648);
			}

			status = error;
		}
		else
		{
			*ptResult = tLeft + tRight;
			status = 0;
		}

		return status;
	}

	/// <summary>
	/// Rounds n up to the next multiple of nAlign, which must be a power of two for the mask to
	/// work. Because + binds tighter than &amp;, this is (n + nAlign - 1) &amp; ~(nAlign - 1).
	/// Example: n = 13 and nAlign = 8 give 20 &amp; ~7 = 16, and n = 16 stays 16.
	/// </summary>
	internal static int AlignUp(int n, uint nAlign)
	{
		int result = n + ((int)nAlign - 1) & ~((int)nAlign - 1);
		return result;
	}

	/// <summary>
	/// Checked uint add with the same pattern and error code as ULongAdd. uint.MaxValue -
	/// 4000000000 is 294967295, so adding 300000000 to 4000000000 fails while adding 294967295 fits
	/// exactly.
	/// </summary>
	internal static unsafe int UIntAdd(uint* ptResult, uint tLeft, uint tRight)
	{
		int result = 534;

		int status;

		if (uint.MaxValue - tLeft < tRight)
		{
			int error;

			if (result <= 0)
			{
				error = 534;
			}
			else
			{
				result = (result & 0xFFFF) | 0x70000;
				error = (result | -2147483648);
			}

			status = error;
		}
		else
		{
			*ptResult = tLeft + tRight;
			status = 0;
		}

		return status;
	}

	internal static unsafe void GpDestruct(ATL.gp* _this)
	{
		buy(_this);
	}

	internal static unsafe void PdfDestruct(CPDF* _this)
	{
		bvm(_this);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool PdfQueryState(CPDF* _this)
	{
		bool result = bvt(_this, 3);
		return result;
	}

	/// <summary>
	/// The cast means the resource string's storage must begin with the string object, which is the
	/// only part torn down here.
	/// </summary>
	internal static unsafe void ResourceStringDestruct(CResourceString* _this)
	{
		CStringDestruct((ATL.fg*)_this);
	}

	/// <summary>
	/// Compares str1 with str2's character buffer and is true only when the compare result is 0;
	/// CStringCompare decides whether case matters.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool StringsEqual(ATL.fg* str1, ATL.fg* str2)
	{
		int equal;

		if (CStringCompare(str1, CStringGetString((ATL.ic*)str2)) == 0)
		{
			equal = 1;
		}
		else
		{
			equal = 0;
		}

		bool result = equal != 0;
		return result;
	}

	/// <summary>
	/// Converts a null-terminated wide string into the caller's byte buffer lpa, which is nChars
	/// bytes long, using code page acp. Returns null when either pointer is null or the conversion
	/// fails, for example when the converted text plus its terminator needs more than nChars bytes;
	/// otherwise returns lpa.
	/// </summary>
	internal static unsafe sbyte* AtlW2AHelper(sbyte* lpa, char* lpw, int nChars, uint acp)
	{
		sbyte* result;

		if (lpa == null || lpw == null)
		{
			result = null;
		}
		else
		{
			*lpa = 0;
			int converted = WideCharToMultiByte(acp, 0u, lpw, -1, lpa, nChars, null, null);

			if (converted == 0)
			{
				result = null;
			}
			else
			{
				result = lpa;
			}
		}

		return result;
	}

	internal static uint GetDefaultCodePage()
	{
		uint result = 3u;
		return result;
	}

	/// <summary>
	/// Always uses the wide-character form; FormatMessage below does the same.
	/// </summary>
	internal static unsafe int MessageBox(HWND__* hWnd, char* lpText, char* lpCaption, uint uType)
	{
		int result = MessageBoxW(hWnd, lpText, lpCaption, uType);
		return result;
	}

	internal static unsafe uint FormatMessage(uint dwFlags, void* lpSource, uint dwMessageId, uint dwLanguageId, char* lpBuffer, uint nSize, sbyte** Arguments)
	{
		uint result = FormatMessageW(dwFlags, lpSource, dwMessageId, dwLanguageId, lpBuffer, nSize, Arguments);
		return result;
	}

	internal static unsafe void XSerialConstruct(IXSerial* _this)
	{
	}

	internal static unsafe void XSerialDestruct(IXSerial* _this)
	{
	}

	/// <summary>
	/// bwj runs first on every call. If bit 1 of flags is set, the memory is freed: with the sized
	/// delete and 104 bytes when bit 4 is also set, with the unsized delete otherwise. If bit 1 is
	/// clear, the memory is kept. The pointer is returned in every case, even after it has been
	/// freed, so callers must not use it when bit 1 was set. The later *Delete helpers follow this
	/// pattern with their own sizes.
	/// </summary>
	internal static unsafe void* RptFontDelete(CRptFont* _this, uint flags)
	{
		bwj(_this);

		if ((flags & 1) != 0)
		{
			if ((flags & 4) == 0)
			{
				delete(_this);
			}
			else
			{
				delete(_this, 104uL);
			}
		}

		void* result = _this;
		return result;
	}

	/// <summary>
	/// Same flag handling as RptFontDelete; cjp runs first and the sized free uses 56 bytes.
	/// </summary>
	internal static unsafe void* RptPenDelete(CRptPen* _this, uint flags)
	{
		cjp(_this);

		if ((flags & 1) != 0)
		{
			if ((flags & 4) == 0)
			{
				delete(_this);
			}
			else
			{
				delete(_this, 56uL);
			}
		}

		void* result = _this;
		return result;
	}

	/// <summary>
	/// A base field adds nothing to the export.
	/// </summary>
	internal static unsafe void FieldExport(CRptField* _this, ATL.fg* text, CRptExport* export)
	{
	}

	/// <summary>
	/// A base field reports that nothing was printed (false) and leaves the column, page and row
	/// arguments unchanged.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool FieldPrint(CRptField* _this, CDC* pDC, int* nCurCol, int* nRightColumn, double* nCurPg, int nDeviceLeft, int nDeviceRight, int nPrintableSpace, CRptRow* pCurRow)
	{
		bool result = false;
		return result;
	}

	/// <summary>
	/// A base field is always printable.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool FieldCanPrint(CRptField* _this)
	{
		bool result = true;
		return result;
	}

	/// <summary>
	/// Both width overloads and the height report 0 for a base field, whether or not a device
	/// context is given.
	/// </summary>
	internal static unsafe int FieldGetWidth(CRptField* _this)
	{
		int result = 0;
		return result;
	}

	internal static unsafe int FieldGetWidth(CRptField* _this, CDC* pDC)
	{
		int result = 0;
		return result;
	}

	internal static unsafe int FieldGetHeight(CRptField* _this)
	{
		int result = 0;
		return result;
	}

	/// <summary>
	/// The assignment goes through the alpha-field routine bxe, so a heading field is copied
	/// exactly like its alpha-field part; _this is returned so assignments can chain.
	/// </summary>
	internal static unsafe CRptHdgField* HdgFieldAssign(CRptHdgField* _this, CRptHdgField* other)
	{
		bxe((CRptAlphaField*)_this, (CRptAlphaField*)other);
		CRptHdgField* result = _this;
		return result;
	}

	/// <summary>
	/// Same flag handling as RptFontDelete; ckb runs first and the sized free uses 1752 bytes.
	/// </summary>
	internal static unsafe void* RptExportDelete(CRptExport* _this, uint flags)
	{
		ckb(_this);

		if ((flags & 1) != 0)
		{
			if ((flags & 4) == 0)
			{
				delete(_this);
			}
			else
			{
				delete(_this, 1752uL);
			}
		}

		void* result = _this;
		return result;
	}

	/// <summary>
	/// Heading, image, row and number fields report the class from cbe; alpha, spreadsheet-heading
	/// and line fields report byo's.
	/// </summary>
	internal static unsafe CRuntimeClass* HdgFieldGetRuntimeClass()
	{
		CRuntimeClass* result = cbe();
		return result;
	}

	/// <summary>
	/// Returns a pointer to the larger value, and _Left on a tie; for 5 and 5 it returns _Left.
	/// </summary>
	internal static unsafe int* MaxInt(int* _Left, int* _Right)
	{
		int* result;

		if (*_Left < *_Right)
		{
			result = _Right;
		}
		else
		{
			result = _Left;
		}

		return result;
	}

	/// <summary>
	/// Makes a blank, space-padded field visible. If the string has at least 2 characters and
	/// starts and ends with a space, its leading spaces become '&lt;' followed by dashes and its
	/// trailing spaces become dashes followed by '&gt;'. Inner text is kept: "  a  " becomes
	/// "&lt;-a-&gt;". Shorter strings, or strings without a space at both ends, are left as they
	/// are.
	/// </summary>
	internal static unsafe void MarkBlankField(ATL.fg* sField)
	{
		int index;
		int length = CStringGetLength((ATL.ic*)sField);

		if (length < 2 || CStringCharAt((ATL.ic*)sField, 0) != ' ' || CStringCharAt((ATL.ic*)sField, length - 1) != ' ')
		{
			return;
		}

		CStringSetAt((ATL.ic*)sField, 0, '<');

		// Stops at the first non-space character, or runs to the end when the field is all spaces:
		// "    " becomes "<---" at this point.
		for (index = 1; index < length && CStringCharAt((ATL.ic*)sField, index) == ' '; index++)
		{
			CStringSetAt((ATL.ic*)sField, index, '-');
		}

		// This comes after the forward pass so the last position ends as '>' even if that pass
		// turned it into a dash; "<---" becomes "<-->".
		CStringSetAt((ATL.ic*)sField, 
			length - 1, '>');

		// Walks back only over spaces that remain. In the all-space case they are already dashes,
		// so this loop stops at once.
		for (index = length - 2; index >= 0 && CStringCharAt((ATL.ic*)sField, index) == ' '; index--)
		{
			CStringSetAt((ATL.ic*)sField, index, '-');
		}
	}

	internal static unsafe CRuntimeClass* AlphaFieldGetRuntimeClass()
	{
		CRuntimeClass* result = byo();
		return result;
	}

	internal static unsafe CRuntimeClass* SSHdgFieldGetRuntimeClass()
	{
		CRuntimeClass* result = byo();
		return result;
	}

	/// <summary>
	/// True when the held pointer in the first 8 bytes is nonzero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool WideStringHasValue(std.qh* _this)
	{
		byte hasValue;

		if (*(long*)_this != 0L)
		{
			hasValue = 1;
		}
		else
		{
			hasValue = 0;
		}

		bool result = hasValue != 0;
		return result;
	}

	/// <summary>
	/// Returns the held pointer, which may be null; it stays owned by _this.
	/// </summary>
	internal static unsafe char* WideStringGet(std.qh* _this)
	{
		char* result = *(char**)_this;
		return result;
	}

	/// <summary>
	/// Frees the held buffer only when it is non-null, and leaves the slot holding the same value
	/// afterwards.
	/// </summary>
	internal static unsafe void WideStringRelease(std.qh* _this)
	{
		if (*(long*)_this != 0L)
		{
			Deallocate(*(void**)_this);
		}
	}

	/// <summary>
	/// Frees _Ptr with the same Deallocate that WideStringRelease uses; the deleter object carries
	/// no state.
	/// </summary>
	internal static unsafe void WideStringDeleter(std.qi* _this, char* _Ptr)
	{
		Deallocate(_Ptr);
	}

	internal static unsafe std.qi* WideStringDeleterOf(std.qj* _this)
	{
		std.qi* result = (std.qi*)_this;
		return result;
	}

	internal static unsafe void delete(void* memory, void* where, y.__clr_placement_new_t tag)
	{
	}

	internal static unsafe void* @new(ulong size, void* _Where, y.__clr_placement_new_t tag)
	{
		void* where = _Where;
		return where;
	}

	/// <summary>
	/// A rectangle's first two ints are left and top, so the returned point shares that memory, and
	/// writing through it moves the rectangle's corner. RectTopLeftConst does the same.
	/// </summary>
	internal static unsafe CPoint* RectTopLeft(CRect* _this)
	{
		return (CPoint*)_this;
	}

	internal static unsafe int GetTextMetrics(HDC__* hdc, tagTEXTMETRICW* lptm)
	{
		int result = GetTextMetricsW(hdc, lptm);
		return result;
	}

	/// <summary>
	/// Creates a font from the description and attaches the new handle to the wrapper, returning
	/// the attach result. If creation fails, the null handle is what gets passed to the attach
	/// call.
	/// </summary>
	internal static unsafe int FontCreateIndirect(CFont* _this, tagLOGFONTW* lpLogFont)
	{
		int result = GdiObjectAttach((CGdiObject*)_this, CreateFontIndirectW(lpLogFont));
		return result;
	}

	internal static unsafe int GetObject(void* h, int c, void* pv)
	{
		int result = GetObjectW(h, c, pv);
		return result;
	}

	internal static unsafe void RectSet(CRect* _this, int x1, int y1, int x2, int y2)
	{
		SetRect((tagRECT*)_this, x1, y1, x2, y2);
	}

	/// <summary>
	/// Setting size 0 drops every element; ObArrayRemoveAll and StringArrayRemoveAll pass the same
	/// two values for their array types.
	/// </summary>
	internal static unsafe void UIntArrayRemoveAll(CUIntArray* _this)
	{
		UIntArraySetSize(_this, 
			0L, -1L);
	}

	/// <summary>
	/// Releases p with the unsized delete, so p must come from the matching allocation.
	/// </summary>
	internal static unsafe void FreeObject(void* p)
	{
		delete(p);
	}

	/// <summary>
	/// The base object's serialize, validity check, dump and destruct methods are all no-ops, and
	/// ObjectConstruct only returns _this.
	/// </summary>
	internal static unsafe void ObjectSerialize(CObject* _this, CArchive* ar)
	{
	}

	internal static unsafe void ObjectAssertValid(CObject* _this)
	{
	}

	internal static unsafe void ObjectDump(CObject* _this, CDumpContext* dc)
	{
	}

	internal static unsafe void ObjectDestruct(CObject* _this)
	{
	}

	internal static unsafe CObject* ObjectConstruct(CObject* _this)
	{
		return _this;
	}

	/// <summary>
	/// This method and RptPenGetRuntimeClass both return the value of GetObjectRuntimeClass.
	/// </summary>
	internal static unsafe CRuntimeClass* ObjectGetRuntimeClass()
	{
		CRuntimeClass* result = GetObjectRuntimeClass();
		return result;
	}

	/// <summary>
	/// Computes an edge position for page nPage after rounding a fractional page up. Each earlier
	/// page adds nPrintableSpace plus a 50-unit gap, and a non-null device context shifts the
	/// result down by 30000. Example: nDeviceEdge 100, nPrintableSpace 1000 and nPage 2.3 (rounded
	/// to 3) give 100 + 2000 + 100 = 2200 without a DC, and -27800 with one. Page 1 adds nothing.
	/// </summary>
	internal static unsafe int PageEdge(CDC* pDC, int nDeviceEdge, int nPrintableSpace, double nPage)
	{
		nPage = Math.Ceiling(nPage);

		int offset;

		if (pDC != null)
		{
			offset = 30000;
		}
		else
		{
			offset = 0;
		}

		int result;
		int margin = offset;

		// The sum is computed in double and truncated toward zero by the int cast.
		result = (int)((double)nDeviceEdge - (double)margin + (double)nPrintableSpace * (nPage - 1.0) + 50.0 * (nPage - 1.0));
		return result;
	}

	internal static unsafe void* Allocate(ulong nSize)
	{
		void* result = @new(nSize);
		return result;
	}

	internal static unsafe CPoint* RectTopLeftConst(CRect* _this)
	{
		return (CPoint*)_this;
	}

	internal static unsafe void RectSetEmpty(CRect* _this)
	{
		SetRectEmpty((tagRECT*)_this);
	}

	/// <summary>
	/// Same flag handling as RptFontDelete; cdz runs first and the sized free uses 232 bytes.
	/// </summary>
	internal static unsafe void* RptGroupFieldDelete(CRptGroupField* _this, uint flags)
	{
		cdz(_this);

		if ((flags & 1) != 0)
		{
			if ((flags & 4) == 0)
			{
				delete(_this);
			}
			else
			{
				delete(_this, 232uL);
			}
		}

		void* result = _this;
		return result;
	}

	/// <summary>
	/// A spreadsheet group field is destroyed through its group-field part with cdz, the same call
	/// RptGroupFieldDelete makes.
	/// </summary>
	internal static unsafe void SSGroupFieldDestruct(CRptSSGroupField* field)
	{
		cdz((CRptGroupField*)field);
	}

	/// <summary>
	/// Same as RptGroupFieldDelete, except the sized free uses 240 bytes, 8 more than the 232 for a
	/// group field.
	/// </summary>
	internal static unsafe void* RptSSGroupFieldDelete(CRptSSGroupField* _this, uint flags)
	{
		cdz((CRptGroupField*)_this);

		if ((flags & 1) != 0)
		{
			if ((flags & 4) == 0)
			{
				delete(_this);
			}
			else
			{
				delete(_this, 240uL);
			}
		}

		void* result = _this;
		return result;
	}

	/// <summary>
	/// Paired with SSGroupFieldIsSpreadsheet: a plain group field answers false, the spreadsheet
	/// variant true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GroupFieldIsSpreadsheet(CRptGroupField* field)
	{
		bool result = false;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SSGroupFieldIsSpreadsheet(CRptSSGroupField* field)
	{
		bool result = true;
		return result;
	}

	/// <summary>
	/// Same flag handling as RptFontDelete; cmm runs first and the sized free uses 88 bytes.
	/// </summary>
	internal static unsafe void* RptRowDelete(CRptRow* _this, uint flags)
	{
		cmm(_this);

		if ((flags & 1) != 0)
		{
			if ((flags & 4) == 0)
			{
				delete(_this);
			}
			else
			{
				delete(_this, 88uL);
			}
		}

		void* result = _this;
		return result;
	}

	/// <summary>
	/// Only the base exception cleanup runs; RptExceptionDelete runs the same cleanup and then
	/// frees 80 bytes when bit 1 is set.
	/// </summary>
	internal static unsafe void RptExceptionDestruct(CRptException* _this)
	{
		BaseExceptionDestruct((CBaseException*)_this);
	}

	internal static unsafe void* RptExceptionDelete(CRptException* _this, uint flags)
	{
		BaseExceptionDestruct((CBaseException*)_this);

		if ((flags & 1) != 0)
		{
			if ((flags & 4) == 0)
			{
				delete(_this);
			}
			else
			{
				delete(_this, 80uL);
			}
		}

		void* result = _this;
		return result;
	}

	internal static unsafe CRuntimeClass* LineFieldGetRuntimeClass()
	{
		CRuntimeClass* result = byo();
		return result;
	}

	/// <summary>
	/// Group fields report cdw's class, unlike the other field kinds here.
	/// </summary>
	internal static unsafe CRuntimeClass* GroupFieldGetRuntimeClass()
	{
		CRuntimeClass* result = cdw();
		return result;
	}

	internal static unsafe void ObArrayRemoveAll(CObArray* array)
	{
		ObArraySetSize(array, 0L, -1L);
	}

	/// <summary>
	/// Image fields do no preparation for the device context here.
	/// </summary>
	internal static unsafe void ImageFieldPrepare(CRptImageField* field, CDC* dc)
	{
	}

	/// <summary>
	/// Same flag handling as RptFontDelete; cfz runs first and the sized free uses 184 bytes.
	/// </summary>
	internal static unsafe void* RptImageFieldDelete(CRptImageField* _this, uint flags)
	{
		cfz(_this);

		if ((flags & 1) != 0)
		{
			if ((flags & 4) == 0)
			{
				delete(_this);
			}
			else
			{
				delete(_this, 184uL);
			}
		}

		void* result = _this;
		return result;
	}

	/// <summary>
	/// Stores the native path pointer in the wrapper's first slot without releasing any earlier
	/// one.
	/// </summary>
	internal static unsafe void GraphicsPathSetNative(Gdiplus.GraphicsPath* _this, Gdiplus.GpPath* nativePathArg)
	{
		*(Gdiplus.GpPath**)_this = nativePathArg;
	}

	/// <summary>
	/// Calls cfj and then cfk in that order before returning _this; InitializeImageStatics makes
	/// the same two calls.
	/// </summary>
	internal static unsafe ATL.ATLImplementationDetails.CImageStaticInitializer* ImageStaticInitializerConstruct(ATL.ATLImplementationDetails.CImageStaticInitializer* _this)
	{
		cfj();
		cfk();
		return _this;
	}

	internal static unsafe void InitializeImageStatics()
	{
		cfj();
		cfk();
	}

	internal static unsafe void InitGdiPlusDestruct(ATL.CImage.CInitGDIPlus* _this)
	{
		cfr(_this);
	}

	internal static unsafe CRuntimeClass* ImageFieldGetRuntimeClass()
	{
		CRuntimeClass* result = cbe();
		return result;
	}

	/// <summary>
	/// Unlike the other delete helpers, bit 4 is not checked: when bit 1 is set, the 24-byte sized
	/// delete always runs after cgi.
	/// </summary>
	internal static unsafe void* ImageDataDelete(std.qq* _this, uint flags)
	{
		cgi(_this);

		if ((flags & 1) != 0)
		{
			delete(_this, 24uL);
		}

		void* result = _this;
		return result;
	}

	internal static unsafe void ImageDataDestruct(std.qq* _this)
	{
		cgi(_this);
	}

	/// <summary>
	/// The allocator construct and copy methods copy nothing. The allocator is reached by casting
	/// the container pointer, as ImageDataGetAllocator does, so no separate allocator field is
	/// read.
	/// </summary>
	internal static unsafe std.qz* ByteAllocatorConstruct(std.qz* _this, std.qz* _Al)
	{
		std.qz* result = _this;
		return result;
	}

	internal static unsafe std.qz* ImageDataGetAllocator(std.qq* _this)
	{
		std.qz* result = (std.qz*)_this;
		return result;
	}

	[SpecialName]
	internal static unsafe std.qz* ByteAllocatorCopy(std.qz* _this, std.qz* other)
	{
		return _this;
	}

	internal static unsafe std.qz* ForwardAllocator(std.qz* _Arg)
	{
		std.qz* result = _Arg;
		return result;
	}

	internal static unsafe byte** ForwardBytePointer(byte** _Arg)
	{
		byte** result = _Arg;
		return result;
	}

	internal static unsafe byte* DereferenceIterator(byte** _It)
	{
		byte* result = *_It;
		return result;
	}

	internal static unsafe byte* DereferenceValue(byte** _Val)
	{
		byte* result = *_Val;
		return result;
	}

	internal static unsafe void DestroyRange(byte* _First, byte* _Last, std.qz* _Al)
	{
	}

	internal static unsafe std.qz* VectorValGetAllocator(std.qy* _this)
	{
		std.qz* result = (std.qz*)_this;
		return result;
	}

	/// <summary>
	/// Destroys the held image data through cgi when the slot is non-null; the slot itself is
	/// neither cleared nor freed.
	/// </summary>
	internal static unsafe void ImageDataHolderRelease(std.rd* _this)
	{
		if (*(long*)_this != 0L)
		{
			cgi(*(std.qq**)_this);
		}
	}

	internal static unsafe std.qz* ImageDataGetAllocatorConst(std.qq* _this)
	{
		std.qz* result = (std.qz*)_this;
		return result;
	}

	/// <summary>
	/// If the requested capacity is larger than chf's value, chd is called first; che is then
	/// called with the requested capacity in every case.
	/// </summary>
	internal static unsafe void ImageDataReserve(std.qq* _this, ulong _Newcapacity)
	{
		if (_Newcapacity > chf(_this))
		{
			chd();
		}

		che(_this, _Newcapacity);
	}

	internal static unsafe byte** MoveBytePointer(byte** _Arg)
	{
		byte** result = _Arg;
		return result;
	}

	internal static unsafe byte* UnfancyByte(byte* _Ptr)
	{
		byte* result = _Ptr;
		return result;
	}

	internal static unsafe void TidyGuardDestruct(std.re* _this)
	{
	}

	internal static unsafe std.qz* VectorValGetAllocatorConst(std.qy* _this)
	{
		std.qz* result = (std.qz*)_this;
		return result;
	}

	internal static unsafe byte* ForwardByte(byte* _Arg)
	{
		byte* result = _Arg;
		return result;
	}

	/// <summary>
	/// Copies a single byte from _Val to _Ptr; the allocator argument is not used.
	/// </summary>
	internal static unsafe void ConstructByte(std.qz* allocator, byte* _Ptr, byte* _Val)
	{
		byte* destination = _Ptr;
		byte* source = _Val;
		*destination = *source;
	}

	/// <summary>
	/// Reads the count through a long pointer and reinterprets it as ulong, so the bits reach
	/// ByteAllocatorAllocate unchanged.
	/// </summary>
	internal static unsafe byte* AllocateBytes(std.qz* _Al, ulong* _Count)
	{
		byte* result = ByteAllocatorAllocate(_Al, (ulong)(*(long*)_Count));
		return result;
	}

	internal static long MaxPtrDiff()
	{
		long result;

		result = long.MaxValue;

		return result;
	}

	/// <summary>
	/// Returns the smaller value, and _Left on a tie. Both are compared as unsigned, so a value
	/// that would read as a negative long counts as very large.
	/// </summary>
	internal static unsafe ulong* MinULong(ulong* _Left, ulong* _Right)
	{
		ulong* result;

		if ((ulong)(*(long*)_Right) < (ulong)(*(long*)_Left))
		{
			result = _Right;
		}
		else
		{
			result = _Left;
		}

		return result;
	}

	internal static unsafe ulong AllocatorMaxSize(std.qz* _this)
	{
		ulong result = ulong.MaxValue;
		return result;
	}

	internal static unsafe byte* ByteAllocatorAllocate(std.qz* _this, ulong _Count)
	{
		ulong bytes;
		void* memory;
		byte* block;
		bytes = _Count;

		if (bytes == 0uL)
		{
			memory = null;
		}
		else if (bytes >= 4096uL)
		{
			memory = chq(bytes);
		}
		else
		{
			memory = @new(bytes);
		}

		block = (byte*)memory;
		return block;
	}

	/// <summary>
	/// Each element is one byte, so the byte count equals the element count and no multiplication
	/// is needed.
	/// </summary>
	internal static ulong GetSizeOfBytes(ulong _Count)
	{
		ulong result;

		result = _Count;

		return result;
	}

	internal static unsafe void* AllocateBlock(ulong _Bytes)
	{
		void* result;

		if (_Bytes == 0uL)
		{
			result = null;
		}
		else if (_Bytes >= 4096uL)
		{
			result = chq(_Bytes);
		}
		else
		{
			result = @new(_Bytes);
		}

		return result;
	}

	internal static unsafe void* DefaultAllocate(ulong _Bytes)
	{
		void* result = @new(_Bytes);
		return result;
	}

	internal static unsafe void* @new(ulong _Size, void* _Where)
	{
		void* where = _Where;
		return where;
	}

	/// <summary>
	/// This container helper and the proxy release and construct helpers below do nothing beyond
	/// returning their argument where they return a value.
	/// </summary>
	internal static unsafe void ContainerOrphanAll(std._Container_base0* container)
	{
	}

	internal static unsafe void FakeProxyRelease(std._Fake_proxy_ptr_impl* proxy)
	{
	}

	internal static unsafe std._Fake_proxy_ptr_impl* FakeProxyConstruct(std._Fake_proxy_ptr_impl* _Px, std._Fake_allocator* allocator, std._Container_base0* container)
	{
		return _Px;
	}

	internal static unsafe CRuntimeClass* RptRowGetRuntimeClass()
	{
		CRuntimeClass* result = cbe();
		return result;
	}

	internal static unsafe void delete(void* memory, void* where, j.__clr_placement_new_t tag)
	{
	}

	internal static unsafe void* @new(ulong size, void* _Where, j.__clr_placement_new_t tag)
	{
		void* where = _Where;
		return where;
	}

	internal static unsafe void* RptNumFieldDelete(CRptNumField* _this, uint flags)
	{
		ccf(_this);

		if ((flags & 1) != 0)
		{
			if ((flags & 4) == 0)
			{
				delete(_this);
			}
			else
			{
				delete(_this, 216uL);
			}
		}

		void* result = _this;
		return result;
	}

	internal static unsafe CRuntimeClass* NumFieldGetRuntimeClass()
	{
		CRuntimeClass* result = cbe();
		return result;
	}

	/// <summary>
	/// Replaces the field text with a run of dashes whose length is cbj's value minus cbi's.
	/// Example: 12 and 4 give 8 dashes. The string is emptied first, so no earlier text is kept.
	/// </summary>
	internal static unsafe void FillNumFieldDashes(CRptNumField* _this, ATL.fg* sField)
	{
		CStringEmpty((ATL.ic*)sField);

		int lower;
		int upper = cbj((CRptField*)_this);
		lower = cbi((CRptField*)_this);
		int n = upper - lower;
		FillCString(sField, '-', n);
	}

	internal static unsafe void delete(void* memory, void* where, k.__clr_placement_new_t tag)
	{
	}

	internal static unsafe void* @new(ulong size, void* _Where, k.__clr_placement_new_t tag)
	{
		void* where = _Where;
		return where;
	}

	/// <summary>
	/// Only negative HRESULTs are errors; 0 and positive success codes return normally.
	/// </summary>
	internal static void CheckComError(int hr)
	{
		if (hr < 0)
		{
			_com_issue_error(hr);
		}
	}

	/// <summary>
	/// VariantInit runs first so VariantCopy finds a valid empty destination; VariantCopy clears
	/// the destination before it copies, and would otherwise act on uninitialized memory. A failed
	/// copy is raised through _com_issue_error rather than returned.
	/// </summary>
	[SpecialName]
	internal static unsafe _variant_t* VariantCopyConstruct(_variant_t* _this, _variant_t* varSrc)
	{
		VariantInit((tagVARIANT*)_this);

		int hr = VariantCopy((tagVARIANT*)_this, (tagVARIANT*)varSrc);

		if (hr < 0)
		{
			_com_issue_error(hr);
		}

		_variant_t* result = _this;

		return result;
	}

	/// <summary>
	/// Same pattern as FontCreateIndirect, for pens: the new handle is attached whether or not
	/// creation succeeded.
	/// </summary>
	internal static unsafe int PenCreateIndirect(CPen* _this, tagLOGPEN* lpLogPen)
	{
		int result = GdiObjectAttach((CGdiObject*)_this, CreatePenIndirect(lpLogPen));
		return result;
	}

	internal static unsafe CRuntimeClass* RptPenGetRuntimeClass()
	{
		CRuntimeClass* result = GetObjectRuntimeClass();
		return result;
	}

	/// <summary>
	/// Same flag handling as RptFontDelete; ProgressDestruct runs first and the sized free uses 816
	/// bytes.
	/// </summary>
	internal static unsafe void* ProgressWndDelete(CProgressWnd* _this, uint flags)
	{
		ProgressDestruct(_this);

		if ((flags & 1) != 0)
		{
			if ((flags & 4) == 0)
			{
				delete(_this);
			}
			else
			{
				delete(_this, 816uL);
			}
		}

		void* result = _this;
		return result;
	}

	/// <summary>
	/// A root is a single 8-byte handle slot, so 8 bytes are freed. The destruct call frees the
	/// GCHandle first, so the slot no longer keeps the managed column alive. The cell, style and
	/// exporter versions below differ only in type.
	/// </summary>
	internal static unsafe void* ExcelColumnRootDelete(rq* _this, uint flags)
	{
		ExcelColumnRootDestruct(_this);

		if ((flags & 1) != 0)
		{
			delete(_this, 8uL);
		}

		void* result = _this;
		return result;
	}

	internal static unsafe void* ExcelCellRootDelete(rr* _this, uint flags)
	{
		ExcelCellRootDestruct(_this);

		if ((flags & 1) != 0)
		{
			delete(_this, 8uL);
		}

		void* result = _this;
		return result;
	}

	internal static unsafe void* ExcelStyleRootDelete(rs* _this, uint flags)
	{
		ExcelStyleRootDestruct(_this);

		if ((flags & 1) != 0)
		{
			delete(_this, 8uL);
		}

		void* result = _this;
		return result;
	}

	internal static unsafe void* ExcelExporterRootDelete(rt* _this, uint flags)
	{
		ExcelExporterRootDestruct(_this);

		if ((flags & 1) != 0)
		{
			delete(_this, 8uL);
		}

		void* result = _this;
		return result;
	}

	/// <summary>
	/// A plain pointer cast with no check that p is a number field, so the caller must already know
	/// it is one.
	/// </summary>
	internal static unsafe CRptNumField* ToNumField(CRptField* p)
	{
		CRptNumField* result = (CRptNumField*)p;
		return result;
	}

	/// <summary>
	/// Copies into a fixed buffer of 5001 wide characters, so the source may hold at most 5000
	/// characters plus its terminator; wcscpy_s returns a nonzero error rather than writing past
	/// the buffer.
	/// </summary>
	internal static unsafe int CopyFixedText(a.rv* _Destination, char* _Source)
	{
		int result = wcscpy_s((char*)_Destination, 5001uL, _Source);
		return result;
	}

	/// <summary>
	/// The text buffer is the container's first member, so the container address is used as the
	/// data address.
	/// </summary>
	internal static unsafe char* GetTextData(std.ru* _Cont)
	{
		char* result = (char*)_Cont;
		return result;
	}

	/// <summary>
	/// Reads the 64-bit slot as a GCHandle and casts its target. The slot must hold a live handle
	/// from ExcelStyleRootConstruct; ExcelStyleRootPointer does exactly the same.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe ExcelStyle ExcelStyleRootValue(rs* _this)
	{
		ExcelStyle result = (ExcelStyle)GCHandle.FromIntPtr(new IntPtr(*(long*)_this)).Target;
		return result;
	}

	[SecuritySafeCritical]
	internal static unsafe ExcelStyle ExcelStyleRootPointer(rs* _this)
	{
		ExcelStyle result = (ExcelStyle)GCHandle.FromIntPtr(new IntPtr(*(long*)_this)).Target;
		return result;
	}

	/// <summary>
	/// Frees the handle, after which the style can be collected once nothing else references it,
	/// then zeroes the slot. It must run once for each construct and not again.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void ExcelStyleRootDestruct(rs* _this)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)_this));

		handle.Free();
		*(long*)_this = 0L;
	}

	/// <summary>
	/// Allocates a normal, unpinned GCHandle for t and stores its integer value in the slot, so
	/// native code can hold the managed object without it being collected; the object itself can
	/// still move.
	/// </summary>
	internal static unsafe rs* ExcelStyleRootConstruct(rs* _this, ExcelStyle t)
	{
		*(long*)_this = ((IntPtr)GCHandle.Alloc(t)).ToInt64();
		return _this;
	}

	/// <summary>
	/// Same handle scheme as the style root, applied to cells; ExcelCellRootPointer reads the same
	/// slot the same way.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe ExcelCell ExcelCellRootValue(rr* _this)
	{
		ExcelCell result = (ExcelCell)GCHandle.FromIntPtr(new IntPtr(*(long*)_this)).Target;
		return result;
	}

	[SecuritySafeCritical]
	internal static unsafe ExcelCell ExcelCellRootPointer(rr* _this)
	{
		ExcelCell result = (ExcelCell)GCHandle.FromIntPtr(new IntPtr(*(long*)_this)).Target;
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void ExcelCellRootDestruct(rr* _this)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)_this));

		handle.Free();
		*(long*)_this = 0L;
	}

	internal static unsafe rr* ExcelCellRootConstruct(rr* _this, ExcelCell t)
	{
		*(long*)_this = ((IntPtr)GCHandle.Alloc(t)).ToInt64();
		return _this;
	}

	/// <summary>
	/// Same handle scheme again, for columns.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe ExcelColumn ExcelColumnRootValue(rq* _this)
	{
		ExcelColumn result = (ExcelColumn)GCHandle.FromIntPtr(new IntPtr(*(long*)_this)).Target;
		return result;
	}

	[SecuritySafeCritical]
	internal static unsafe ExcelColumn ExcelColumnRootPointer(rq* _this)
	{
		ExcelColumn result = (ExcelColumn)GCHandle.FromIntPtr(new IntPtr(*(long*)_this)).Target;
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void ExcelColumnRootDestruct(rq* _this)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)_this));

		handle.Free();
		*(long*)_this = 0L;
	}

	internal static unsafe rq* ExcelColumnRootConstruct(rq* _this, ExcelColumn t)
	{
		*(long*)_this = ((IntPtr)GCHandle.Alloc(t)).ToInt64();
		return _this;
	}

	/// <summary>
	/// The exporter root offers only this read method; its construct and destruct follow the same
	/// scheme as the others.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe ExcelExporter ExcelExporterRootPointer(rt* _this)
	{
		ExcelExporter result = (ExcelExporter)GCHandle.FromIntPtr(new IntPtr(*(long*)_this)).Target;
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void ExcelExporterRootDestruct(rt* _this)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)_this));

		handle.Free();
		*(long*)_this = 0L;
	}

	internal static unsafe rt* ExcelExporterRootConstruct(rt* _this, ExcelExporter t)
	{
		*(long*)_this = ((IntPtr)GCHandle.Alloc(t)).ToInt64();
		return _this;
	}

	internal static unsafe sbyte* AnsiBufferGet(ATL.rw* _this)
	{
		sbyte* result = *(sbyte**)_this;
		return result;
	}

	/// <summary>
	/// Frees pBuff only when it differs from the fixed buffer, so the fixed buffer itself is never
	/// passed to free; nFixedBufferLength is not used.
	/// </summary>
	internal static unsafe void FreeConversionBuffer(sbyte* pBuff, sbyte* pszFixedBuffer, int nFixedBufferLength)
	{
		if (pBuff != pszFixedBuffer)
		{
			free(pBuff);
		}
	}

	internal static unsafe char* GetTextDataConst(std.ru* _Cont)
	{
		char* result = (char*)_Cont;
		return result;
	}

	internal static unsafe void WndDoDataExchange(CWnd* window, CDataExchange* pDX)
	{
	}

	/// <summary>
	/// Reads GetLastError, converts it as HRESULT_FROM_WIN32 does, and hands the result to
	/// AtlThrow; for example, 5 becomes 0x80070005.
	/// </summary>
	internal static void AtlThrowLastWin32()
	{
		uint lastError = GetLastError();
		uint hr;

		if ((int)lastError <= 0)
		{
			hr = lastError;
		}
		else
		{
			lastError = (lastError & 0xFFFFu) | 0x70000u;
			hr = (lastError | 0x80000000u);
		}

		AtlThrow((int)hr);
	}

	internal static unsafe void delete(void* memory, void* where, ad.__clr_placement_new_t tag)
	{
	}

	internal static unsafe void* @new(ulong size, void* _Where, ad.__clr_placement_new_t tag)
	{
		void* where = _Where;
		return where;
	}

	internal static unsafe void StringArrayRemoveAll(CStringArray* array)
	{
		StringArraySetSize(array, 
			0L, -1L);
	}

	internal static unsafe int DeleteFile(char* lpFileName)
	{
		int result = DeleteFileW(lpFileName);
		return result;
	}

	internal static unsafe ATL.IAtlStringMgr* GetStringManager()
	{
		ATL.IAtlStringMgr* result = AfxGetStringManager();
		return result;
	}

	/// <summary>
	/// Returns the larger value. Ties, and comparisons that involve NaN, return _Left because &lt;
	/// is false for them.
	/// </summary>
	internal static unsafe double* MaxDouble(double* _Left, double* _Right)
	{
		double* result;

		if (*_Left < *_Right)
		{
			result = _Right;
		}
		else
		{
			result = _Left;
		}

		return result;
	}

	/// <summary>
	/// Carries both the exception that stopped loading and the one raised while cleaning up after
	/// it; CleanupAfterFailure throws this.
	/// </summary>
	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		throw new d.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new d.ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new d.ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// RegisterUninitializeHandler passes DomainUnload here, tying the unload work to the
	/// uninitializer's event.
	/// </summary>
	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		d.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// False while the stored reason is 0 or 1, true for any other value.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		uint reason = __scrt_native_dllmain_reason;

		switch (reason)
		{
			case 0u:
			case 1u:
				return false;
		}

		return true;
	}

	/// <summary>
	/// Returns 0; the KeepAlive call on a boxed constant keeps none of the caller's objects alive.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe int DefaultDomainCallback(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True when cnq holds and bkf is clear, or when cnr holds, bkl is clear and the native startup
	/// state is still uninitialized. ExitCallback clears bkf and bkl, so after it runs the flag
	/// parts of this test pass again.
	/// </summary>
	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsInitialization()
	{
		int result;

		if (cnq() && !bkf || cnr() && (!bkl && (__scrt_current_native_startup_state == __scrt_native_startup_state.__scrt_uninitialized)))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}

		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNativeInitialized()
	{
		return bkd;
	}

	/// <summary>
	/// Each Reset method returns one static to its starting value and touches nothing else.
	/// </summary>
	internal static void ResetInitializedDomain()
	{
		initializedDomain = 0;
	}

	internal static void ResetUninitializedDomain()
	{
		uninitializedDomain = 0;
	}

	internal static void ResetInitializedVtables()
	{
		initializedVtables = false;
	}

	internal static void ResetDllMainProgress()
	{
		dllMainProgress = d.Progress.NotStarted;
	}

	internal static void ResetManagedProgress()
	{
		managedProgress = d.Progress.NotStarted;
	}

	internal static void ResetPerProcessProgress()
	{
		perProcessProgress = d.Progress.NotStarted;
	}

	internal static void ResetNativeCtorProgress()
	{
		nativeCtorProgress = d.Progress.NotStarted;
	}

	/// <summary>
	/// Stores this stage's failure text in the message slot before cnu runs, so a load failure
	/// reported before another stage replaces the text carries this message.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe void InitializeDefaultAppDomain(d.LanguageSupport* languageSupport)
	{
		SetMessageText((sd*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		cnu();
	}

	/// <summary>
	/// Stores this stage's failure text first, then registers DomainUnload as the uninitializer
	/// handler.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void RegisterUninitializeHandler(d.LanguageSupport* languageSupport)
	{
		SetMessageText((sd*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(DomainUnload);
	}

	/// <summary>
	/// Runs _app_exit_callback; DomainUnload and CleanupAfterFailure call this before they decide
	/// whether to call col.
	/// </summary>
	[SecurityCritical]
	internal static void RunAppExitCallbacks()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs the exit callbacks and then clears bkf. When bki is set, it also runs _cexit, returns
	/// the native startup state to uninitialized and clears bki, so that part runs at most once for
	/// each time bki is set. bkl is cleared last, and the return value is always 0.
	/// </summary>
	[SecurityCritical]
	internal static unsafe int ExitCallback(void* cookie)
	{
		_exit_callback();
		bkf = false;

		if (bki)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.__scrt_uninitialized;
			bki = false;
		}

		bkl = false;
		return 0;
	}

	/// <summary>
	/// Runs at most once per domain load: it does nothing unless initializedDomain is set, and the
	/// Interlocked.Exchange lets only the first caller that finds uninitializedDomain at 0
	/// continue. It then decrements the shared bkg counter, runs the app exit callbacks, and calls
	/// col only if the counter reached 0. With bkg at 2, the first domain to unload leaves it at 1
	/// and skips col; the second reaches 0 and calls col.
	/// </summary>
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal static void DomainUnload(object nouse, EventArgs nouse1)
	{
		if (initializedDomain != 0 && Interlocked.Exchange(ref uninitializedDomain, 1) == 0)
		{
			bool lastDomain = Interlocked.Decrement(ref bkg) == 0;
			RunAppExitCallbacks();

			if (lastDomain)
			{
				col();
			}
		}
	}

	/// <summary>
	/// Undoes the count taken in LanguageSupportInitialize in the same order DomainUnload uses:
	/// decrement bkg, run the exit callbacks, and call col if the count reached 0. Any exception
	/// here is wrapped, together with the original one, into a nested load exception that replaces
	/// the normal load failure.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void CleanupAfterFailure(d.LanguageSupport* languageSupport, Exception innerException)
	{
		try
		{
			bool lastDomain = Interlocked.Decrement(ref bkg) == 0;
			RunAppExitCallbacks();

			if (lastDomain)
			{
				col();
			}
		}
		catch (Exception ex)
		{
			ThrowNestedModuleLoadException(innerException, ex);
		}
	}

	/// <summary>
	/// Gives the message slot a GCHandle with a null target; SetMessageText, GetMessageText and
	/// FreeMessage all need that handle to exist.
	/// </summary>
	[SecurityCritical]
	internal static unsafe d.LanguageSupport* LanguageSupportConstruct(d.LanguageSupport* languageSupport)
	{
		AllocateMessage((sd*)languageSupport);
		return languageSupport;
	}

	[SecurityCritical]
	internal static unsafe void LanguageSupportDestruct(d.LanguageSupport* languageSupport)
	{
		FreeMessage((sd*)languageSupport);
	}

	/// <summary>
	/// Increments bkg and runs coi. Any failure becomes a ModuleLoadException that carries the
	/// message-slot text and the original exception.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void LanguageSupportInitialize(d.LanguageSupport* languageSupport)
	{
		bool counted = false;
		// The increment sits in the finally block of an empty try inside a constrained region, so
		// a thread abort cannot land between the increment and the setting of counted; counted
		// then tells the catch whether there is a count to undo.
		RuntimeHelpers.PrepareConstrainedRegions();

		try
		{
			SetMessageText((sd*)languageSupport, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();

			try
			{
			}
			finally
			{
				Interlocked.Increment(ref bkg);

				counted = true;
			}

			coi(languageSupport);
		}
		catch (Exception ex)
		{
			// Cleanup runs only if the increment happened. If cleanup itself throws, its nested
			// exception is the one that escapes, and the ThrowModuleLoadException below is never
			// reached.
			if (counted)
			{
				CleanupAfterFailure(languageSupport, ex);
			}

			// Reads whatever text was stored in the slot last, so the message names the latest
			// stage that set one.
			ThrowModuleLoadException(GetMessageText((sd*)languageSupport), ex);
		}
	}

	/// <summary>
	/// Reads the string target of the slot's handle; this is null if no text has been set since
	/// AllocateMessage.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe string GetMessageText(sd* lpMsg)
	{
		return (string)GCHandle.FromIntPtr(new IntPtr(*(long*)lpMsg)).Target;
	}

	/// <summary>
	/// Replaces the target of the existing handle, so setting a new message allocates no new
	/// handle.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe sd* SetMessageText(sd* lpMsg, string msg)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)lpMsg));

		handle.Target = msg;

		sd* result = lpMsg;
		return result;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot; the slot must not be read afterwards.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeMessage(sd* lpMsg)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)lpMsg));

		handle.Free();
		*(long*)lpMsg = 0L;
	}

	/// <summary>
	/// Stores a new handle with a null target in the first 8 bytes; pair it with FreeMessage.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe sd* AllocateMessage(sd* lpMsg)
	{
		*(long*)lpMsg = ((IntPtr)GCHandle.Alloc(null)).ToInt64();

		sd* result = lpMsg;
		return result;
	}

	/// <summary>
	/// Returns the GCHandle rebuilt from lockHandle, boxed, or null when lockHandle is null;
	/// callers must unbox it before use.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe ValueType GetLockHandle()
	{
		if (lockHandle != null)
		{
			IntPtr value = new IntPtr(lockHandle);

			return GCHandle.FromIntPtr(value);
		}

		return null;
	}

	/// <summary>
	/// lockHandle is cleared before cox runs; any earlier handle value is dropped here, not freed.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void CreateLock(object value)
	{
		lockHandle = null;
		cox(value);
	}

	/// <summary>
	/// True when coy returns a non-null lock object; EnterLock and ExitLock pass that same object
	/// to Monitor.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	[SecurityCritical]
	internal static bool LockExists()
	{
		int result;

		if (coy() == null)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}

		return (byte)result != 0;
	}

	/// <summary>
	/// The first reference creates the lock and restarts the count from 0, so the first call leaves
	/// lockRefCount at 1 and each later call adds one more.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void AddLockRef()
	{
		if (!LockExists())
		{
			CreateLock(RuntimeHelpers.GetObjectValue(new object()));
			lockRefCount = 0;
		}

		lockRefCount++;
	}

	/// <summary>
	/// Each call lowers the count, and coz runs when it reaches exactly 0. Two AcquireLock calls
	/// raise it to 2; the first ReleaseLock lowers it to 1, and the second lowers it to 0 and
	/// triggers coz.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ReleaseLockRef()
	{
		lockRefCount--;

		if (lockRefCount == 0)
		{
			coz();
		}
	}

	/// <summary>
	/// Monitor.Enter on coy's object; each call must be balanced by ExitLock on the same thread, as
	/// Monitor requires.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterLock()
	{
		Monitor.Enter(coy());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitLock()
	{
		Monitor.Exit(coy());
	}

	/// <summary>
	/// Enters only when the lock exists and reports whether it did, so the caller knows whether a
	/// matching exit is owed.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static bool TryEnterLock()
	{
		bool result = false;

		if (LockExists())
		{
			EnterLock();
			result = true;
		}

		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool result = false;

		if (LockExists())
		{
			ExitLock();
			result = true;
		}

		return result;
	}

	/// <summary>
	/// Adds a reference, creating the lock if needed, and reports whether a lock now exists; each
	/// call needs a matching ReleaseLock.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static bool AcquireLock()
	{
		AddLockRef();
		return LockExists();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ReleaseLock()
	{
		ReleaseLockRef();
	}

	/// <summary>
	/// Sets up the module's exit list once the lock reference is taken: 256 bytes from AllocHGlobal
	/// hold 32 entries of 8 bytes. The encoded begin pointer is copied to bmp, which marks the list
	/// empty, and bmm holds the capacity of 32. Returns 1 on success, and 0 without allocating if
	/// AcquireLock reports no lock.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_m()
	{
		bool expected = true;
		int result = 0;

		if (AcquireLock() == expected)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(256);
			bml = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			bmp = bml;
			bmm = 32uL;
			result = 1;
		}

		return result;
	}

	/// <summary>
	/// Same setup as _initatexit_m, but for the per-domain fields: the begin pointer gets the
	/// encoded block, the end pointer starts equal to it, and the capacity is 32. It returns 1 even
	/// when AcquireLock reports no lock and nothing was allocated.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_app_domain()
	{
		bool expected = true;

		if (AcquireLock() == expected)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(256);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32uL;
		}

		return 1;
	}

	/// <summary>
	/// Widens count to ulong and calls the ulong overload. The two overloads share a name, so the
	/// cast is what selects the other one; without it this method would call itself.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal static unsafe void __ehvec_dtor(void* ptr, ulong size, int count, delegate*<void*, void> destructor)
	{
		__ehvec_dtor(ptr, size, (ulong)count, destructor);
	}

	/// <summary>
	/// Same widening as __ehvec_dtor; the cast selects the ulong overload rather than this one.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void __ehvec_ctor(void* ptr, ulong size, int count, delegate*<void*, void> constructor, delegate*<void*, void> destructor)
	{
		__ehvec_ctor(ptr, size, (ulong)count, constructor, destructor);
	}

	/// <summary>
	/// Returns the handle of the module that holds the type named in typeof; ResolveFunctionPointer
	/// resolves its tokens against this module.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle GetModuleHandle()
	{
		ModuleHandle result = typeof(d.ThisModule).Module.ModuleHandle;
		return result;
	}

	/// <summary>
	/// Treats the value of methodToken as a metadata token, not an address: it is narrowed to int,
	/// resolved to a method in this module, and replaced with the native entry address that
	/// GetFunctionPointer returns.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		IntPtr result = GetModuleHandle().ResolveMethodHandle((int)(nint)methodToken).GetFunctionPointer();
		return (delegate*<void*>)result.ToPointer();
	}
}
