/*
 * Static helpers that work directly on native objects through fixed byte offsets. They build
 * connection info from a serialized string and run cleanup routines before freeing fixed-size
 * blocks. They manage vector-style storage of 320-byte CAddon and 32-byte CItemDiscrepancy
 * elements, index MFC arrays and lists with bounds checks, and keep one shared CEstDatabase
 * pointer in ccv. They also wrap Win32 heap, critical-section, BSTR and VARIANT calls. Defining
 * DEBUG here keeps the Debug.Assert call in dub compiled in.
 */
#define DEBUG

using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ATL;
using std;

internal partial class Module1
{
    internal static unsafe DorriVia.ConnectionInfo dlo(da* sSerializedConnectionString)
    {
        // new string copies the characters at the pointer eex returns into a managed string, so
        // the SqlConnectionString does not depend on the native buffer after this line.
        DorriVia.Data.SqlClient.SqlConnectionString sqlConnectionString = new DorriVia.Data.SqlClient.SqlConnectionString(new string(eex((db*)sSerializedConnectionString)));
        return sqlConnectionString.BuildConnectionInfo();
    }

    /// <summary>
    /// emh runs on every call. Bit 1 of A_0 then decides whether memory is freed, and bit 4 picks
    /// the sized delete of 576 bytes. For example, A_0 = 1 does an unsized delete, A_0 = 5 deletes
    /// 576 bytes, and A_0 = 0 only runs emh. h is returned even when it has been freed.
    /// </summary>
    internal unsafe static void* dlp(CEstDatabase* h, uint A_0)
    {
        emh(h);
        if ((A_0 & 1u) != 0)
        {
            if ((A_0 & 4u) == 0)
            {
                delete(h);
            }
            else
            {
                delete(h, 576u);
            }
        }

        return h;
    }

    internal unsafe static char* dlq(ayo* _Cont)
    {
        return (char*)_Cont;
    }

    /// <summary>
    /// Reports the constant 1000 whatever container is passed; dlt does the same for its argument.
    /// </summary>
    internal unsafe static uint dlr(ayo* _Cont)
    {
        return 1000u;
    }

    internal unsafe static char* dls(ayo* h)
    {
        return (char*)h;
    }

    internal unsafe static uint dlt(ayo* h)
    {
        return 1000u;
    }

    internal unsafe static void dlx(Sage.EstSqlBusinessObjects.CInteropWinApp* h)
    {
        emz((CWinApp*)h);
    }

    internal unsafe static uint dma(CWinApp* h)
    {
        return 5000u;
    }

    internal unsafe static void* dmb(CWinApp* h)
    {
        return null;
    }

    internal unsafe static uint dmc(CWinApp* h)
    {
        return 0u;
    }

    /// <summary>
    /// Each of dmd through dmi tests one bit of the int at offset 172 (0x20, 0x10, 8, 4, 2, 1). The
    /// masked value is returned as is, not 0 or 1. With flags 0x24, dmd returns 0x20, dmg returns 4
    /// and dmi returns 0.
    /// </summary>
    internal unsafe static int dmd(CWinApp* h)
    {
        return *(int*)((nint)h + 172) & 0x20;
    }

    internal unsafe static int dme(CWinApp* h)
    {
        return *(int*)((nint)h + 172) & 0x10;
    }

    internal unsafe static int dmf(CWinApp* h)
    {
        return *(int*)((nint)h + 172) & 8;
    }

    internal unsafe static int dmg(CWinApp* h)
    {
        return *(int*)((nint)h + 172) & 4;
    }

    internal unsafe static int dmh(CWinApp* h)
    {
        return *(int*)((nint)h + 172) & 2;
    }

    internal unsafe static int dmi(CWinApp* h)
    {
        return *(int*)((nint)h + 172) & 1;
    }

    internal unsafe static void dmj(sq* h)
    {
        dnt((mh*)h);
    }

    internal unsafe static void* dmk(CEstimate* h, uint A_0)
    {
        eot(h);
        if ((A_0 & 1u) != 0)
        {
            if ((A_0 & 4u) == 0)
            {
                delete(h);
            }
            else
            {
                delete(h, 2400u);
            }
        }

        return h;
    }

    /// <summary>
    /// The ays layout used here and below is: +0 first element, +4 one past the last element, +8
    /// end of storage. When +4 and +8 differ there is spare capacity and dmm is used. Otherwise the
    /// current end address is passed to dox as an int.
    /// </summary>
    internal unsafe static CAddon* dml(ays* h, CAddon* n)
    {
        uint num = (uint)(*(int*)((nint)h + 4));
        if (*(int*)((nint)h + 8) != (int)num)
        {
            return dmm(h, n);
        }

        int num2 = (int)num;
        return dox(h, num2, n);
    }

    /// <summary>
    /// Same spare-capacity test as dml, applied to an ll and routed to dmo or doy.
    /// </summary>
    internal unsafe static fc* dmn(ll* h, fc* n)
    {
        uint num = (uint)(*(int*)((nint)h + 4));
        if (*(int*)((nint)h + 8) != (int)num)
        {
            return dmo(h, n);
        }

        int num2 = (int)num;
        return doy(h, num2, n);
    }

    internal unsafe static CAddon** dmq(ayt* h)
    {
        return (CAddon**)((nint)h + 4);
    }

    internal unsafe static ayu* dmr(ayt* h)
    {
        return (ayu*)h;
    }

    internal unsafe static void dms(ays* h, CAddon* A_0, CAddon* A_1)
    {
    }

    /// <summary>
    /// Addresses element _Pos as first + _Pos * 320 with no bounds check. For example, _Pos 3 gives
    /// first + 960.
    /// </summary>
    internal unsafe static CAddon* dmt(ays* h, uint _Pos)
    {
        return (CAddon*)((int)(_Pos * 320u) + *(int*)h);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dmu(ays* h)
    {
        // True while one-past-last differs from end of storage, which means an element can be
        // added without new storage.
        return *(int*)((nint)h + 8) != *(int*)((nint)h + 4);
    }

    internal unsafe static void dmv(ays* h)
    {
        dnq(h);
    }

    /// <summary>
    /// Zeroing all three words leaves the container empty with no storage attached. dnd, dnk, dnp,
    /// dpa, dpb, dpe and dpf do the same for their types.
    /// </summary>
    internal unsafe static ays* dmw(ays* h)
    {
        *(int*)h = 0;
        *(int*)((nint)h + 4) = 0;
        *(int*)((nint)h + 8) = 0;
        return h;
    }

    internal unsafe static CRowMap* dmx(ayv* h)
    {
        return *(CRowMap**)h;
    }

    /// <summary>
    /// The owned CRowMap, if any, gets ens and a 2000-byte delete. A zero pointer is skipped, and
    /// the stored pointer itself is left as is.
    /// </summary>
    internal unsafe static void dmy(ayv* h)
    {
        int num = *(int*)h;
        if (num != 0)
        {
            CRowMap* h2 = (CRowMap*)num;
            ens(h2);
            delete(h2, 2000u);
        }
    }

    internal unsafe static void dmz(mh* h)
    {
        dnt(h);
    }

    internal unsafe static CItemDiscrepancy* dna(sr* h)
    {
        return *(CItemDiscrepancy**)((nint)h + 4);
    }

    internal unsafe static CItemDiscrepancy* dnb(sr* h)
    {
        return *(CItemDiscrepancy**)h;
    }

    internal unsafe static void dnc(sr* h)
    {
        dnv(h);
    }

    internal unsafe static sr* dnd(sr* h)
    {
        *(int*)h = 0;
        *(int*)((nint)h + 4) = 0;
        *(int*)((nint)h + 8) = 0;
        return h;
    }

    internal unsafe static sq* dne(sq* h)
    {
        *(int*)((nint)h + 36) = 0;
        return h;
    }

    /// <summary>
    /// Capacity is counted in 4-byte slots as (end - first) &gt;&gt; 2. The method only grows
    /// storage; a request at or below the current capacity does nothing. Above 1073741823 slots the
    /// byte size would pass 4 GiB, so cuo is called before dnw.
    /// </summary>
    internal unsafe static void dnf(ll* h, uint _Newcapacity)
    {
        if (_Newcapacity > (uint)(*(int*)((nint)h + 8) - *(int*)h >> 2))
        {
            if (_Newcapacity > 1073741823u)
            {
                cuo();
            }

            dnw(h, _Newcapacity);
        }
    }

    internal unsafe static CRowMap** dng(ayw* h)
    {
        return (CRowMap**)h;
    }

    internal unsafe static ayx* dnh(ayw* h)
    {
        return (ayx*)h;
    }

    internal unsafe static CItemDiscrepancy** dni(ayy* h)
    {
        return (CItemDiscrepancy**)((nint)h + 4);
    }

    internal unsafe static CItemDiscrepancy** dnj(ayy* h)
    {
        return (CItemDiscrepancy**)h;
    }

    internal unsafe static ayy* dnk(ayy* h)
    {
        *(int*)h = 0;
        *(int*)((nint)h + 4) = 0;
        *(int*)((nint)h + 8) = 0;
        return h;
    }

    internal unsafe static ayu* dnl(ayz* h)
    {
        return (ayu*)h;
    }

    internal unsafe static CAddon** dnm(ayt* h)
    {
        return (CAddon**)((nint)h + 8);
    }

    internal unsafe static CAddon** exe(ayt* h)
    {
        return (CAddon**)((nint)h + 4);
    }

    internal unsafe static CAddon** dnn(ayt* h)
    {
        return (CAddon**)h;
    }

    internal unsafe static aza* dno(ayt* h)
    {
        return (aza*)h;
    }

    internal unsafe static ayt* dnp(ayt* h)
    {
        *(int*)h = 0;
        *(int*)((nint)h + 4) = 0;
        *(int*)((nint)h + 8) = 0;
        return h;
    }

    internal unsafe static CRowMap* dnr(ayv* h)
    {
        return *(CRowMap**)h;
    }

    /// <summary>
    /// Same cleanup as dmy, but for a pointer passed in. A null pointer is skipped.
    /// </summary>
    internal unsafe static void dns(ayx* h, CRowMap* _Ptr)
    {
        if (_Ptr != null)
        {
            CRowMap* h2 = _Ptr;
            ens(h2);
            delete(h2, 2000u);
        }
    }

    internal unsafe static mh* dnu(mh* h)
    {
        *(int*)((nint)h + 36) = 0;
        return h;
    }

    /// <summary>
    /// Unlike dlp, there is no bit-4 branch: bit 1 of A_0 always frees exactly 2000 bytes after
    /// ens.
    /// </summary>
    internal unsafe static void* dnx(CRowMap* h, uint A_0)
    {
        ens(h);
        if ((A_0 & 1u) != 0)
        {
            delete(h, 2000u);
        }

        return h;
    }

    internal unsafe static CRowMap** dny(azb* h)
    {
        return (CRowMap**)h;
    }

    internal unsafe static ayx* dnz(azb* h)
    {
        return (ayx*)h;
    }

    internal unsafe static CItemDiscrepancy** doa(ayy* h)
    {
        return (CItemDiscrepancy**)((nint)h + 8);
    }

    internal unsafe static azc* dob(ayy* h)
    {
        return (azc*)h;
    }

    internal unsafe static azd* doc(ayy* h)
    {
        return (azd*)h;
    }

    internal unsafe static void dod(ayy* h)
    {
    }

    internal unsafe static aza* doe(ayz* h)
    {
        return (aza*)h;
    }

    internal unsafe static CAddon** exi(ayt* h)
    {
        return (CAddon**)((nint)h + 8);
    }

    internal unsafe static aza* exk(ayt* h)
    {
        return (aza*)h;
    }

    internal unsafe static void dof(ayt* h)
    {
    }

    internal unsafe static uint doh(ays* h)
    {
        // Capacity as a count of 320-byte elements: (end - first) / 320. dpm uses +4 instead of +8
        // to give the size.
        return (uint)((*(int*)((nint)h + 8) - *(int*)h) / 320);
    }

    /// <summary>
    /// The word at +36 holds a pd pointer. dol tests whether it points back at h itself, and dom
    /// tests whether it is zero; dne and dnu reset it to zero.
    /// </summary>
    internal unsafe static void doj(mh* h, pd* _Ptr)
    {
        *(pd**)((nint)h + 36) = _Ptr;
    }

    internal unsafe static pd* dok(mh* h)
    {
        return *(pd**)((nint)h + 36);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dol(mh* h)
    {
        // True only when the pointer at +36 holds the object's own address.
        return (byte)((*(int*)((nint)h + 36) == (nint)h) ? 1 : 0) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dom(mh* h)
    {
        return (byte)((*(int*)((nint)h + 36) == 0) ? 1 : 0) != 0;
    }

    internal unsafe static void don(sr* h, CItemDiscrepancy* _First, CItemDiscrepancy* _Last)
    {
        dpd(_First, _Last, (azd*)h);
    }

    internal unsafe static uint doo(sr* h)
    {
        // Capacity in 32-byte CItemDiscrepancy elements. For example, 96 bytes between first and
        // end of storage gives 3.
        return (uint)(*(int*)((nint)h + 8) - *(int*)h >> 5);
    }

    internal unsafe static azc* doq(aze* h)
    {
        return (azc*)h;
    }

    internal unsafe static azd* dor(aze* h)
    {
        return (azd*)h;
    }

    internal unsafe static CItemDiscrepancy** exl(ayy* h)
    {
        return (CItemDiscrepancy**)((nint)h + 8);
    }

    internal unsafe static CItemDiscrepancy** exg(ayy* h)
    {
        return (CItemDiscrepancy**)h;
    }

    internal unsafe static aza* exn(ayz* h)
    {
        return (aza*)h;
    }

    internal unsafe static CAddon** exj(ayt* h)
    {
        return (CAddon**)h;
    }

    internal unsafe static void* dos(mh* h)
    {
        return h;
    }

    internal unsafe static azc* exm(ayy* h)
    {
        return (azc*)h;
    }

    internal unsafe static azc* exo(aze* h)
    {
        return (azc*)h;
    }

    internal unsafe static CAddon* dou(CAddon* _Arg)
    {
        return _Arg;
    }

    internal unsafe static CAddon* dov(CAddon* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static aze* dpa(aze* h, _Zero_then_variadic_args_t A_0)
    {
        *(int*)h = 0;
        *(int*)((nint)h + 4) = 0;
        *(int*)((nint)h + 8) = 0;
        return h;
    }

    internal unsafe static ayz* dpb(ayz* h, _Zero_then_variadic_args_t A_0)
    {
        *(int*)h = 0;
        *(int*)((nint)h + 4) = 0;
        *(int*)((nint)h + 8) = 0;
        return h;
    }

    internal unsafe static void dpd(CItemDiscrepancy* _First, CItemDiscrepancy* _Last, azd* _Al)
    {
        // Steps through [_First, _Last) in 32-byte strides and calls enp on each element. An empty
        // range does nothing, but _Last must lie a whole number of strides from _First for the
        // loop to stop.
        for (CItemDiscrepancy* ptr = _First; (nint)ptr != (nint)_Last; ptr = (CItemDiscrepancy*)((nint)ptr + 32))
        {
            enp(ptr);
        }
    }

    internal unsafe static azc* dpe(azc* h)
    {
        *(int*)h = 0;
        *(int*)((nint)h + 4) = 0;
        *(int*)((nint)h + 8) = 0;
        return h;
    }

    internal unsafe static aza* dpf(aza* h)
    {
        *(int*)h = 0;
        *(int*)((nint)h + 4) = 0;
        *(int*)((nint)h + 8) = 0;
        return h;
    }

    internal unsafe static uint dpi(ays* h, uint _Newsize)
    {
        // Current capacity in elements, the base for growth.
        uint num = (uint)((*(int*)((nint)h + 8) - *(int*)h) / 320);
        uint num2 = num >> 1;
        // 13421772 is the largest element count whose size in bytes (count * 320) still fits in a
        // uint. When growing by half would pass that limit, the requested size is returned
        // unchanged.
        if (num > 13421772 - num2)
        {
            return _Newsize;
        }

        // Growth is by half of the current capacity, and the larger of that and the request wins.
        // Capacity 10 gives 15, so a request of 12 returns 15 and a request of 20 returns 20.
        uint num3 = num2 + num;
        uint result;
        if (num3 >= _Newsize)
        {
            result = num3;
            return result;
        }

        result = _Newsize;
        return result;
    }

    internal unsafe static void dpj(ays* h, CAddon* _First, CAddon* _Last, CAddon* _Dest)
    {
        dqc(_First, _Last, _Dest, (ayu*)h);
    }

    internal unsafe static CAddon* dpk(ays* h, CAddon* _First, CAddon* _Last, CAddon* _Dest)
    {
        return dpz(_First, _Last, _Dest, (ayu*)h);
    }

    internal unsafe static uint dpl(ays* h)
    {
        return 13421772u;
    }

    internal unsafe static uint dpm(ays* h)
    {
        return (uint)((*(int*)((nint)h + 4) - *(int*)h) / 320);
    }

    internal unsafe static CAddon* dpn(ayu* h, uint _Count)
    {
        uint num = _Count * 320;
        if (13421772 < _Count)
        {
            num = uint.MaxValue;
        }
        else if (num < 4096)
        {
            if (num == 0)
            {
                return null;
            }

            return (CAddon*)@new(num);
        }

        uint numBytes = num;
        return (CAddon*)cyp(numBytes);
    }

    internal unsafe static ayu* dpo(ayu* h)
    {
        return h;
    }

    internal unsafe static azd* dpp(azd* h)
    {
        return h;
    }

    internal unsafe static uint dpq(ayu* A_0)
    {
        return 13421772u;
    }

    internal unsafe static ayu* exf(ayt* h)
    {
        return (ayu*)h;
    }

    internal unsafe static void dpr(ays* h, CAddon* _First, CAddon* _Last, CAddon* _Dest, bh __unnamed003)
    {
        dqc(_First, _Last, _Dest, (ayu*)h);
    }

    internal unsafe static ayu* exh(ayz* h)
    {
        return (ayu*)h;
    }

    internal unsafe static da* dpu(da* _Arg)
    {
        return _Arg;
    }

    internal unsafe static ll* dpv(ll* _Arg)
    {
        return _Arg;
    }

    internal unsafe static ayv* dpw(ayv* h, CRowMap* _Ptr)
    {
        *(CRowMap**)h = _Ptr;
        return h;
    }

    internal unsafe static void dpy(CItemDiscrepancy* _First, CItemDiscrepancy* _Last, azd* _Al, bh __unnamed003)
    {
        // Same destruction loop as dpd, written with an explicit empty-range check.
        if ((nint)_First != (nint)_Last)
        {
            do
            {
                enp(_First);
                _First = (CItemDiscrepancy*)((nint)_First + 32);
            }
            while ((nint)_First != (nint)_Last);
        }
    }

    internal unsafe static int dqa(CAddon** _First, CAddon** _Last)
    {
        // Reads the two addresses stored at _First and _Last and returns the number of 320-byte
        // elements between them.
        return (*(int*)_Last - *(int*)_First) / 320;
    }

    internal static uint dqb(uint _Count)
    {
        // Same byte-size rule as dpn: counts above 13421772 give uint.MaxValue so the product
        // never wraps silently.
        uint num = _Count * 320;
        uint result;
        if (13421772 >= _Count)
        {
            result = num;
            return result;
        }

        result = uint.MaxValue;
        return result;
    }

    /// <summary>
    /// Frees an 8-byte block only when _Dealloc is true; otherwise nothing happens.
    /// </summary>
    internal unsafe static void dqd(azj* h, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            uint num = 8u;
            delete(h, num);
        }
    }

    internal unsafe static void* dqe(azj* h)
    {
        return (void*)((nint)h + 4);
    }

    internal unsafe static ayw* dqn(ayw* h, CRowMap* _Ptr)
    {
        *(CRowMap**)h = _Ptr;
        return h;
    }

    internal unsafe static CItemDiscrepancy* dqp(CItemDiscrepancy* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static void dqq(azd* __unnamed000, CItemDiscrepancy* _Ptr)
    {
        enp(_Ptr);
    }

    internal unsafe static CAddon* dqr(CAddon* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static CAddon* dqs(CAddon* _Src, int __unnamed001)
    {
        return _Src;
    }

    internal unsafe static void dqv(CAddon** _It, CAddon* _UIt)
    {
        *_It = _UIt;
    }

    /// <summary>
    /// Same bit scheme as dlp: enp always runs, bit 1 frees, and bit 4 selects a 32-byte sized
    /// delete.
    /// </summary>
    internal unsafe static void* drc(CItemDiscrepancy* h, uint A_0)
    {
        enp(h);
        if ((A_0 & 1u) != 0)
        {
            if ((A_0 & 4u) == 0)
            {
                delete(h);
            }
            else
            {
                delete(h, 32u);
            }
        }

        return h;
    }

    internal unsafe static pd* drd(pd* h)
    {
        return h;
    }

    internal unsafe static CAddon* dre(azl* h)
    {
        // Copies the current position at +4 into the start at +0 and returns it. Right after drg,
        // both words equal _Dest.
        CAddon* result = (*(CAddon**)h = *(CAddon**)((nint)h + 4));
        return result;
    }

    /// <summary>
    /// Records the destination twice, as start and current position, plus the allocator at +8.
    /// </summary>
    internal unsafe static azl* drg(azl* h, CAddon* _Dest, ayu* _Al_)
    {
        *(CAddon**)h = _Dest;
        *(CAddon**)((nint)h + 4) = _Dest;
        *(ayu**)((nint)h + 8) = _Al_;
        return h;
    }

    internal unsafe static void* exp(mh* h)
    {
        return h;
    }

    internal unsafe static CDataSourceInfo* drh(CDataSourceInfo* _Arg)
    {
        return _Arg;
    }

    internal unsafe static OpenDBOptions* dri(OpenDBOptions* _Arg)
    {
        return _Arg;
    }

    internal unsafe static CAddon* drj(CAddon* _Arg)
    {
        return _Arg;
    }

    internal unsafe static azb* drl(azb* h, _Zero_then_variadic_args_t __unnamed000, CRowMap** n)
    {
        *(int*)h = *(int*)n;
        return h;
    }

    internal unsafe static CRowMap** drr(CRowMap** _Arg)
    {
        return _Arg;
    }

    internal unsafe static CAddon* drs(CAddon* _Arg)
    {
        return _Arg;
    }

    internal unsafe static CAddon* dru(CAddon* _Arg)
    {
        return _Arg;
    }

    internal unsafe static eJobCostExport dsa(CJobCostExporter* h)
    {
        return (eJobCostExport)(*(int*)((nint)h + 52));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dse(CJobCostExporter* h)
    {
        return *((byte*)h + 224) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dsm(CJobCostExporter* h, CJobCostTransactionKey* TransactionKey)
    {
        // Both dso calls run before the results are combined, so the Payroll export is attempted
        // even when Material fails. The result is true only if both succeed.
        bool materialResult = dso(h, TransactionKey, eJobCostExportItemType.Material);
        bool payrollResult = dso(h, TransactionKey, eJobCostExportItemType.Payroll);
        return (byte)((materialResult && payrollResult) ? 1 : 0) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dsn(CJobCostExporter* h, CJobCostTransactionKey* TransactionKey)
    {
        // Only the Material part is exported here; Payroll is not touched.
        return dso(h, TransactionKey, eJobCostExportItemType.Material);
    }

    internal unsafe static void dst(CResourceString* h)
    {
        eeu((da*)h);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dsw(da* str1, da* str2)
    {
        // True when ehn returns nonzero for the two strings. cnu below uses the opposite test,
        // true when ehn returns zero.
        return (byte)((ehn(str1, eex((db*)str2)) != 0) ? 1 : 0) != 0;
    }

    internal unsafe static lu* dsy(lu* _Arg)
    {
        return _Arg;
    }

    internal unsafe static CAddon* dta(CRecord* p)
    {
        return (CAddon*)p;
    }

    internal unsafe static CEstItem* dtb(CRecord* p)
    {
        return (CEstItem*)p;
    }

    internal unsafe static mq* dtd(mq* h, mq* _Right)
    {
        // Transfers ownership: the pointer is taken from _Right, _Right is zeroed so only h holds
        // it, then it is stored in h.
        CWbsValueValues* result = *(CWbsValueValues**)_Right;
        *(int*)_Right = 0;
        *(CWbsValueValues**)h = result;
        return h;
    }

    internal unsafe static bag* dte(baf* h)
    {
        return (bag*)h;
    }

    internal unsafe static CException* dtf(bae* h)
    {
        return *(CException**)h;
    }

    /// <summary>
    /// Returns the held pointer and zeroes the holder, so the caller becomes the only owner.
    /// </summary>
    internal unsafe static CWbsValueValues* dth(mq* h)
    {
        CWbsValueValues* result = *(CWbsValueValues**)h;
        *(int*)h = 0;
        return result;
    }

    internal unsafe static bag* dti(bah* h)
    {
        return (bag*)h;
    }

    internal unsafe static CException** dtj(baf* h)
    {
        return (CException**)h;
    }

    internal unsafe static CWbsValueValues** euz(mu* h)
    {
        return (CWbsValueValues**)h;
    }

    internal unsafe static CException** dtk(bah* h)
    {
        return (CException**)h;
    }

    internal unsafe static CWbsValueValues** evk(oc* h)
    {
        return (CWbsValueValues**)h;
    }

    internal unsafe static mq* dtl(mq* h)
    {
        *(int*)h = 0;
        return h;
    }

    internal unsafe static mv* dtm(mv* _Arg)
    {
        return _Arg;
    }

    internal unsafe static mu* dtn(mu* h, CWbsValueValues* _Ptr, mv* _Dt)
    {
        *(CWbsValueValues**)h = _Ptr;
        return h;
    }

    internal unsafe static mu* dto(mu* h, CWbsValueValues* _Ptr)
    {
        *(CWbsValueValues**)h = _Ptr;
        return h;
    }

    internal unsafe static oc* dtp(oc* h, _One_then_variadic_args_t __unnamed000, mv* _Val1, CWbsValueValues** n)
    {
        *(int*)h = *(int*)n;
        return h;
    }

    internal unsafe static oc* dtq(oc* h, _Zero_then_variadic_args_t __unnamed000, CWbsValueValues** n)
    {
        *(int*)h = *(int*)n;
        return h;
    }

    internal unsafe static CWbsValueValues** dtr(CWbsValueValues** _Arg)
    {
        return _Arg;
    }

    internal unsafe static da* dts(CStringArray* h, int nIndex)
    {
        // Valid indexes run from 0 to count - 1, with the count at +8. The element address is the
        // data pointer at +4 plus nIndex * 4. With count 3, index 3 fails the check and
        // AfxThrowInvalidArgException is called. dtt, dtw and dtz use the same check.
        if (nIndex >= 0 && nIndex < *(int*)((nint)h + 8))
        {
            return (da*)(nIndex * 4 + *(int*)((nint)h + 4));
        }

        AfxThrowInvalidArgException();
        return null;
    }

    internal unsafe static da* dtt(CStringArray* h, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((nint)h + 8))
        {
            return (da*)(nIndex * 4 + *(int*)((nint)h + 4));
        }

        AfxThrowInvalidArgException();
        return null;
    }

    internal unsafe static int dtu(CStringArray* h)
    {
        return *(int*)((nint)h + 8);
    }

    internal unsafe static int dtv(CObArray* h, CObject* newElement)
    {
        // The new element goes at index count, so the returned index is the old count. An array of
        // 5 returns 5.
        int num = *(int*)((nint)h + 8);
        eru(h, num, newElement);
        return num;
    }

    internal unsafe static CObject** dtw(CObArray* h, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((nint)h + 8))
        {
            return (CObject**)(nIndex * 4 + *(int*)((nint)h + 4));
        }

        AfxThrowInvalidArgException();
        return null;
    }

    internal unsafe static void dtx(CObArray* h)
    {
        // Passes start 0 and count -1 to esi.
        esi(h, 0, -1);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool cnu(da* str1, char* psz2)
    {
        return (byte)((ehn(str1, psz2) == 0) ? 1 : 0) != 0;
    }

    internal unsafe static int dty(CObArray* h)
    {
        return *(int*)((nint)h + 8);
    }

    internal unsafe static CObject** dtz(CObArray* h, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((nint)h + 8))
        {
            return (CObject**)(nIndex * 4 + *(int*)((nint)h + 4));
        }

        AfxThrowInvalidArgException();
        return null;
    }

    internal unsafe static void dua(CEstDatabase* pDatabase)
    {
        // ccv is the one shared database pointer that dub hands out. It stays set until dua is
        // called again.
        ccv = pDatabase;
    }

    /// <summary>
    /// OpenDBOptions is not read. The cached ccv is returned as is, and it may be null.
    /// </summary>
    internal unsafe static CEstDatabase* dub(CDataSourceInfo* dsInfo, OpenDBOptions OpenDBOptions)
    {
        // If a database is cached and esk returns true for the requested source and that
        // database's source, the assert fails in debug builds. The cached pointer is still
        // returned.
        if (ccv != null && esk(dsInfo, (CDataSourceInfo*)ely((CEstDataSource*)ccv)))
        {
            Debug.Assert(false);
        }

        return ccv;
    }

    internal unsafe static da* dud(CStringList* h, __POSITION** rPosition)
    {
        // The position is a node pointer, and a null position throws before the node is read. The
        // position then moves to the node's first word, and the string returned sits 8 bytes into
        // the node.
        int* ptr = *(int**)rPosition;
        if (ptr == null)
        {
            AfxThrowInvalidArgException();
        }

        *(int*)rPosition = *ptr;
        return (da*)((nint)ptr + 8);
    }

    internal unsafe static __POSITION* due(CStringList* h)
    {
        return *(__POSITION**)((nint)h + 4);
    }

    internal unsafe static int duf(CStringArray* h, da* newElement)
    {
        int num = *(int*)((nint)h + 8);
        etn(h, num, newElement);
        return num;
    }

    internal unsafe static SpreadsheetLayoutData* duh(SpreadsheetLayoutData* h, SpreadsheetLayoutData* A_0)
    {
        // The self-assignment check skips copying onto itself. Otherwise four strings at +0, +4,
        // +12 and +16 are copied through eeq, and the byte at +8 is copied directly.
        if (h != A_0)
        {
            eeq((da*)h, (da*)A_0);
            eeq((da*)((nint)h + 4), (da*)((nint)A_0 + 4));
            *((byte*)h + 8) = *((byte*)A_0 + 8);
            eeq((da*)((nint)h + 12), (da*)((nint)A_0 + 12));
            eeq((da*)((nint)h + 16), (da*)((nint)A_0 + 16));
        }

        return h;
    }

    internal unsafe static SpreadsheetLayoutData* duj(SpreadsheetLayoutData* _Arg)
    {
        return _Arg;
    }

    internal unsafe static de* duk(de* h, SpreadsheetLayoutData* _Ptr)
    {
        *(SpreadsheetLayoutData**)h = _Ptr;
        return h;
    }

    internal unsafe static df* dul(df* h, SpreadsheetLayoutData* _Ptr)
    {
        *(SpreadsheetLayoutData**)h = _Ptr;
        return h;
    }

    internal unsafe static dh* dum(dh* h, _Zero_then_variadic_args_t __unnamed000, SpreadsheetLayoutData** n)
    {
        *(int*)h = *(int*)n;
        return h;
    }

    internal unsafe static void dur(exception_ptr* h)
    {
        __ExceptionPtrDestroy(h);
    }

    [SpecialName]
    internal unsafe static exception_ptr* dus(exception_ptr* h, exception_ptr* _Rhs)
    {
        __ExceptionPtrCopy(h, _Rhs);
        return h;
    }

    internal unsafe static void duu(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    [SpecialName]
    internal unsafe static _Container_base12* duv(_Container_base12* h, _Container_base12* A_0)
    {
        *(int*)h = 0;
        return h;
    }

    internal unsafe static void duy(_Iterator_base12* h, _Container_base12* _Parent)
    {
        // Takes the first word of _Parent only when a parent is given; with null, h is left
        // unchanged.
        if (_Parent != null)
        {
            *(int*)h = *(int*)_Parent;
        }
    }

    internal static uint duz(uint _Count)
    {
        return _Count;
    }

    internal unsafe static int dva(uint* piResult, uint iLeft, uint iRight)
    {
        // The product is computed in 64 bits so overflow can be detected. For example, 65536 *
        // 65536 = 4294967296 exceeds uint.MaxValue and returns -2147024362 with *piResult
        // untouched.
        ulong num = (ulong)iLeft * (ulong)iRight;
        if (num > uint.MaxValue)
        {
            return -2147024362;
        }

        *piResult = (uint)num;
        return 0;
    }

    internal unsafe static void dvb(uint dwExceptionCode, uint dwExceptionFlags)
    {
        RaiseException(dwExceptionCode, dwExceptionFlags, 0u, null);
    }

    internal static void dvc(int hr)
    {
        // Code -2147024882 throws through AfxThrowMemoryException; every other code goes to
        // AfxThrowOleException.
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }

        AfxThrowOleException(hr);
    }

    internal unsafe static void dve(CComCriticalSection* h)
    {
    }

    internal unsafe static int dvf(CComCriticalSection* h)
    {
        int result = 0;
        // etz reports failure by returning zero, and the Win32 error is then turned into an
        // HRESULT.
        if (etz((_RTL_CRITICAL_SECTION*)h, 0u, 0u) == 0)
        {
            uint lastError = GetLastError();
            // A positive error is masked to its low 16 bits and combined with 0x80070000, so error
            // 8 becomes 0x80070008. Zero and values with the sign bit set are kept unchanged.
            uint num = (((int)lastError > 0) ? (lastError & 0xFFFFu | 0x80070000u) : lastError);
            result = (int)num;
        }

        return result;
    }

    internal unsafe static int dvg(CComCriticalSection* h)
    {
        // The result is always 0; DeleteCriticalSection reports no failure.
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)h);
        return 0;
    }

    internal unsafe static HINSTANCE__* dvh(CAtlBaseModule* h)
    {
        return *(HINSTANCE__**)((nint)h + 4);
    }

    internal unsafe static void* dvk(CWin32Heap* h, uint nBytes)
    {
        uint dwFlags = 0u;
        // The heap handle lives at offset +4, and allocation uses no flags. dvl and dvn use the
        // same handle.
        return HeapAlloc(*(void**)((nint)h + 4), dwFlags, nBytes);
    }

    internal unsafe static void dvl(CWin32Heap* h, void* p)
    {
        // A null pointer is ignored, so callers may free unconditionally.
        if (p != null)
        {
            uint dwFlags = 0u;
            HeapFree(*(void**)((nint)h + 4), dwFlags, p);
        }
    }

    internal unsafe static uint dvn(CWin32Heap* h, void* p)
    {
        uint dwFlags = 0u;
        return HeapSize(*(void**)((nint)h + 4), dwFlags, p);
    }

    [SpecialName]
    internal unsafe static CComBSTR* dvs(CComBSTR* h, CComBSTR* src)
    {
        char* bSTR = dvt(src);
        *(char**)h = bSTR;
        // A null copy is only an error when the source held a string. In that case dvc receives
        // -2147024882 and throws a memory exception; copying a null source gives null without
        // error.
        if (((*(int*)src != 0) ? 1 : 0) != 0 && ((bSTR != null) ? 1 : 0) == 0)
        {
            dvc(-2147024882);
        }

        return h;
    }

    internal unsafe static char* dvt(CComBSTR* h)
    {
        uint num = (uint)(*(int*)h);
        if (num == 0u)
        {
            return null;
        }

        // Copies by byte length, not by searching for a terminator, so the copy keeps the source's
        // exact length.
        uint len = SysStringByteLen(num);
        return SysAllocStringByteLen(*(int*)h, len);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dvu(CComBSTR* h)
    {
        return (byte)((*(int*)h == 0) ? 1 : 0) != 0;
    }

    [SpecialName]
    internal unsafe static CComVariant* dxb(CComVariant* h, CComVariant* varSrc)
    {
        *(short*)h = 0;
        int num = VariantCopy((tagVARIANT*)h, (tagVARIANT*)varSrc);
        // On failure, the type word is set to 10 and the failing code is stored at +8 before dvc
        // throws, so h is left in a defined state.
        if (num < 0)
        {
            *(short*)h = 10;
            *(int*)((nint)h + 8) = num;
            dvc(num);
        }

        return h;
    }

    internal unsafe static int dxc(CComVariant* h, tagVARIANT* pSrc)
    {
        // Unlike dxb and dxd, this returns the VariantCopy result without throwing and leaves h as
        // VariantCopy left it.
        return VariantCopy((tagVARIANT*)h, pSrc);
    }

    internal unsafe static void dxd(CComVariant* h, tagVARIANT* pSrc)
    {
        int num = VariantCopy((tagVARIANT*)h, pSrc);
        // Same failure handling as dxb, but the type word is not cleared before copying, so h must
        // already hold a valid variant.
        if (num < 0)
        {
            *(short*)h = 10;
            *(int*)((nint)h + 8) = num;
            dvc(num);
        }
    }
}
