/*
 * Helpers for 32-bit, vector-like blocks and single-pointer owner slots that hold heap value
 * records, plus a few session and database calls. Each vector block is read as three 32-bit
 * addresses: storage start at offset 0, end of used elements at offset 4, and end of storage at
 * offset 8. Elements are four bytes each. The allocation, growth, reserve and push-back helpers
 * size and extend that storage. The destroy, clear, reset and move helpers pass ownership of the
 * pointed-to records or end it. The remaining methods return pointers stored in owners, compare
 * city cost index records, write names into the shared SqlSessionInfo instance, and run a scalar
 * SQL command or a count query over a connection built from a data source description.
 */
using System.Runtime.InteropServices;
using DorriVia;
using DorriVia.Data;
using DorriVia.Database;

internal partial class Module1
{
    internal unsafe static std.wx* Allocate(std.xf* allocator, uint _Count)
    {
        // For counts above 1073741823 this product wraps around in 32 bits, so the first branch
        // below replaces it before it is used.
        uint num = _Count * 4;
        void* ptr;
        // 1073741823 is the largest element count whose byte size, at four bytes each, still fits
        // in 32 bits.
        if (_Count > 1073741823)
        {
            num = uint.MaxValue;
            ptr = dlm(num);
        }
        else if (num >= 4096)
        {
            ptr = dlm(num);
        }
        else if (num != 0)
        {
            ptr = @new(num);
        }
        else
        {
            // A zero count yields null, so callers get no storage and nothing to free for an empty
            // request.
            ptr = null;
        }
        return (std.wx*)ptr;
    }

    /// <summary>
    /// Returns the capacity to grow to: the current capacity plus half of it, but never less than
    /// _Newsize. Example: capacity 10 gives 15, so a request of 12 gets 15 and a request of 20 gets
    /// 20. A vector with capacity 0 grows to exactly the request.
    /// </summary>
    internal unsafe static uint CalculateGrowth(std.wv* vector, uint _Newsize)
    {
        // Current capacity in elements is the byte distance from storage start (offset 0) to
        // storage end (offset 8), divided by four.
        uint num = (uint)((*(int*)((nint)vector + 8) - *(int*)vector) >> 2);
        uint num2 = num >> 1;
        // Tests against 1073741823 minus the half instead of adding first, so the sum can never
        // pass the element limit. Example: capacity 800000000 has half 400000000, which exceeds
        // 673741823, so the request is returned as is.
        if (num > 1073741823 - num2)
        {
            return _Newsize;
        }
        uint num3 = num2 + num;
        if (num3 < _Newsize)
        {
            return _Newsize;
        }
        return num3;
    }

    /// <summary>
    /// Follows the same size thresholds as the other Allocate overloads, for xj element storage.
    /// </summary>
    internal unsafe static std.xj* Allocate(std.xg* allocator, uint _Count)
    {
        uint num = _Count * 4;
        void* ptr;
        if (_Count > 1073741823)
        {
            num = uint.MaxValue;
            ptr = dlm(num);
        }
        else if (num >= 4096)
        {
            ptr = dlm(num);
        }
        else if (num != 0)
        {
            ptr = @new(num);
        }
        else
        {
            ptr = null;
        }
        return (std.xj*)ptr;
    }

    /// <summary>
    /// Applies the same growth rule as the other CalculateGrowth overloads, to a wt vector.
    /// </summary>
    internal unsafe static uint CalculateGrowth(std.wt* vector, uint _Newsize)
    {
        uint num = (uint)((*(int*)((nint)vector + 8) - *(int*)vector) >> 2);
        uint num2 = num >> 1;
        if (num > 1073741823 - num2)
        {
            return _Newsize;
        }
        uint num3 = num2 + num;
        if (num3 < _Newsize)
        {
            return _Newsize;
        }
        return num3;
    }

    /// <summary>
    /// Uses the same thresholds as the other Allocate overloads; the wu storage it returns is the
    /// element type that GuessMedian, MoveBackward and Swap work on.
    /// </summary>
    internal unsafe static std.wu* Allocate(std.xh* allocator, uint _Count)
    {
        uint num = _Count * 4;
        void* ptr;
        if (_Count > 1073741823)
        {
            num = uint.MaxValue;
            ptr = dlm(num);
        }
        else if (num >= 4096)
        {
            ptr = dlm(num);
        }
        else if (num != 0)
        {
            ptr = @new(num);
        }
        else
        {
            ptr = null;
        }
        return (std.wu*)ptr;
    }

    /// <summary>
    /// Applies ejd to groups of three elements chosen from the range. _Last is passed to ejd as the
    /// third element, so it points at the last element itself, not one past it. Ranges spanning
    /// more than 40 elements sample three spread-out triples, then the triple formed by their
    /// middle members. Shorter ranges use only _First, _Mid and _Last.
    /// </summary>
    internal unsafe static void GuessMedian(
        std.wu* _First,
        std.wu* _Mid,
        std.wu* _Last,
        ab.ac.__l2.wr _Pred)
    {
        // The element distance is the byte difference shifted right by 2, that is, divided by
        // four.
        int num = (int)(((nint)_Last - (nint)_First) >> 2);
        if (40 < num)
        {
            // The step is (num + 1) / 8. Example: num = 80 gives step 10 and double step 20, so
            // the triples sit at offsets (0, 10, 20), (mid-10, mid, mid+10) and (last-20, last-10,
            // last).
            int num2 = num + 1 >> 3;
            int num3 = num2 * 2;
            std.wu* _First2 = (std.wu*)((nint)_First + num2 * 4);
            ejd(_First, _First2, (std.wu*)((nint)_First + num3 * 4), _Pred);
            ejd((std.wu*)((nint)_Mid - num2 * 4), _Mid, (std.wu*)((nint)_Mid + num2 * 4), _Pred);
            std.wu* num4 = (std.wu*)((nint)_Last - num2 * 4);
            ejd((std.wu*)((nint)_Last - num3 * 4), num4, _Last, _Pred);
            // This call takes the middle member of each earlier triple (_First2, _Mid, num4), so
            // it must run after the three calls above.
            ejd(_First2, _Mid, num4, _Pred);
        }
        else
        {
            ejd(_First, _Mid, _Last, _Pred);
        }
    }

    /// <summary>
    /// Moves the elements of [_First, _Last) into the range that ends at _Dest. It walks from the
    /// back, so a destination that overlaps the source further right is written only after its
    /// slots have been read. Returns the first slot of the destination range; an empty source
    /// returns _Dest unchanged.
    /// </summary>
    internal unsafe static std.wu* MoveBackward(std.wu* _First, std.wu* _Last, std.wu* _Dest)
    {
        std.wu* result = _Dest;
        std.wu* ptr = _Last;
        if (_First != _Last)
        {
            do
            {
                ptr = (std.wu*)((byte*)ptr - 4);
                result = (std.wu*)((byte*)result - 4);
                // When the source and destination slot coincide, the element stays where it is.
                // Otherwise the pointer is taken out of the source slot, that slot is zeroed so it
                // no longer refers to it, and efl receives the destination slot and the taken
                // pointer.
                if (result != ptr)
                {
                    CUnitConversionSystemValues* ptr2 = (CUnitConversionSystemValues*)*((int*)ptr);
                    *((int*)ptr) = 0;
                    efl(result, ptr2);
                }
            }
            while (ptr != _First);
        }
        return result;
    }

    /// <summary>
    /// Calls eex on each 4-byte slot from storage start (offset 0) up to the end of used elements
    /// (offset 4), in ascending order. The vector's own addresses and storage are not changed, and
    /// an empty vector does nothing.
    /// </summary>
    internal unsafe static void DestroyElements(std.xl* vector)
    {
        std.wu* ptr = (std.wu*)*((int*)((nint)vector + 4));
        std.wu* ptr2 = (std.wu*)*((int*)vector);
        if (ptr2 != ptr)
        {
            do
            {
                eex(ptr2);
                ptr2 = (std.wu*)((byte*)ptr2 + 4);
            }
            while (ptr2 != ptr);
        }
    }

    /// <summary>
    /// Uses the same walk as the other DestroyElements overloads, calling ehq on each xj slot.
    /// </summary>
    internal unsafe static void DestroyElements(std.xm* vector)
    {
        std.xj* ptr = (std.xj*)*((int*)((nint)vector + 4));
        std.xj* ptr2 = (std.xj*)*((int*)vector);
        if (ptr2 != ptr)
        {
            do
            {
                ehq(ptr2);
                ptr2 = (std.xj*)((byte*)ptr2 + 4);
            }
            while (ptr2 != ptr);
        }
    }

    /// <summary>
    /// Uses the same walk, calling ees on each wx slot of the used range.
    /// </summary>
    internal unsafe static void DestroyElements(std.xn* vector)
    {
        std.wx* ptr = (std.wx*)*((int*)((nint)vector + 4));
        std.wx* ptr2 = (std.wx*)*((int*)vector);
        if (ptr2 != ptr)
        {
            do
            {
                ees(ptr2);
                ptr2 = (std.wx*)((byte*)ptr2 + 4);
            }
            while (ptr2 != ptr);
        }
    }

    /// <summary>
    /// Uses the same walk, calling een on each xa slot of the used range.
    /// </summary>
    internal unsafe static void DestroyElements(std.xo* vector)
    {
        std.xa* ptr = (std.xa*)*((int*)((nint)vector + 4));
        std.xa* ptr2 = (std.xa*)*((int*)vector);
        if (ptr2 != ptr)
        {
            do
            {
                een(ptr2);
                ptr2 = (std.xa*)((byte*)ptr2 + 4);
            }
            while (ptr2 != ptr);
        }
    }

    /// <summary>
    /// Uses the same walk, calling ehp on each xi slot of the used range.
    /// </summary>
    internal unsafe static void DestroyElements(std.xp* vector)
    {
        std.xi* ptr = (std.xi*)*((int*)((nint)vector + 4));
        std.xi* ptr2 = (std.xi*)*((int*)vector);
        if (ptr2 != ptr)
        {
            do
            {
                ehp(ptr2);
                ptr2 = (std.xi*)((byte*)ptr2 + 4);
            }
            while (ptr2 != ptr);
        }
    }

    /// <summary>
    /// Exchanges the raw 32-bit values of the two slots without calling any element function, so
    /// whatever each slot owned now belongs to the other.
    /// </summary>
    internal unsafe static void Swap(std.wu* owner, std.wu* _Right)
    {
        CUnitConversionSystemValues* ptr = (CUnitConversionSystemValues*)*((int*)owner);
        *((int*)owner) = *((int*)_Right);
        *((int*)_Right) = (int)ptr;
    }

    /// <summary>
    /// The word at offset 4 is the end of used elements and the word at offset 8 is the end of
    /// storage. When they differ there is spare room, and the value is built in place. Otherwise
    /// ekf receives the vector, the current end address and the value, and its result is returned.
    /// </summary>
    internal unsafe static ATL.aw* PushBack(std.jg* vector, ATL.aw* value)
    {
        uint num = (uint)(*(int*)((nint)vector + 4));
        if (*(int*)((nint)vector + 8) != (int)num)
        {
            return EmplaceBackInPlace(vector, value);
        }
        return ekf(vector, (int)num, value);
    }

    internal unsafe static ATL.aw* EmplaceBackInPlace(std.jg* vector, ATL.aw* value)
    {
        // jtn builds the element in the current end slot before the end address moves. The new
        // element is counted only after it has been constructed.
        jtn((ATL.aw*)*((int*)((nint)vector + 4)), value);
        // The returned address is that of the slot just filled, read before the 4-byte advance.
        int result = *((int*)((nint)vector + 4));
        *((int*)((nint)vector + 4)) += 4;
        return (ATL.aw*)result;
    }

    /// <summary>
    /// Hands the stored pointer to the caller and zeroes the slot, so the owner stops referring to
    /// it. An empty slot returns null.
    /// </summary>
    internal unsafe static CException* Release(std.bi* owner)
    {
        int result = *((int*)owner);
        *((int*)owner) = 0;
        return (CException*)result;
    }

    /// <summary>
    /// Does nothing unless the requested capacity exceeds the current one, computed from offsets 0
    /// and 8. A request above 1073741823 elements calls cmt before ekd is reached.
    /// </summary>
    internal unsafe static void Reserve(std.jg* vector, uint _Newcapacity)
    {
        if (_Newcapacity > (uint)((*(int*)((nint)vector + 8) - *(int*)vector) >> 2))
        {
            if (_Newcapacity > 1073741823)
            {
                cmt();
            }
            ekd(vector, _Newcapacity);
        }
    }

    /// <summary>
    /// Returns whatever ecu returns, with no further work.
    /// </summary>
    internal unsafe static CRuntimeClass* GetRuntimeClass()
    {
        return ecu();
    }

    /// <summary>
    /// Returns target as it is; nothing is read from other.
    /// </summary>
    internal unsafe static CSqlSessionInfo* CopySqlSessionInfo(CSqlSessionInfo* target, CSqlSessionInfo* other)
    {
        return target;
    }

    /// <summary>
    /// Returns target as it is; nothing from other is copied into it.
    /// </summary>
    internal unsafe static CSqlSessionInfo* AssignSqlSessionInfo(
        CSqlSessionInfo* target,
        CSqlSessionInfo* other)
    {
        return target;
    }

    /// <summary>
    /// Writes into the shared SqlSessionInfo.Instance, so every reader of that instance sees the
    /// new server name. The managed string is built from what jty returns for the given object.
    /// </summary>
    internal unsafe static void SetSessionServer(ATL.aw* sServer)
    {
        SqlSessionInfo.Instance.Server = new string(jty((ATL.ti*)sServer));
    }

    /// <summary>
    /// Like SetSessionServer, this replaces the estimate database name on the shared
    /// SqlSessionInfo.Instance for all of its readers.
    /// </summary>
    internal unsafe static void SetSessionEstimateDBName(ATL.aw* sName)
    {
        SqlSessionInfo.Instance.EstimateDBName = new string(jty((ATL.ti*)sName));
    }

    /// <summary>
    /// Returns target as it is; other is not read.
    /// </summary>
    internal unsafe static CSqlUtilities* CopySqlUtilities(
        CSqlUtilities* target,
        CSqlUtilities* other)
    {
        return target;
    }

    /// <summary>
    /// Returns target as it is; nothing is assigned from other.
    /// </summary>
    internal unsafe static CSqlUtilities* AssignSqlUtilities(
        CSqlUtilities* target,
        CSqlUtilities* other)
    {
        return target;
    }

    /// <summary>
    /// Only the member at byte offset 16 is passed to jto; the rest of the context is left alone.
    /// </summary>
    internal unsafe static void DestructValueWriteContext(CValueWriteContext* context)
    {
        jto((ATL.aw*)((nint)context + 16));
    }

    /// <summary>
    /// Returns the pointer stored in the owner's first word without changing ownership, so the
    /// owner still destroys the record. An empty owner yields null. Each GetValues overload below
    /// follows the same rule for its own record type.
    /// </summary>
    internal unsafe static CSubcategoryValues* GetValues(std.jb* owner)
    {
        return (CSubcategoryValues*)*((int*)owner);
    }

    internal unsafe static CDataSourceValues* GetValues(std.jc* owner)
    {
        return (CDataSourceValues*)*((int*)owner);
    }

    internal unsafe static CAlternateStatusValues* GetValues(std.ja* owner)
    {
        return (CAlternateStatusValues*)*((int*)owner);
    }

    internal unsafe static CAssemblyValues* GetValues(std.iz* owner)
    {
        return (CAssemblyValues*)*((int*)owner);
    }

    internal unsafe static CTakeoffAuditValues* GetValues(std.iy* owner)
    {
        return (CTakeoffAuditValues*)*((int*)owner);
    }

    internal unsafe static CBidGroupValues* GetValues(std.ix* owner)
    {
        return (CBidGroupValues*)*((int*)owner);
    }

    internal unsafe static CSubcontractorBidValues* GetValues(std.iw* owner)
    {
        return (CSubcontractorBidValues*)*((int*)owner);
    }

    internal unsafe static CEstimateItemValues* GetValues(std.iv* owner)
    {
        return (CEstimateItemValues*)*((int*)owner);
    }

    internal unsafe static CCityCostIndexValues* GetValues(std.iu* owner)
    {
        return (CCityCostIndexValues*)*((int*)owner);
    }

    internal unsafe static CRateTableValues* GetValues(std.it* owner)
    {
        return (CRateTableValues*)*((int*)owner);
    }

    internal unsafe static CCrewValues* GetValues(std.ir* owner)
    {
        return (CCrewValues*)*((int*)owner);
    }

    internal unsafe static CCrewResourceValues* GetValues(std.iq* owner)
    {
        return (CCrewResourceValues*)*((int*)owner);
    }

    internal unsafe static CSpreadsheetLayoutValues* GetValues(std.ip* owner)
    {
        return (CSpreadsheetLayoutValues*)*((int*)owner);
    }

    internal unsafe static CTotalsPageTemplateValues* GetValues(std.io* owner)
    {
        return (CTotalsPageTemplateValues*)*((int*)owner);
    }

    internal unsafe static CSpreadsheetSequenceValues* GetValues(std.im* owner)
    {
        return (CSpreadsheetSequenceValues*)*((int*)owner);
    }

    internal unsafe static CItemTableValues* GetValues(std.ik* owner)
    {
        return (CItemTableValues*)*((int*)owner);
    }

    internal unsafe static CModelLineValues* GetValues(std.ij* owner)
    {
        return (CModelLineValues*)*((int*)owner);
    }

    internal unsafe static CModelTakeoffPassValues* GetValues(std.ii* owner)
    {
        return (CModelTakeoffPassValues*)*((int*)owner);
    }

    internal unsafe static CModelValues* GetValues(std.ih* owner)
    {
        return (CModelValues*)*((int*)owner);
    }

    internal unsafe static CModelLineImageValues* GetValues(std.ie* owner)
    {
        return (CModelLineImageValues*)*((int*)owner);
    }

    internal unsafe static CModelVariablePassValues* GetValues(std.ic* owner)
    {
        return (CModelVariablePassValues*)*((int*)owner);
    }

    internal unsafe static CAlternateValues* GetValues(std.ib* owner)
    {
        return (CAlternateValues*)*((int*)owner);
    }

    internal unsafe static CReportLayoutValues* GetValues(std.ia* owner)
    {
        return (CReportLayoutValues*)*((int*)owner);
    }

    internal unsafe static CTakeoffAuditActionValues* GetValues(std.hz* owner)
    {
        return (CTakeoffAuditActionValues*)*((int*)owner);
    }

    internal unsafe static CUnitConversionSystemValues* GetValues(std.hy* owner)
    {
        return (CUnitConversionSystemValues*)*((int*)owner);
    }

    internal unsafe static CAssemblyDetailValues* GetValues(std.hx* owner)
    {
        return (CAssemblyDetailValues*)*((int*)owner);
    }

    /// <summary>
    /// Returns target as it is; other is not read.
    /// </summary>
    internal unsafe static CEstimateStandardDBService* CopyEstimateStandardDBService(
        CEstimateStandardDBService* target,
        CEstimateStandardDBService* other)
    {
        return target;
    }

    /// <summary>
    /// Returns target as it is; nothing is assigned from other.
    /// </summary>
    internal unsafe static CEstimateStandardDBService* AssignEstimateStandardDBService(
        CEstimateStandardDBService* target,
        CEstimateStandardDBService* other)
    {
        return target;
    }

    /// <summary>
    /// Orders first by the 32-bit integer at byte offset 16. On a tie it calls jus on the strings
    /// that jty gives for the objects at offset 20, and treats a negative result as less. Example:
    /// keys 3 and 5 differ by -2, so the result is true; equal keys leave the decision to the
    /// string comparison.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CityCostIndexLess(
        CCityCostIndexValues* value1,
        CCityCostIndexValues* value2)
    {
        int num = *((int*)value1 + 4) - *((int*)value2 + 4);
        return (num == 0) ? (jus(jty((ATL.ti*)((nint)value1 + 20)), jty((ATL.ti*)((nint)value2 + 20))) < 0) : (num < 0);
    }

    internal unsafe static void ExecuteScalarCommand(
        CDataSourceInfo* dataSourceInfo,
        ATL.aw* commandText,
        int* result)
    {
        // Builds the connection description from the native data source info. Both the opened
        // connection and the command are wrapped in using blocks, so the command wrapper is
        // disposed first and the connection wrapper after it, even when the query throws.
        ConnectionInfo connectionInfo = SdkConnectionHelper.ConvertToConnectionInfo(dataSourceInfo);

        using (msclr.au arg = new msclr.au(connectionInfo.CreateOpenConnection()))
        using (msclr.av av = new msclr.av(connectionInfo.CreateCommand(arg.get())))
        {
            // The command text is set before ExecuteScalar runs. The scalar is then unboxed to
            // int, so a null or non-Int32 result throws, and *result is left unwritten.
            av.op_MemberSelection().CommandText = new string(jty((ATL.ti*)commandText));
            *result = (int)av.op_MemberSelection().ExecuteScalar();
        }
    }

    /// <summary>
    /// Opens no connection itself; the count comes from CityCostIndexService built over the
    /// converted connection description, and is written through result.
    /// </summary>
    internal unsafe static void ReadCityCostIndexCount(CDataSourceInfo* dataSourceInfo, int* result)
    {
        CityCostIndexService cityCostIndexService = new CityCostIndexService(SdkConnectionHelper.ConvertToConnectionInfo(dataSourceInfo));
        *result = cityCostIndexService.ReadCityCostIndexCount();
    }

    /// <summary>
    /// Uses the same room test as the other PushBack overloads: with spare capacity, emp appends in
    /// place; when full, equ receives the current end address.
    /// </summary>
    internal unsafe static std.yt* PushBack(std.ys* vector, std.yt* value)
    {
        uint num = (uint)(*(int*)((nint)vector + 4));
        if (*(int*)((nint)vector + 8) != (int)num)
        {
            return emp(vector, value);
        }
        return equ(vector, (int)num, value);
    }

    /// <summary>
    /// Delegates all teardown of the yw vector to eos.
    /// </summary>
    internal unsafe static void DestroyVector(std.yw* vector)
    {
        eos(vector);
    }

    /// <summary>
    /// A null slot does nothing. Otherwise jvj runs on the record, and then the pointer goes to
    /// delete together with its size of 36 bytes. The slot keeps its old value, so callers either
    /// discard it or overwrite it afterwards, as ClearVector does by moving the end address back.
    /// </summary>
    internal unsafe static void DestroyOwner(std.yx* owner)
    {
        CXmlStorageValues* ptr = (CXmlStorageValues*)*((int*)owner);
        if (ptr != null)
        {
            jvj(ptr);
            delete(ptr, 36u);
        }
    }

    /// <summary>
    /// Takes the pointer out of _Right and zeroes that slot, then passes the pointer to Reset.
    /// Reset installs it and destroys the record the owner held before. Self-assignment leaves both
    /// unchanged, and the owner is returned so calls can be chained.
    /// </summary>
    internal unsafe static std.yx* MoveAssign(std.yx* owner, std.yx* _Right)
    {
        if (owner != _Right)
        {
            CXmlStorageValues* ptr = (CXmlStorageValues*)*((int*)_Right);
            *((int*)_Right) = 0;
            Reset(owner, ptr);
        }
        return owner;
    }

    internal unsafe static void DestroyVector(std.yu* vector)
    {
        eov(vector);
    }

    /// <summary>
    /// Follows the same steps as the other DestroyOwner overloads: jvh is called on the record,
    /// then it is deleted with a size of 48 bytes.
    /// </summary>
    internal unsafe static void DestroyOwner(std.yv* owner)
    {
        CSpreadsheetSequenceValues* ptr = (CSpreadsheetSequenceValues*)*((int*)owner);
        if (ptr != null)
        {
            jvh(ptr);
            delete(ptr, 48u);
        }
    }

    /// <summary>
    /// Follows the same transfer as the other MoveAssign overloads: _Right is emptied and its
    /// record handed to Reset on owner.
    /// </summary>
    internal unsafe static std.yv* MoveAssign(std.yv* owner, std.yv* _Right)
    {
        if (owner != _Right)
        {
            CSpreadsheetSequenceValues* ptr = (CSpreadsheetSequenceValues*)*((int*)_Right);
            *((int*)_Right) = 0;
            Reset(owner, ptr);
        }
        return owner;
    }

    /// <summary>
    /// Destroys the record owned by each used slot, then sets the end of used elements back to
    /// storage start. The capacity and storage stay allocated for later pushes, and the destroyed
    /// slots become unused rather than being zeroed.
    /// </summary>
    internal unsafe static void ClearVector(std.ys* vector)
    {
        std.yt* ptr = (std.yt*)*((int*)((nint)vector + 4));
        std.yt* ptr2 = (std.yt*)*((int*)vector);
        if (ptr2 != ptr)
        {
            do
            {
                DestroyOwner(ptr2);
                ptr2 = (std.yt*)((byte*)ptr2 + 4);
            }
            while (ptr2 != ptr);
        }
        *((int*)((nint)vector + 4)) = *((int*)vector);
    }

    internal unsafe static void DestroyVector(std.ys* vector)
    {
        eoy(vector);
    }

    /// <summary>
    /// Calls jvg, then deletes the record with a size of 72 bytes; a null slot is skipped.
    /// </summary>
    internal unsafe static void DestroyOwner(std.yt* owner)
    {
        CMaterialClassValues* ptr = (CMaterialClassValues*)*((int*)owner);
        if (ptr != null)
        {
            jvg(ptr);
            delete(ptr, 72u);
        }
    }

    internal unsafe static void DestroyVector(std.yr* vector)
    {
        epc(vector);
    }

    internal unsafe static void DestroyVector(std.yq* vector)
    {
        epe(vector);
    }

    /// <summary>
    /// Calls jvd, then deletes the record with a size of 56 bytes; a null slot is skipped.
    /// </summary>
    internal unsafe static void DestroyOwner(std.yp* owner)
    {
        CCityCostIndexValues* ptr = (CCityCostIndexValues*)*((int*)owner);
        if (ptr != null)
        {
            jvd(ptr);
            delete(ptr, 56u);
        }
    }

    /// <summary>
    /// Empties _Right, then hands its record to Reset, which destroys the owner's previous record.
    /// </summary>
    internal unsafe static std.yp* MoveAssign(std.yp* owner, std.yp* _Right)
    {
        if (owner != _Right)
        {
            CCityCostIndexValues* ptr = (CCityCostIndexValues*)*((int*)_Right);
            *((int*)_Right) = 0;
            Reset(owner, ptr);
        }
        return owner;
    }

    internal unsafe static void DestroyVector(std.yo* vector)
    {
        eph(vector);
    }

    internal unsafe static void DestroyVector(std.ym* vector)
    {
        epj(vector);
    }

    /// <summary>
    /// Calls jva, then deletes the record with a size of 256 bytes; a null slot is skipped.
    /// </summary>
    internal unsafe static void DestroyOwner(std.yn* owner)
    {
        CAddonValues* ptr = (CAddonValues*)*((int*)owner);
        if (ptr != null)
        {
            jva(ptr);
            delete(ptr, 256u);
        }
    }

    /// <summary>
    /// Empties _Right, then hands its record to Reset, which destroys the owner's previous record.
    /// </summary>
    internal unsafe static std.yn* MoveAssign(std.yn* owner, std.yn* _Right)
    {
        if (owner != _Right)
        {
            CAddonValues* ptr = (CAddonValues*)*((int*)_Right);
            *((int*)_Right) = 0;
            Reset(owner, ptr);
        }
        return owner;
    }

    /// <summary>
    /// Calls jvi, then deletes the record with a size of 72 bytes; a null slot is skipped.
    /// </summary>
    internal unsafe static void DestroyOwner(std.yl* owner)
    {
        CUserFieldNamesValues* ptr = (CUserFieldNamesValues*)*((int*)owner);
        if (ptr != null)
        {
            jvi(ptr);
            delete(ptr, 72u);
        }
    }

    /// <summary>
    /// Calls jvf, then deletes the record with a size of 88 bytes; a null slot is skipped.
    /// </summary>
    internal unsafe static void DestroyOwner(std.yk* owner)
    {
        CGeneralSettingsValues* ptr = (CGeneralSettingsValues*)*((int*)owner);
        if (ptr != null)
        {
            jvf(ptr);
            delete(ptr, 88u);
        }
    }

    /// <summary>
    /// Calls jve, then deletes the record with a size of 64 bytes; a null slot is skipped.
    /// </summary>
    internal unsafe static void DestroyOwner(std.yj* owner)
    {
        CCrewCalcValues* ptr = (CCrewCalcValues*)*((int*)owner);
        if (ptr != null)
        {
            jve(ptr);
            delete(ptr, 64u);
        }
    }

    /// <summary>
    /// Calls jvb, then deletes the record with a size of 104 bytes; a null slot is skipped.
    /// </summary>
    internal unsafe static void DestroyOwner(std.yi* owner)
    {
        CBuildInfoValues* ptr = (CBuildInfoValues*)*((int*)owner);
        if (ptr != null)
        {
            jvb(ptr);
            delete(ptr, 104u);
        }
    }

    /// <summary>
    /// Copies the three words (storage start, end of used, end of storage) and then zeroes them in
    /// _Right. Afterwards only the new vector owns the storage and elements, and _Right reads as an
    /// empty vector with no storage. No element is touched.
    /// </summary>
    internal unsafe static void MoveConstructVector(std.yw* vector, std.yw* _Right, std.al tag)
    {
        *((int*)vector) = *((int*)_Right);
        *((int*)vector + 1) = *((int*)_Right + 1);
        *((int*)vector + 2) = *((int*)_Right + 2);
        *((int*)_Right) = 0;
        *((int*)_Right + 1) = 0;
        *((int*)_Right + 2) = 0;
    }

    /// <summary>
    /// Stores the new pointer before destroying the old record, so the owner already holds _Ptr
    /// while jvj and delete run. A null old pointer means nothing is destroyed.
    /// </summary>
    internal unsafe static void Reset(std.yx* owner, CXmlStorageValues* _Ptr)
    {
        CXmlStorageValues* ptr = (CXmlStorageValues*)*((int*)owner);
        *((int*)owner) = (int)_Ptr;
        if (ptr != null)
        {
            jvj(ptr);
            delete(ptr, 36u);
        }
    }

    /// <summary>
    /// Takes over the yu vector's three words the same way, leaving _Right empty with no storage.
    /// </summary>
    internal unsafe static void MoveConstructVector(std.yu* vector, std.yu* _Right, std.al tag)
    {
        *((int*)vector) = *((int*)_Right);
        *((int*)vector + 1) = *((int*)_Right + 1);
        *((int*)vector + 2) = *((int*)_Right + 2);
        *((int*)_Right) = 0;
        *((int*)_Right + 1) = 0;
        *((int*)_Right + 2) = 0;
    }

    /// <summary>
    /// Installs _Ptr first, then destroys the previous record with jvh and a 48-byte delete when
    /// there was one.
    /// </summary>
    internal unsafe static void Reset(std.yv* owner, CSpreadsheetSequenceValues* _Ptr)
    {
        CSpreadsheetSequenceValues* ptr = (CSpreadsheetSequenceValues*)*((int*)owner);
        *((int*)owner) = (int)_Ptr;
        if (ptr != null)
        {
            jvh(ptr);
            delete(ptr, 48u);
        }
    }

    /// <summary>
    /// Destroys the record owned by each slot in [_First, _Last), in ascending order. The slots and
    /// the vector's addresses are left as they are, so the caller must adjust the end address
    /// afterwards.
    /// </summary>
    internal unsafe static void DestroyRange(std.ys* vector, std.yt* _First, std.yt* _Last)
    {
        std.yt* ptr = _First;
        if (_First != _Last)
        {
            do
            {
                DestroyOwner(ptr);
                ptr = (std.yt*)((byte*)ptr + 4);
            }
            while (ptr != _Last);
        }
    }

    /// <summary>
    /// Takes over the ys vector's three words the same way, leaving _Right empty with no storage.
    /// </summary>
    internal unsafe static void MoveConstructVector(std.ys* vector, std.ys* _Right, std.al tag)
    {
        *((int*)vector) = *((int*)_Right);
        *((int*)vector + 1) = *((int*)_Right + 1);
        *((int*)vector + 2) = *((int*)_Right + 2);
        *((int*)_Right) = 0;
        *((int*)_Right + 1) = 0;
        *((int*)_Right + 2) = 0;
    }

    /// <summary>
    /// Installs _Ptr first, then destroys the previous record with jvg and a 72-byte delete when
    /// there was one.
    /// </summary>
    internal unsafe static void Reset(std.yt* owner, CMaterialClassValues* _Ptr)
    {
        CMaterialClassValues* ptr = (CMaterialClassValues*)*((int*)owner);
        *((int*)owner) = (int)_Ptr;
        if (ptr != null)
        {
            jvg(ptr);
            delete(ptr, 72u);
        }
    }

    /// <summary>
    /// Takes over the yr vector's three words the same way, leaving _Right empty with no storage.
    /// </summary>
    internal unsafe static void MoveConstructVector(std.yr* vector, std.yr* _Right, std.al tag)
    {
        *((int*)vector) = *((int*)_Right);
        *((int*)vector + 1) = *((int*)_Right + 1);
        *((int*)vector + 2) = *((int*)_Right + 2);
        *((int*)_Right) = 0;
        *((int*)_Right + 1) = 0;
        *((int*)_Right + 2) = 0;
    }

    internal unsafe static void MoveConstructVector(std.yq* vector, std.yq* _Right, std.al tag)
    {
        *((int*)vector) = *((int*)_Right);
        *((int*)vector + 1) = *((int*)_Right + 1);
        *((int*)vector + 2) = *((int*)_Right + 2);
        *((int*)_Right) = 0;
        *((int*)_Right + 1) = 0;
        *((int*)_Right + 2) = 0;
    }

    /// <summary>
    /// Installs _Ptr first, then destroys the previous record with jvd and a 56-byte delete when
    /// there was one.
    /// </summary>
    internal unsafe static void Reset(std.yp* owner, CCityCostIndexValues* _Ptr)
    {
        CCityCostIndexValues* ptr = (CCityCostIndexValues*)*((int*)owner);
        *((int*)owner) = (int)_Ptr;
        if (ptr != null)
        {
            jvd(ptr);
            delete(ptr, 56u);
        }
    }

    internal unsafe static void MoveConstructVector(std.yo* vector, std.yo* _Right, std.al tag)
    {
        *((int*)vector) = *((int*)_Right);
        *((int*)vector + 1) = *((int*)_Right + 1);
        *((int*)vector + 2) = *((int*)_Right + 2);
        *((int*)_Right) = 0;
        *((int*)_Right + 1) = 0;
        *((int*)_Right + 2) = 0;
    }

    internal unsafe static void MoveConstructVector(std.ym* vector, std.ym* _Right, std.al tag)
    {
        *((int*)vector) = *((int*)_Right);
        *((int*)vector + 1) = *((int*)_Right + 1);
        *((int*)vector + 2) = *((int*)_Right + 2);
        *((int*)_Right) = 0;
        *((int*)_Right + 1) = 0;
        *((int*)_Right + 2) = 0;
    }

    /// <summary>
    /// Installs _Ptr first, then destroys the previous record with jva and a 256-byte delete when
    /// there was one.
    /// </summary>
    internal unsafe static void Reset(std.yn* owner, CAddonValues* _Ptr)
    {
        CAddonValues* ptr = (CAddonValues*)*((int*)owner);
        *((int*)owner) = (int)_Ptr;
        if (ptr != null)
        {
            jva(ptr);
            delete(ptr, 256u);
        }
    }

    internal unsafe static void Reset(std.yl* owner, CUserFieldNamesValues* _Ptr)
    {
        CUserFieldNamesValues* ptr = (CUserFieldNamesValues*)*((int*)owner);
        *((int*)owner) = (int)_Ptr;
        if (ptr != null)
        {
            jvi(ptr);
            delete(ptr, 72u);
        }
    }

    internal unsafe static void Reset(std.yk* owner, CGeneralSettingsValues* _Ptr)
    {
        CGeneralSettingsValues* ptr = (CGeneralSettingsValues*)*((int*)owner);
        *((int*)owner) = (int)_Ptr;
        if (ptr != null)
        {
            jvf(ptr);
            delete(ptr, 88u);
        }
    }

    internal unsafe static void Reset(std.yj* owner, CCrewCalcValues* _Ptr)
    {
        CCrewCalcValues* ptr = (CCrewCalcValues*)*((int*)owner);
        *((int*)owner) = (int)_Ptr;
        if (ptr != null)
        {
            jve(ptr);
            delete(ptr, 64u);
        }
    }

    /// <summary>
    /// Installs _Ptr first, then destroys the previous record with jvb and a 104-byte delete when
    /// there was one.
    /// </summary>
    internal unsafe static void Reset(std.yi* owner, CBuildInfoValues* _Ptr)
    {
        CBuildInfoValues* ptr = (CBuildInfoValues*)*((int*)owner);
        *((int*)owner) = (int)_Ptr;
        if (ptr != null)
        {
            jvb(ptr);
            delete(ptr, 104u);
        }
    }

    /// <summary>
    /// Runs DestroyOwner on each yx slot of the half-open range; an empty range does nothing.
    /// </summary>
    internal unsafe static void DestroyRange(std.yw* vector, std.yx* _First, std.yx* _Last)
    {
        std.yx* ptr = _First;
        if (_First != _Last)
        {
            do
            {
                DestroyOwner(ptr);
                ptr = (std.yx*)((byte*)ptr + 4);
            }
            while (ptr != _Last);
        }
    }

    internal unsafe static void DestroyRange(std.yu* vector, std.yv* _First, std.yv* _Last)
    {
        std.yv* ptr = _First;
        if (_First != _Last)
        {
            do
            {
                DestroyOwner(ptr);
                ptr = (std.yv*)((byte*)ptr + 4);
            }
            while (ptr != _Last);
        }
    }

    /// <summary>
    /// Runs DestroyOwner on each zf slot of the half-open range; an empty range does nothing.
    /// </summary>
    internal unsafe static void DestroyRange(std.yr* vector, std.zf* _First, std.zf* _Last)
    {
        std.zf* ptr = _First;
        if (_First != _Last)
        {
            do
            {
                DestroyOwner(ptr);
                ptr = (std.zf*)((byte*)ptr + 4);
            }
            while (ptr != _Last);
        }
    }

    internal unsafe static void DestroyRange(std.yq* vector, std.yp* _First, std.yp* _Last)
    {
        std.yp* ptr = _First;
        if (_First != _Last)
        {
            do
            {
                DestroyOwner(ptr);
                ptr = (std.yp*)((byte*)ptr + 4);
            }
            while (ptr != _Last);
        }
    }

    internal unsafe static void DestroyRange(std.yo* vector, std.zg* _First, std.zg* _Last)
    {
        std.zg* ptr = _First;
        if (_First != _Last)
        {
            do
            {
                DestroyOwner(ptr);
                ptr = (std.zg*)((byte*)ptr + 4);
            }
            while (ptr != _Last);
        }
    }

    internal unsafe static void DestroyRange(std.ym* vector, std.yn* _First, std.yn* _Last)
    {
        std.yn* ptr = _First;
        if (_First != _Last)
        {
            do
            {
                DestroyOwner(ptr);
                ptr = (std.yn*)((byte*)ptr + 4);
            }
            while (ptr != _Last);
        }
    }

    /// <summary>
    /// Applies the same growth rule as the other overloads. Example: a ys vector with capacity 4
    /// asked for 5 grows to 6.
    /// </summary>
    internal unsafe static uint CalculateGrowth(std.ys* vector, uint _Newsize)
    {
        uint num = (uint)((*(int*)((nint)vector + 8) - *(int*)vector) >> 2);
        uint num2 = num >> 1;
        if (num > 1073741823 - num2)
        {
            return _Newsize;
        }
        uint num3 = num2 + num;
        if (num3 < _Newsize)
        {
            return _Newsize;
        }
        return num3;
    }

    /// <summary>
    /// Uses the same thresholds as the other Allocate overloads, returning storage for yt owner
    /// slots.
    /// </summary>
    internal unsafe static std.yt* Allocate(std.yy* allocator, uint _Count)
    {
        uint num = _Count * 4;
        void* ptr;
        if (_Count > 1073741823)
        {
            num = uint.MaxValue;
            ptr = dlm(num);
        }
        else if (num >= 4096)
        {
            ptr = dlm(num);
        }
        else if (num != 0)
        {
            ptr = @new(num);
        }
        else
        {
            ptr = null;
        }
        return (std.yt*)ptr;
    }

    /// <summary>
    /// Appends through esd while capacity remains; when full, eti receives the vector and the
    /// current end address.
    /// </summary>
    internal unsafe static std.yn* PushBack(std.ym* vector, std.yn* value)
    {
        uint num = (uint)(*(int*)((nint)vector + 4));
        if (*(int*)((nint)vector + 8) != (int)num)
        {
            return esd(vector, value);
        }
        return eti(vector, (int)num, value);
    }

    /// <summary>
    /// Appends through esj while capacity remains; when full, etp receives the vector and the
    /// current end address.
    /// </summary>
    internal unsafe static std.zg* PushBack(std.yo* vector, std.zg* value)
    {
        uint num = (uint)(*(int*)((nint)vector + 4));
        if (*(int*)((nint)vector + 8) != (int)num)
        {
            return esj(vector, value);
        }
        return etp(vector, (int)num, value);
    }

    /// <summary>
    /// Appends through eso while capacity remains; when full, ety receives the vector and the
    /// current end address.
    /// </summary>
    internal unsafe static std.yp* PushBack(std.yq* vector, std.yp* value)
    {
        uint num = (uint)(*(int*)((nint)vector + 4));
        if (*(int*)((nint)vector + 8) != (int)num)
        {
            return eso(vector, value);
        }
        return ety(vector, (int)num, value);
    }

    /// <summary>
    /// Appends through ess while capacity remains; when full, euc receives the vector and the
    /// current end address.
    /// </summary>
    internal unsafe static std.zf* PushBack(std.yr* vector, std.zf* value)
    {
        uint num = (uint)(*(int*)((nint)vector + 4));
        if (*(int*)((nint)vector + 8) != (int)num)
        {
            return ess(vector, value);
        }
        return euc(vector, (int)num, value);
    }

    internal unsafe static std.yv* PushBack(std.yu* vector, std.yv* value)
    {
        uint num = (uint)(*(int*)((nint)vector + 4));
        if (*(int*)((nint)vector + 8) != (int)num)
        {
            return esx(vector, value);
        }
        return eud(vector, (int)num, value);
    }

    /// <summary>
    /// Appends through etc while capacity remains; when full, euh receives the vector and the
    /// current end address.
    /// </summary>
    internal unsafe static std.yx* PushBack(std.yw* vector, std.yx* value)
    {
        uint num = (uint)(*(int*)((nint)vector + 4));
        if (*(int*)((nint)vector + 8) != (int)num)
        {
            return etc(vector, value);
        }
        return euh(vector, (int)num, value);
    }

    /// <summary>
    /// Calls jvc, then deletes the record with a size of 112 bytes; a null slot is skipped and the
    /// slot keeps its value.
    /// </summary>
    internal unsafe static void DestroyOwner(std.zf* owner)
    {
        CCityCostIndexDetailValues* ptr = (CCityCostIndexDetailValues*)*((int*)owner);
        if (ptr != null)
        {
            jvc(ptr);
            delete(ptr, 112u);
        }
    }

    /// <summary>
    /// Calls juz, then deletes the record with a size of 36 bytes; a null slot is skipped and the
    /// slot keeps its value.
    /// </summary>
    internal unsafe static void DestroyOwner(std.zg* owner)
    {
        CAddonBasisValues* ptr = (CAddonBasisValues*)*((int*)owner);
        if (ptr != null)
        {
            juz(ptr);
            delete(ptr, 36u);
        }
    }
}
