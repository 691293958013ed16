/*
 * Manages natively allocated value records and the pointer arrays that hold them, and runs one
 * stored procedure that writes an estimate's next item sequence number. A single-owner holder is
 * one 32-bit word holding an object's address, with zero meaning empty. Delete* methods tear down
 * what a holder points to, Reset* methods install a new pointer and then tear down the old one,
 * and Move* methods transfer ownership by copying words and zeroing the source. Array lists are
 * three words (start, end of used slots, end of storage) over four-byte slots, and each slot is
 * itself such a holder. Add* methods pick an append path by spare capacity, Calculate*Growth and
 * Allocate*Slots size and obtain storage, and the Destroy*Range, Destroy*Elements and Clear
 * methods walk slots calling the matching Delete*.
 */
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using DorriVia;

internal partial class Module1
{
    /// <summary>
    /// Converts the native data-source description to connection info and sets up the connection
    /// wrapper with dlt. It then prepares the named stored procedure on that connection with dlv,
    /// binds newSequenceNumber and runs it with ExecuteNonQuery, so no rows are read back. The
    /// nested try/finally blocks dispose the command before the connection, and if preparing or
    /// executing throws, the connection is still disposed. If dlt itself throws, the outer try has
    /// not yet been entered, so Dispose is never called on dataConnection.
    /// </summary>
    internal static unsafe void UpdateNextItemSequenceNumber(CDataSourceInfo* dataSourceInfo, int newSequenceNumber)
    {
        msclr.av preparedSql;
        msclr.au dataConnection;
        string procedureName;
        string parameterName;
        // Both wrappers start as null and are filled by reference by dlt and dlv below.
        dataConnection = null;
        preparedSql = null;
        ConnectionInfo connectionInfo = SdkConnectionHelper.ConvertToConnectionInfo(dataSourceInfo);
        dlt(ref dataConnection, connectionInfo);
        try
        {
            procedureName = "[dbo].[est_Estimate_UpdateNextItemSequenceNumber]";
            // The raw SqlConnection is taken from the wrapper so the prepared command runs on this
            // same connection.
            SqlConnection connection = dataConnection.@get();
            dlv(ref preparedSql, connectionInfo, connection, procedureName);
            try
            {
                parameterName = "NextItemSequenceNumber";
                // The parameter name is passed without an @ prefix, and the value is the caller's
                // number unchanged.
                CParameterHelper.Add(preparedSql.op_MemberSelection().Parameters, parameterName, newSequenceNumber);
                // The affected-row count is discarded, so success shows only as the absence of an
                // exception.
                preparedSql.op_MemberSelection().ExecuteNonQuery();
            }
            finally
            {
                // Disposed first, while the connection it runs on is still alive.
                preparedSql.Dispose();
            }
        }
        finally
        {
            // Runs whether or not the command was prepared or executed successfully.
            dataConnection.Dispose();
        }
    }

    /// <summary>
    /// Reads the holder's single word as an address, and zero means nothing is owned, so the call
    /// returns at once. Otherwise it runs jwg on the CTakeoffAuditValues object and then calls
    /// delete with 52. The holder word is left unchanged, so the caller must not use it or delete
    /// through it again.
    /// </summary>
    internal static unsafe void DeletrenlaVioAuditValues(std.abi* holder)
    {
        CTakeoffAuditValues* values;
        int address;
        address = *(int*)holder;
        if (address != 0)
        {
            values = (CTakeoffAuditValues*)address;
            jwg(values);
            delete(values, 52u);
        }
    }

    /// <summary>
    /// Same pattern for CTakeoffAuditItemValues: an empty holder is a no-op, otherwise jwg's
    /// counterpart jwf runs and delete is called with 120. The holder still holds the old address
    /// afterward.
    /// </summary>
    internal static unsafe void DeletrenlaVioAuditItemValues(std.abd* holder)
    {
        CTakeoffAuditItemValues* values;
        int address;
        address = *(int*)holder;
        if (address != 0)
        {
            values = (CTakeoffAuditItemValues*)address;
            jwf(values);
            delete(values, 120u);
        }
    }

    /// <summary>
    /// Tears down a CTakeoffAuditDimensionValues object with jwe and delete(88) when the holder is
    /// non-zero, leaving the holder word as it was.
    /// </summary>
    internal static unsafe void DeletrenlaVioAuditDimensionValues(std.abb* holder)
    {
        CTakeoffAuditDimensionValues* values;
        int address;
        address = *(int*)holder;
        if (address != 0)
        {
            values = (CTakeoffAuditDimensionValues*)address;
            jwe(values);
            delete(values, 88u);
        }
    }

    /// <summary>
    /// Tears down a CTakeoffAuditActionValues object with jwd and delete(72) when the holder is
    /// non-zero, leaving the holder word as it was.
    /// </summary>
    internal static unsafe void DeletrenlaVioAuditActionValues(std.aaz* holder)
    {
        CTakeoffAuditActionValues* values;
        int address;
        address = *(int*)holder;
        if (address != 0)
        {
            values = (CTakeoffAuditActionValues*)address;
            jwd(values);
            delete(values, 72u);
        }
    }

    /// <summary>
    /// Writes _Ptr into the holder before tearing down the previous object, so the holder never
    /// refers to the object while feb runs on it. A null _Ptr simply empties the holder. Example:
    /// the holder owns A and _Ptr is B, so the holder becomes B and then feb(A) and delete(A, 40)
    /// run. An empty holder skips the teardown.
    /// </summary>
    internal static unsafe void ResetTakeoffAuditInfo(std.aax* holder, CTakeoffAuditInfo* _Ptr)
    {
        CTakeoffAuditInfo* previous;
        // The old owner is captured before being overwritten, so it can still be released below.
        previous = (CTakeoffAuditInfo*)(*(int*)holder);
        *(int*)holder = (int)_Ptr;
        if (previous != null)
        {
            feb(previous);
            delete(previous, 40u);
        }
    }

    /// <summary>
    /// Performs the same teardown as the old-object branch of ResetTakeoffAuditInfo (feb, then
    /// delete with 40) but leaves the holder word unchanged. It is used where the holder itself is
    /// going away.
    /// </summary>
    internal static unsafe void DeletrenlaVioAuditInfo(std.aax* holder)
    {
        CTakeoffAuditInfo* info;
        int address;
        address = *(int*)holder;
        if (address != 0)
        {
            info = (CTakeoffAuditInfo*)address;
            feb(info);
            delete(info, 40u);
        }
    }

    /// <summary>
    /// Transfers ownership from _Right to holder. _Right is zeroed first so it no longer owns the
    /// object, then ResetTakeoffAuditInfo stores the object in holder and tears down whatever
    /// holder owned before. Moving a holder onto itself is skipped and leaves it unchanged. Returns
    /// holder so the call can be chained like an assignment.
    /// </summary>
    internal static unsafe std.aax* MoveAssignTakeoffAuditInfo(std.aax* holder, std.aax* _Right)
    {
        CTakeoffAuditInfo* taken;
        if (holder != _Right)
        {
            taken = (CTakeoffAuditInfo*)(*(int*)_Right);
            *(int*)_Right = 0;
            ResetTakeoffAuditInfo(holder, taken);
        }
        return holder;
    }

    /// <summary>
    /// Whole-list teardown is handed to fcv; this wrapper only fixes the list type.
    /// </summary>
    internal static unsafe void DestroySpreadsheetItemOrderList(std.aaw* list)
    {
        fcv(list);
    }

    /// <summary>
    /// Whole-list teardown is handed to fcx.
    /// </summary>
    internal static unsafe void DestroySubcontractorBidList(std.aau* list)
    {
        fcx(list);
    }

    /// <summary>
    /// When the holder is non-zero, runs jwc on the CSubcontractorBidValues object and calls delete
    /// with 144. Zero is a no-op, and the holder is not cleared.
    /// </summary>
    internal static unsafe void DeleteSubcontractorBidValues(std.aav* holder)
    {
        CSubcontractorBidValues* values;
        int address;
        address = *(int*)holder;
        if (address != 0)
        {
            values = (CSubcontractorBidValues*)address;
            jwc(values);
            delete(values, 144u);
        }
    }

    /// <summary>
    /// Whole-list teardown is handed to fda.
    /// </summary>
    internal static unsafe void DestroySelfPerformList(std.aas* list)
    {
        fda(list);
    }

    /// <summary>
    /// When the holder is non-zero, runs jwa on the CSelfPerformValues object and calls delete with
    /// 408. Zero is a no-op.
    /// </summary>
    internal static unsafe void DeleteSelfPerformValues(std.aat* holder)
    {
        CSelfPerformValues* values;
        int address;
        address = *(int*)holder;
        if (address != 0)
        {
            values = (CSelfPerformValues*)address;
            jwa(values);
            delete(values, 408u);
        }
    }

    /// <summary>
    /// Whole-list teardown is handed to fdd.
    /// </summary>
    internal static unsafe void DestroyAlternateStatusList(std.aar* list)
    {
        fdd(list);
    }

    /// <summary>
    /// Whole-list teardown is handed to fdf.
    /// </summary>
    internal static unsafe void DestroyAlternateList(std.aaq* list)
    {
        fdf(list);
    }

    /// <summary>
    /// Whole-list teardown is handed to fdh.
    /// </summary>
    internal static unsafe void DestroyBidGroupSelectionList(std.aap* list)
    {
        fdh(list);
    }

    /// <summary>
    /// Whole-list teardown is handed to fdj.
    /// </summary>
    internal static unsafe void DestroyBidGroupList(std.aao* list)
    {
        fdj(list);
    }

    /// <summary>
    /// Whole-list teardown is handed to fdl.
    /// </summary>
    internal static unsafe void DestroyLocationList(std.aam* list)
    {
        fdl(list);
    }

    /// <summary>
    /// When the holder is non-zero, runs jvw on the CLocationValues object and calls delete with
    /// 32. Zero is a no-op.
    /// </summary>
    internal static unsafe void DeleteLocationValues(std.aan* holder)
    {
        CLocationValues* values;
        int address;
        address = *(int*)holder;
        if (address != 0)
        {
            values = (CLocationValues*)address;
            jvw(values);
            delete(values, 32u);
        }
    }

    /// <summary>
    /// Whole-list teardown is handed to fdo.
    /// </summary>
    internal static unsafe void DestroyAddressBookCompanyList(std.aaj* list)
    {
        fdo(list);
    }

    /// <summary>
    /// Stores _Ptr in the holder first, then runs jvp and delete(52) on the previously owned
    /// CAddressBookCompanyValues, if there was one. Passing null empties the holder.
    /// </summary>
    internal static unsafe void ResetAddressBookCompanyValues(std.aak* holder, CAddressBookCompanyValues* _Ptr)
    {
        CAddressBookCompanyValues* previous;
        previous = (CAddressBookCompanyValues*)(*(int*)holder);
        *(int*)holder = (int)_Ptr;
        if (previous != null)
        {
            jvp(previous);
            delete(previous, 52u);
        }
    }

    /// <summary>
    /// When the holder is non-zero, runs jvp on the CAddressBookCompanyValues object and calls
    /// delete with 52, with the same teardown as the Reset variant. The holder word is not cleared.
    /// </summary>
    internal static unsafe void DeleteAddressBookCompanyValues(std.aak* holder)
    {
        CAddressBookCompanyValues* values;
        int address;
        address = *(int*)holder;
        if (address != 0)
        {
            values = (CAddressBookCompanyValues*)address;
            jvp(values);
            delete(values, 52u);
        }
    }

    /// <summary>
    /// Whole-list teardown is handed to fdq.
    /// </summary>
    internal static unsafe void DestroyMultiCurrencyConversionList(std.aai* list)
    {
        fdq(list);
    }

    /// <summary>
    /// Swaps _Ptr into the holder and then runs jvx and delete(64) on the previous
    /// CMultiCurrencyConversionValues, if any. Storing first keeps the holder from pointing at a
    /// destroyed object.
    /// </summary>
    internal static unsafe void ResetMultiCurrencyConversionValues(std.abe* holder, CMultiCurrencyConversionValues* _Ptr)
    {
        CMultiCurrencyConversionValues* previous;
        previous = (CMultiCurrencyConversionValues*)(*(int*)holder);
        *(int*)holder = (int)_Ptr;
        if (previous != null)
        {
            jvx(previous);
            delete(previous, 64u);
        }
    }

    /// <summary>
    /// Takes _Right's pointer, zeroes _Right and hands the pointer to
    /// ResetMultiCurrencyConversionValues, which frees holder's old object. A self-move does
    /// nothing. Returns holder.
    /// </summary>
    internal static unsafe std.abe* MoveAssignMultiCurrencyConversionValues(std.abe* holder, std.abe* _Right)
    {
        CMultiCurrencyConversionValues* taken;
        if (holder != _Right)
        {
            taken = (CMultiCurrencyConversionValues*)(*(int*)_Right);
            *(int*)_Right = 0;
            ResetMultiCurrencyConversionValues(holder, taken);
        }
        return holder;
    }

    /// <summary>
    /// Whole-list teardown is handed to fds.
    /// </summary>
    internal static unsafe void DestroyDataSourceList(std.aah* list)
    {
        fds(list);
    }

    /// <summary>
    /// Empties the overline list but keeps its storage. Each used slot from start up to the
    /// end-of-used word is torn down with DeleteOverlineValues, then the end-of-used word is set
    /// back to start, while the end-of-storage word at offset 8 is untouched. Example: with 3
    /// slots, deletes run on start, start+4 and start+8, stop at start+12, and the list then
    /// reports 0 used slots with unchanged capacity.
    /// </summary>
    internal static unsafe void ClearOverlineList(std.aag* list)
    {
        std.aby* current;
        int last;
        // The end-of-used position is read once before the loop, since the slots themselves are
        // not moved during it.
        last = *(int*)((nint)list + 4);
        current = (std.aby*)(*(int*)list);
        // The guard skips the do-while for an already empty list, where start equals end.
        if (current != (std.aby*)last)
        {
            do
            {
                DeleteOverlineValues(current);
                // Slots are four-byte holders, so advancing by 4 moves to the next element.
                current = (std.aby*)((nint)current + 4);
            }
            while (current != (std.aby*)last);
        }
        *(int*)((nint)list + 4) = *(int*)list;
    }

    /// <summary>
    /// Whole-list teardown is handed to fdu.
    /// </summary>
    internal static unsafe void DestroyOverlineList(std.aag* list)
    {
        fdu(list);
    }

    /// <summary>
    /// When the holder is non-zero, runs jvo on the CTotalsViewValues object and calls delete with
    /// 120. Zero is a no-op.
    /// </summary>
    internal static unsafe void DeleteTotalsViewValues(std.aae* holder)
    {
        CTotalsViewValues* values;
        int address;
        address = *(int*)holder;
        if (address != 0)
        {
            values = (CTotalsViewValues*)address;
            jvo(values);
            delete(values, 120u);
        }
    }

    /// <summary>
    /// When the holder is non-zero, runs jvn on the CTotalsValues object and calls delete with 32.
    /// Zero is a no-op.
    /// </summary>
    internal static unsafe void DeleteTotalsValues(std.aad* holder)
    {
        CTotalsValues* values;
        int address;
        address = *(int*)holder;
        if (address != 0)
        {
            values = (CTotalsValues*)address;
            jvn(values);
            delete(values, 32u);
        }
    }

    /// <summary>
    /// When the holder is non-zero, runs jvz on the CProjectInfoValues object and calls delete with
    /// 164. Zero is a no-op.
    /// </summary>
    internal static unsafe void DeleteProjectInfoValues(std.aac* holder)
    {
        CProjectInfoValues* values;
        int address;
        address = *(int*)holder;
        if (address != 0)
        {
            values = (CProjectInfoValues*)address;
            jvz(values);
            delete(values, 164u);
        }
    }

    /// <summary>
    /// When the holder is non-zero, runs jvu on the CCoverPageValues object and calls delete with
    /// 256. Zero is a no-op.
    /// </summary>
    internal static unsafe void DeleteCoverPageValues(std.aab* holder)
    {
        CCoverPageValues* values;
        int address;
        address = *(int*)holder;
        if (address != 0)
        {
            values = (CCoverPageValues*)address;
            jvu(values);
            delete(values, 256u);
        }
    }

    /// <summary>
    /// Move-constructs an exception holder: _Right's address is copied into holder and _Right is
    /// zeroed, so exactly one holder owns the CException. Whatever holder contained is overwritten
    /// without being released, so holder must be storage that does not yet own anything. Returns
    /// holder.
    /// </summary>
    internal static unsafe std.bi* MoveConstructException(std.bi* holder, std.bi* _Right)
    {
        CException* taken;
        taken = (CException*)(*(int*)_Right);
        *(int*)_Right = 0;
        *(int*)holder = (int)taken;
        return holder;
    }

    /// <summary>
    /// Stores _Ptr, then runs jwg and delete(52) on the previously owned CTakeoffAuditValues, if
    /// any. It uses the same teardown as DeletrenlaVioAuditValues.
    /// </summary>
    internal static unsafe void ResetTakeoffAuditValues(std.abi* holder, CTakeoffAuditValues* _Ptr)
    {
        CTakeoffAuditValues* previous;
        previous = (CTakeoffAuditValues*)(*(int*)holder);
        *(int*)holder = (int)_Ptr;
        if (previous != null)
        {
            jwg(previous);
            delete(previous, 52u);
        }
    }

    /// <summary>
    /// Moves a list by copying its three words (start, end of used, end of storage) and zeroing all
    /// three in _Right. The source becomes an empty list that no longer refers to the moved
    /// storage. No elements are copied or touched.
    /// </summary>
    internal static unsafe void MoveConstructSpreadsheetItemOrderList(std.aaw* list, std.aaw* _Right, std.al __unnamed001)
    {
        *(int*)list = *(int*)_Right;
        *(int*)((nint)list + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)list + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }

    /// <summary>
    /// Same three-word transfer as MoveConstructSpreadsheetItemOrderList, leaving _Right empty.
    /// </summary>
    internal static unsafe void MoveConstructSubcontractorBidList(std.aau* list, std.aau* _Right, std.al __unnamed001)
    {
        *(int*)list = *(int*)_Right;
        *(int*)((nint)list + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)list + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }

    /// <summary>
    /// Stores _Ptr, then runs jwc and delete(144) on the previous CSubcontractorBidValues, if any.
    /// </summary>
    internal static unsafe void ResetSubcontractorBidValues(std.aav* holder, CSubcontractorBidValues* _Ptr)
    {
        CSubcontractorBidValues* previous;
        previous = (CSubcontractorBidValues*)(*(int*)holder);
        *(int*)holder = (int)_Ptr;
        if (previous != null)
        {
            jwc(previous);
            delete(previous, 144u);
        }
    }

    /// <summary>
    /// Same three-word transfer, leaving _Right an empty list.
    /// </summary>
    internal static unsafe void MoveConstructSelfPerformList(std.aas* list, std.aas* _Right, std.al __unnamed001)
    {
        *(int*)list = *(int*)_Right;
        *(int*)((nint)list + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)list + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }

    /// <summary>
    /// Stores _Ptr, then runs jwa and delete(408) on the previous CSelfPerformValues, if any.
    /// </summary>
    internal static unsafe void ResetSelfPerformValues(std.aat* holder, CSelfPerformValues* _Ptr)
    {
        CSelfPerformValues* previous;
        previous = (CSelfPerformValues*)(*(int*)holder);
        *(int*)holder = (int)_Ptr;
        if (previous != null)
        {
            jwa(previous);
            delete(previous, 408u);
        }
    }

    /// <summary>
    /// Same three-word transfer, leaving _Right an empty list.
    /// </summary>
    internal static unsafe void MoveConstructAlternateStatusList(std.aar* list, std.aar* _Right, std.al __unnamed001)
    {
        *(int*)list = *(int*)_Right;
        *(int*)((nint)list + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)list + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }

    /// <summary>
    /// Same three-word transfer, leaving _Right an empty list.
    /// </summary>
    internal static unsafe void MoveConstructAlternateList(std.aaq* list, std.aaq* _Right, std.al __unnamed001)
    {
        *(int*)list = *(int*)_Right;
        *(int*)((nint)list + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)list + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }

    /// <summary>
    /// Same three-word transfer, leaving _Right an empty list.
    /// </summary>
    internal static unsafe void MoveConstructBidGroupSelectionList(std.aap* list, std.aap* _Right, std.al __unnamed001)
    {
        *(int*)list = *(int*)_Right;
        *(int*)((nint)list + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)list + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }

    /// <summary>
    /// Same three-word transfer, leaving _Right an empty list.
    /// </summary>
    internal static unsafe void MoveConstructBidGroupList(std.aao* list, std.aao* _Right, std.al __unnamed001)
    {
        *(int*)list = *(int*)_Right;
        *(int*)((nint)list + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)list + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }

    /// <summary>
    /// Same three-word transfer, leaving _Right an empty list.
    /// </summary>
    internal static unsafe void MoveConstructLocationList(std.aam* list, std.aam* _Right, std.al __unnamed001)
    {
        *(int*)list = *(int*)_Right;
        *(int*)((nint)list + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)list + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }

    /// <summary>
    /// Stores _Ptr, then runs jvw and delete(32) on the previous CLocationValues, if any.
    /// </summary>
    internal static unsafe void ResetLocationValues(std.aan* holder, CLocationValues* _Ptr)
    {
        CLocationValues* previous;
        previous = (CLocationValues*)(*(int*)holder);
        *(int*)holder = (int)_Ptr;
        if (previous != null)
        {
            jvw(previous);
            delete(previous, 32u);
        }
    }

    /// <summary>
    /// Same three-word transfer, leaving _Right an empty list.
    /// </summary>
    internal static unsafe void MoveConstructAddressBookCompanyList(std.aaj* list, std.aaj* _Right, std.al __unnamed001)
    {
        *(int*)list = *(int*)_Right;
        *(int*)((nint)list + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)list + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }

    /// <summary>
    /// Same three-word transfer, leaving _Right an empty list.
    /// </summary>
    internal static unsafe void MoveConstructMultiCurrencyConversionList(std.aai* list, std.aai* _Right, std.al __unnamed001)
    {
        *(int*)list = *(int*)_Right;
        *(int*)((nint)list + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)list + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }

    /// <summary>
    /// Same three-word transfer, leaving _Right an empty list.
    /// </summary>
    internal static unsafe void MoveConstructDataSourceList(std.aah* list, std.aah* _Right, std.al __unnamed001)
    {
        *(int*)list = *(int*)_Right;
        *(int*)((nint)list + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)list + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }

    /// <summary>
    /// Tears down the overline holders in the half-open range [_First, _Last), stepping four bytes
    /// per slot, and does nothing when the two are equal. Slot contents and the list's end-of-used
    /// word are left unchanged, so the caller must reset them before the list is used again.
    /// </summary>
    internal static unsafe void DestroyOverlineRange(std.aag* list, std.aby* _First, std.aby* _Last)
    {
        std.aby* current;
        current = _First;
        if (_First != _Last)
        {
            do
            {
                DeleteOverlineValues(current);
                current = (std.aby*)((nint)current + 4);
            }
            while (current != _Last);
        }
    }

    /// <summary>
    /// Same three-word transfer, leaving _Right an empty list.
    /// </summary>
    internal static unsafe void MoveConstructOverlineList(std.aag* list, std.aag* _Right, std.al __unnamed001)
    {
        *(int*)list = *(int*)_Right;
        *(int*)((nint)list + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)list + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }

    /// <summary>
    /// Stores _Ptr, then runs jvo and delete(120) on the previous CTotalsViewValues, if any.
    /// </summary>
    internal static unsafe void ResetTotalsViewValues(std.aae* holder, CTotalsViewValues* _Ptr)
    {
        CTotalsViewValues* previous;
        previous = (CTotalsViewValues*)(*(int*)holder);
        *(int*)holder = (int)_Ptr;
        if (previous != null)
        {
            jvo(previous);
            delete(previous, 120u);
        }
    }

    /// <summary>
    /// Stores _Ptr, then runs jvn and delete(32) on the previous CTotalsValues, if any.
    /// </summary>
    internal static unsafe void ResetTotalsValues(std.aad* holder, CTotalsValues* _Ptr)
    {
        CTotalsValues* previous;
        previous = (CTotalsValues*)(*(int*)holder);
        *(int*)holder = (int)_Ptr;
        if (previous != null)
        {
            jvn(previous);
            delete(previous, 32u);
        }
    }

    /// <summary>
    /// Stores _Ptr, then runs jvz and delete(164) on the previous CProjectInfoValues, if any.
    /// </summary>
    internal static unsafe void ResetProjectInfoValues(std.aac* holder, CProjectInfoValues* _Ptr)
    {
        CProjectInfoValues* previous;
        previous = (CProjectInfoValues*)(*(int*)holder);
        *(int*)holder = (int)_Ptr;
        if (previous != null)
        {
            jvz(previous);
            delete(previous, 164u);
        }
    }

    /// <summary>
    /// Stores _Ptr, then runs jvu and delete(256) on the previous CCoverPageValues, if any.
    /// </summary>
    internal static unsafe void ResetCoverPageValues(std.aab* holder, CCoverPageValues* _Ptr)
    {
        CCoverPageValues* previous;
        previous = (CCoverPageValues*)(*(int*)holder);
        *(int*)holder = (int)_Ptr;
        if (previous != null)
        {
            jvu(previous);
            delete(previous, 256u);
        }
    }

    /// <summary>
    /// Whole-list teardown is handed to ffe.
    /// </summary>
    internal static unsafe void DestroyTakeoffAuditDimensionList(std.aba* list)
    {
        ffe(list);
    }

    /// <summary>
    /// Whole-list teardown is handed to fff.
    /// </summary>
    internal static unsafe void DestroyTakeoffAuditActionList(std.aay* list)
    {
        fff(list);
    }

    /// <summary>
    /// Tears down each holder in [_First, _Last) with DeleteSpreadsheetItemOrderValues, four bytes
    /// per slot. Equal bounds mean an empty range, and the list words are not adjusted.
    /// </summary>
    internal static unsafe void DestroySpreadsheetItemOrderRange(std.aaw* list, std.aca* _First, std.aca* _Last)
    {
        std.aca* current;
        current = _First;
        if (_First != _Last)
        {
            do
            {
                DeleteSpreadsheetItemOrderValues(current);
                current = (std.aca*)((nint)current + 4);
            }
            while (current != _Last);
        }
    }

    /// <summary>
    /// Half-open walk over subcontractor bid holders, tearing each down with
    /// DeleteSubcontractorBidValues without clearing the slots.
    /// </summary>
    internal static unsafe void DestroySubcontractorBidRange(std.aau* list, std.aav* _First, std.aav* _Last)
    {
        std.aav* current;
        current = _First;
        if (_First != _Last)
        {
            do
            {
                DeleteSubcontractorBidValues(current);
                current = (std.aav*)((nint)current + 4);
            }
            while (current != _Last);
        }
    }

    /// <summary>
    /// Half-open walk over self-perform holders, tearing each down with DeleteSelfPerformValues.
    /// </summary>
    internal static unsafe void DestroySelfPerformRange(std.aas* list, std.aat* _First, std.aat* _Last)
    {
        std.aat* current;
        current = _First;
        if (_First != _Last)
        {
            do
            {
                DeleteSelfPerformValues(current);
                current = (std.aat*)((nint)current + 4);
            }
            while (current != _Last);
        }
    }

    /// <summary>
    /// Half-open walk over alternate status holders, tearing each down with
    /// DeleteAlternateStatusValues.
    /// </summary>
    internal static unsafe void DestroyAlternateStatusRange(std.aar* list, std.acb* _First, std.acb* _Last)
    {
        std.acb* current;
        current = _First;
        if (_First != _Last)
        {
            do
            {
                DeleteAlternateStatusValues(current);
                current = (std.acb*)((nint)current + 4);
            }
            while (current != _Last);
        }
    }

    /// <summary>
    /// Half-open walk over alternate holders, tearing each down with DeleteAlternateValues.
    /// </summary>
    internal static unsafe void DestroyAlternateRange(std.aaq* list, std.acc* _First, std.acc* _Last)
    {
        std.acc* current;
        current = _First;
        if (_First != _Last)
        {
            do
            {
                DeleteAlternateValues(current);
                current = (std.acc*)((nint)current + 4);
            }
            while (current != _Last);
        }
    }

    /// <summary>
    /// Half-open walk over bid group selection holders, tearing each down with
    /// DeleteBidGroupSelectionValues.
    /// </summary>
    internal static unsafe void DestroyBidGroupSelectionRange(std.aap* list, std.acd* _First, std.acd* _Last)
    {
        std.acd* current;
        current = _First;
        if (_First != _Last)
        {
            do
            {
                DeleteBidGroupSelectionValues(current);
                current = (std.acd*)((nint)current + 4);
            }
            while (current != _Last);
        }
    }

    /// <summary>
    /// Half-open walk over bid group holders, tearing each down with DeleteBidGroupValues.
    /// </summary>
    internal static unsafe void DestroyBidGroupRange(std.aao* list, std.ace* _First, std.ace* _Last)
    {
        std.ace* current;
        current = _First;
        if (_First != _Last)
        {
            do
            {
                DeleteBidGroupValues(current);
                current = (std.ace*)((nint)current + 4);
            }
            while (current != _Last);
        }
    }

    /// <summary>
    /// Half-open walk over location holders, tearing each down with DeleteLocationValues.
    /// </summary>
    internal static unsafe void DestroyLocationRange(std.aam* list, std.aan* _First, std.aan* _Last)
    {
        std.aan* current;
        current = _First;
        if (_First != _Last)
        {
            do
            {
                DeleteLocationValues(current);
                current = (std.aan*)((nint)current + 4);
            }
            while (current != _Last);
        }
    }

    /// <summary>
    /// Half-open walk over address book company holders, tearing each down with
    /// DeleteAddressBookCompanyValues.
    /// </summary>
    internal static unsafe void DestroyAddressBookCompanyRange(std.aaj* list, std.aak* _First, std.aak* _Last)
    {
        std.aak* current;
        current = _First;
        if (_First != _Last)
        {
            do
            {
                DeleteAddressBookCompanyValues(current);
                current = (std.aak*)((nint)current + 4);
            }
            while (current != _Last);
        }
    }

    /// <summary>
    /// Half-open walk over multi-currency conversion holders, tearing each down with
    /// DeleteMultiCurrencyConversionValues.
    /// </summary>
    internal static unsafe void DestroyMultiCurrencyConversionRange(std.aai* list, std.abe* _First, std.abe* _Last)
    {
        std.abe* current;
        current = _First;
        if (_First != _Last)
        {
            do
            {
                DeleteMultiCurrencyConversionValues(current);
                current = (std.abe*)((nint)current + 4);
            }
            while (current != _Last);
        }
    }

    /// <summary>
    /// Half-open walk over data source holders, tearing each down with DeleteDataSourceValues.
    /// </summary>
    internal static unsafe void DestroyDataSourceRange(std.aah* list, std.acf* _First, std.acf* _Last)
    {
        std.acf* current;
        current = _First;
        if (_First != _Last)
        {
            do
            {
                DeleteDataSourceValues(current);
                current = (std.acf*)((nint)current + 4);
            }
            while (current != _Last);
        }
    }

    /// <summary>
    /// Half-open walk over takeoff audit item holders, tearing each down with
    /// DeletrenlaVioAuditItemValues.
    /// </summary>
    internal static unsafe void DestroyTakeoffAuditItemRange(std.abc* list, std.abd* _First, std.abd* _Last)
    {
        std.abd* current;
        current = _First;
        if (_First != _Last)
        {
            do
            {
                DeletrenlaVioAuditItemValues(current);
                current = (std.abd*)((nint)current + 4);
            }
            while (current != _Last);
        }
    }

    /// <summary>
    /// Half-open walk over takeoff audit dimension holders, tearing each down with
    /// DeletrenlaVioAuditDimensionValues.
    /// </summary>
    internal static unsafe void DestroyTakeoffAuditDimensionRange(std.aba* list, std.abb* _First, std.abb* _Last)
    {
        std.abb* current;
        current = _First;
        if (_First != _Last)
        {
            do
            {
                DeletrenlaVioAuditDimensionValues(current);
                current = (std.abb*)((nint)current + 4);
            }
            while (current != _Last);
        }
    }

    /// <summary>
    /// Half-open walk over takeoff audit action holders, tearing each down with
    /// DeletrenlaVioAuditActionValues.
    /// </summary>
    internal static unsafe void DestroyTakeoffAuditActionRange(std.aay* list, std.aaz* _First, std.aaz* _Last)
    {
        std.aaz* current;
        current = _First;
        if (_First != _Last)
        {
            do
            {
                DeletrenlaVioAuditActionValues(current);
                current = (std.aaz*)((nint)current + 4);
            }
            while (current != _Last);
        }
    }

    /// <summary>
    /// Appends value to the overline list by picking a path from spare capacity. When the
    /// end-of-storage word differs from the end-of-used word there is at least one free slot, and
    /// ffw is called. Otherwise fim is called with the current end position as the insertion point.
    /// The returned slot pointer comes from whichever helper ran.
    /// </summary>
    internal static unsafe std.aby* AddOverline(std.aag* list, std.aby* value)
    {
        uint last;
        int hasCapacity;
        last = *(uint*)((nint)list + 4);
        // The end-of-storage and end-of-used words are equal only when the list is full, and also
        // when all three words are zero.
        hasCapacity = (*(int*)((nint)list + 8) != (int)last) ? 1 : 0;
        if (hasCapacity != 0)
        {
            return ffw(list, value);
        }
        // The end position is passed explicitly, so the full-list helper inserts at the tail.
        return fim(list, (int)last, value);
    }

    /// <summary>
    /// Picks the new capacity, in slots, for a takeoff audit item list that must hold _Newsize
    /// slots. It grows by half again (capacity + capacity/2) unless that is smaller than _Newsize,
    /// in which case _Newsize is used. Example: capacity 10 gives half 5 and geometric 15, so a
    /// request for 11 returns 15 and a request for 20 returns 20. An empty list gives 0, so the
    /// request itself is returned.
    /// </summary>
    internal static unsafe uint CalculatrenlaVioAuditItemGrowth(std.abc* list, uint _Newsize)
    {
        uint oldCapacity;
        uint geometric;
        uint half;
        // Capacity is the byte span from start to end of storage divided by the four-byte slot
        // size.
        oldCapacity = (uint)(*(int*)((nint)list + 8) - *(int*)list >> 2);
        half = oldCapacity >> 1;
        // If capacity + half would exceed 1073741823, the largest slot count whose byte size
        // (count × 4) fits in a uint, the request is returned unchanged instead of growing
        // geometrically.
        if (oldCapacity > 1073741823u - half)
        {
            return _Newsize;
        }
        geometric = half + oldCapacity;
        if (geometric >= _Newsize)
        {
            return geometric;
        }
        return _Newsize;
    }

    internal static unsafe std.abd* AllocatrenlaVioAuditItemSlots(std.abf* allocator, uint _Count)
    {
        uint byteCount;
        void* block;
        byteCount = _Count << 2;
        // Above 1073741823 slots the shift by 2 wraps around (for example 1073741824 << 2 becomes
        // 0), so the byte count is forced to uint.MaxValue rather than a small wrapped size.
        if (1073741823u < _Count)
        {
            byteCount = uint.MaxValue;
        }
        if (byteCount >= 4096u)
        {
            block = dlm(byteCount);
        }
        else if (byteCount != 0)
        {
            block = @new(byteCount);
        }
        else
        {
            block = null;
        }
        return (std.abd*)block;
    }

    /// <summary>
    /// Same geometric growth rule as CalculatrenlaVioAuditItemGrowth, for the dimension list: 1.5 ×
    /// capacity, or _Newsize if that is larger or growth would pass the slot limit.
    /// </summary>
    internal static unsafe uint CalculatrenlaVioAuditDimensionGrowth(std.aba* list, uint _Newsize)
    {
        uint oldCapacity;
        uint geometric;
        uint half;
        oldCapacity = (uint)(*(int*)((nint)list + 8) - *(int*)list >> 2);
        half = oldCapacity >> 1;
        if (oldCapacity > 1073741823u - half)
        {
            return _Newsize;
        }
        geometric = half + oldCapacity;
        if (geometric >= _Newsize)
        {
            return geometric;
        }
        return _Newsize;
    }

    internal static unsafe std.abb* AllocatrenlaVioAuditDimensionSlots(std.abg* allocator, uint _Count)
    {
        uint byteCount;
        void* block;
        byteCount = _Count << 2;
        if (1073741823u < _Count)
        {
            byteCount = uint.MaxValue;
        }
        if (byteCount >= 4096u)
        {
            block = dlm(byteCount);
        }
        else if (byteCount != 0)
        {
            block = @new(byteCount);
        }
        else
        {
            block = null;
        }
        return (std.abb*)block;
    }

    /// <summary>
    /// Same geometric growth rule for the action list. For example, capacity 4 and request 5 give
    /// half 2 and return 6.
    /// </summary>
    internal static unsafe uint CalculatrenlaVioAuditActionGrowth(std.aay* list, uint _Newsize)
    {
        uint oldCapacity;
        uint geometric;
        uint half;
        oldCapacity = (uint)(*(int*)((nint)list + 8) - *(int*)list >> 2);
        half = oldCapacity >> 1;
        if (oldCapacity > 1073741823u - half)
        {
            return _Newsize;
        }
        geometric = half + oldCapacity;
        if (geometric >= _Newsize)
        {
            return geometric;
        }
        return _Newsize;
    }

    internal static unsafe std.aaz* AllocatrenlaVioAuditActionSlots(std.abh* allocator, uint _Count)
    {
        uint byteCount;
        void* block;
        byteCount = _Count << 2;
        if (1073741823u < _Count)
        {
            byteCount = uint.MaxValue;
        }
        if (byteCount >= 4096u)
        {
            block = dlm(byteCount);
        }
        else if (byteCount != 0)
        {
            block = @new(byteCount);
        }
        else
        {
            block = null;
        }
        return (std.aaz*)block;
    }

    /// <summary>
    /// When the holder is non-zero, runs jvy on the COverlineValues object and calls delete with
    /// 200. This is the per-slot step used by ClearOverlineList and DestroyOverlineRange.
    /// </summary>
    internal static unsafe void DeleteOverlineValues(std.aby* holder)
    {
        COverlineValues* values;
        int address;
        address = *(int*)holder;
        if (address != 0)
        {
            values = (COverlineValues*)address;
            jvy(values);
            delete(values, 200u);
        }
    }

    /// <summary>
    /// Appends to the data source list: fip when a free slot exists, otherwise fko with the current
    /// end position.
    /// </summary>
    internal static unsafe std.acf* AddDataSource(std.aah* list, std.acf* value)
    {
        uint last;
        int hasCapacity;
        last = *(uint*)((nint)list + 4);
        hasCapacity = (*(int*)((nint)list + 8) != (int)last) ? 1 : 0;
        if (hasCapacity != 0)
        {
            return fip(list, value);
        }
        return fko(list, (int)last, value);
    }

    /// <summary>
    /// Appends to the multi-currency conversion list: fis when a free slot exists, otherwise fkp
    /// with the end position.
    /// </summary>
    internal static unsafe std.abe* AddMultiCurrencyConversion(std.aai* list, std.abe* value)
    {
        uint last;
        int hasCapacity;
        last = *(uint*)((nint)list + 4);
        hasCapacity = (*(int*)((nint)list + 8) != (int)last) ? 1 : 0;
        if (hasCapacity != 0)
        {
            return fis(list, value);
        }
        return fkp(list, (int)last, value);
    }

    /// <summary>
    /// Appends to the address book company list: fiw when a free slot exists, otherwise fku with
    /// the end position.
    /// </summary>
    internal static unsafe std.aak* AddAddressBookCompany(std.aaj* list, std.aak* value)
    {
        uint last;
        int hasCapacity;
        last = *(uint*)((nint)list + 4);
        hasCapacity = (*(int*)((nint)list + 8) != (int)last) ? 1 : 0;
        if (hasCapacity != 0)
        {
            return fiw(list, value);
        }
        return fku(list, (int)last, value);
    }

    /// <summary>
    /// Appends to the location list: fiz when a free slot exists, otherwise fkv with the end
    /// position.
    /// </summary>
    internal static unsafe std.aan* AddLocation(std.aam* list, std.aan* value)
    {
        uint last;
        int hasCapacity;
        last = *(uint*)((nint)list + 4);
        hasCapacity = (*(int*)((nint)list + 8) != (int)last) ? 1 : 0;
        if (hasCapacity != 0)
        {
            return fiz(list, value);
        }
        return fkv(list, (int)last, value);
    }

    /// <summary>
    /// Appends to the bid group list: fjd when a free slot exists, otherwise fkw with the end
    /// position.
    /// </summary>
    internal static unsafe std.ace* AddBidGroup(std.aao* list, std.ace* value)
    {
        uint last;
        int hasCapacity;
        last = *(uint*)((nint)list + 4);
        hasCapacity = (*(int*)((nint)list + 8) != (int)last) ? 1 : 0;
        if (hasCapacity != 0)
        {
            return fjd(list, value);
        }
        return fkw(list, (int)last, value);
    }

    /// <summary>
    /// Appends to the bid group selection list: fjh when a free slot exists, otherwise flb with the
    /// end position.
    /// </summary>
    internal static unsafe std.acd* AddBidGroupSelection(std.aap* list, std.acd* value)
    {
        uint last;
        int hasCapacity;
        last = *(uint*)((nint)list + 4);
        hasCapacity = (*(int*)((nint)list + 8) != (int)last) ? 1 : 0;
        if (hasCapacity != 0)
        {
            return fjh(list, value);
        }
        return flb(list, (int)last, value);
    }

    /// <summary>
    /// Appends to the alternate list: fjk when a free slot exists, otherwise flc with the end
    /// position.
    /// </summary>
    internal static unsafe std.acc* AddAlternate(std.aaq* list, std.acc* value)
    {
        uint last;
        int hasCapacity;
        last = *(uint*)((nint)list + 4);
        hasCapacity = (*(int*)((nint)list + 8) != (int)last) ? 1 : 0;
        if (hasCapacity != 0)
        {
            return fjk(list, value);
        }
        return flc(list, (int)last, value);
    }

    /// <summary>
    /// Appends to the alternate status list: fjn when a free slot exists, otherwise fld with the
    /// end position.
    /// </summary>
    internal static unsafe std.acb* AddAlternateStatus(std.aar* list, std.acb* value)
    {
        uint last;
        int hasCapacity;
        last = *(uint*)((nint)list + 4);
        hasCapacity = (*(int*)((nint)list + 8) != (int)last) ? 1 : 0;
        if (hasCapacity != 0)
        {
            return fjn(list, value);
        }
        return fld(list, (int)last, value);
    }

    /// <summary>
    /// Appends to the self-perform list: fjq when a free slot exists, otherwise fle with the end
    /// position.
    /// </summary>
    internal static unsafe std.aat* AddSelfPerform(std.aas* list, std.aat* value)
    {
        uint last;
        int hasCapacity;
        last = *(uint*)((nint)list + 4);
        hasCapacity = (*(int*)((nint)list + 8) != (int)last) ? 1 : 0;
        if (hasCapacity != 0)
        {
            return fjq(list, value);
        }
        return fle(list, (int)last, value);
    }

    /// <summary>
    /// Appends to the subcontractor bid list: fju when a free slot exists, otherwise flf with the
    /// end position.
    /// </summary>
    internal static unsafe std.aav* AddSubcontractorBid(std.aau* list, std.aav* value)
    {
        uint last;
        int hasCapacity;
        last = *(uint*)((nint)list + 4);
        hasCapacity = (*(int*)((nint)list + 8) != (int)last) ? 1 : 0;
        if (hasCapacity != 0)
        {
            return fju(list, value);
        }
        return flf(list, (int)last, value);
    }

    /// <summary>
    /// Appends to the spreadsheet item order list: fjz when a free slot exists, otherwise flj with
    /// the end position.
    /// </summary>
    internal static unsafe std.aca* AddSpreadsheetItemOrder(std.aaw* list, std.aca* value)
    {
        uint last;
        int hasCapacity;
        last = *(uint*)((nint)list + 4);
        hasCapacity = (*(int*)((nint)list + 8) != (int)last) ? 1 : 0;
        if (hasCapacity != 0)
        {
            return fjz(list, value);
        }
        return flj(list, (int)last, value);
    }

    /// <summary>
    /// When the holder is non-zero, runs jwb on the CSpreadsheetItemOrderValues object and calls
    /// delete with 36. Zero is a no-op.
    /// </summary>
    internal static unsafe void DeleteSpreadsheetItemOrderValues(std.aca* holder)
    {
        CSpreadsheetItemOrderValues* values;
        int address;
        address = *(int*)holder;
        if (address != 0)
        {
            values = (CSpreadsheetItemOrderValues*)address;
            jwb(values);
            delete(values, 36u);
        }
    }

    /// <summary>
    /// When the holder is non-zero, runs jvq on the CAlternateStatusValues object and calls delete
    /// with 44. Zero is a no-op.
    /// </summary>
    internal static unsafe void DeleteAlternateStatusValues(std.acb* holder)
    {
        CAlternateStatusValues* values;
        int address;
        address = *(int*)holder;
        if (address != 0)
        {
            values = (CAlternateStatusValues*)address;
            jvq(values);
            delete(values, 44u);
        }
    }

    /// <summary>
    /// When the holder is non-zero, runs jvr on the CAlternateValues object and calls delete with
    /// 56. Zero is a no-op.
    /// </summary>
    internal static unsafe void DeleteAlternateValues(std.acc* holder)
    {
        CAlternateValues* values;
        int address;
        address = *(int*)holder;
        if (address != 0)
        {
            values = (CAlternateValues*)address;
            jvr(values);
            delete(values, 56u);
        }
    }

    /// <summary>
    /// When the holder is non-zero, runs jvs on the CBidGroupSelectionValues object and calls
    /// delete with 64. Zero is a no-op.
    /// </summary>
    internal static unsafe void DeleteBidGroupSelectionValues(std.acd* holder)
    {
        CBidGroupSelectionValues* values;
        int address;
        address = *(int*)holder;
        if (address != 0)
        {
            values = (CBidGroupSelectionValues*)address;
            jvs(values);
            delete(values, 64u);
        }
    }

    /// <summary>
    /// When the holder is non-zero, runs jvt on the CBidGroupValues object and calls delete with
    /// 32. Zero is a no-op.
    /// </summary>
    internal static unsafe void DeleteBidGroupValues(std.ace* holder)
    {
        CBidGroupValues* values;
        int address;
        address = *(int*)holder;
        if (address != 0)
        {
            values = (CBidGroupValues*)address;
            jvt(values);
            delete(values, 32u);
        }
    }

    /// <summary>
    /// When the holder is non-zero, runs jvx on the CMultiCurrencyConversionValues object and calls
    /// delete with 64, matching the Reset variant's teardown.
    /// </summary>
    internal static unsafe void DeleteMultiCurrencyConversionValues(std.abe* holder)
    {
        CMultiCurrencyConversionValues* values;
        int address;
        address = *(int*)holder;
        if (address != 0)
        {
            values = (CMultiCurrencyConversionValues*)address;
            jvx(values);
            delete(values, 64u);
        }
    }

    /// <summary>
    /// When the holder is non-zero, runs jvv on the CDataSourceValues object and calls delete with
    /// 56. Zero is a no-op.
    /// </summary>
    internal static unsafe void DeleteDataSourceValues(std.acf* holder)
    {
        CDataSourceValues* values;
        int address;
        address = *(int*)holder;
        if (address != 0)
        {
            values = (CDataSourceValues*)address;
            jvv(values);
            delete(values, 56u);
        }
    }

    /// <summary>
    /// Same 1.5× growth rule for the overline list. For example, capacity 2 gives half 1, so a
    /// request for 3 returns 3 and a request for 4 returns 4.
    /// </summary>
    internal static unsafe uint CalculateOverlineGrowth(std.aag* list, uint _Newsize)
    {
        uint oldCapacity;
        uint geometric;
        uint half;
        oldCapacity = (uint)(*(int*)((nint)list + 8) - *(int*)list >> 2);
        half = oldCapacity >> 1;
        if (oldCapacity > 1073741823u - half)
        {
            return _Newsize;
        }
        geometric = half + oldCapacity;
        if (geometric >= _Newsize)
        {
            return geometric;
        }
        return _Newsize;
    }

    internal static unsafe std.aby* AllocateOverlineSlots(std.abz* allocator, uint _Count)
    {
        uint byteCount;
        void* block;
        byteCount = _Count << 2;
        if (1073741823u < _Count)
        {
            byteCount = uint.MaxValue;
        }
        if (byteCount >= 4096u)
        {
            block = dlm(byteCount);
        }
        else if (byteCount != 0)
        {
            block = @new(byteCount);
        }
        else
        {
            block = null;
        }
        return (std.aby*)block;
    }

    /// <summary>
    /// Ordering predicate for multi-currency conversion holders. Each holder's address plus 12 is
    /// passed to jty, and the two results are compared with jus. It returns true only when jus is
    /// negative, so equal keys compare as not-less in either direction. Both holders must be
    /// non-zero, since their addresses are dereferenced without a check. The bool is marshalled as
    /// a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MultiCurrencyConversionLess(s.v.__l2.zu* comparer, std.abe* Value1, std.abe* Value2)
    {
        char* secondName;
        secondName = jty(*(int*)Value2 + 12);
        return (byte)((jus(jty(*(int*)Value1 + 12), secondName) < 0) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Same strict less-than as MultiCurrencyConversionLess, but it reads the key at offset 8 of
    /// each bid group object. Equal keys return false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BidGroupLess(s.u.__l2.zw* comparer, std.ace* Value1, std.ace* Value2)
    {
        char* secondName;
        secondName = jty(*(int*)Value2 + 8);
        return (byte)((jus(jty(*(int*)Value1 + 8), secondName) < 0) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Walks the buffer's first two words (start and end of used) and tears down each action holder
    /// in between. Neither the buffer's words nor its slot storage are changed or released here.
    /// </summary>
    internal static unsafe void DestroyTakeoffAuditActionElements(std.acq* buffer)
    {
        std.aaz* current;
        std.aaz* last;
        last = (std.aaz*)(*(int*)((nint)buffer + 4));
        current = (std.aaz*)(*(int*)buffer);
        if (current != last)
        {
            do
            {
                DeletrenlaVioAuditActionValues(current);
                current = (std.aaz*)((nint)current + 4);
            }
            while (current != last);
        }
    }

    /// <summary>
    /// Same walk over a buffer of dimension holders, tearing each down with
    /// DeletrenlaVioAuditDimensionValues.
    /// </summary>
    internal static unsafe void DestroyTakeoffAuditDimensionElements(std.acr* buffer)
    {
        std.abb* current;
        std.abb* last;
        last = (std.abb*)(*(int*)((nint)buffer + 4));
        current = (std.abb*)(*(int*)buffer);
        if (current != last)
        {
            do
            {
                DeletrenlaVioAuditDimensionValues(current);
                current = (std.abb*)((nint)current + 4);
            }
            while (current != last);
        }
    }

    /// <summary>
    /// Same walk over a buffer of item holders, tearing each down with
    /// DeletrenlaVioAuditItemValues.
    /// </summary>
    internal static unsafe void DestroyTakeoffAuditItemElements(std.acs* buffer)
    {
        std.abd* current;
        std.abd* last;
        last = (std.abd*)(*(int*)((nint)buffer + 4));
        current = (std.abd*)(*(int*)buffer);
        if (current != last)
        {
            do
            {
                DeletrenlaVioAuditItemValues(current);
                current = (std.abd*)((nint)current + 4);
            }
            while (current != last);
        }
    }

    /// <summary>
    /// Same 1.5× growth rule for the spreadsheet item order list, falling back to _Newsize when
    /// that is larger or growth would exceed 1073741823 slots.
    /// </summary>
    internal static unsafe uint CalculateSpreadsheetItemOrderGrowth(std.aaw* list, uint _Newsize)
    {
        uint oldCapacity;
        uint geometric;
        uint half;
        oldCapacity = (uint)(*(int*)((nint)list + 8) - *(int*)list >> 2);
        half = oldCapacity >> 1;
        if (oldCapacity > 1073741823u - half)
        {
            return _Newsize;
        }
        geometric = half + oldCapacity;
        if (geometric >= _Newsize)
        {
            return geometric;
        }
        return _Newsize;
    }

    internal static unsafe std.aca* AllocateSpreadsheetItemOrderSlots(std.abn* allocator, uint _Count)
    {
        uint byteCount;
        void* block;
        byteCount = _Count << 2;
        if (1073741823u < _Count)
        {
            byteCount = uint.MaxValue;
        }
        if (byteCount >= 4096u)
        {
            block = dlm(byteCount);
        }
        else if (byteCount != 0)
        {
            block = @new(byteCount);
        }
        else
        {
            block = null;
        }
        return (std.aca*)block;
    }
}
