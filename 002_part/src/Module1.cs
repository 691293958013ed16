/*
 * Gives managed code access to native address-book records and the C++ runtime support around
 * them. It reads and writes person, company, address and address-book fields at fixed byte offsets
 * and forwards everything else to native functions. The Change helpers return 2 when a value is
 * unchanged and 4 after storing a new one. Container helpers keep first, last and end-of-storage
 * pointers per vector and route requests of 4096 bytes or more through AllocateAligned. The load
 * section keeps a stage message in a GCHandle and guards encoded exit-function lists with a
 * reference-counted lock. Offsets and int casts treat pointers as 4 bytes wide.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Progress and flag fields shared by the load and unload paths. FixedAddressValueType keeps
    /// each static at one fixed address, so a native pointer to it stays valid. DomainUnload does
    /// work only while initialized is nonzero and uninitialized is still 0, and the Reset methods
    /// below put each field back to its starting value.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress initializedNative;
    [FixedAddressValueType]
    internal static int uninitialized;
    [FixedAddressValueType]
    internal static b.Progress initializedPerProcess;
    [FixedAddressValueType]
    internal static int initialized;
    [FixedAddressValueType]
    internal static b.Progress initializedPerAppDomain;
    [FixedAddressValueType]
    internal static bool isDefaultDomain;
    [FixedAddressValueType]
    internal static b.Progress initializedVtables;
    /// <summary>
    /// End of the app-domain exit list; it and the begin pointer below are stored only in
    /// EncodePointer form and must go through DecodePointer before any read or write of the list.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// Raw GCHandle value for the lock object; GetLockHandle rebuilds a handle from it and treats
    /// null as no lock recorded. lockRefCount counts AddLockReference calls not yet matched by
    /// RemoveLockReference.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* lockHandle;
    [FixedAddressValueType]
    internal static int lockRefCount;
    /// <summary>
    /// Slot count of the app-domain exit list, not a byte count: the block holds this many 4-byte
    /// function pointers.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Kernel32 pointer encoding used by the exit-list code: every begin and end pointer is written
    /// encoded and read back decoded, so a stored value is never usable as an address without the
    /// matching DecodePointer call.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer", CallingConvention = CallingConvention.Winapi)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical(SecurityCriticalScope.Everything)]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern unsafe void* DecodePointer(void* _Ptr);

    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer", CallingConvention = CallingConvention.Winapi)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical(SecurityCriticalScope.Everything)]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern unsafe void* EncodePointer(void* _Ptr);

    /// <summary>
    /// The ThisCall imports pass p0 as the native object the member works on, followed by its
    /// arguments. The helpers below cast record pointers to the right base or field address before
    /// calling them.
    /// </summary>
    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CGuid* ConstructGuid(CGuid* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyGuid(CGuid* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.f* ConstructString(ATL.f* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CompareString(ATL.f* p0, char* p1);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* GetStringPointer(ATL.g* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool GuidEquals(CGuid* p0, CGuid* p1);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetStringLength(ATL.g* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.f* AssignString(ATL.f* p0, ATL.f* p1);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.f* InitString(ATL.f* p0, ATL.f* p1);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CGuid* AssignGuid(CGuid* p0, CGuid* p1);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ReleaseStringData(ATL.g* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ReleaseGuid(CGuid* p0);

    /// <summary>
    /// Native allocation of p0 bytes. ClonePerson and CloneCompany check the result for null before
    /// use, and AllocateAligned treats a null result as fatal.
    /// </summary>
    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(uint p0);

    /// <summary>
    /// Sized release: callers pass the byte count they allocated with, such as 120 for a person and
    /// 36 or 20 for a list node.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0, uint p1);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyString(ATL.f* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.f* InitString(ATL.f* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void TermAtlComModule(ATL.CAtlComModule* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void free(void* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* LocalFree(void* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FreeSized(void* p0, uint p1);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyDataSourceInfo(CDataSourceInfo* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyRecord(CRecord* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __std_terminate();

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.f* AssignString(ATL.f* p0, char* p1);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int HashGuid(CGuid* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void RaiseLengthError(sbyte* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void InitializeDataSourceInfo(CDataSourceInfo* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool IsDataSourceLoaded(CDataSourceInfo* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ConstructExString(CExString* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyExString(CExString* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CExString* AssignExString(CExString* p0, ATL.f* p1);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CGuid* ConstructGuid(CGuid* p0, ATL.f* p1);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CRecord* ConstructRecord(CRecord* p0, CKey* p1);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.g* ConstructStringWithManager(ATL.g* p0, ATL.IAtlStringMgr* p1);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.IAtlStringMgr* AfxGetStringManager();

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CDataSourceInfo* CopyDataSourceInfo(CDataSourceInfo* p0, CDataSourceInfo* p1);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CDataSourceInfo* ConstructDataSourceInfo(CDataSourceInfo* p0, CDataSourceInfo* p1);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CDataSourceInfo* ConstructDataSourceInfo(CDataSourceInfo* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CGuid* ConstructGuid(CGuid* p0, CGuid* p1);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* GetStringBuffer(ATL.g* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ReleaseStringBuffer(ATL.g* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CRecord* ConstructDefaultRecord(CRecord* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CRuntimeClass* GetDataRuntimeClass();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();

    [DllImport("", EntryPoint = "_cexit", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void abort();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    
    /// <summary>
    /// Heap copy of a person: allocates the 120 bytes a CABPerson occupies and hands them with the
    /// source to jt. The completion flag is set only after jt returns, so a throw from jt makes the
    /// finally block release the raw block with the same size. A null allocation returns null
    /// without calling jt.
    /// </summary>
    internal static unsafe CABPerson* ClonePerson(CABPerson* p)
    {
        CABPerson* person = (CABPerson*)@new(120u);
        CABPerson* result;
        bool __cpctor_completed = false;
        try
        {
            if (person != null)
            {
                result = jt(person, p);
                __cpctor_completed = true;
            }
            else
            {
                result = null;
                __cpctor_completed = true;
            }
        }
        finally
        {
            if (!__cpctor_completed)
            {
                delete((void*)person, 120u);
            }
        }
        
        return result;
    }

    
    /// <summary>
    /// The person's own GUID starts at offset 0, so the record pointer itself is the ID address.
    /// The company GUID follows at 20, leaving 20 bytes for the first GUID.
    /// </summary>
    internal static unsafe CGuid* GetPersonId(CABPerson* p)
    {
        return (CGuid*)p;
    }

    
    internal static unsafe void SetPersonId(CABPerson* p, CGuid* gValue)
    {
        AssignGuid((CGuid*)p, gValue);
    }

    
    internal static unsafe CGuid* GetPersonCompanyId(CABPerson* p)
    {
        return (CGuid*)((byte*)p + 20);
    }

    
    internal static unsafe void SetPersonCompanyId(CABPerson* p, CGuid* gValue)
    {
        AssignGuid((CGuid*)((byte*)p + 20), gValue);
    }

    
    /// <summary>
    /// Thirteen text fields are string objects spaced 4 bytes apart from offset 40 to 88, so field
    /// n lives at 36 + 4n; SetPersonText5, for example, writes offset 56. Every setter assigns
    /// through the native string assignment rather than copying bytes.
    /// </summary>
    internal static unsafe void SetPersonText1(CABPerson* p, ATL.f* sValue)
    {
        AssignString((ATL.f*)((byte*)p + 40), sValue);
    }

    
    internal static unsafe void SetPersonText2(CABPerson* p, ATL.f* sValue)
    {
        AssignString((ATL.f*)((byte*)p + 44), sValue);
    }

    
    internal static unsafe void SetPersonText3(CABPerson* p, ATL.f* sValue)
    {
        AssignString((ATL.f*)((byte*)p + 48), sValue);
    }

    
    internal static unsafe void SetPersonText4(CABPerson* p, ATL.f* sValue)
    {
        AssignString((ATL.f*)((byte*)p + 52), sValue);
    }

    
    internal static unsafe void SetPersonText5(CABPerson* p, ATL.f* sValue)
    {
        AssignString((ATL.f*)((byte*)p + 56), sValue);
    }

    
    internal static unsafe void SetPersonText6(CABPerson* p, ATL.f* sValue)
    {
        AssignString((ATL.f*)((byte*)p + 60), sValue);
    }

    
    internal static unsafe void SetPersonText7(CABPerson* p, ATL.f* sValue)
    {
        AssignString((ATL.f*)((byte*)p + 64), sValue);
    }

    
    internal static unsafe void SetPersonText8(CABPerson* p, ATL.f* sValue)
    {
        AssignString((ATL.f*)((byte*)p + 68), sValue);
    }

    
    internal static unsafe void SetPersonText9(CABPerson* p, ATL.f* sValue)
    {
        AssignString((ATL.f*)((byte*)p + 72), sValue);
    }

    
    internal static unsafe void SetPersonText10(CABPerson* p, ATL.f* sValue)
    {
        AssignString((ATL.f*)((byte*)p + 76), sValue);
    }

    
    internal static unsafe void SetPersonText11(CABPerson* p, ATL.f* sValue)
    {
        AssignString((ATL.f*)((byte*)p + 80), sValue);
    }

    
    internal static unsafe void SetPersonText12(CABPerson* p, ATL.f* sValue)
    {
        AssignString((ATL.f*)((byte*)p + 84), sValue);
    }

    
    internal static unsafe void SetPersonText13(CABPerson* p, ATL.f* sValue)
    {
        AssignString((ATL.f*)((byte*)p + 88), sValue);
    }

    
    /// <summary>
    /// Byte 92 is the inactive flag; any nonzero byte reads as true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetPersonInactive(CABPerson* p)
    {
        return ((byte*)p)[92] != 0;
    }

    
    internal static unsafe void SetPersonInactive(CABPerson* p, [MarshalAs(UnmanagedType.U1)] bool newValue)
    {
        *(bool*)((byte*)p + 92) = newValue;
    }

    
    /// <summary>
    /// Notes at 96 and the job title at 112 surround a date value at 100 that has no setter here;
    /// PersonEquals compares that date with DateEquals.
    /// </summary>
    internal static unsafe void SetPersonNotes(CABPerson* p, ATL.f* value)
    {
        AssignString((ATL.f*)((byte*)p + 96), value);
    }

    
    internal static unsafe void SetPersonJobTitle(CABPerson* p, ATL.f* value)
    {
        AssignString((ATL.f*)((byte*)p + 112), value);
    }

    
    /// <summary>
    /// Byte 116 is the last compared field of the 120-byte person; any nonzero byte reads as true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetPersonFlag(CABPerson* p)
    {
        return ((byte*)p)[116] != 0;
    }

    internal static unsafe void SetPersonFlag(CABPerson* p, [MarshalAs(UnmanagedType.U1)] bool newValue)
    {
        *(bool*)((byte*)p + 116) = newValue;
    }

    /// <summary>
    /// Returns 2 and leaves the record untouched when the new GUID equals the stored one, and 4
    /// after assigning it. Passing the person's own ID therefore returns 2.
    /// </summary>
    internal static unsafe int ChangePersonId(CABPerson* p, CGuid* gPersonId)
    {
        if (GuidEquals(gPersonId, (CGuid*)p))
        {
            return 2;
        }
        AssignGuid((CGuid*)p, gPersonId);
        return 4;
    }

    /// <summary>
    /// Field-by-field comparison in layout order: both GUIDs, the thirteen texts, the inactive
    /// byte, notes, the date at 100, the job title and byte 116. Strings match only when
    /// CompareString returns 0, and the &amp;&amp; chain stops at the first difference. Bytes are
    /// compared raw, so stored values 1 and 2 differ here even though both read as true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PersonEquals(CABPerson* p, CABPerson* Person)
    {
        if (GuidEquals((CGuid*)p, (CGuid*)Person)
            && GuidEquals((CGuid*)((byte*)p + 20), (CGuid*)((byte*)Person + 20))
            && CompareString((ATL.f*)((byte*)p + 40), GetStringPointer((ATL.g*)((byte*)Person + 40))) == 0
            && CompareString((ATL.f*)((byte*)p + 44), GetStringPointer((ATL.g*)((byte*)Person + 44))) == 0
            && CompareString((ATL.f*)((byte*)p + 48), GetStringPointer((ATL.g*)((byte*)Person + 48))) == 0
            && CompareString((ATL.f*)((byte*)p + 52), GetStringPointer((ATL.g*)((byte*)Person + 52))) == 0
            && CompareString((ATL.f*)((byte*)p + 56), GetStringPointer((ATL.g*)((byte*)Person + 56))) == 0
            && CompareString((ATL.f*)((byte*)p + 60), GetStringPointer((ATL.g*)((byte*)Person + 60))) == 0
            && CompareString((ATL.f*)((byte*)p + 64), GetStringPointer((ATL.g*)((byte*)Person + 64))) == 0
            && CompareString((ATL.f*)((byte*)p + 68), GetStringPointer((ATL.g*)((byte*)Person + 68))) == 0
            && CompareString((ATL.f*)((byte*)p + 72), GetStringPointer((ATL.g*)((byte*)Person + 72))) == 0
            && CompareString((ATL.f*)((byte*)p + 76), GetStringPointer((ATL.g*)((byte*)Person + 76))) == 0
            && CompareString((ATL.f*)((byte*)p + 80), GetStringPointer((ATL.g*)((byte*)Person + 80))) == 0
            && CompareString((ATL.f*)((byte*)p + 84), GetStringPointer((ATL.g*)((byte*)Person + 84))) == 0
            && CompareString((ATL.f*)((byte*)p + 88), GetStringPointer((ATL.g*)((byte*)Person + 88))) == 0
            && ((byte*)p)[92] == ((byte*)Person)[92]
            && CompareString((ATL.f*)((byte*)p + 96), GetStringPointer((ATL.g*)((byte*)Person + 96))) == 0
            && DateEquals((ATL.COleDateTime*)((byte*)p + 100), (ATL.COleDateTime*)((byte*)Person + 100))
            && CompareString((ATL.f*)((byte*)p + 112), GetStringPointer((ATL.g*)((byte*)Person + 112))) == 0
            && ((byte*)p)[116] == ((byte*)Person)[116])
        {
            return true;
        }

        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PersonNotEquals(CABPerson* p, CABPerson* Person)
    {
        return !PersonEquals(p, Person);
    }

    /// <summary>
    /// Compares two date values by the int status at offset 8 and the double at offset 0. Different
    /// statuses never match. Status 0 compares the doubles with a tolerance of 5.787037037037037e-6
    /// on each side, strict at both ends. A shared status 2 counts as equal without looking at the
    /// value, and any other shared status counts as unequal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DateEquals(ATL.COleDateTime* p, ATL.COleDateTime* date)
    {
        int status = *(int*)((byte*)p + 8);
        if (status == *(int*)((byte*)date + 8))
        {
            if (status == 0)
            {
                double left = *(double*)p;
                double right = *(double*)date;

                // Example: left 100.0 and right 100.000005 differ by 0.000005, inside the
                // tolerance, so both tests pass and the dates match. Right 100.00001 fails this
                // first test, and the method returns false.
                if (left + 5.787037037037037e-6 > right)
                {
                    return left - 5.787037037037037e-6 < right;
                }
                return false;
            }
            return status == 2;
        }
        return false;
    }

    
    /// <summary>
    /// The serialization, validation and dump hooks for CObject do nothing here.
    /// </summary>
    internal static unsafe void Serialize(CObject* p, CArchive* ar)
    {
    }

    
    /// <summary>
    /// Releases p with the unsized delete; CloneCompany passes this method as the deleter when its
    /// copy step throws.
    /// </summary>
    internal static unsafe void DeleteObject(void* p)
    {
        delete(p);
    }

    
    internal static unsafe void AssertValid(CObject* p)
    {
    }

    
    internal static unsafe void Dump(CObject* p, CDumpContext* dc)
    {
    }

    
    /// <summary>
    /// Passes the address of nf to _atexit_m and ignores the status it returns.
    /// </summary>
    internal static unsafe void RegisterExitHandler()
    {
        _atexit_m((delegate*<void>)(&nf));
    }

    
    /// <summary>
    /// Over-allocates by 35 bytes so that a 32-byte-aligned address with a 4-byte slot below it
    /// always fits. Rounding block + 35 down to a multiple of 32 lands between block + 4 and block
    /// + 35, so the slot at aligned - 4 and the requested bytes both stay inside the block.
    /// </summary>
    internal static unsafe void* AllocateAligned(uint _Bytes)
    {
        // If adding 35 wraps around, the largest size is requested instead of a small wrapped one.
        // Example: _Bytes 0xFFFFFFF0 wraps to 0x13, which is not above _Bytes, so uint.MaxValue is
        // used.
        uint size = _Bytes + 35u;
        if (size <= _Bytes)
        {
            size = uint.MaxValue;
        }

        void* block = @new(size);
        if (block != null)
        {
            // Example: block 0x1004 plus 35 is 0x1027, which rounds down to 0x1020; the word at
            // 0x101C receives 0x1004, the address new returned. The uint cast of the pointer
            // relies on 4-byte addresses.
            void* aligned = (void*)((uint)block + 35u & 0xFFFFFFE0u);
            *(int*)((byte*)aligned - 4) = (int)block;
            return aligned;
        }
        
        // A null block is not returned silently: _invalid_parameter_noinfo_noreturn is called
        // first, and the null return after it is reached only if that call comes back.
        _invalid_parameter_noinfo_noreturn();
        return null;
    }

    
    /// <summary>
    /// Member-wise assignment of an address book. The data-source base goes through
    /// CopyDataSourceInfo, the four flag bytes 56 to 59 are copied by value, and then the five
    /// containers at 60, 92, 124, 156 and 188 are paired with the same offsets in other. The pairs
    /// at 92/124 and 156/188 share a helper because they are declared with the same container type.
    /// </summary>
    internal static unsafe CEstAddressBook* CopyAddressBook(CEstAddressBook* p, CEstAddressBook* other)
    {
        CopyDataSourceInfo((CDataSourceInfo*)p, (CDataSourceInfo*)other);
        ((byte*)p)[56] = ((byte*)other)[56];
        ((byte*)p)[57] = ((byte*)other)[57];
        ((byte*)p)[58] = ((byte*)other)[58];
        ((byte*)p)[59] = ((byte*)other)[59];
        qb((std.bz*)((byte*)p + 60), (std.bz*)((byte*)other + 60));
        pv((std.ca*)((byte*)p + 92), (std.ca*)((byte*)other + 92));
        pv((std.ca*)((byte*)p + 124), (std.ca*)((byte*)other + 124));
        pp((std.cb*)((byte*)p + 156), (std.cb*)((byte*)other + 156));
        pp((std.cb*)((byte*)p + 188), (std.cb*)((byte*)other + 188));
        return p;
    }
    /// <summary>
    /// Same offsets and order as CopyAddressBook, but the containers go through afl, afk and afj
    /// instead of qb, pv and pp; the flag bytes are again copied directly.
    /// </summary>
    internal static unsafe CEstAddressBook* CopyAddressBookMembers(CEstAddressBook* p, CEstAddressBook* other)
    {
        CopyDataSourceInfo((CDataSourceInfo*)p, (CDataSourceInfo*)other);
        ((byte*)p)[56] = ((byte*)other)[56];
        ((byte*)p)[57] = ((byte*)other)[57];
        ((byte*)p)[58] = ((byte*)other)[58];
        ((byte*)p)[59] = ((byte*)other)[59];
        afl((std.bz*)((byte*)p + 60), (std.bz*)((byte*)other + 60));
        afk((std.ca*)((byte*)p + 92), (std.ca*)((byte*)other + 92));
        afk((std.ca*)((byte*)p + 124), (std.ca*)((byte*)other + 124));
        afj((std.cb*)((byte*)p + 156), (std.cb*)((byte*)other + 156));
        afj((std.cb*)((byte*)p + 188), (std.cb*)((byte*)other + 188));
        return p;
    }

    
    /// <summary>
    /// The data-source part starts at offset 0, so the book pointer is returned unchanged.
    /// </summary>
    internal static unsafe CDataSourceInfo* GetDataSourceInfo(CEstAddressBook* p)
    {
        return (CDataSourceInfo*)p;
    }

    
    /// <summary>
    /// Bytes 56, 57 and 58 hold three separate flags; these getters read any nonzero byte as true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSortInitialized(CEstAddressBook* p)
    {
        return ((byte*)p)[58] != 0;
    }

    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSearchParameterChanged(CEstAddressBook* p)
    {
        return ((byte*)p)[57] != 0;
    }

    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSearchCompanyNameOnly(CEstAddressBook* p)
    {
        return ((byte*)p)[56] != 0;
    }

    
    /// <summary>
    /// Runs only the CRecord constructor on p with the key; this method sets no company field
    /// beyond the record base.
    /// </summary>
    internal static unsafe CABCompany* ConstructCompany(CABCompany* p, CKey* Key)
    {
        ConstructRecord((CRecord*)p, Key);
        return p;
    }

    
    /// <summary>
    /// Byte 268 follows the relationship string. CompanyEquals does not compare it, so two
    /// companies that differ only here are equal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetFoundByAdd(CABCompany* p)
    {
        return ((byte*)p)[268] != 0;
    }

    
    internal static unsafe void SetFoundByAdd(CABCompany* p, [MarshalAs(UnmanagedType.U1)] bool bFoundByAdd)
    {
        *(bool*)((byte*)p + 268) = bFoundByAdd;
    }

    
    /// <summary>
    /// Compares through GetCompanyInactive, which folds any nonzero byte to true, so a stored 2 and
    /// a new true count as unchanged and return 2. Otherwise byte 225 is overwritten and 4 is
    /// returned.
    /// </summary>
    internal static unsafe int ChangeCompanyInactive(CABCompany* p, [MarshalAs(UnmanagedType.U1)] bool bVal)
    {
        if (bVal == GetCompanyInactive(p))
        {
            return 2;
        }

        *(bool*)((byte*)p + 225) = bVal;
        return 4;
    }

    
    /// <summary>
    /// Clears flags 57, 58 and 59 before the data-source base is set up; this method itself does
    /// not write byte 56. Each container is then prepared by one call on the object 4 bytes into it
    /// and a second call with the container and 8, the same pairs DestroyHashA, DestroyHashB and
    /// DestroyHashC use.
    /// </summary>
    internal static unsafe void InitializeAddressBook(CEstAddressBook* p)
    {
        ((byte*)p)[57] = 0;
        ((byte*)p)[58] = 0;
        ((byte*)p)[59] = 0;
        InitializeDataSourceInfo((CDataSourceInfo*)p);
        std.bz* companies = (std.bz*)((byte*)p + 60);
        pz((std.ck*)((byte*)companies + 4));
        qa(companies, 8u);
        std.ca* firstColumns = (std.ca*)((byte*)p + 92);
        pt((std.ch*)((byte*)firstColumns + 4));
        pu(firstColumns, 8u);
        std.ca* secondColumns = (std.ca*)((byte*)p + 124);
        pt((std.ch*)((byte*)secondColumns + 4));
        pu(secondColumns, 8u);
        std.cb* persons = (std.cb*)((byte*)p + 156);
        pm((std.ce*)((byte*)persons + 4));
        pn(persons, 8u);
        std.cb* displayPersons = (std.cb*)((byte*)p + 188);
        pm((std.ce*)((byte*)displayPersons + 4));
        pn(displayPersons, 8u);
    }

    /// <summary>
    /// Byte 59 gates a call to og(p, false, 0): while it is zero, og runs before every lookup. The
    /// lookup hands the container at 60, the ID and the output company to su and returns su's
    /// result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetCompany(CEstAddressBook* p, CGuid* companyId, CABCompany* company)
    {
        if (((byte*)p)[59] == 0)
        {
            og(p, false, 0);
        }
        return su((std.bv*)((byte*)p + 60), companyId, company);
    }

    /// <summary>
    /// Same byte-59 gate as GetCompany; the lookup passes the container at 156 to sw.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetContactPerson(CEstAddressBook* p, CGuid* personId, CABPerson* person)
    {
        if (((byte*)p)[59] == 0)
        {
            og(p, false, 0);
        }
        return sw((std.bx*)((byte*)p + 156), personId, person);
    }

    /// <summary>
    /// Same gate again, but sw searches the container at 188 with a company ID instead of a person
    /// ID.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetDisplayContactPerson(CEstAddressBook* p, CGuid* companyId, CABPerson* person)
    {
        if (((byte*)p)[59] == 0)
        {
            og(p, false, 0);
        }
        return sw((std.bx*)((byte*)p + 188), companyId, person);
    }

    /// <summary>
    /// Once byte 56 is nonzero this method cannot change it; it returns false and leaves the flag
    /// set. While the byte is zero it stores bDisplay and returns it. Example: with the flag at 0,
    /// a call with true stores 1 and returns true; a later call with false finds 1 and returns
    /// false, and the flag stays 1.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetSearchCompanyNameOnly(CEstAddressBook* p, [MarshalAs(UnmanagedType.U1)] bool bDisplay)
    {
        if (((byte*)p)[56] != 0)
        {
            bDisplay = false;
        }
        else
        {
            *(bool*)((byte*)p + 56) = bDisplay;
        }
        return bDisplay;
    }

    
    /// <summary>
    /// Performs only the byte-59 gate used by the getters, calling og(p, false, 0) when that byte
    /// is zero.
    /// </summary>
    internal static unsafe void LoadAddressBookData(CEstAddressBook* p)
    {
        if (((byte*)p)[59] == 0)
        {
            og(p, false, 0);
        }
    }

    
    internal static unsafe void DestroyVectorA(std.cd* p)
    {
        pk(p);
    }

    
    /// <summary>
    /// Calls pm on the object 4 bytes in, then pn with 8, the same pair InitializeAddressBook uses
    /// for the containers at 156 and 188.
    /// </summary>
    internal static unsafe void DestroyHashA(std.cb* p)
    {
        pm((std.ce*)((byte*)p + 4));
        pn(p, 8u);
    }

    
    /// <summary>
    /// Reads the int at offset 4 and passes it to xw only when nonzero, so a zero value is skipped.
    /// </summary>
    internal static unsafe void ReleaseHandleA(std.cf* p)
    {
        uint handle = (uint)(*(int*)((byte*)p + 4));
        if (handle != 0u)
        {
            xw(handle);
        }
    }

    
    internal static unsafe void DestroyVectorB(std.cg* p)
    {
        pr(p);
    }

    
    internal static unsafe void DestroyHashB(std.ca* p)
    {
        pt((std.ch*)((byte*)p + 4));
        pu(p, 8u);
    }

    
    internal static unsafe void DestroyVectorC(std.cj* p)
    {
        px(p);
    }

    
    internal static unsafe void DestroyHashC(std.bz* p)
    {
        pz((std.ck*)((byte*)p + 4));
        qa(p, 8u);
    }

    
    /// <summary>
    /// Same steps as ReleaseHandleA for the other container type.
    /// </summary>
    internal static unsafe void ReleaseHandleB(std.ci* p)
    {
        uint handle = (uint)(*(int*)((byte*)p + 4));
        if (handle != 0u)
        {
            xw(handle);
        }
    }

    
    /// <summary>
    /// Forwards to DeleteHeadA, which releases the block whose address is in the first word with
    /// size 36, the node size AllocateNodesA uses.
    /// </summary>
    internal static unsafe void FreeHeadA(std.cl* p)
    {
        DeleteHeadA((std.cq*)p);
    }

    
    internal static unsafe void FreeHeadB(std.cm* p)
    {
        DeleteHeadB((std.cv*)p);
    }

    
    internal static unsafe void FreeHeadC(std.cn* p)
    {
        DeleteHeadC((std.da*)p);
    }

    
    internal static unsafe void DeleteHeadA(std.cq* p)
    {
        delete((void*)*(int*)p, 36u);
    }

    
    /// <summary>
    /// Releases the block named by the first word with size 20, the node size AllocateNodesB uses.
    /// </summary>
    internal static unsafe void DeleteHeadB(std.cv* p)
    {
        delete((void*)*(int*)p, 20u);
    }

    
    internal static unsafe void DeleteHeadC(std.da* p)
    {
        delete((void*)*(int*)p, 36u);
    }

    
    internal static unsafe std.de* GetAllocatorA(std.dd* p)
    {
        return (std.de*)p;
    }

    
    /// <summary>
    /// A vector here is three 4-byte pointers: first at 0, last at 4 and end of storage at 8, so
    /// capacity is (end - first) &gt;&gt; 2 elements. Nothing happens unless the request exceeds
    /// that capacity. Example: first 0x1000 and end 0x1040 give 16; asking for 20 goes on to rm,
    /// and asking for 16 returns at once.
    /// </summary>
    internal static unsafe void ReserveA(std.cd* p, uint _Newcapacity)
    {
        if (_Newcapacity > (uint)(*(int*)((byte*)p + 8) - *(int*)p >> 2))
        {
            // 1073741823 is the largest count whose byte size, count * 4, still fits in a uint;
            // above it rj is called before rm.
            if (_Newcapacity > 1073741823u)
            {
                rj();
            }
            rm(p, _Newcapacity);
        }
    }

    
    /// <summary>
    /// Self-assignment is skipped; otherwise the source's first and last pointers go to um with a
    /// forward-iterator tag, so only the used range is passed.
    /// </summary>
    internal static unsafe std.cd* AssignA(std.cd* p, std.cd* _Right)
    {
        if (p != _Right)
        {
            um(p, *(int*)_Right, *(int*)((byte*)_Right + 4), default(std.forward_iterator_tag));
        }
        return p;
    }

    
    /// <summary>
    /// Takes over all three pointers of _Right and then zeroes them, leaving _Right empty with no
    /// storage, so only p refers to the buffer afterwards. The initial zeroing of p is overwritten
    /// right away.
    /// </summary>
    internal static unsafe std.cd* MoveConstructA(std.cd* p, std.cd* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    
    /// <summary>
    /// Calls tm on the payload 8 bytes into the node with 0, then releases the whole 36-byte node.
    /// The payload lives inside the block being freed, so this order is required.
    /// </summary>
    internal static unsafe void FreeNodeA(std.cl* p, std.df* _Pnode)
    {
        tm((std.co*)((byte*)_Pnode + 8), 0u);
        delete((void*)_Pnode, 36u);
    }

    
    internal static unsafe std.dh* GetAllocatorB(std.dg* p)
    {
        return (std.dh*)p;
    }

    
    /// <summary>
    /// Same capacity test and limit as ReserveA, with rp as the over-limit call and rs doing the
    /// growth.
    /// </summary>
    internal static unsafe void ReserveB(std.cg* p, uint _Newcapacity)
    {
        if (_Newcapacity > (uint)(*(int*)((byte*)p + 8) - *(int*)p >> 2))
        {
            if (_Newcapacity > 1073741823u)
            {
                rp();
            }
            rs(p, _Newcapacity);
        }
    }

    
    /// <summary>
    /// Same self-assignment guard as AssignA, forwarding the used range to us.
    /// </summary>
    internal static unsafe std.cg* AssignB(std.cg* p, std.cg* _Right)
    {
        if (p != _Right)
        {
            us(p, *(int*)_Right, *(int*)((byte*)_Right + 4), default(std.forward_iterator_tag));
        }
        return p;
    }

    
    internal static unsafe std.cg* MoveConstructB(std.cg* p, std.cg* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    
    /// <summary>
    /// Same order as FreeNodeA: tn runs on the payload at 8, then the 20-byte node is released.
    /// </summary>
    internal static unsafe void FreeNodeB(std.cm* p, std.di* _Pnode)
    {
        tn((std.ct*)((byte*)_Pnode + 8), 0u);
        delete((void*)_Pnode, 20u);
    }

    
    internal static unsafe std.dk* GetAllocatorC(std.dj* p)
    {
        return (std.dk*)p;
    }

    
    internal static unsafe void ReserveC(std.cj* p, uint _Newcapacity)
    {
        if (_Newcapacity > (uint)(*(int*)((byte*)p + 8) - *(int*)p >> 2))
        {
            if (_Newcapacity > 1073741823u)
            {
                ru();
            }
            rx(p, _Newcapacity);
        }
    }

    
    internal static unsafe std.cj* AssignC(std.cj* p, std.cj* _Right)
    {
        if (p != _Right)
        {
            uy(p, *(int*)_Right, *(int*)((byte*)_Right + 4), default(std.forward_iterator_tag));
        }
        return p;
    }

    
    internal static unsafe std.cj* MoveConstructC(std.cj* p, std.cj* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    
    internal static unsafe void FreeNodeC(std.cn* p, std.dl* _Pnode)
    {
        to((std.cy*)((byte*)_Pnode + 8), 0u);
        delete((void*)_Pnode, 36u);
    }

    /// <summary>
    /// Resets p to empty first, so a zero capacity returns false with all three pointers null. For
    /// a nonzero capacity the buffer comes from AllocateA; first and last both point at it, and end
    /// sits capacity * 4 bytes further on. Example: capacity 8 at 0x2000 gives first 0x2000, last
    /// 0x2000 and end 0x2020.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BuyA(std.cd* p, uint _Newcapacity)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        if (_Newcapacity == 0u)
        {
            return false;
        }
        if (_Newcapacity > 1073741823u)
        {
            rj();
        }
        std.bp* buffer = AllocateA((std.de*)p, _Newcapacity);
        *(int*)p = (int)buffer;
        *(int*)((byte*)p + 4) = (int)buffer;
        *(int*)((byte*)p + 8) = (int)((int)_Newcapacity * 4 + (nint)buffer);
        return true;
    }

    
    /// <summary>
    /// Fixed limit equal to the count checked in ReserveA and BuyA.
    /// </summary>
    internal static unsafe uint MaxSizeA(std.cd* p)
    {
        return 1073741823u;
    }

    
    /// <summary>
    /// Like MoveConstructA without clearing p first: p's old pointers are overwritten, not
    /// released, and _Right is left empty.
    /// </summary>
    internal static unsafe void TakeContentsA(std.cd* p, std.cd* _Right, std.c tag)
    {
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
    }

    
    /// <summary>
    /// Copies the first word of the list object into result and returns result.
    /// </summary>
    internal static unsafe std.bk* GetHead(std.ce* p, std.bk* result)
    {
        *(int*)result = *(int*)p;
        return result;
    }

    /// <summary>
    /// Same steps as BuyA, with rp as the over-limit call and AllocateB supplying the buffer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BuyB(std.cg* p, uint _Newcapacity)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        if (_Newcapacity == 0u)
        {
            return false;
        }
        if (_Newcapacity > 1073741823u)
        {
            rp();
        }
        std.bq* buffer = AllocateB((std.dh*)p, _Newcapacity);
        *(int*)p = (int)buffer;
        *(int*)((byte*)p + 4) = (int)buffer;
        *(int*)((byte*)p + 8) = (int)((int)_Newcapacity * 4 + (nint)buffer);
        return true;
    }

    
    internal static unsafe uint MaxSizeB(std.cg* p)
    {
        return 1073741823u;
    }

    
    internal static unsafe void TakeContentsB(std.cg* p, std.cg* _Right, std.c tag)
    {
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
    }

    /// <summary>
    /// Same steps as BuyA, with ru as the over-limit call and AllocateC supplying the buffer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BuyC(std.cj* p, uint _Newcapacity)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        if (_Newcapacity == 0u)
        {
            return false;
        }
        if (_Newcapacity > 1073741823u)
        {
            ru();
        }
        std.br* buffer = AllocateC((std.dk*)p, _Newcapacity);
        *(int*)p = (int)buffer;
        *(int*)((byte*)p + 4) = (int)buffer;
        *(int*)((byte*)p + 8) = (int)((int)_Newcapacity * 4 + (nint)buffer);
        return true;
    }

    
    internal static unsafe uint MaxSizeC(std.cj* p)
    {
        return 1073741823u;
    }

    
    internal static unsafe void TakeContentsC(std.cj* p, std.cj* _Right, std.c tag)
    {
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
    }

    
    /// <summary>
    /// Converts an element count to bytes at 4 per element and picks the allocator by size: 4096
    /// bytes or more go to AllocateAligned, 1 to 4095 go to new, and 0 yields null without
    /// allocating. Counts above 1073741823 would wrap when shifted, so size becomes uint.MaxValue
    /// instead. Example: 1024 elements are 4096 bytes and take the aligned path; 10 elements are 40
    /// bytes from new.
    /// </summary>
    internal static unsafe std.bp* AllocateA(std.de* p, uint _Count)
    {
        uint size = _Count << 2;
        if (1073741823u < _Count)
        {
            size = uint.MaxValue;
        }
        void* block;
        if (size >= 4096u)
        {
            block = AllocateAligned(size);
        }
        else if (size != 0u)
        {
            block = @new(size);
        }
        else
        {
            block = null;
        }
        return (std.bp*)block;
    }

    
    internal static unsafe std.bq* AllocateB(std.dh* p, uint _Count)
    {
        uint size = _Count << 2;
        if (1073741823u < _Count)
        {
            size = uint.MaxValue;
        }
        void* block;
        if (size >= 4096u)
        {
            block = AllocateAligned(size);
        }
        else if (size != 0u)
        {
            block = @new(size);
        }
        else
        {
            block = null;
        }
        return (std.bq*)block;
    }

    
    internal static unsafe std.br* AllocateC(std.dk* p, uint _Count)
    {
        uint size = _Count << 2;
        if (1073741823u < _Count)
        {
            size = uint.MaxValue;
        }
        void* block;
        if (size >= 4096u)
        {
            block = AllocateAligned(size);
        }
        else if (size != 0u)
        {
            block = @new(size);
        }
        else
        {
            block = null;
        }
        return (std.br*)block;
    }

    
    /// <summary>
    /// Nodes are 36 bytes each. 119304647 is the largest count whose product with 36 fits in a uint
    /// (4294967292), so larger counts clamp to uint.MaxValue. The size thresholds match AllocateA.
    /// </summary>
    internal static unsafe std.df* AllocateNodesA(std.cp* p, uint _Count)
    {
        uint size = _Count * 36u;
        if (119304647u < _Count)
        {
            size = uint.MaxValue;
        }
        void* block;
        if (size >= 4096u)
        {
            block = AllocateAligned(size);
        }
        else if (size != 0u)
        {
            block = @new(size);
        }
        else
        {
            block = null;
        }
        return (std.df*)block;
    }

    
    /// <summary>
    /// 20-byte nodes: 214748364 * 20 = 4294967280 is the last product that fits, so larger counts
    /// clamp to uint.MaxValue.
    /// </summary>
    internal static unsafe std.di* AllocateNodesB(std.cu* p, uint _Count)
    {
        uint size = _Count * 20u;
        if (214748364u < _Count)
        {
            size = uint.MaxValue;
        }
        void* block;
        if (size >= 4096u)
        {
            block = AllocateAligned(size);
        }
        else if (size != 0u)
        {
            block = @new(size);
        }
        else
        {
            block = null;
        }
        return (std.di*)block;
    }

    
    internal static unsafe std.dl* AllocateNodesC(std.cz* p, uint _Count)
    {
        uint size = _Count * 36u;
        if (119304647u < _Count)
        {
            size = uint.MaxValue;
        }
        void* block;
        if (size >= 4096u)
        {
            block = AllocateAligned(size);
        }
        else if (size != 0u)
        {
            block = @new(size);
        }
        else
        {
            block = null;
        }
        return (std.dl*)block;
    }

    
    /// <summary>
    /// Each call releases one node block with its fixed size, 36 here and 20 in the B variant.
    /// </summary>
    internal static unsafe void DeallocateNodesA(std.cp* _Al, std.df* _Ptr)
    {
        delete((void*)_Ptr, 36u);
    }
    
    internal static unsafe void DeallocateNodesB(std.cu* _Al, std.di* _Ptr)
    {
        delete((void*)_Ptr, 20u);
    }
    
    internal static unsafe void DeallocateNodesC(std.cz* _Al, std.dl* _Ptr)
    {
        delete((void*)_Ptr, 36u);
    }
    
    /// <summary>
    /// The stored person starts 12 bytes into the entry and is passed to ju; nothing else in the
    /// entry is touched.
    /// </summary>
    internal static unsafe void DestroyPersonEntry(std.dq* p)
    {
        ju((CABPerson*)((byte*)p + 12));
    }
    
    internal static unsafe void DestroyCompanyEntry(std.dr* p)
    {
        nv((CABCompany*)((byte*)p + 12));
    }

    
    /// <summary>
    /// Unless both refer to the same list, p is first passed to pm. Then the words at 0 and 4, head
    /// and size, are swapped, so _Right ends up with whatever p held after pm. SwapAllocatorA does
    /// nothing, so no allocator state moves.
    /// </summary>
    internal static unsafe std.ce* MoveAssignListA(std.ce* p, std.ce* _Right)
    {
        if (p != _Right)
        {
            pm(p);
            SwapAllocatorA((std.cq*)p, (std.cp*)_Right);
            int head = *(int*)p;
            *(int*)p = *(int*)_Right;
            *(int*)_Right = head;
            int size = *(int*)((byte*)p + 4);
            *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
            *(int*)((byte*)_Right + 4) = size;
        }
        return p;
    }

    
    internal static unsafe std.ch* MoveAssignListB(std.ch* p, std.ch* _Right)
    {
        if (p != _Right)
        {
            pt(p);
            SwapAllocatorB((std.cv*)p, (std.cu*)_Right);
            int head = *(int*)p;
            *(int*)p = *(int*)_Right;
            *(int*)_Right = head;
            int size = *(int*)((byte*)p + 4);
            *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
            *(int*)((byte*)_Right + 4) = size;
        }
        return p;
    }

    
    internal static unsafe std.ck* MoveAssignListC(std.ck* p, std.ck* _Right)
    {
        if (p != _Right)
        {
            pz(p);
            SwapAllocatorC((std.da*)p, (std.cz*)_Right);
            int head = *(int*)p;
            *(int*)p = *(int*)_Right;
            *(int*)_Right = head;
            int size = *(int*)((byte*)p + 4);
            *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
            *(int*)((byte*)_Right + 4) = size;
        }
        return p;
    }
    
    internal static unsafe void SwapAllocatorA(std.cq* p, std.cp* _Al)
    {
    }
    
    internal static unsafe void SwapAllocatorB(std.cv* p, std.cu* _Al)
    {
    }
    
    internal static unsafe void SwapAllocatorC(std.da* p, std.cz* _Al)
    {
    }

    
    /// <summary>
    /// Zeroes the head and size words so p holds defined values while sf(p, 0, 0) runs, then stores
    /// sf's result as the head.
    /// </summary>
    internal static unsafe std.cq* ConstructListA(std.cq* p, std.cs* _Al)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)p = (int)sf(p, 0, 0);
        return p;
    }

    
    internal static unsafe std.cv* ConstructListB(std.cv* p, std.cx* _Al)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)p = (int)sg(p, 0, 0);
        return p;
    }

    
    internal static unsafe std.da* ConstructListC(std.da* p, std.db* _Al)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)p = (int)sh(p, 0, 0);
        return p;
    }
    
    /// <summary>
    /// These value destructors do no work.
    /// </summary>
    internal static unsafe void DestroyCompanyValue(std.dr* p)
    {
    }
    
    internal static unsafe void DestroyPersonValue(std.dq* p)
    {
    }
    
    internal static unsafe void DestroyValueA(std.ds* p)
    {
    }
    
    internal static unsafe void DestroyValueB(std.dt* p)
    {
    }
    
    internal static unsafe void DestroyValueC(std.du* p)
    {
    }

    
    /// <summary>
    /// Compares the float at offset 0 with count / buckets, where count is the uint at 8 and
    /// buckets the int at 28. When the ratio is larger, buckets grow eightfold below 512, double
    /// below 536870911 and otherwise stay the same; pn gets the new count and ws then runs on p.
    /// Example: float 1.0 with 9 elements in 8 buckets gives 1.125, so 64 buckets; 1024 buckets
    /// become 2048.
    /// </summary>
    internal static unsafe void CheckLoadA(std.cb* p)
    {
        float maxLoad = *(float*)p;
        uint buckets = (uint)(*(int*)((byte*)p + 28));
        if (maxLoad < (float)(*(uint*)((byte*)p + 8)) / (float)buckets)
        {
            uint newBuckets = buckets;
            if (newBuckets < 512u)
            {
                newBuckets <<= 3;
            }
            else if (newBuckets < 536870911u)
            {
                newBuckets <<= 1;
            }
            pn(p, newBuckets);
            ws(p);
        }
    }

    
    internal static unsafe void CheckLoadB(std.ca* p)
    {
        float maxLoad = *(float*)p;
        uint buckets = (uint)(*(int*)((byte*)p + 28));
        if (maxLoad < (float)(*(uint*)((byte*)p + 8)) / (float)buckets)
        {
            uint newBuckets = buckets;
            if (newBuckets < 512u)
            {
                newBuckets <<= 3;
            }
            else if (newBuckets < 536870911u)
            {
                newBuckets <<= 1;
            }
            pu(p, newBuckets);
            wt(p);
        }
    }

    
    internal static unsafe void CheckLoadC(std.bz* p)
    {
        float maxLoad = *(float*)p;
        uint buckets = (uint)(*(int*)((byte*)p + 28));
        if (maxLoad < (float)(*(uint*)((byte*)p + 8)) / (float)buckets)
        {
            uint newBuckets = buckets;
            if (newBuckets < 512u)
            {
                newBuckets <<= 3;
            }
            else if (newBuckets < 536870911u)
            {
                newBuckets <<= 1;
            }
            qa(p, newBuckets);
            wu(p);
        }
    }

    
    /// <summary>
    /// Copies _Plist into a local of the list iterator type, passes it with result to xh and
    /// returns the same result pointer.
    /// </summary>
    internal static unsafe std.bk* SpliceA(std.cb* p, std.bk* result, std.bk _Plist)
    {
        std.bg list = _Plist;
        xh(p, result, list);
        return result;
    }

    
    internal static unsafe std.bl* SpliceB(std.ca* p, std.bl* result, std.bl _Plist)
    {
        std.bh list = _Plist;
        xi(p, result, list);
        return result;
    }

    
    internal static unsafe std.bn* SpliceC(std.bz* p, std.bn* result, std.bn _Plist)
    {
        std.bi list = _Plist;
        xj(p, result, list);
        return result;
    }

    
    /// <summary>
    /// Returns null for any requested type, so no deleter is ever reported; DestroyRefCount below
    /// likewise does nothing.
    /// </summary>
    internal static unsafe void* GetDeleter(std._Ref_count_base* p, type_info* typeInfo)
    {
        return null;
    }

    
    internal static unsafe void DestroyRefCount(std._Ref_count_base* p)
    {
    }

    
    /// <summary>
    /// 32-bit FNV-1a over the string's UTF-16 code units. It starts at 2166136261, XORs in each
    /// whole 16-bit unit and then multiplies by 16777619 modulo 2^32. An empty string returns the
    /// start value, and "A" gives 0xC40BF6CC.
    /// </summary>
    internal static unsafe uint HashString(std.i* p, ATL.f* Value)
    {
        char* text = GetStringBuffer((ATL.g*)Value);
        int length = GetStringLength((ATL.g*)Value);
        uint hash = 2166136261u;
        for (int i = 0; i < length; i++)
        {
            hash = ((uint)text[i] ^ hash) * 16777619u;
        }
        return hash;
    }

    
    /// <summary>
    /// Copies the company's office address, the block at offset 140, into p through afi and returns
    /// afi's result.
    /// </summary>
    internal static unsafe CABAddress* AssignFromOfficeAddress(CABAddress* p, CABCompany* Record)
    {
        CABAddress* address = GetOfficeAddress(Record);
        return afi(p, address);
    }

    
    /// <summary>
    /// Compares the int ID at 0, then the strings at 4, 8, 12, 16 and 20, returning false at the
    /// first difference. Bytes 24 to 39, including the entity-name string at 36, are not compared,
    /// so addresses differing only there are equal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AddressEquals(CABAddress* p, CABAddress* Address)
    {
        if (*(int*)Address != *(int*)p)
        {
            return false;
        }

        if (CompareString((ATL.f*)((byte*)Address + 4), GetStringPointer((ATL.g*)((byte*)p + 4))) != 0)
        {
            return false;
        }

        if (CompareString((ATL.f*)((byte*)Address + 8), GetStringPointer((ATL.g*)((byte*)p + 8))) != 0)
        {
            return false;
        }

        if (CompareString((ATL.f*)((byte*)Address + 12), GetStringPointer((ATL.g*)((byte*)p + 12))) != 0)
        {
            return false;
        }

        if (CompareString((ATL.f*)((byte*)Address + 16), GetStringPointer((ATL.g*)((byte*)p + 16))) != 0)
        {
            return false;
        }

        return CompareString((ATL.f*)((byte*)Address + 20), GetStringPointer((ATL.g*)((byte*)p + 20))) == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AddressNotEquals(CABAddress* p, CABAddress* Address)
    {
        return !AddressEquals(p, Address);
    }

    
    internal static unsafe int GetAddressId(CABAddress* p)
    {
        return *(int*)p;
    }

    
    internal static unsafe void SetAddressId(CABAddress* p, int lAddressId)
    {
        *(int*)p = lAddressId;
    }

    
    /// <summary>
    /// The five address strings sit at 4-byte steps from 4 to 20; the entity name is the only
    /// setter beyond them, at 36.
    /// </summary>
    internal static unsafe void SetAddress(CABAddress* p, ATL.f* sAddress)
    {
        AssignString((ATL.f*)((byte*)p + 4), sAddress);
    }

    
    internal static unsafe void SetAddressCity(CABAddress* p, ATL.f* sCity)
    {
        AssignString((ATL.f*)((byte*)p + 8), sCity);
    }

    
    internal static unsafe void SetAddressState(CABAddress* p, ATL.f* sState)
    {
        AssignString((ATL.f*)((byte*)p + 12), sState);
    }

    
    internal static unsafe void SetAddressCountry(CABAddress* p, ATL.f* sCountry)
    {
        AssignString((ATL.f*)((byte*)p + 16), sCountry);
    }

    
    internal static unsafe void SetAddressPostalCode(CABAddress* p, ATL.f* sPostalCode)
    {
        AssignString((ATL.f*)((byte*)p + 20), sPostalCode);
    }

    
    internal static unsafe void SetAddressEntityName(CABAddress* p, ATL.f* value)
    {
        AssignString((ATL.f*)((byte*)p + 36), value);
    }

    
    internal static unsafe CRuntimeClass* GetAddressBaseClass()
    {
        return GetDataRuntimeClass();
    }

    
    /// <summary>
    /// Reinterprets the record as a company and passes both to nx, so Record must point at memory
    /// that really holds a company.
    /// </summary>
    internal static unsafe CABCompany* ConstructCompany(CABCompany* p, CRecord* Record)
    {
        return nx(p, (CABCompany*)Record);
    }

    
    /// <summary>
    /// Same shape as ClonePerson with the 272-byte company and za as the copier. A throw from za
    /// releases the block through ___CxxCallUnwindDelDtor with DeleteObject as the deleter, which
    /// uses the unsized delete.
    /// </summary>
    internal static unsafe CABCompany* CloneCompany(CABCompany* p)
    {
        CABCompany* company = (CABCompany*)@new(272u);
        CABCompany* result;
        bool __cpctor_completed = false;
        try
        {
            if (company != null)
            {
                result = za(company, p);
                __cpctor_completed = true;
            }
            else
            {
                result = null;
                __cpctor_completed = true;
            }
        }
        finally
        {
            if (!__cpctor_completed)
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&DeleteObject), (void*)company);
            }
        }
        return result;
    }
    /// <summary>
    /// Compares fields from the GUID at 4 to the string at 264 in layout order: nine strings from
    /// 24 to 56, four 40-byte addresses through AddressEquals, the flag bytes 220 to 225 compared
    /// raw, six strings from 228 to 248, the date at 252 through DateEquals, then 264. The word at
    /// 0 and byte 268 take no part.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompanyEquals(CABCompany* p, CABCompany* Company)
    {
        if (GuidEquals((CGuid*)((byte*)p + 4), (CGuid*)((byte*)Company + 4))
            && CompareString((ATL.f*)((byte*)p + 24), GetStringPointer((ATL.g*)((byte*)Company + 24))) == 0
            && CompareString((ATL.f*)((byte*)p + 28), GetStringPointer((ATL.g*)((byte*)Company + 28))) == 0
            && CompareString((ATL.f*)((byte*)p + 32), GetStringPointer((ATL.g*)((byte*)Company + 32))) == 0
            && CompareString((ATL.f*)((byte*)p + 36), GetStringPointer((ATL.g*)((byte*)Company + 36))) == 0
            && CompareString((ATL.f*)((byte*)p + 40), GetStringPointer((ATL.g*)((byte*)Company + 40))) == 0
            && CompareString((ATL.f*)((byte*)p + 44), GetStringPointer((ATL.g*)((byte*)Company + 44))) == 0
            && CompareString((ATL.f*)((byte*)p + 48), GetStringPointer((ATL.g*)((byte*)Company + 48))) == 0
            && CompareString((ATL.f*)((byte*)p + 52), GetStringPointer((ATL.g*)((byte*)Company + 52))) == 0
            && CompareString((ATL.f*)((byte*)p + 56), GetStringPointer((ATL.g*)((byte*)Company + 56))) == 0
            && AddressEquals((CABAddress*)((byte*)p + 60), (CABAddress*)((byte*)Company + 60))
            && AddressEquals((CABAddress*)((byte*)p + 100), (CABAddress*)((byte*)Company + 100))
            && AddressEquals((CABAddress*)((byte*)p + 140), (CABAddress*)((byte*)Company + 140))
            && AddressEquals((CABAddress*)((byte*)p + 180), (CABAddress*)((byte*)Company + 180))
            && ((byte*)p)[220] == ((byte*)Company)[220]
            && ((byte*)p)[221] == ((byte*)Company)[221]
            && ((byte*)p)[222] == ((byte*)Company)[222]
            && ((byte*)p)[223] == ((byte*)Company)[223]
            && ((byte*)p)[224] == ((byte*)Company)[224]
            && ((byte*)p)[225] == ((byte*)Company)[225]
            && CompareString((ATL.f*)((byte*)p + 228), GetStringPointer((ATL.g*)((byte*)Company + 228))) == 0
            && CompareString((ATL.f*)((byte*)p + 232), GetStringPointer((ATL.g*)((byte*)Company + 232))) == 0
            && CompareString((ATL.f*)((byte*)p + 236), GetStringPointer((ATL.g*)((byte*)Company + 236))) == 0
            && CompareString((ATL.f*)((byte*)p + 240), GetStringPointer((ATL.g*)((byte*)Company + 240))) == 0
            && CompareString((ATL.f*)((byte*)p + 244), GetStringPointer((ATL.g*)((byte*)Company + 244))) == 0
            && CompareString((ATL.f*)((byte*)p + 248), GetStringPointer((ATL.g*)((byte*)Company + 248))) == 0
            && DateEquals((ATL.COleDateTime*)((byte*)p + 252), (ATL.COleDateTime*)((byte*)Company + 252))
            && CompareString((ATL.f*)((byte*)p + 264), GetStringPointer((ATL.g*)((byte*)Company + 264))) == 0)
        {
            return true;
        }

        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompanyNotEquals(CABCompany* p, CABCompany* Company)
    {
        return !CompanyEquals(p, Company);
    }

    
    /// <summary>
    /// The company GUID starts at 4, after the record's first word; this getter and the const one
    /// below return the same address.
    /// </summary>
    internal static unsafe CGuid* GetCompanyId(CABCompany* p)
    {
        return (CGuid*)((byte*)p + 4);
    }

    
    internal static unsafe void SetCompanyId(CABCompany* p, CGuid* gCompanyId)
    {
        AssignGuid((CGuid*)((byte*)p + 4), gCompanyId);
    }

    
    internal static unsafe CGuid* GetCompanyIdConst(CABCompany* p)
    {
        return (CGuid*)((byte*)p + 4);
    }

    
    /// <summary>
    /// Name at 24 and sort-as at 28; the string at 32 takes part in CompanyEquals but has no setter
    /// here.
    /// </summary>
    internal static unsafe void SetCompanyName(CABCompany* p, ATL.f* sName)
    {
        AssignString((ATL.f*)((byte*)p + 24), sName);
    }

    
    internal static unsafe void SetCompanySortAs(CABCompany* p, ATL.f* sSortAs)
    {
        AssignString((ATL.f*)((byte*)p + 28), sSortAs);
    }

    
    internal static unsafe void SetCompanyLocation(CABCompany* p, ATL.f* sLocation)
    {
        AssignString((ATL.f*)((byte*)p + 36), sLocation);
    }

    
    internal static unsafe void SetCompanyPhone(CABCompany* p, ATL.f* sPhone)
    {
        AssignString((ATL.f*)((byte*)p + 40), sPhone);
    }

    
    internal static unsafe void SetCompanyOtherPhone(CABCompany* p, ATL.f* sOtherPhone)
    {
        AssignString((ATL.f*)((byte*)p + 44), sOtherPhone);
    }

    
    internal static unsafe void SetCompanyFax(CABCompany* p, ATL.f* sFax)
    {
        AssignString((ATL.f*)((byte*)p + 48), sFax);
    }

    
    internal static unsafe void SetCompanyEmailAddress(CABCompany* p, ATL.f* sEmailAddress)
    {
        AssignString((ATL.f*)((byte*)p + 52), sEmailAddress);
    }

    
    internal static unsafe void SetCompanyWebAddress(CABCompany* p, ATL.f* sWebAddress)
    {
        AssignString((ATL.f*)((byte*)p + 56), sWebAddress);
    }

    
    /// <summary>
    /// Four 40-byte address blocks follow the strings: billing at 60, shipping at 100, office at
    /// 140 and business at 180. Setters copy into a block through afi, while getters return the
    /// address inside the company, so writes through them change the company.
    /// </summary>
    internal static unsafe CABAddress* GetBillingAddress(CABCompany* p)
    {
        return (CABAddress*)((byte*)p + 60);
    }

    
    internal static unsafe CABAddress* GetBillingAddressConst(CABCompany* p)
    {
        return (CABAddress*)((byte*)p + 60);
    }

    
    internal static unsafe void SetBillingAddress(CABCompany* p, CABAddress* Address)
    {
        afi((CABAddress*)((byte*)p + 60), Address);
    }

    
    internal static unsafe CABAddress* GetShippingAddress(CABCompany* p)
    {
        return (CABAddress*)((byte*)p + 100);
    }

    
    internal static unsafe CABAddress* GetShippingAddressConst(CABCompany* p)
    {
        return (CABAddress*)((byte*)p + 100);
    }

    
    internal static unsafe void SetShippingAddress(CABCompany* p, CABAddress* Address)
    {
        afi((CABAddress*)((byte*)p + 100), Address);
    }

    
    internal static unsafe CABAddress* GetOfficeAddress(CABCompany* p)
    {
        return (CABAddress*)((byte*)p + 140);
    }

    
    internal static unsafe CABAddress* GetOfficeAddressConst(CABCompany* p)
    {
        return (CABAddress*)((byte*)p + 140);
    }

    
    internal static unsafe void SetOfficeAddress(CABCompany* p, CABAddress* Address)
    {
        afi((CABAddress*)((byte*)p + 140), Address);
    }

    
    internal static unsafe CABAddress* GetBusinessAddress(CABCompany* p)
    {
        return (CABAddress*)((byte*)p + 180);
    }

    
    internal static unsafe CABAddress* GetBusinessAddressConst(CABCompany* p)
    {
        return (CABAddress*)((byte*)p + 180);
    }

    
    internal static unsafe void SetBusinessAddress(CABCompany* p, CABAddress* Address)
    {
        afi((CABAddress*)((byte*)p + 180), Address);
    }

    
    /// <summary>
    /// Bytes 220 to 225 are the MBE, WBE, SBE, DBE, VBE and inactive flags, each read as true when
    /// nonzero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetCompanyMBE(CABCompany* p)
    {
        return ((byte*)p)[220] != 0;
    }

    
    internal static unsafe void SetCompanyMBE(CABCompany* p, [MarshalAs(UnmanagedType.U1)] bool bMBE)
    {
        *(bool*)((byte*)p + 220) = bMBE;
    }

    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetCompanyWBE(CABCompany* p)
    {
        return ((byte*)p)[221] != 0;
    }

    
    internal static unsafe void SetCompanyWBE(CABCompany* p, [MarshalAs(UnmanagedType.U1)] bool bWBE)
    {
        *(bool*)((byte*)p + 221) = bWBE;
    }

    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetCompanySBE(CABCompany* p)
    {
        return ((byte*)p)[222] != 0;
    }

    
    internal static unsafe void SetCompanySBE(CABCompany* p, [MarshalAs(UnmanagedType.U1)] bool bSBE)
    {
        *(bool*)((byte*)p + 222) = bSBE;
    }

    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetCompanyDBE(CABCompany* p)
    {
        return ((byte*)p)[223] != 0;
    }

    
    internal static unsafe void SetCompanyDBE(CABCompany* p, [MarshalAs(UnmanagedType.U1)] bool bDBE)
    {
        *(bool*)((byte*)p + 223) = bDBE;
    }

    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetCompanyVBE(CABCompany* p)
    {
        return ((byte*)p)[224] != 0;
    }

    
    internal static unsafe void SetCompanyVBE(CABCompany* p, [MarshalAs(UnmanagedType.U1)] bool bVBE)
    {
        *(bool*)((byte*)p + 224) = bVBE;
    }

    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetCompanyInactive(CABCompany* p)
    {
        return ((byte*)p)[225] != 0;
    }

    
    internal static unsafe void SetCompanyInactive(CABCompany* p, [MarshalAs(UnmanagedType.U1)] bool bIsInactive)
    {
        *(bool*)((byte*)p + 225) = bIsInactive;
    }

    
    internal static unsafe void SetCompanyNotes(CABCompany* p, ATL.f* sNotes)
    {
        AssignString((ATL.f*)((byte*)p + 228), sNotes);
    }

    
    internal static unsafe void SetCompanyRelationship(CABCompany* p, ATL.f* value)
    {
        AssignString((ATL.f*)((byte*)p + 264), value);
    }

    
    /// <summary>
    /// Five trade strings at 232, 236, 240, 244 and 248 are indexed 0 to 4, so index 2 writes
    /// offset 240. Casting to ushort turns negative indexes into large ones: -1 becomes 65535 and
    /// is ignored, just like 5.
    /// </summary>
    internal static unsafe void SetCompanyTrade(CABCompany* p, short nTrade, ATL.f* sTrade)
    {
        if ((ushort)nTrade <= 4u)
        {
            AssignString((ATL.f*)((byte*)p + nTrade * 4 + 232), sTrade);
        }
    }

    
    /// <summary>
    /// Returns 2 without writing when the GUID at 4 already equals gCompanyId, and 4 after
    /// assigning it.
    /// </summary>
    internal static unsafe int ChangeCompanyId(CABCompany* p, CGuid* gCompanyId)
    {
        CGuid* companyId = (CGuid*)((byte*)p + 4);
        if (GuidEquals(companyId, gCompanyId))
        {
            return 2;
        }

        AssignGuid(companyId, gCompanyId);
        return 4;
    }

    
    /// <summary>
    /// Compares true or false as 1 or 0 against the raw byte, so only an exact match returns 2. A
    /// stored value other than 0 or 1 counts as changed and is overwritten with the new flag,
    /// returning 4; the WBE, SBE, DBE and VBE versions below work the same way.
    /// </summary>
    internal static unsafe int ChangeCompanyMBE(CABCompany* p, [MarshalAs(UnmanagedType.U1)] bool bMBE)
    {
        if ((bMBE ? 1 : 0) == ((byte*)p)[220])
        {
            return 2;
        }

        *(bool*)((byte*)p + 220) = bMBE;
        return 4;
    }

    
    internal static unsafe int ChangeCompanyWBE(CABCompany* p, [MarshalAs(UnmanagedType.U1)] bool bWBE)
    {
        if ((bWBE ? 1 : 0) == ((byte*)p)[221])
        {
            return 2;
        }

        *(bool*)((byte*)p + 221) = bWBE;
        return 4;
    }

    
    internal static unsafe int ChangeCompanySBE(CABCompany* p, [MarshalAs(UnmanagedType.U1)] bool bSBE)
    {
        if ((bSBE ? 1 : 0) == ((byte*)p)[222])
        {
            return 2;
        }

        *(bool*)((byte*)p + 222) = bSBE;
        return 4;
    }

    
    internal static unsafe int ChangeCompanyDBE(CABCompany* p, [MarshalAs(UnmanagedType.U1)] bool bDBE)
    {
        if ((bDBE ? 1 : 0) == ((byte*)p)[223])
        {
            return 2;
        }

        *(bool*)((byte*)p + 223) = bDBE;
        return 4;
    }

    
    internal static unsafe int ChangeCompanyVBE(CABCompany* p, [MarshalAs(UnmanagedType.U1)] bool bVBE)
    {
        if ((bVBE ? 1 : 0) == ((byte*)p)[224])
        {
            return 2;
        }

        *(bool*)((byte*)p + 224) = bVBE;
        return 4;
    }



    
    /// <summary>
    /// Carries both the exception that stopped the load and the one raised during cleanup;
    /// nestedException is null when cleanup threw something that is not an Exception.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(System.Exception innerException, System.Exception nestedException)
    {
        throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    
    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new b.ModuleLoadException(errorMessage);
    }

    
    internal static void ThrowModuleLoadException(string errorMessage, System.Exception innerException)
    {
        throw new b.ModuleLoadException(errorMessage, innerException);
    }

    
    /// <summary>
    /// Adds the handler to the shared uninitializer; InitializeUninitializer uses it to hook up
    /// DomainUnload.
    /// </summary>
    internal static void RegisterModuleUninitializer(System.EventHandler handler)
    {
        b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Reads the native GUID as one 4-byte part, two 2-byte parts and eight single bytes, in that
    /// order, and passes them to the System.Guid constructor that takes those parts, so the parts
    /// keep their meaning.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe System.Guid ToManagedGuid(_GUID* guid)
    {
        return new System.Guid((uint)(*(int*)guid), *(ushort*)((byte*)guid + 4), *(ushort*)((byte*)guid + 6), ((byte*)guid)[8], ((byte*)guid)[9], ((byte*)guid)[10], ((byte*)guid)[11], ((byte*)guid)[12], ((byte*)guid)[13], ((byte*)guid)[14], ((byte*)guid)[15]);
    }

    
    /// <summary>
    /// True only when __scrt_native_dllmain_reason is greater than 1; values 0 and 1 give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        return __scrt_native_dllmain_reason > 1u;
    }

    
    /// <summary>
    /// Keeps a boxed int alive and returns 0 without reading the cookie.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe int DefaultDomainCallback(void* cookie)
    {
        System.GC.KeepAlive(int.MaxValue);
        return 0;
    }

    
    /// <summary>
    /// True in two cases: abt() holds and iv is false, or abu() holds, jc is false and the native
    /// startup state is uninitialized. DefaultDomainExitCallback clears jc and can reset that
    /// state, which can make the second case true again.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInitializationNeeded()
    {
        return (abt() && !iv) || (abu() && !jc && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized);
    }

    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsModuleInitialized()
    {
        return it;
    }

    
    /// <summary>
    /// DomainUnload skips all work while initialized is 0. After ResetUninitialized, the Exchange
    /// in DomainUnload can let a call through once more.
    /// </summary>
    internal static void ResetInitialized()
    {
        initialized = 0;
    }

    
    internal static void ResetUninitialized()
    {
        uninitialized = 0;
    }

    
    internal static void ResetIsDefaultDomain()
    {
        isDefaultDomain = false;
    }

    
    internal static void ResetInitializedVtables()
    {
        initializedVtables = b.Progress.NotStarted;
    }

    
    internal static void ResetInitializedPerAppDomain()
    {
        initializedPerAppDomain = b.Progress.NotStarted;
    }

    internal static void ResetInitializedNative()
    {
        initializedNative = b.Progress.NotStarted;
    }

    
    internal static void ResetInitializedPerProcess()
    {
        initializedPerProcess = b.Progress.NotStarted;
    }

    
    /// <summary>
    /// Sets the stage message before calling abx, so if abx throws, GetErrorMessage on the same
    /// object reports the default-appdomain stage.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe void InitializeDefaultAppDomain(b.LanguageSupport* p)
    {
        SetErrorMessage((dy*)p, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        abx();
    }

    
    /// <summary>
    /// Sets the message first, then registers DomainUnload, so a failure during registration
    /// reports this stage.
    /// </summary>
    [SecurityCritical(SecurityCriticalScope.Everything)]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void InitializeUninitializer(b.LanguageSupport* p)
    {
        SetErrorMessage((dy*)p, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new System.EventHandler(DomainUnload));
    }

    [SecurityCritical(SecurityCriticalScope.Everything)]
    internal static void CallAppExitCallback()
    {
        _app_exit_callback();
    }

    
    /// <summary>
    /// Runs _exit_callback and clears iv. Only when iz is set does it also run _cexit, return the
    /// native startup state to uninitialized and clear iz; jc is cleared either way, and the result
    /// is always 0.
    /// </summary>
    [SecurityCritical(SecurityCriticalScope.Everything)]
    internal static unsafe int DefaultDomainExitCallback(void* cookie)
    {
        _exit_callback();
        iv = false;

        if (iz)
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            iz = false;
        }

        jc = false;
        return 0;
    }

    /// <summary>
    /// Does nothing while initialized is 0. The Exchange on uninitialized lets only the first call
    /// through until that field is reset, even if calls arrive together. That call decrements iw,
    /// runs the app exit callback and calls aco only when the decrement reaches 0. Example: with iw
    /// at 2, the call leaves 1 and skips aco.
    /// </summary>
    [PrePrepareMethod]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical(SecurityCriticalScope.Everything)]
    internal static void DomainUnload(object sender, System.EventArgs e)
    {
        if (initialized != 0 && System.Threading.Interlocked.Exchange(ref uninitialized, 1) == 0)
        {
            bool lastDomain = System.Threading.Interlocked.Decrement(ref iw) == 0;
            CallAppExitCallback();
            if (lastDomain)
            {
                aco();
            }
        }
    }

    
    /// <summary>
    /// Undoes the increment made by InitializeModule: it decrements iw, runs the app exit callback
    /// and calls aco when iw reaches 0. An exception thrown here does not replace the original one;
    /// both go to ThrowNestedModuleLoadException, with null passed when the thrown object is not an
    /// Exception.
    /// </summary>
    [SecurityCritical(SecurityCriticalScope.Everything)]
    [System.Diagnostics.DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void Cleanup(b.LanguageSupport* p, System.Exception innerException)
    {
        try
        {
            bool unloadedInAppdomain = System.Threading.Interlocked.Decrement(ref iw) == 0;
            CallAppExitCallback();
            if (unloadedInAppdomain)
            {
                aco();
            }
        }
        catch (System.Exception ex)
        {
            ThrowNestedModuleLoadException(innerException, ex);
        }
        catch
        {
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// Stores a GCHandle with no target in the object's first word. SetErrorMessage and
    /// GetErrorMessage both need it, so construction must come first, and DestroyLanguageSupport
    /// frees it.
    /// </summary>
    [SecurityCritical(SecurityCriticalScope.Everything)]
    internal static unsafe b.LanguageSupport* ConstructLanguageSupport(b.LanguageSupport* p)
    {
        AllocateHandle((dy*)p);
        return p;
    }

    [SecurityCritical(SecurityCriticalScope.Everything)]
    internal static unsafe void DestroyLanguageSupport(b.LanguageSupport* p)
    {
        FreeHandle((dy*)p);
    }

    /// <summary>
    /// Sets the generic load message, increments iw and runs acl(p). On any throw, Cleanup undoes
    /// the increment if it happened, and a ModuleLoadException is thrown carrying the message
    /// currently stored on p together with the original exception.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical(SecurityCriticalScope.Everything)]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void InitializeModule(b.LanguageSupport* p)
    {
        // Becomes true once iw has been incremented; the catch blocks call Cleanup only then.
        bool nestedExceptionOccurred = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetErrorMessage((dy*)p, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            // The increment and the flag are set inside the finally block of a prepared
            // constrained region, so an asynchronous thread abort cannot fall between them and
            // leave the counter raised while the flag is still false.
            try
            {
            }
            finally
            {
                System.Threading.Interlocked.Increment(ref iw);
                nestedExceptionOccurred = true;
            }
            acl(p);
        }
        catch (System.Exception ex)
        {
            if (nestedExceptionOccurred) Cleanup(p, ex);
            ThrowModuleLoadException(GetErrorMessage((dy*)p), ex);
        }
        catch
        {
            if (nestedExceptionOccurred) Cleanup(p, null);
            ThrowModuleLoadException(GetErrorMessage((dy*)p), (System.Exception)null);
        }
    }

    /// <summary>
    /// The first word of p holds a GCHandle value; the handle is rebuilt from it and its target
    /// read back as the string. The handle must come from AllocateHandle and not yet be freed.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe string GetErrorMessage(dy* p)
    {
        System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePointer;
        return (string)handle.Target;
    }

    /// <summary>
    /// Replaces the handle's target, so the message lives in managed memory while p holds only the
    /// handle; returns p.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical(SecurityCriticalScope.Everything)]
    internal static unsafe dy* SetErrorMessage(dy* p, string message)
    {
        System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePointer;
        handle.Target = message;
        return p;
    }

    /// <summary>
    /// Frees the handle and zeroes the word, so Get and Set must not be called on p afterwards.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical(SecurityCriticalScope.Everything)]
    internal static unsafe void FreeHandle(dy* p)
    {
        System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePointer;
        handle.Free();
        *(int*)p = 0;
    }

    /// <summary>
    /// Allocates a normal handle with a null target and stores it in the first 4 bytes of p,
    /// truncating the pointer to an int.
    /// </summary>
    [SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe dy* AllocateHandle(dy* p)
    {
        System.IntPtr handlePointer = (System.IntPtr)GCHandle.Alloc((object)null);
        *(int*)p = (int)handlePointer.ToPointer();
        return p;
    }

    /// <summary>
    /// Rebuilds the GCHandle from lockHandle and returns it boxed, or returns null when lockHandle
    /// is null.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical(SecurityCriticalScope.Everything)]
    internal static unsafe System.ValueType GetLockHandle()
    {
        if (lockHandle != null)
        {
            System.IntPtr handlePointer = new System.IntPtr(lockHandle);
            return (System.ValueType)GCHandle.FromIntPtr(handlePointer);
        }

        return null;
    }

    /// <summary>
    /// Clears lockHandle before passing value to ada.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical(SecurityCriticalScope.Everything)]
    internal static unsafe void ResetLockObject(object value)
    {
        lockHandle = null;
        ada(value);
    }

    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical(SecurityCriticalScope.Everything)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasLock()
    {
        return adb() != null;
    }

    /// <summary>
    /// Creates a new lock object only when HasLock finds none, restarting the count at 0, then
    /// counts this reference. Example: two InitializeLock calls leave lockRefCount at 2; the first
    /// ReleaseLock leaves 1, and the second reaches 0 and calls adc.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical(SecurityCriticalScope.Everything)]
    internal static void AddLockReference()
    {
        if (!HasLock())
        {
            ResetLockObject(new object());
            lockRefCount = 0;
        }
        lockRefCount++;
    }

    /// <summary>
    /// Each call must match an earlier AddLockReference; adc runs only on the call that brings the
    /// count to exactly 0.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical(SecurityCriticalScope.Everything)]
    internal static void RemoveLockReference()
    {
        lockRefCount--;
        if (lockRefCount == 0)
        {
            adc();
        }
    }

    /// <summary>
    /// Monitor.Enter on the object adb returns; TryEnterLock and TryExitLock check HasLock before
    /// calling EnterLock and ExitLock.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical(SecurityCriticalScope.Everything)]
    internal static void EnterLock()
    {
        System.Threading.Monitor.Enter(adb());
    }

    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical(SecurityCriticalScope.Everything)]
    internal static void ExitLock()
    {
        System.Threading.Monitor.Exit(adb());
    }

    /// <summary>
    /// Returns true only after the lock was entered; when no lock object exists it returns false
    /// without blocking.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical(SecurityCriticalScope.Everything)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        bool result = false;
        if (HasLock())
        {
            EnterLock();
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Exits only when a lock object exists; _atexit_helper calls this in a finally block after a
    /// successful TryEnterLock.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical(SecurityCriticalScope.Everything)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        bool result = false;
        if (HasLock())
        {
            ExitLock();
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Adds a reference, creating the lock object on first use, and reports whether a lock now
    /// exists; the exit-list initializers allocate only when this returns true.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical(SecurityCriticalScope.Everything)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InitializeLock()
    {
        AddLockReference();
        return HasLock();
    }

    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical(SecurityCriticalScope.Everything)]
    internal static void ReleaseLock()
    {
        RemoveLockReference();
    }

    /// <summary>
    /// Appends func to an exit list described by its slot count and its encoded begin and end
    /// pointers, all under the shared lock. Returns 0 when func was stored, and -1 when func is
    /// null, no lock exists, or memory could not be found even for the two-slot fallback.
    /// </summary>
    [SecurityCritical(SecurityCriticalScope.Everything)]
    internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
    {
        bool flag = true;
        delegate*<void> registered = null;
        if (func == null)
        {
            return -1;
        }
        if (TryEnterLock() == flag)
        {
            try
            {
                try
                {
                    delegate*<void>* begin = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
                    delegate*<void>* end = (delegate*<void>*)DecodePointer(*__ponexitend_e);
                    // used is the filled part in bytes. The list is full when used / 4 reaches the
                    // slot count, which is tested as size - 1 < used / 4; for example, 32 slots
                    // with 32 filled gives 31 < 32, so the list grows.
                    int used = (int)((nint)end - (nint)begin);
                    if (*__pexit_list_size - 1u < (uint)used >> 2)
                    {
                        try
                        {
                            // Grows by as many bytes as the list already has, but at most 2048,
                            // and raises the slot count by the same amount in slots, at most 512.
                            // Example: 32 slots (128 bytes) grow to 256 bytes and 64 slots; 600
                            // slots (2400 bytes) grow by 2048 to 4448 bytes and 1112 slots.
                            uint bytes = *__pexit_list_size * 4u;
                            uint growth;
                            if (bytes < 2048u)
                            {
                                growth = bytes;
                            }
                            else
                            {
                                growth = 2048u;
                            }
                            System.IntPtr block = Marshal.ReAllocHGlobal(new System.IntPtr(begin), new System.IntPtr((int)(bytes + growth)));
                            // ReAllocHGlobal may move the block, so end is rebuilt from the new
                            // base plus the used byte count.
                            end = (delegate*<void>*)((nint)block.ToPointer() + used);
                            begin = (delegate*<void>*)block.ToPointer();
                            uint size = *__pexit_list_size;
                            uint added;
                            if (512u < size)
                            {
                                added = 512u;
                            }
                            else
                            {
                                added = size;
                            }
                            *__pexit_list_size = size + added;
                        }
                        catch (OutOfMemoryException)
                        {
                            // If the larger allocation fails, it retries with room for only two
                            // more entries, and the count is raised by two.
                            System.IntPtr block = Marshal.ReAllocHGlobal(new System.IntPtr(begin), new System.IntPtr((int)(*__pexit_list_size * 4u + 8u)));
                            end = (delegate*<void>*)((nint)block.ToPointer() - (nint)begin + (nint)end);
                            begin = (delegate*<void>*)block.ToPointer();
                            *__pexit_list_size += 2u;
                        }
                    }
                    *end = func;
                    end++;
                    // registered is set only after func is written, and both pointers are then
                    // stored re-encoded. An OutOfMemoryException from the fallback reallocation
                    // skips all of this, leaving the stored pointers unchanged and registered
                    // null, so the method returns -1.
                    registered = func;
                    *__ponexitbegin_e = (delegate*<void>*)EncodePointer(begin);
                    *__ponexitend_e = (delegate*<void>*)EncodePointer(end);
                }
                catch (OutOfMemoryException)
                {
                }
            }
            finally
            {
                // Releasing in finally means a failure while growing cannot leave the lock held.
                TryExitLock();
            }
            if (registered != null)
            {
                return 0;
            }
        }
        return -1;
    }

    /// <summary>
    /// When the lock is available, allocates 128 bytes, which is 32 four-byte slots. It stores the
    /// encoded address in both jm and jq and 32 in jn, then returns 1; without a lock it allocates
    /// nothing and returns 0. Begin and end start equal, so the list starts empty.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical(SecurityCriticalScope.Everything)]
    internal static unsafe int _initatexit_m()
    {
        bool flag = true;
        int result = 0;
        if (InitializeLock() == flag)
        {
            System.IntPtr block = Marshal.AllocHGlobal(128);
            jm = (delegate*<void>*)EncodePointer(block.ToPointer());
            jq = jm;
            jn = 32u;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Same setup for the app-domain begin, end and size fields, except that it returns 1 even when
    /// InitializeLock fails and nothing was allocated.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical(SecurityCriticalScope.Everything)]
    internal static unsafe int _initatexit_app_domain()
    {
        bool flag = true;
        if (InitializeLock() == flag)
        {
            System.IntPtr block = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(block.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    /// <summary>
    /// Handle of the module that defines b.ThisModule; ResolveFunctionPointer resolves metadata
    /// tokens against it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle GetModuleHandle()
    {
        return typeof(b.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the pointer's value as a metadata method token of this module, resolves it to a
    /// method handle and returns that method's native entry point from GetFunctionPointer.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical(SecurityCriticalScope.Everything)]
    internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    {
        System.ModuleHandle moduleHandle = GetModuleHandle();
        System.RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
        System.IntPtr funcPtr = methodHandle.GetFunctionPointer();
        return (delegate*<void*>)funcPtr.ToPointer();
    }
}
