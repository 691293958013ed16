/*
 * Static helpers that connect managed code to native memory blocks through raw pointers. One path
 * turns a native CDataSourceInfo into an AddressBookDBConnectionInfo: akjd converts it directly,
 * while akjr first stores the pointer in a holder and akjq later reads it back to look up and
 * verify the database. akjv and akju allocate and free a GCHandle that keeps a managed exception
 * alive while its handle value sits in native memory. The other methods forward a pointer to
 * another routine, add a fixed offset, reinterpret it as a related pointer type, or return their
 * first argument unchanged. Most do no checks of their own, so a null pointer reaches the next
 * step as is.
 */
using DorriVia;
using DorriVia.Data;

internal partial class Module1
{
    /// <summary>
    /// Two-argument overload taking an untyped address and a 64-bit unsigned value. The only caller
    /// here is alfo, which passes the address stored in a handle's first slot and the value 24.
    /// PreserveSig keeps the signature exactly as declared, with no HRESULT translation.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0, ulong p1);

    /// <summary>
    /// One-argument overload using the Cdecl convention, where the caller cleans the stack.
    /// SetLastError makes the runtime capture the native last-error code after the call, and
    /// Marshal.GetLastWin32Error can then read it. SuppressUnmanagedCodeSecurity skips the runtime
    /// security stack walk on each call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0);

    /// <summary>
    /// Returns its first pointer unchanged and ignores A_0, so the caller gets back the same
    /// CAddressBookDBService address it passed in. No memory is read or written.
    /// </summary>
    internal static unsafe CAddressBookDBService* akiy(CAddressBookDBService* c, CAddressBookDBService* A_0)
    {
        return c;
    }

    /// <summary>
    /// Same behavior as akiy: yields c and never touches A_0 or the memory behind either pointer.
    /// </summary>
    internal static unsafe CAddressBookDBService* brnz(CAddressBookDBService* c, CAddressBookDBService* A_0)
    {
        return c;
    }

    /// <summary>
    /// Identity helper for CDotNetExceptionHelper pointers: returns c and leaves A_0 unused.
    /// </summary>
    internal static unsafe CDotNetExceptionHelper* akjb(CDotNetExceptionHelper* c, CDotNetExceptionHelper* A_0)
    {
        return c;
    }

    /// <summary>
    /// Same as akjb. The second argument has no effect on the result.
    /// </summary>
    internal static unsafe CDotNetExceptionHelper* broa(CDotNetExceptionHelper* c, CDotNetExceptionHelper* A_0)
    {
        return c;
    }

    /// <summary>
    /// Identity helper for CUnmanagedExceptionThrowHelper pointers: returns c and ignores A_0.
    /// </summary>
    internal static unsafe CUnmanagedExceptionThrowHelper* akjc(CUnmanagedExceptionThrowHelper* c, CUnmanagedExceptionThrowHelper* A_0)
    {
        return c;
    }

    /// <summary>
    /// Same as akjc. Nothing is dereferenced, so a null c comes back as null.
    /// </summary>
    internal static unsafe CUnmanagedExceptionThrowHelper* brob(CUnmanagedExceptionThrowHelper* c, CUnmanagedExceptionThrowHelper* A_0)
    {
        return c;
    }

    /// <summary>
    /// Turns the native data-source description into the managed connection info in a single step.
    /// akjq runs the same conversion on a pointer it first reads from a holder that akjr filled.
    /// </summary>
    internal static unsafe AddressBookDBConnectionInfo akjd(CDataSourceInfo* dataSourceInfo)
    {
        return (AddressBookDBConnectionInfo)SdkConnectionHelper.ConvertToConnectionInfo(dataSourceInfo);
    }

    /// <summary>
    /// Passes both pointers on to amej and returns whatever amej returns. It adds no checks, so the
    /// contract is that of amej.
    /// </summary>
    internal static unsafe NativeInterop.VfHandle* akjj(NativeInterop.NativeRecord30* c, NativeInterop.VfHandle* h)
    {
        return amej(c, h);
    }

    /// <summary>
    /// Thin forwarder to amel. The NativeRecord65 and WideBlock23 pointers pass through untouched,
    /// and amel's result is returned as is.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock23* akjk(NativeInterop.NativeRecord65* c, NativeInterop.WideBlock23* h)
    {
        return amel(c, h);
    }

    /// <summary>
    /// Writes the CDataSourceInfo address into the first pointer-sized slot of c and returns c, so
    /// the holder can be built inline. Any earlier value in that slot is overwritten.
    /// </summary>
    internal static unsafe jb.__l2.pa* akjl(jb.__l2.pa* c, CDataSourceInfo* h)
    {
        *(CDataSourceInfo**)c = h;
        return c;
    }

    /// <summary>
    /// Looks up the database described by the stored data source and reports whether it exists.
    /// MarshalAs U1 makes native callers see the bool as a single byte. It returns false when
    /// ReadDBInfo yields null, and true only after VerifySupported returns normally. Exceptions
    /// from the conversion, from the DBService constructor, from ReadDBInfo or from VerifySupported
    /// reach the caller.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool akjq(iu.__l2.pb* c)
    {
        // Reads the CDataSourceInfo pointer from the first slot of c. akjr must have filled that
        // slot first, or this converts whatever address happens to be there.
        var dBConnectionInfo = (AddressBookDBConnectionInfo)SdkConnectionHelper.ConvertToConnectionInfo(*(CDataSourceInfo**)c);
        // Builds a new DBService from the instance part of the connection info on every call and
        // queries it by the connection's Name; nothing is cached between calls.
        var dBInfo = new DBService(dBConnectionInfo.InstanceConnectionInfo).ReadDBInfo(dBConnectionInfo.Name);
        // Both operands are typed as object, so this is a plain reference comparison, and any
        // equality operator defined on the info type is bypassed.
        if (null as object != dBInfo)
        {
            // The result of VerifySupported, if any, is not used. Only returning without an
            // exception leads to the true below.
            dBInfo.VerifySupported(typeof(AddressBookDBConnectionInfo));
            return true;
        }

        // Reached when no database info was found for the name; this case does not throw.
        return false;
    }

    /// <summary>
    /// Twin of akjl for the pb holder type: stores h in the first slot and returns c. This sets up
    /// the pointer that akjq later dereferences.
    /// </summary>
    internal static unsafe iu.__l2.pb* akjr(iu.__l2.pb* c, CDataSourceInfo* h)
    {
        *(CDataSourceInfo**)c = h;
        return c;
    }

    /// <summary>
    /// Frees the GCHandle whose value is kept in the first 8 bytes of c and then zeroes that slot,
    /// which undoes akjv. Once freed, the managed object it held can be garbage-collected. A second
    /// call on the same slot would read 0, and GCHandle conversion rejects a zero value with an
    /// exception.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void akju(GcHandleRef* c)
    {
        // Reads the slot as a 64-bit integer because akjv stores the handle with ToInt64. For
        // example, a stored value of 0x1A2B is rebuilt as IntPtr 0x1A2B.
        System.IntPtr ptr = new System.IntPtr(*(long*)c);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        // Releases the handle before the slot is zeroed. The zero afterwards marks the slot as
        // empty for code that tests it.
        handle.Free();
        *(long*)c = 0L;
    }

    /// <summary>
    /// Allocates a normal GCHandle for the exception and stores its value as a 64-bit integer in
    /// the first slot of c. The handle keeps the exception reachable even though no managed
    /// reference to it remains. Each call needs a matching akju, or the exception stays alive for
    /// the rest of the process.
    /// </summary>
    internal static unsafe GcHandleRef* akjv(GcHandleRef* c, System.Exception t)
    {
        System.IntPtr ptr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(long*)c = ptr.ToInt64();
        return c;
    }

    /// <summary>
    /// Returns the CAddressBookDBInfo pointer stored in the first slot of the block, without
    /// checking it for null.
    /// </summary>
    internal static unsafe CAddressBookDBInfo* akjw(NativeInterop.NarrowBlock08* c)
    {
        return *(CAddressBookDBInfo**)c;
    }

    /// <summary>
    /// Passes the block on to akya only when its first slot is non-zero, handing over the block,
    /// viewed as zh, together with the slot value. A zero slot means nothing is passed on and the
    /// call does nothing. The slot itself is not changed here.
    /// </summary>
    internal static unsafe void akjx(NativeInterop.NarrowBlock08* c)
    {
        if (*(long*)c != 0L)
        {
            akya((NativeInterop.zh*)c, (ulong)*(long*)c);
        }
    }

    /// <summary>
    /// Reads the address stored in the first slot and returns it plus 16 bytes, viewed as vo. For
    /// example, a slot holding 0x2000 gives 0x2010. Nothing at the computed address is read, so a
    /// zero slot yields 16 rather than null.
    /// </summary>
    internal static unsafe NativeInterop.vo* akkc(NativeInterop.vn* c)
    {
        return (NativeInterop.vo*)(*(long*)c + 16L);
    }

    /// <summary>
    /// Passes its pointer to akye unchanged. The void wrappers from here down to akto share this
    /// shape: each links one record type to one routine and adds no checks.
    /// </summary>
    internal static unsafe void akke(NativeInterop.vp* c)
    {
        akye(c);
    }

    internal static unsafe void akkf(NativeInterop.vq* c)
    {
        akyg(c);
    }

    /// <summary>
    /// Forwards the NativeRecord029 pointer to akyk. akyj and brxc below can view the same record
    /// as zl.
    /// </summary>
    internal static unsafe void akkh(NativeInterop.NativeRecord029* c)
    {
        akyk(c);
    }

    /// <summary>
    /// Forwards to akyo. The NativeRecord028 cast helpers akyn and brxd appear further down.
    /// </summary>
    internal static unsafe void akkk(NativeInterop.NativeRecord028* c)
    {
        akyo(c);
    }

    internal static unsafe void akkn(NativeInterop.NativeRecord027* c)
    {
        akys(c);
    }

    internal static unsafe void akkq(NativeInterop.NativeRecord026* c)
    {
        akyw(c);
    }

    /// <summary>
    /// Forwards NativeRecord025 to akza without inspecting it.
    /// </summary>
    internal static unsafe void akkt(NativeInterop.NativeRecord025* c)
    {
        akza(c);
    }

    internal static unsafe void akkw(NativeInterop.NativeRecord024* c)
    {
        akze(c);
    }

    internal static unsafe void akkz(NativeInterop.NativeRecord023* c)
    {
        akzi(c);
    }

    internal static unsafe void aklc(NativeInterop.NativeRecord022* c)
    {
        akzm(c);
    }

    /// <summary>
    /// Forwards NativeRecord021 to akzq. A null pointer is passed along as is.
    /// </summary>
    internal static unsafe void aklf(NativeInterop.NativeRecord021* c)
    {
        akzq(c);
    }

    internal static unsafe void akli(NativeInterop.NativeRecord020* c)
    {
        akzu(c);
    }

    internal static unsafe void akll(NativeInterop.NativeRecord019* c)
    {
        akzy(c);
    }

    internal static unsafe void aklo(NativeInterop.NativeRecord018* c)
    {
        alac(c);
    }

    internal static unsafe void aklr(NativeInterop.NativeRecord017* c)
    {
        alag(c);
    }

    internal static unsafe void aklu(NativeInterop.NativeRecord016* c)
    {
        alak(c);
    }

    /// <summary>
    /// Forwards NativeRecord015 to alao, adding nothing of its own.
    /// </summary>
    internal static unsafe void aklx(NativeInterop.NativeRecord015* c)
    {
        alao(c);
    }

    internal static unsafe void akma(NativeInterop.NativeRecord014* c)
    {
        alas(c);
    }

    internal static unsafe void akmd(NativeInterop.NativeRecord013* c)
    {
        alaw(c);
    }

    internal static unsafe void akmg(NativeInterop.NativeRecord012* c)
    {
        alba(c);
    }

    /// <summary>
    /// Forwards NativeRecord010 to albe. Only the record type and target routine differ from the
    /// neighboring wrappers.
    /// </summary>
    internal static unsafe void akmj(NativeInterop.NativeRecord010* c)
    {
        albe(c);
    }

    internal static unsafe void akmm(NativeInterop.NativeRecord011* c)
    {
        albi(c);
    }

    internal static unsafe void akmp(NativeInterop.NativeRecord009* c)
    {
        albm(c);
    }

    internal static unsafe void akms(NativeInterop.NativeRecord007* c)
    {
        albq(c);
    }

    internal static unsafe void akmv(NativeInterop.NativeRecord008* c)
    {
        albu(c);
    }

    /// <summary>
    /// Forwards NativeRecord006 to alby.
    /// </summary>
    internal static unsafe void akmy(NativeInterop.NativeRecord006* c)
    {
        alby(c);
    }

    internal static unsafe void aknb(NativeInterop.NativeRecord005* c)
    {
        alcc(c);
    }

    internal static unsafe void akne(NativeInterop.NativeRecord004* c)
    {
        alcg(c);
    }

    internal static unsafe void aknh(NativeInterop.NativeRecord002* c)
    {
        alck(c);
    }

    internal static unsafe void aknk(NativeInterop.NativeRecord003* c)
    {
        alco(c);
    }

    /// <summary>
    /// Forwards NativeRecord001 to alcs.
    /// </summary>
    internal static unsafe void aknn(NativeInterop.NativeRecord001* c)
    {
        alcs(c);
    }

    internal static unsafe void aknq(NativeInterop.NativeRecord69* c)
    {
        alcw(c);
    }

    internal static unsafe void aknt(NativeInterop.NativeRecord68* c)
    {
        alda(c);
    }

    internal static unsafe void aknw(NativeInterop.NativeRecord67* c)
    {
        alde(c);
    }

    internal static unsafe void aknz(NativeInterop.NativeRecord66* c)
    {
        aldi(c);
    }

    /// <summary>
    /// Forwards NativeRecord64 to aldm.
    /// </summary>
    internal static unsafe void akoc(NativeInterop.NativeRecord64* c)
    {
        aldm(c);
    }

    internal static unsafe void akof(NativeInterop.NativeRecord63* c)
    {
        aldq(c);
    }

    internal static unsafe void akoi(NativeInterop.NativeRecord62* c)
    {
        aldu(c);
    }

    internal static unsafe void akol(NativeInterop.NativeRecord60* c)
    {
        aldy(c);
    }

    internal static unsafe void akoo(NativeInterop.NativeRecord61* c)
    {
        alec(c);
    }

    /// <summary>
    /// Forwards NativeRecord59 to aleg.
    /// </summary>
    internal static unsafe void akor(NativeInterop.NativeRecord59* c)
    {
        aleg(c);
    }

    internal static unsafe void akou(NativeInterop.NativeRecord58* c)
    {
        alek(c);
    }

    internal static unsafe void akox(NativeInterop.NativeRecord57* c)
    {
        aleo(c);
    }

    internal static unsafe void akpa(NativeInterop.NativeRecord56* c)
    {
        ales(c);
    }

    internal static unsafe void akpd(NativeInterop.NativeRecord55* c)
    {
        alew(c);
    }

    internal static unsafe void akpg(NativeInterop.NativeRecord54* c)
    {
        alfa(c);
    }

    internal static unsafe void akpj(NativeInterop.NativeRecord53* c)
    {
        alfe(c);
    }

    /// <summary>
    /// Forwards NativeRecord51 to alfi, the last of this run before the buffer helpers.
    /// </summary>
    internal static unsafe void akpm(NativeInterop.NativeRecord51* c)
    {
        alfi(c);
    }

    /// <summary>
    /// Calls bryx with both buffers viewed as va and returns the destination c. Returning c lets
    /// the call be used inside a larger expression, as an assignment operator would. The source
    /// _Right is passed on unchanged, and what bryx does with it decides the result.
    /// </summary>
    internal static unsafe NativeInterop.NativeBuffer09* akpo(NativeInterop.NativeBuffer09* c, NativeInterop.NativeBuffer09* _Right)
    {
        bryx((NativeInterop.va*)c, (NativeInterop.va*)_Right);
        return c;
    }

    /// <summary>
    /// Same shape as akpo, but routes the pair to alfn instead of bryx and likewise returns c.
    /// </summary>
    internal static unsafe NativeInterop.NativeBuffer09* brrt(NativeInterop.NativeBuffer09* c, NativeInterop.NativeBuffer09* _Right)
    {
        alfn((NativeInterop.va*)c, (NativeInterop.va*)_Right);
        return c;
    }

    /// <summary>
    /// Routes the buffer pair to alfm and returns c. The three NativeBuffer09 helpers differ only
    /// in the routine they call.
    /// </summary>
    internal static unsafe NativeInterop.NativeBuffer09* brrs(NativeInterop.NativeBuffer09* c, NativeInterop.NativeBuffer09* _Right)
    {
        alfm((NativeInterop.va*)c, (NativeInterop.va*)_Right);
        return c;
    }

    /// <summary>
    /// Forwards the xl pointer to alfk.
    /// </summary>
    internal static unsafe void akpq(NativeInterop.xl* c)
    {
        alfk(c);
    }

    /// <summary>
    /// Forwards the handle to alfo, which passes the pointed-to address to anum and then deletes
    /// it. Calling this twice on the same handle would delete the same address twice, because alfo
    /// does not clear the slot.
    /// </summary>
    internal static unsafe void akpr(NativeInterop.XmHandle* c)
    {
        alfo(c);
    }

    /// <summary>
    /// Forwards NativeRecord52 to alfu. alft and bryy below view the same record as aey.
    /// </summary>
    internal static unsafe void akpt(NativeInterop.NativeRecord52* c)
    {
        alfu(c);
    }

    internal static unsafe void akpw(NativeInterop.NativeRecord50* c)
    {
        alfy(c);
    }

    internal static unsafe void akpz(NativeInterop.NativeRecord49* c)
    {
        algc(c);
    }

    internal static unsafe void akqc(NativeInterop.NativeRecord48* c)
    {
        algg(c);
    }

    internal static unsafe void akqf(NativeInterop.NativeRecord47* c)
    {
        algk(c);
    }

    internal static unsafe void akqi(NativeInterop.NativeRecord46* c)
    {
        algo(c);
    }

    /// <summary>
    /// Forwards NativeRecord45 to algs.
    /// </summary>
    internal static unsafe void akql(NativeInterop.NativeRecord45* c)
    {
        algs(c);
    }

    internal static unsafe void akqo(NativeInterop.NativeRecord44* c)
    {
        algw(c);
    }

    internal static unsafe void akqr(NativeInterop.NativeRecord43* c)
    {
        alha(c);
    }

    internal static unsafe void akqu(NativeInterop.NativeRecord42* c)
    {
        alhe(c);
    }

    internal static unsafe void akqx(NativeInterop.NativeRecord41* c)
    {
        alhi(c);
    }

    internal static unsafe void akra(NativeInterop.NativeRecord40* c)
    {
        alhm(c);
    }

    /// <summary>
    /// Forwards NativeRecord39 to alhq.
    /// </summary>
    internal static unsafe void akrd(NativeInterop.NativeRecord39* c)
    {
        alhq(c);
    }

    internal static unsafe void akrg(NativeInterop.NativeRecord38* c)
    {
        alhu(c);
    }

    internal static unsafe void akrj(NativeInterop.NativeRecord37* c)
    {
        alhy(c);
    }

    internal static unsafe void akrm(NativeInterop.NativeRecord36* c)
    {
        alic(c);
    }

    internal static unsafe void akrp(NativeInterop.NativeRecord35* c)
    {
        alig(c);
    }

    internal static unsafe void akrs(NativeInterop.NativeRecord34* c)
    {
        alik(c);
    }

    /// <summary>
    /// Forwards NativeRecord33 to alio. alin, at the end of the class, views this record type as
    /// aha.
    /// </summary>
    internal static unsafe void akrv(NativeInterop.NativeRecord33* c)
    {
        alio(c);
    }

    internal static unsafe void akry(NativeInterop.NativeRecord32* c)
    {
        alis(c);
    }

    internal static unsafe void aksb(NativeInterop.NativeRecord31* c)
    {
        aliw(c);
    }

    internal static unsafe void akse(NativeInterop.NativeRecord29* c)
    {
        alja(c);
    }

    internal static unsafe void aksh(NativeInterop.NativeRecord28* c)
    {
        alje(c);
    }

    internal static unsafe void aksk(NativeInterop.NativeRecord27* c)
    {
        alji(c);
    }

    /// <summary>
    /// Forwards NativeRecord25 to aljm. Note that NativeRecord26 is handled by the next wrapper,
    /// aksq.
    /// </summary>
    internal static unsafe void aksn(NativeInterop.NativeRecord25* c)
    {
        aljm(c);
    }

    internal static unsafe void aksq(NativeInterop.NativeRecord26* c)
    {
        aljq(c);
    }

    internal static unsafe void akst(NativeInterop.NativeRecord24* c)
    {
        alju(c);
    }

    internal static unsafe void aksw(NativeInterop.NativeRecord23* c)
    {
        aljy(c);
    }

    internal static unsafe void aksz(NativeInterop.NativeRecord22* c)
    {
        alkc(c);
    }

    internal static unsafe void aktc(NativeInterop.NativeRecord20* c)
    {
        alkg(c);
    }

    /// <summary>
    /// Forwards NativeRecord21 to alkk.
    /// </summary>
    internal static unsafe void aktf(NativeInterop.NativeRecord21* c)
    {
        alkk(c);
    }

    internal static unsafe void akti(NativeInterop.NativeRecord19* c)
    {
        alko(c);
    }

    internal static unsafe void aktl(NativeInterop.NativeRecord18* c)
    {
        alks(c);
    }

    internal static unsafe void akto(NativeInterop.NativeRecord17* c)
    {
        // Forwards NativeRecord17 to alkw, the last plain wrapper before the NativeBuffer10
        // helpers.
        alkw(c);
    }

    /// <summary>
    /// Calls bsah with both buffers viewed as uz and returns c, so the result can be chained like
    /// akpo's.
    /// </summary>
    internal static unsafe NativeInterop.NativeBuffer10* aktq(NativeInterop.NativeBuffer10* c, NativeInterop.NativeBuffer10* _Right)
    {
        bsah((NativeInterop.uz*)c, (NativeInterop.uz*)_Right);
        return c;
    }

    /// <summary>
    /// Same as aktq except that the pair goes to allb.
    /// </summary>
    internal static unsafe NativeInterop.NativeBuffer10* brul(NativeInterop.NativeBuffer10* c, NativeInterop.NativeBuffer10* _Right)
    {
        allb((NativeInterop.uz*)c, (NativeInterop.uz*)_Right);
        return c;
    }

    /// <summary>
    /// Same as aktq except that the pair goes to alla. The caller's choice of helper picks which
    /// routine runs.
    /// </summary>
    internal static unsafe NativeInterop.NativeBuffer10* bruk(NativeInterop.NativeBuffer10* c, NativeInterop.NativeBuffer10* _Right)
    {
        alla((NativeInterop.uz*)c, (NativeInterop.uz*)_Right);
        return c;
    }

    /// <summary>
    /// Forwards the yv pointer to alky.
    /// </summary>
    internal static unsafe void akts(NativeInterop.yv* c)
    {
        alky(c);
    }

    /// <summary>
    /// Forwards the handle to allc.
    /// </summary>
    internal static unsafe void aktt(NativeInterop.YwHandle* c)
    {
        allc(c);
    }

    internal static unsafe void aktv(NativeInterop.NativeRecord16* c)
    {
        allh(c);
    }

    /// <summary>
    /// Forwards NativeRecord102 to allz.
    /// </summary>
    internal static unsafe void akut(NativeInterop.NativeRecord102* c)
    {
        allz(c);
    }

    internal static unsafe void akxh(NativeInterop.NativeRecord01* c)
    {
        alnu(c);
    }

    /// <summary>
    /// Forwards NativeRecord65 to alob. This is the same record type that akjk passes to amel.
    /// </summary>
    internal static unsafe void akxp(NativeInterop.NativeRecord65* c)
    {
        alob(c);
    }

    /// <summary>
    /// Forwards NativeRecord30 to alof. This is the same record type that akjj passes to amej.
    /// </summary>
    internal static unsafe void akxs(NativeInterop.NativeRecord30* c)
    {
        alof(c);
    }

    /// <summary>
    /// Returns _Val unchanged, so a vo pointer can be passed through an expression without
    /// conversion.
    /// </summary>
    internal static unsafe NativeInterop.vo* akxw(NativeInterop.vo* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Reinterprets the LongRecord22 address as PointerHolderIgnored. The address and the memory
    /// behind it stay the same.
    /// </summary>
    internal static unsafe NativeInterop.PointerHolderIgnored* akxx(NativeInterop.LongRecord22* c)
    {
        return (NativeInterop.PointerHolderIgnored*)c;
    }

    /// <summary>
    /// Views the SmallNativeBlock5 block as zh, the same pointer type akjx uses when it passes a
    /// block to akya.
    /// </summary>
    internal static unsafe NativeInterop.zh* akxz(NativeInterop.SmallNativeBlock5* c)
    {
        return (NativeInterop.zh*)c;
    }

    /// <summary>
    /// Same calculation as akkc: the stored address plus 16. A slot holding 0x3000 returns 0x3010.
    /// </summary>
    internal static unsafe NativeInterop.vo* akyd(NativeInterop.vn* c)
    {
        return (NativeInterop.vo*)(*(long*)c + 16L);
    }

    /// <summary>
    /// Identity on zj pointers: returns c.
    /// </summary>
    internal static unsafe NativeInterop.zj* akyh(NativeInterop.zj* c)
    {
        return c;
    }

    /// <summary>
    /// Reinterprets the NativeRecord029 address as zl with no offset. From here on, each record
    /// type gets two identical cast helpers like this one and brxc, plus an identity helper taking
    /// an unused _Al.
    /// </summary>
    internal static unsafe NativeInterop.zl* akyj(NativeInterop.NativeRecord029* c)
    {
        return (NativeInterop.zl*)c;
    }

    internal static unsafe NativeInterop.zl* brxc(NativeInterop.NativeRecord029* c)
    {
        return (NativeInterop.zl*)c;
    }

    /// <summary>
    /// Returns c and ignores _Al, so any zl passed second has no effect.
    /// </summary>
    internal static unsafe NativeInterop.zl* akyl(NativeInterop.zl* c, NativeInterop.zl* _Al)
    {
        return c;
    }

    /// <summary>
    /// Views NativeRecord028 as zo at the same address. brxd is an exact duplicate.
    /// </summary>
    internal static unsafe NativeInterop.zo* akyn(NativeInterop.NativeRecord028* c)
    {
        return (NativeInterop.zo*)c;
    }

    internal static unsafe NativeInterop.zo* brxd(NativeInterop.NativeRecord028* c)
    {
        return (NativeInterop.zo*)c;
    }

    /// <summary>
    /// Identity on zo: c comes back and _Al is unused.
    /// </summary>
    internal static unsafe NativeInterop.zo* akyp(NativeInterop.zo* c, NativeInterop.zo* _Al)
    {
        return c;
    }

    /// <summary>
    /// Reinterprets NativeRecord027 as zr. Nothing is read, so null maps to null.
    /// </summary>
    internal static unsafe NativeInterop.zr* akyr(NativeInterop.NativeRecord027* c)
    {
        return (NativeInterop.zr*)c;
    }

    internal static unsafe NativeInterop.zr* brxe(NativeInterop.NativeRecord027* c)
    {
        return (NativeInterop.zr*)c;
    }

    internal static unsafe NativeInterop.zr* akyt(NativeInterop.zr* c, NativeInterop.zr* _Al)
    {
        return c;
    }

    /// <summary>
    /// Views NativeRecord026 as zu. brxf gives the same result.
    /// </summary>
    internal static unsafe NativeInterop.zu* akyv(NativeInterop.NativeRecord026* c)
    {
        return (NativeInterop.zu*)c;
    }

    internal static unsafe NativeInterop.zu* brxf(NativeInterop.NativeRecord026* c)
    {
        return (NativeInterop.zu*)c;
    }

    internal static unsafe NativeInterop.zu* akyx(NativeInterop.zu* c, NativeInterop.zu* _Al)
    {
        return c;
    }

    /// <summary>
    /// Reinterprets NativeRecord025 as zx. The cast does not check layout, so the caller must know
    /// the two types agree in memory.
    /// </summary>
    internal static unsafe NativeInterop.zx* akyz(NativeInterop.NativeRecord025* c)
    {
        return (NativeInterop.zx*)c;
    }

    internal static unsafe NativeInterop.zx* brxg(NativeInterop.NativeRecord025* c)
    {
        return (NativeInterop.zx*)c;
    }

    internal static unsafe NativeInterop.zx* akzb(NativeInterop.zx* c, NativeInterop.zx* _Al)
    {
        return c;
    }

    /// <summary>
    /// Views NativeRecord024 as aaa at the same address.
    /// </summary>
    internal static unsafe NativeInterop.aaa* akzd(NativeInterop.NativeRecord024* c)
    {
        return (NativeInterop.aaa*)c;
    }

    internal static unsafe NativeInterop.aaa* brxh(NativeInterop.NativeRecord024* c)
    {
        return (NativeInterop.aaa*)c;
    }

    internal static unsafe NativeInterop.aaa* akzf(NativeInterop.aaa* c, NativeInterop.aaa* _Al)
    {
        return c;
    }

    /// <summary>
    /// Reinterprets NativeRecord023 as aad. brxi is identical.
    /// </summary>
    internal static unsafe NativeInterop.aad* akzh(NativeInterop.NativeRecord023* c)
    {
        return (NativeInterop.aad*)c;
    }

    internal static unsafe NativeInterop.aad* brxi(NativeInterop.NativeRecord023* c)
    {
        return (NativeInterop.aad*)c;
    }

    internal static unsafe NativeInterop.aad* akzj(NativeInterop.aad* c, NativeInterop.aad* _Al)
    {
        return c;
    }

    /// <summary>
    /// Views NativeRecord022 as aag.
    /// </summary>
    internal static unsafe NativeInterop.aag* akzl(NativeInterop.NativeRecord022* c)
    {
        return (NativeInterop.aag*)c;
    }

    internal static unsafe NativeInterop.aag* brxj(NativeInterop.NativeRecord022* c)
    {
        return (NativeInterop.aag*)c;
    }

    internal static unsafe NativeInterop.aag* akzn(NativeInterop.aag* c, NativeInterop.aag* _Al)
    {
        return c;
    }

    /// <summary>
    /// Reinterprets NativeRecord021 as aaj. akzr after brxk is the matching identity helper.
    /// </summary>
    internal static unsafe NativeInterop.aaj* akzp(NativeInterop.NativeRecord021* c)
    {
        return (NativeInterop.aaj*)c;
    }

    internal static unsafe NativeInterop.aaj* brxk(NativeInterop.NativeRecord021* c)
    {
        return (NativeInterop.aaj*)c;
    }

    internal static unsafe NativeInterop.aaj* akzr(NativeInterop.aaj* c, NativeInterop.aaj* _Al)
    {
        return c;
    }

    /// <summary>
    /// Views NativeRecord020 as aam at the same address.
    /// </summary>
    internal static unsafe NativeInterop.aam* akzt(NativeInterop.NativeRecord020* c)
    {
        return (NativeInterop.aam*)c;
    }

    internal static unsafe NativeInterop.aam* brxl(NativeInterop.NativeRecord020* c)
    {
        return (NativeInterop.aam*)c;
    }

    internal static unsafe NativeInterop.aam* akzv(NativeInterop.aam* c, NativeInterop.aam* _Al)
    {
        return c;
    }

    /// <summary>
    /// Reinterprets NativeRecord019 as aap.
    /// </summary>
    internal static unsafe NativeInterop.aap* akzx(NativeInterop.NativeRecord019* c)
    {
        return (NativeInterop.aap*)c;
    }

    internal static unsafe NativeInterop.aap* brxm(NativeInterop.NativeRecord019* c)
    {
        return (NativeInterop.aap*)c;
    }

    internal static unsafe NativeInterop.aap* akzz(NativeInterop.aap* c, NativeInterop.aap* _Al)
    {
        return c;
    }

    /// <summary>
    /// Views NativeRecord018 as aas; brxn produces the same pointer.
    /// </summary>
    internal static unsafe NativeInterop.aas* alab(NativeInterop.NativeRecord018* c)
    {
        return (NativeInterop.aas*)c;
    }

    internal static unsafe NativeInterop.aas* brxn(NativeInterop.NativeRecord018* c)
    {
        return (NativeInterop.aas*)c;
    }

    internal static unsafe NativeInterop.aas* alad(NativeInterop.aas* c, NativeInterop.aas* _Al)
    {
        return c;
    }

    /// <summary>
    /// Reinterprets NativeRecord017 as aav.
    /// </summary>
    internal static unsafe NativeInterop.aav* alaf(NativeInterop.NativeRecord017* c)
    {
        return (NativeInterop.aav*)c;
    }

    internal static unsafe NativeInterop.aav* brxo(NativeInterop.NativeRecord017* c)
    {
        return (NativeInterop.aav*)c;
    }

    internal static unsafe NativeInterop.aav* alah(NativeInterop.aav* c, NativeInterop.aav* _Al)
    {
        return c;
    }

    /// <summary>
    /// Views NativeRecord016 as aay without moving the address.
    /// </summary>
    internal static unsafe NativeInterop.aay* alaj(NativeInterop.NativeRecord016* c)
    {
        return (NativeInterop.aay*)c;
    }

    internal static unsafe NativeInterop.aay* brxp(NativeInterop.NativeRecord016* c)
    {
        return (NativeInterop.aay*)c;
    }

    internal static unsafe NativeInterop.aay* alal(NativeInterop.aay* c, NativeInterop.aay* _Al)
    {
        return c;
    }

    /// <summary>
    /// Reinterprets NativeRecord015 as abb.
    /// </summary>
    internal static unsafe NativeInterop.abb* alan(NativeInterop.NativeRecord015* c)
    {
        return (NativeInterop.abb*)c;
    }

    internal static unsafe NativeInterop.abb* brxq(NativeInterop.NativeRecord015* c)
    {
        return (NativeInterop.abb*)c;
    }

    internal static unsafe NativeInterop.abb* alap(NativeInterop.abb* c, NativeInterop.abb* _Al)
    {
        return c;
    }

    /// <summary>
    /// Views NativeRecord014 as abe.
    /// </summary>
    internal static unsafe NativeInterop.abe* alar(NativeInterop.NativeRecord014* c)
    {
        return (NativeInterop.abe*)c;
    }

    internal static unsafe NativeInterop.abe* brxr(NativeInterop.NativeRecord014* c)
    {
        return (NativeInterop.abe*)c;
    }

    internal static unsafe NativeInterop.abe* alat(NativeInterop.abe* c, NativeInterop.abe* _Al)
    {
        return c;
    }

    /// <summary>
    /// Reinterprets NativeRecord013 as abh.
    /// </summary>
    internal static unsafe NativeInterop.abh* alav(NativeInterop.NativeRecord013* c)
    {
        return (NativeInterop.abh*)c;
    }

    internal static unsafe NativeInterop.abh* brxs(NativeInterop.NativeRecord013* c)
    {
        return (NativeInterop.abh*)c;
    }

    internal static unsafe NativeInterop.abh* alax(NativeInterop.abh* c, NativeInterop.abh* _Al)
    {
        return c;
    }

    /// <summary>
    /// Views NativeRecord012 as abk.
    /// </summary>
    internal static unsafe NativeInterop.abk* alaz(NativeInterop.NativeRecord012* c)
    {
        return (NativeInterop.abk*)c;
    }

    internal static unsafe NativeInterop.abk* brxt(NativeInterop.NativeRecord012* c)
    {
        return (NativeInterop.abk*)c;
    }

    internal static unsafe NativeInterop.abk* albb(NativeInterop.abk* c, NativeInterop.abk* _Al)
    {
        return c;
    }

    /// <summary>
    /// Reinterprets NativeRecord010 as abn. The next group handles NativeRecord011 as abq.
    /// </summary>
    internal static unsafe NativeInterop.abn* albd(NativeInterop.NativeRecord010* c)
    {
        return (NativeInterop.abn*)c;
    }

    internal static unsafe NativeInterop.abn* brxu(NativeInterop.NativeRecord010* c)
    {
        return (NativeInterop.abn*)c;
    }

    internal static unsafe NativeInterop.abn* albf(NativeInterop.abn* c, NativeInterop.abn* _Al)
    {
        return c;
    }

    internal static unsafe NativeInterop.abq* albh(NativeInterop.NativeRecord011* c)
    {
        return (NativeInterop.abq*)c;
    }

    internal static unsafe NativeInterop.abq* brxv(NativeInterop.NativeRecord011* c)
    {
        return (NativeInterop.abq*)c;
    }

    internal static unsafe NativeInterop.abq* albj(NativeInterop.abq* c, NativeInterop.abq* _Al)
    {
        return c;
    }

    /// <summary>
    /// Views NativeRecord009 as abt.
    /// </summary>
    internal static unsafe NativeInterop.abt* albl(NativeInterop.NativeRecord009* c)
    {
        return (NativeInterop.abt*)c;
    }

    internal static unsafe NativeInterop.abt* brxw(NativeInterop.NativeRecord009* c)
    {
        return (NativeInterop.abt*)c;
    }

    internal static unsafe NativeInterop.abt* albn(NativeInterop.abt* c, NativeInterop.abt* _Al)
    {
        return c;
    }

    /// <summary>
    /// Reinterprets NativeRecord007 as abw. The NativeRecord008 group follows right after.
    /// </summary>
    internal static unsafe NativeInterop.abw* albp(NativeInterop.NativeRecord007* c)
    {
        return (NativeInterop.abw*)c;
    }

    internal static unsafe NativeInterop.abw* brxx(NativeInterop.NativeRecord007* c)
    {
        return (NativeInterop.abw*)c;
    }

    internal static unsafe NativeInterop.abw* albr(NativeInterop.abw* c, NativeInterop.abw* _Al)
    {
        return c;
    }

    internal static unsafe NativeInterop.abz* albt(NativeInterop.NativeRecord008* c)
    {
        return (NativeInterop.abz*)c;
    }

    internal static unsafe NativeInterop.abz* brxy(NativeInterop.NativeRecord008* c)
    {
        return (NativeInterop.abz*)c;
    }

    internal static unsafe NativeInterop.abz* albv(NativeInterop.abz* c, NativeInterop.abz* _Al)
    {
        return c;
    }

    /// <summary>
    /// Views NativeRecord006 as acc.
    /// </summary>
    internal static unsafe NativeInterop.acc* albx(NativeInterop.NativeRecord006* c)
    {
        return (NativeInterop.acc*)c;
    }

    internal static unsafe NativeInterop.acc* brxz(NativeInterop.NativeRecord006* c)
    {
        return (NativeInterop.acc*)c;
    }

    internal static unsafe NativeInterop.acc* albz(NativeInterop.acc* c, NativeInterop.acc* _Al)
    {
        return c;
    }

    internal static unsafe NativeInterop.acf* alcb(NativeInterop.NativeRecord005* c)
    {
        return (NativeInterop.acf*)c;
    }

    internal static unsafe NativeInterop.acf* brya(NativeInterop.NativeRecord005* c)
    {
        return (NativeInterop.acf*)c;
    }

    internal static unsafe NativeInterop.acf* alcd(NativeInterop.acf* c, NativeInterop.acf* _Al)
    {
        return c;
    }

    /// <summary>
    /// Reinterprets NativeRecord004 as aci.
    /// </summary>
    internal static unsafe NativeInterop.aci* alcf(NativeInterop.NativeRecord004* c)
    {
        return (NativeInterop.aci*)c;
    }

    internal static unsafe NativeInterop.aci* bryb(NativeInterop.NativeRecord004* c)
    {
        return (NativeInterop.aci*)c;
    }

    internal static unsafe NativeInterop.aci* alch(NativeInterop.aci* c, NativeInterop.aci* _Al)
    {
        return c;
    }

    internal static unsafe NativeInterop.acl* alcj(NativeInterop.NativeRecord002* c)
    {
        return (NativeInterop.acl*)c;
    }

    internal static unsafe NativeInterop.acl* bryc(NativeInterop.NativeRecord002* c)
    {
        return (NativeInterop.acl*)c;
    }

    internal static unsafe NativeInterop.acl* alcl(NativeInterop.acl* c, NativeInterop.acl* _Al)
    {
        return c;
    }

    /// <summary>
    /// Views NativeRecord003 as aco. brxd-style duplicate bryd follows.
    /// </summary>
    internal static unsafe NativeInterop.aco* alcn(NativeInterop.NativeRecord003* c)
    {
        return (NativeInterop.aco*)c;
    }

    internal static unsafe NativeInterop.aco* bryd(NativeInterop.NativeRecord003* c)
    {
        return (NativeInterop.aco*)c;
    }

    internal static unsafe NativeInterop.aco* alcp(NativeInterop.aco* c, NativeInterop.aco* _Al)
    {
        return c;
    }

    internal static unsafe NativeInterop.acr* alcr(NativeInterop.NativeRecord001* c)
    {
        return (NativeInterop.acr*)c;
    }

    internal static unsafe NativeInterop.acr* brye(NativeInterop.NativeRecord001* c)
    {
        return (NativeInterop.acr*)c;
    }

    internal static unsafe NativeInterop.acr* alct(NativeInterop.acr* c, NativeInterop.acr* _Al)
    {
        return c;
    }

    /// <summary>
    /// Reinterprets NativeRecord69 as acu.
    /// </summary>
    internal static unsafe NativeInterop.acu* alcv(NativeInterop.NativeRecord69* c)
    {
        return (NativeInterop.acu*)c;
    }

    internal static unsafe NativeInterop.acu* bryf(NativeInterop.NativeRecord69* c)
    {
        return (NativeInterop.acu*)c;
    }

    internal static unsafe NativeInterop.acu* alcx(NativeInterop.acu* c, NativeInterop.acu* _Al)
    {
        return c;
    }

    internal static unsafe NativeInterop.acx* alcz(NativeInterop.NativeRecord68* c)
    {
        return (NativeInterop.acx*)c;
    }

    internal static unsafe NativeInterop.acx* bryg(NativeInterop.NativeRecord68* c)
    {
        return (NativeInterop.acx*)c;
    }

    internal static unsafe NativeInterop.acx* aldb(NativeInterop.acx* c, NativeInterop.acx* _Al)
    {
        return c;
    }

    /// <summary>
    /// Views NativeRecord67 as ada.
    /// </summary>
    internal static unsafe NativeInterop.ada* aldd(NativeInterop.NativeRecord67* c)
    {
        return (NativeInterop.ada*)c;
    }

    internal static unsafe NativeInterop.ada* bryh(NativeInterop.NativeRecord67* c)
    {
        return (NativeInterop.ada*)c;
    }

    internal static unsafe NativeInterop.ada* aldf(NativeInterop.ada* c, NativeInterop.ada* _Al)
    {
        return c;
    }

    internal static unsafe NativeInterop.ade* aldh(NativeInterop.NativeRecord66* c)
    {
        return (NativeInterop.ade*)c;
    }

    internal static unsafe NativeInterop.ade* bryi(NativeInterop.NativeRecord66* c)
    {
        return (NativeInterop.ade*)c;
    }

    internal static unsafe NativeInterop.ade* aldj(NativeInterop.ade* c, NativeInterop.ade* _Al)
    {
        return c;
    }

    /// <summary>
    /// Reinterprets NativeRecord64 as adh.
    /// </summary>
    internal static unsafe NativeInterop.adh* aldl(NativeInterop.NativeRecord64* c)
    {
        return (NativeInterop.adh*)c;
    }

    internal static unsafe NativeInterop.adh* bryj(NativeInterop.NativeRecord64* c)
    {
        return (NativeInterop.adh*)c;
    }

    internal static unsafe NativeInterop.adh* aldn(NativeInterop.adh* c, NativeInterop.adh* _Al)
    {
        return c;
    }

    internal static unsafe NativeInterop.adk* aldp(NativeInterop.NativeRecord63* c)
    {
        return (NativeInterop.adk*)c;
    }

    internal static unsafe NativeInterop.adk* bryk(NativeInterop.NativeRecord63* c)
    {
        return (NativeInterop.adk*)c;
    }

    internal static unsafe NativeInterop.adk* aldr(NativeInterop.adk* c, NativeInterop.adk* _Al)
    {
        return c;
    }

    /// <summary>
    /// Views NativeRecord62 as adn.
    /// </summary>
    internal static unsafe NativeInterop.adn* aldt(NativeInterop.NativeRecord62* c)
    {
        return (NativeInterop.adn*)c;
    }

    internal static unsafe NativeInterop.adn* bryl(NativeInterop.NativeRecord62* c)
    {
        return (NativeInterop.adn*)c;
    }

    internal static unsafe NativeInterop.adn* aldv(NativeInterop.adn* c, NativeInterop.adn* _Al)
    {
        return c;
    }

    internal static unsafe NativeInterop.adq* aldx(NativeInterop.NativeRecord60* c)
    {
        return (NativeInterop.adq*)c;
    }

    internal static unsafe NativeInterop.adq* brym(NativeInterop.NativeRecord60* c)
    {
        return (NativeInterop.adq*)c;
    }

    internal static unsafe NativeInterop.adq* aldz(NativeInterop.adq* c, NativeInterop.adq* _Al)
    {
        return c;
    }

    /// <summary>
    /// Reinterprets NativeRecord61 as adt. Its forwarding wrapper akoo passes the same record to
    /// alec.
    /// </summary>
    internal static unsafe NativeInterop.adt* aleb(NativeInterop.NativeRecord61* c)
    {
        return (NativeInterop.adt*)c;
    }

    internal static unsafe NativeInterop.adt* bryn(NativeInterop.NativeRecord61* c)
    {
        return (NativeInterop.adt*)c;
    }

    internal static unsafe NativeInterop.adt* aled(NativeInterop.adt* c, NativeInterop.adt* _Al)
    {
        return c;
    }

    internal static unsafe NativeInterop.adw* alef(NativeInterop.NativeRecord59* c)
    {
        return (NativeInterop.adw*)c;
    }

    internal static unsafe NativeInterop.adw* bryo(NativeInterop.NativeRecord59* c)
    {
        return (NativeInterop.adw*)c;
    }

    internal static unsafe NativeInterop.adw* aleh(NativeInterop.adw* c, NativeInterop.adw* _Al)
    {
        return c;
    }

    /// <summary>
    /// Views NativeRecord58 as adz.
    /// </summary>
    internal static unsafe NativeInterop.adz* alej(NativeInterop.NativeRecord58* c)
    {
        return (NativeInterop.adz*)c;
    }

    internal static unsafe NativeInterop.adz* bryp(NativeInterop.NativeRecord58* c)
    {
        return (NativeInterop.adz*)c;
    }

    internal static unsafe NativeInterop.adz* alel(NativeInterop.adz* c, NativeInterop.adz* _Al)
    {
        return c;
    }

    internal static unsafe NativeInterop.aec* alen(NativeInterop.NativeRecord57* c)
    {
        return (NativeInterop.aec*)c;
    }

    internal static unsafe NativeInterop.aec* bryq(NativeInterop.NativeRecord57* c)
    {
        return (NativeInterop.aec*)c;
    }

    internal static unsafe NativeInterop.aec* alep(NativeInterop.aec* c, NativeInterop.aec* _Al)
    {
        return c;
    }

    /// <summary>
    /// Reinterprets NativeRecord56 as aef.
    /// </summary>
    internal static unsafe NativeInterop.aef* aler(NativeInterop.NativeRecord56* c)
    {
        return (NativeInterop.aef*)c;
    }

    internal static unsafe NativeInterop.aef* bryr(NativeInterop.NativeRecord56* c)
    {
        return (NativeInterop.aef*)c;
    }

    internal static unsafe NativeInterop.aef* alet(NativeInterop.aef* c, NativeInterop.aef* _Al)
    {
        return c;
    }

    internal static unsafe NativeInterop.aei* alev(NativeInterop.NativeRecord55* c)
    {
        return (NativeInterop.aei*)c;
    }

    internal static unsafe NativeInterop.aei* brys(NativeInterop.NativeRecord55* c)
    {
        return (NativeInterop.aei*)c;
    }

    internal static unsafe NativeInterop.aei* alex(NativeInterop.aei* c, NativeInterop.aei* _Al)
    {
        return c;
    }

    /// <summary>
    /// Views NativeRecord54 as ael.
    /// </summary>
    internal static unsafe NativeInterop.ael* alez(NativeInterop.NativeRecord54* c)
    {
        return (NativeInterop.ael*)c;
    }

    internal static unsafe NativeInterop.ael* bryt(NativeInterop.NativeRecord54* c)
    {
        return (NativeInterop.ael*)c;
    }

    internal static unsafe NativeInterop.ael* alfb(NativeInterop.ael* c, NativeInterop.ael* _Al)
    {
        return c;
    }

    internal static unsafe NativeInterop.aeo* alfd(NativeInterop.NativeRecord53* c)
    {
        return (NativeInterop.aeo*)c;
    }

    internal static unsafe NativeInterop.aeo* bryu(NativeInterop.NativeRecord53* c)
    {
        return (NativeInterop.aeo*)c;
    }

    internal static unsafe NativeInterop.aeo* alff(NativeInterop.aeo* c, NativeInterop.aeo* _Al)
    {
        return c;
    }

    /// <summary>
    /// Reinterprets NativeRecord51 as aer. akpm passes the same record type to alfi.
    /// </summary>
    internal static unsafe NativeInterop.aer* alfh(NativeInterop.NativeRecord51* c)
    {
        return (NativeInterop.aer*)c;
    }

    internal static unsafe NativeInterop.aer* bryv(NativeInterop.NativeRecord51* c)
    {
        return (NativeInterop.aer*)c;
    }

    internal static unsafe NativeInterop.aer* alfj(NativeInterop.aer* c, NativeInterop.aer* _Al)
    {
        return c;
    }

    /// <summary>
    /// Reads the address stored in the handle's first slot, passes the handle viewed as AetHandle
    /// together with that address to anum, and then deletes the address. anum has to run first,
    /// because it gets the address while the memory is still allocated. The slot keeps the old
    /// address afterward, so the handle must not be used again.
    /// </summary>
    internal static unsafe void alfo(NativeInterop.XmHandle* c)
    {
        anum((NativeInterop.AetHandle*)c, *(long*)c);
        // 24 is the value handed to the two-argument delete as its second parameter.
        ulong _p1 = 24;
        delete((void*)*(long*)c, _p1);
    }

    /// <summary>
    /// Identity on AetHandle: returns c, and _Al is not used.
    /// </summary>
    internal static unsafe NativeInterop.AetHandle* alfp(NativeInterop.AetHandle* c, NativeInterop.AetHandle* _Al)
    {
        return c;
    }

    /// <summary>
    /// Returns c unchanged, without reading the aev memory.
    /// </summary>
    internal static unsafe NativeInterop.aev* alfq(NativeInterop.aev* c)
    {
        return c;
    }

    /// <summary>
    /// Writes 0.0f to the first four bytes of the block and returns c. Any bytes after that first
    /// float keep their old values.
    /// </summary>
    internal static unsafe NativeInterop.aeu* alfr(NativeInterop.aeu* c)
    {
        *(float*)c = 0.0F;
        return c;
    }

    /// <summary>
    /// Reinterprets NativeRecord52 as aey; bryy repeats the same cast.
    /// </summary>
    internal static unsafe NativeInterop.aey* alft(NativeInterop.NativeRecord52* c)
    {
        return (NativeInterop.aey*)c;
    }

    internal static unsafe NativeInterop.aey* bryy(NativeInterop.NativeRecord52* c)
    {
        return (NativeInterop.aey*)c;
    }

    internal static unsafe NativeInterop.aey* alfv(NativeInterop.aey* c, NativeInterop.aey* _Al)
    {
        return c;
    }

    /// <summary>
    /// Views NativeRecord50 as afb.
    /// </summary>
    internal static unsafe NativeInterop.afb* alfx(NativeInterop.NativeRecord50* c)
    {
        return (NativeInterop.afb*)c;
    }

    internal static unsafe NativeInterop.afb* bryz(NativeInterop.NativeRecord50* c)
    {
        return (NativeInterop.afb*)c;
    }

    internal static unsafe NativeInterop.afb* alfz(NativeInterop.afb* c, NativeInterop.afb* _Al)
    {
        return c;
    }

    internal static unsafe NativeInterop.afe* algb(NativeInterop.NativeRecord49* c)
    {
        return (NativeInterop.afe*)c;
    }

    internal static unsafe NativeInterop.afe* brza(NativeInterop.NativeRecord49* c)
    {
        return (NativeInterop.afe*)c;
    }

    internal static unsafe NativeInterop.afe* algd(NativeInterop.afe* c, NativeInterop.afe* _Al)
    {
        return c;
    }

    /// <summary>
    /// Reinterprets NativeRecord48 as afh.
    /// </summary>
    internal static unsafe NativeInterop.afh* algf(NativeInterop.NativeRecord48* c)
    {
        return (NativeInterop.afh*)c;
    }

    internal static unsafe NativeInterop.afh* brzb(NativeInterop.NativeRecord48* c)
    {
        return (NativeInterop.afh*)c;
    }

    internal static unsafe NativeInterop.afh* algh(NativeInterop.afh* c, NativeInterop.afh* _Al)
    {
        return c;
    }

    internal static unsafe NativeInterop.afk* algj(NativeInterop.NativeRecord47* c)
    {
        return (NativeInterop.afk*)c;
    }

    internal static unsafe NativeInterop.afk* brzc(NativeInterop.NativeRecord47* c)
    {
        return (NativeInterop.afk*)c;
    }

    internal static unsafe NativeInterop.afk* algl(NativeInterop.afk* c, NativeInterop.afk* _Al)
    {
        return c;
    }

    /// <summary>
    /// Views NativeRecord46 as afn.
    /// </summary>
    internal static unsafe NativeInterop.afn* algn(NativeInterop.NativeRecord46* c)
    {
        return (NativeInterop.afn*)c;
    }

    internal static unsafe NativeInterop.afn* brzd(NativeInterop.NativeRecord46* c)
    {
        return (NativeInterop.afn*)c;
    }

    internal static unsafe NativeInterop.afn* algp(NativeInterop.afn* c, NativeInterop.afn* _Al)
    {
        return c;
    }

    internal static unsafe NativeInterop.afq* algr(NativeInterop.NativeRecord45* c)
    {
        return (NativeInterop.afq*)c;
    }

    internal static unsafe NativeInterop.afq* brze(NativeInterop.NativeRecord45* c)
    {
        return (NativeInterop.afq*)c;
    }

    internal static unsafe NativeInterop.afq* algt(NativeInterop.afq* c, NativeInterop.afq* _Al)
    {
        return c;
    }

    /// <summary>
    /// Reinterprets NativeRecord44 as aft.
    /// </summary>
    internal static unsafe NativeInterop.aft* algv(NativeInterop.NativeRecord44* c)
    {
        return (NativeInterop.aft*)c;
    }

    internal static unsafe NativeInterop.aft* brzf(NativeInterop.NativeRecord44* c)
    {
        return (NativeInterop.aft*)c;
    }

    internal static unsafe NativeInterop.aft* algx(NativeInterop.aft* c, NativeInterop.aft* _Al)
    {
        return c;
    }

    internal static unsafe NativeInterop.afw* algz(NativeInterop.NativeRecord43* c)
    {
        return (NativeInterop.afw*)c;
    }

    internal static unsafe NativeInterop.afw* brzg(NativeInterop.NativeRecord43* c)
    {
        return (NativeInterop.afw*)c;
    }

    internal static unsafe NativeInterop.afw* alhb(NativeInterop.afw* c, NativeInterop.afw* _Al)
    {
        return c;
    }

    /// <summary>
    /// Views NativeRecord42 as afz.
    /// </summary>
    internal static unsafe NativeInterop.afz* alhd(NativeInterop.NativeRecord42* c)
    {
        return (NativeInterop.afz*)c;
    }

    internal static unsafe NativeInterop.afz* brzh(NativeInterop.NativeRecord42* c)
    {
        return (NativeInterop.afz*)c;
    }

    internal static unsafe NativeInterop.afz* alhf(NativeInterop.afz* c, NativeInterop.afz* _Al)
    {
        return c;
    }

    internal static unsafe NativeInterop.agc* alhh(NativeInterop.NativeRecord41* c)
    {
        return (NativeInterop.agc*)c;
    }

    internal static unsafe NativeInterop.agc* brzi(NativeInterop.NativeRecord41* c)
    {
        return (NativeInterop.agc*)c;
    }

    internal static unsafe NativeInterop.agc* alhj(NativeInterop.agc* c, NativeInterop.agc* _Al)
    {
        return c;
    }

    /// <summary>
    /// Reinterprets NativeRecord40 as agf.
    /// </summary>
    internal static unsafe NativeInterop.agf* alhl(NativeInterop.NativeRecord40* c)
    {
        return (NativeInterop.agf*)c;
    }

    internal static unsafe NativeInterop.agf* brzj(NativeInterop.NativeRecord40* c)
    {
        return (NativeInterop.agf*)c;
    }

    internal static unsafe NativeInterop.agf* alhn(NativeInterop.agf* c, NativeInterop.agf* _Al)
    {
        return c;
    }

    internal static unsafe NativeInterop.agi* alhp(NativeInterop.NativeRecord39* c)
    {
        return (NativeInterop.agi*)c;
    }

    internal static unsafe NativeInterop.agi* brzk(NativeInterop.NativeRecord39* c)
    {
        return (NativeInterop.agi*)c;
    }

    internal static unsafe NativeInterop.agi* alhr(NativeInterop.agi* c, NativeInterop.agi* _Al)
    {
        return c;
    }

    /// <summary>
    /// Views NativeRecord38 as agl.
    /// </summary>
    internal static unsafe NativeInterop.agl* alht(NativeInterop.NativeRecord38* c)
    {
        return (NativeInterop.agl*)c;
    }

    internal static unsafe NativeInterop.agl* brzl(NativeInterop.NativeRecord38* c)
    {
        return (NativeInterop.agl*)c;
    }

    internal static unsafe NativeInterop.agl* alhv(NativeInterop.agl* c, NativeInterop.agl* _Al)
    {
        return c;
    }

    internal static unsafe NativeInterop.ago* alhx(NativeInterop.NativeRecord37* c)
    {
        return (NativeInterop.ago*)c;
    }

    internal static unsafe NativeInterop.ago* brzm(NativeInterop.NativeRecord37* c)
    {
        return (NativeInterop.ago*)c;
    }

    internal static unsafe NativeInterop.ago* alhz(NativeInterop.ago* c, NativeInterop.ago* _Al)
    {
        return c;
    }

    /// <summary>
    /// Reinterprets NativeRecord36 as agr.
    /// </summary>
    internal static unsafe NativeInterop.agr* alib(NativeInterop.NativeRecord36* c)
    {
        return (NativeInterop.agr*)c;
    }

    internal static unsafe NativeInterop.agr* brzn(NativeInterop.NativeRecord36* c)
    {
        return (NativeInterop.agr*)c;
    }

    internal static unsafe NativeInterop.agr* alid(NativeInterop.agr* c, NativeInterop.agr* _Al)
    {
        return c;
    }

    internal static unsafe NativeInterop.agu* alif(NativeInterop.NativeRecord35* c)
    {
        return (NativeInterop.agu*)c;
    }

    internal static unsafe NativeInterop.agu* brzo(NativeInterop.NativeRecord35* c)
    {
        return (NativeInterop.agu*)c;
    }

    internal static unsafe NativeInterop.agu* alih(NativeInterop.agu* c, NativeInterop.agu* _Al)
    {
        return c;
    }

    /// <summary>
    /// Views NativeRecord34 as agx. alil after brzp returns its first agx and ignores the second.
    /// </summary>
    internal static unsafe NativeInterop.agx* alij(NativeInterop.NativeRecord34* c)
    {
        return (NativeInterop.agx*)c;
    }

    internal static unsafe NativeInterop.agx* brzp(NativeInterop.NativeRecord34* c)
    {
        return (NativeInterop.agx*)c;
    }

    internal static unsafe NativeInterop.agx* alil(NativeInterop.agx* c, NativeInterop.agx* _Al)
    {
        return c;
    }

    /// <summary>
    /// Reinterprets NativeRecord33 as aha at the same address. No data is read, so a null record
    /// yields a null aha.
    /// </summary>
    internal static unsafe NativeInterop.aha* alin(NativeInterop.NativeRecord33* c)
    {
        return (NativeInterop.aha*)c;
    }
}
