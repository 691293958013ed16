/*
 * Gates save calls on a connection's entity database type, and provides small pointer helpers for
 * native value records. Each SaveEntityMask method asks DorriVia.Data.Entity.GetEntityDBType for
 * the connection's type and tests it against a fixed set of EntityDBTypes flags. Only when the
 * test passes does it hand the same connection, transaction, write context and value operations to
 * one helper, first with Insert and then with Update. The remaining methods either return their
 * pointer argument unchanged, write into the first bytes a slot points to, or read a slot's first
 * field as a pointer of another type. Chaining a ReadSlot method with the matching
 * Read...ValuesPointer method goes from a record to a values structure in two reads.
 */
using System.Data.SqlClient;

internal partial class Module1
{
    /// <summary>
    /// Calls bjtg with Insert and then Update, but only when the connection's type passes the
    /// Fixed-only mask test. Otherwise it returns without touching the transaction. Nothing is
    /// returned, so a caller cannot tell a skipped save from a completed one.
    /// </summary>
    internal unsafe static void SaveEntityMask4A(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        // The type is looked up again on every call and is not cached here, so each SaveEntityMask
        // call makes its own GetEntityDBType call.
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        // This is a subset test: it passes when every bit set in the type is also set in the mask.
        // For a type of Fixed, Fixed & Fixed equals Fixed, so the test passes. A type carrying any
        // bit the mask lacks fails, because the AND drops that bit and the result no longer equals
        // the type. A zero type always passes, since 0 & mask is 0.
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Fixed)) == entityDBType)
        {
            // Insert runs before Update, and both run inside the caller's transaction. No commit
            // or rollback happens here, so that stays with the caller. If the Insert call throws,
            // the exception leaves this method and the Update call never runs.
            bjtg(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            // Same helper and same pointers; only the operation changes. No method in this file
            // passes Delete.
            bjtg(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }

    /// <summary>
    /// Same shape as SaveEntityMask4A with the Fixed-only mask, but the work goes to bjth.
    /// </summary>
    internal unsafe static void SaveEntityMask4B(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        // Passes for Fixed or zero. Any type with a bit outside Fixed, such as Fixed combined with
        // another flag that has its own bit, skips both calls.
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Fixed)) == entityDBType)
        {
            bjth(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjth(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }

    /// <summary>
    /// Calls bjti for Insert and then Update. This mask admits two flags, so it accepts more types
    /// than the Fixed-only methods.
    /// </summary>
    internal unsafe static void SaveEntityMask6A(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        // With mask Fixed|Standard, a type of Standard gives Standard & (Fixed|Standard) =
        // Standard, so the test passes. A type of Fixed|Standard passes as well. Only bits outside
        // both flags cause the calls to be skipped.
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Fixed | DorriVia.Data.EntityDBTypes.Standard)) == entityDBType)
        {
            bjti(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjti(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }

    /// <summary>
    /// Fixed-only gate in front of bjtj's Insert and Update calls; the pattern is otherwise
    /// identical to SaveEntityMask4A.
    /// </summary>
    internal unsafe static void SaveEntityMask4C(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Fixed)) == entityDBType)
        {
            bjtj(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjtj(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }

    /// <summary>
    /// Same two-flag mask as SaveEntityMask6A, so a Standard or Fixed connection reaches bjtk.
    /// </summary>
    internal unsafe static void SaveEntityMask6B(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        // As in SaveEntityMask6A, the type passes when its bits fall within Fixed and Standard
        // combined.
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Fixed | DorriVia.Data.EntityDBTypes.Standard)) == entityDBType)
        {
            bjtk(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjtk(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }

    /// <summary>
    /// Fixed-only gate for bjtl, with Insert sent before Update in the caller's transaction.
    /// </summary>
    internal unsafe static void SaveEntityMask4D(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Fixed)) == entityDBType)
        {
            bjtl(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjtl(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }

    /// <summary>
    /// Fixed-only gate for bjtm. Any exception from the Insert call prevents the Update call.
    /// </summary>
    internal unsafe static void SaveEntityMask4E(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Fixed)) == entityDBType)
        {
            bjtm(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjtm(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }
    /// <summary>
    /// Fixed-only gate for bjtn; the same subset test and Insert-then-Update order as above.
    /// </summary>
    internal unsafe static void SaveEntityMask4F(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Fixed)) == entityDBType)
        {
            bjtn(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjtn(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }
    /// <summary>
    /// Calls bjto with Insert and then Update, but only for types whose bits lie within Standard.
    /// </summary>
    internal unsafe static void SaveEntityMask2A(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        // For a type of Standard, Standard & Standard equals Standard, so the test passes. A type
        // of Fixed fails, provided Fixed has a bit that Standard lacks, because the AND then
        // differs from the type.
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Standard)) == entityDBType)
        {
            bjto(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjto(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }

    /// <summary>
    /// Custom-only gate in front of bjtp's Insert and Update calls.
    /// </summary>
    internal unsafe static void SaveEntityMask8A(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        // Only a type of Custom or zero passes here. Standard or Fixed, if they carry bits outside
        // Custom, are turned away and nothing is written.
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Custom)) == entityDBType)
        {
            bjtp(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjtp(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }
    /// <summary>
    /// Custom-only gate for bjtq. Both calls share the same context and value-operation pointers,
    /// so whatever the first call leaves in them is visible to the second.
    /// </summary>
    internal unsafe static void SaveEntityMask8B(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Custom)) == entityDBType)
        {
            bjtq(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjtq(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }
    /// <summary>
    /// Custom-only gate for bjtr, with Insert before Update.
    /// </summary>
    internal unsafe static void SaveEntityMask8C(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Custom)) == entityDBType)
        {
            bjtr(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjtr(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }
    /// <summary>
    /// Custom-only gate for bjts; the subset test is the same as in SaveEntityMask8A.
    /// </summary>
    internal unsafe static void SaveEntityMask8D(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Custom)) == entityDBType)
        {
            bjts(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjts(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }
    /// <summary>
    /// Custom-only gate for bjtt, with Insert before Update in the caller's transaction.
    /// </summary>
    internal unsafe static void SaveEntityMask8E(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Custom)) == entityDBType)
        {
            bjtt(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjtt(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }
    /// <summary>
    /// Custom-only gate for bjtu. If the Insert call throws, the Update call is skipped.
    /// </summary>
    internal unsafe static void SaveEntityMask8F(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Custom)) == entityDBType)
        {
            bjtu(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjtu(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }
    /// <summary>
    /// Custom-only gate for bjtv; the pattern is otherwise identical to the other Custom methods.
    /// </summary>
    internal unsafe static void SaveEntityMask8G(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Custom)) == entityDBType)
        {
            bjtv(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjtv(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }
    /// <summary>
    /// Custom-only gate for bjtw, the last of the Custom-masked methods here.
    /// </summary>
    internal unsafe static void SaveEntityMask8H(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Custom)) == entityDBType)
        {
            bjtw(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjtw(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }
    /// <summary>
    /// Standard-only gate for bjtx, with Insert sent before Update.
    /// </summary>
    internal unsafe static void SaveEntityMask2B(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Standard)) == entityDBType)
        {
            bjtx(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjtx(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }
    /// <summary>
    /// Standard-only gate for bjty; the same subset test as SaveEntityMask2A.
    /// </summary>
    internal unsafe static void SaveEntityMask2C(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Standard)) == entityDBType)
        {
            bjty(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjty(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }
    /// <summary>
    /// Standard-only gate for bjtz. A zero type also passes and reaches both calls.
    /// </summary>
    internal unsafe static void SaveEntityMask2D(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Standard)) == entityDBType)
        {
            bjtz(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjtz(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }
    /// <summary>
    /// Standard-only gate for bjua, with Insert before Update in the caller's transaction.
    /// </summary>
    internal unsafe static void SaveEntityMask2E(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Standard)) == entityDBType)
        {
            bjua(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjua(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }
    /// <summary>
    /// Standard-only gate for bjub. Both calls share the same pointers and transaction.
    /// </summary>
    internal unsafe static void SaveEntityMask2F(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Standard)) == entityDBType)
        {
            bjub(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjub(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }
    /// <summary>
    /// Standard-only gate for bjuc; an exception from the Insert call skips the Update call.
    /// </summary>
    internal unsafe static void SaveEntityMask2G(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Standard)) == entityDBType)
        {
            bjuc(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjuc(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }
    /// <summary>
    /// Standard-only gate for bjud, with Insert before Update.
    /// </summary>
    internal unsafe static void SaveEntityMask2H(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Standard)) == entityDBType)
        {
            bjud(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjud(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }
    /// <summary>
    /// Standard-only gate for bjue; the pattern matches SaveEntityMask2A.
    /// </summary>
    internal unsafe static void SaveEntityMask2I(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Standard)) == entityDBType)
        {
            bjue(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjue(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }
    /// <summary>
    /// Standard-only gate for bjuf, the last SaveEntityMask method here.
    /// </summary>
    internal unsafe static void SaveEntityMask2J(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((entityDBType & (DorriVia.Data.EntityDBTypes.Standard)) == entityDBType)
        {
            bjuf(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
            bjuf(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }

    /// <summary>
    /// Returns the same pointer it receives. Nothing is copied, and a null argument comes back as
    /// null.
    /// </summary>
    internal unsafe static CDataSourceInfo* PassThroughDataSourceInfo(CDataSourceInfo* value)
    {
        return value;
    }

    /// <summary>
    /// Identity helper for CValueOperations pointers; the caller still owns whatever the pointer
    /// addresses.
    /// </summary>
    internal unsafe static CValueOperations* PassThroughValueOperations(CValueOperations* value)
    {
        return value;
    }

    /// <summary>
    /// Writes eight zero bytes at the start of slot and returns the same pointer, so the call can
    /// be used inline wherever the cleared slot is needed. The write is always a long, whatever the
    /// pointer size, so slot must be non-null and address at least eight writable bytes.
    /// </summary>
    internal unsafe static NativeInterop.NarrowBlock31* ZeroOutPointerSlot(NativeInterop.NarrowBlock31* slot)
    {
        *(long*)slot = 0L;
        return slot;
    }

    /// <summary>
    /// Puts the exception's address into slot's first pointer-sized field, the same offset that
    /// ZeroOutPointerSlot clears, and returns slot. Only the address is stored, so the exception
    /// must stay valid for as long as anything reads the slot.
    /// </summary>
    internal unsafe static NativeInterop.NarrowBlock31* StoreExceptionInSlot(NativeInterop.NarrowBlock31* slot, CException* exception)
    {
        *(CException**)slot = exception;
        return slot;
    }

    /// <summary>
    /// Identity helper. ReadSlot57 returns this pointer type, so its result can pass straight
    /// through here.
    /// </summary>
    internal unsafe static NativeInterop.PointerSlot002* PassThroughPointerSlot002(NativeInterop.PointerSlot002* slot)
    {
        return slot;
    }

    /// <summary>
    /// Reads the pointer held in slot's first field and returns it as a WideBlock56 pointer, which
    /// ReadXmlStorageValuesPointer accepts. Neither slot nor the value read is checked for null.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock56* ReadSlot01(NativeInterop.NativeRecord029* slot)
    {
        return *(NativeInterop.WideBlock56**)slot;
    }

    /// <summary>
    /// First read on the way to CWbsValueValues; the WideBlock55 result is what
    /// ReadWbsValueValuesPointer takes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock55* ReadSlot02(NativeInterop.NativeRecord028* slot)
    {
        return *(NativeInterop.WideBlock55**)slot;
    }

    /// <summary>
    /// Yields the WideBlock54 pointer that ReadWbsDefinitionValuesPointer reads a second time.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock54* ReadSlot03(NativeInterop.NativeRecord027* slot)
    {
        return *(NativeInterop.WideBlock54**)slot;
    }

    /// <summary>
    /// Yields the WideBlock53 pointer that ReadVariableValuesPointer reads from.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock53* ReadSlot04(NativeInterop.NativeRecord026* slot)
    {
        return *(NativeInterop.WideBlock53**)slot;
    }

    /// <summary>
    /// Yields the WideBlock52 pointer that ReadUserFieldNamesValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock52* ReadSlot05(NativeInterop.NativeRecord025* slot)
    {
        return *(NativeInterop.WideBlock52**)slot;
    }

    /// <summary>
    /// Yields the WideBlock51 pointer that ReadUnitValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock51* ReadSlot06(NativeInterop.NativeRecord024* slot)
    {
        return *(NativeInterop.WideBlock51**)slot;
    }

    /// <summary>
    /// Yields the WideBlock50 pointer that ReadUnitConversionValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock50* ReadSlot07(NativeInterop.NativeRecord023* slot)
    {
        return *(NativeInterop.WideBlock50**)slot;
    }

    /// <summary>
    /// Reads slot's first field as a WideBlock49 pointer; slot must be non-null.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock49* ReadSlot08(NativeInterop.NativeRecord022* slot)
    {
        return *(NativeInterop.WideBlock49**)slot;
    }

    /// <summary>
    /// Yields the WideBlock47 pointer that ReadTotalsValuesPointer consumes. The number in a
    /// ReadSlot name does not follow its record or block number, so pick a reader by its parameter
    /// and return types.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock47* ReadSlot09(NativeInterop.NativeRecord020* slot)
    {
        return *(NativeInterop.WideBlock47**)slot;
    }

    /// <summary>
    /// Reads slot's first field as a WideBlock46 pointer.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock46* ReadSlot10(NativeInterop.NativeRecord019* slot)
    {
        return *(NativeInterop.WideBlock46**)slot;
    }

    /// <summary>
    /// Yields the WideBlock45 pointer that ReadTotalsPageTemplateDetailValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock45* ReadSlot11(NativeInterop.NativeRecord018* slot)
    {
        return *(NativeInterop.WideBlock45**)slot;
    }

    /// <summary>
    /// Reads slot's first field as a WideBlock44 pointer.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock44* ReadSlot12(NativeInterop.NativeRecord017* slot)
    {
        return *(NativeInterop.WideBlock44**)slot;
    }

    /// <summary>
    /// Yields the WideBlock43 pointer that ReadTakeoffAuditItemValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock43* ReadSlot13(NativeInterop.NativeRecord016* slot)
    {
        return *(NativeInterop.WideBlock43**)slot;
    }

    /// <summary>
    /// Yields the WideBlock42 pointer that ReadTakeoffAuditDimensionValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock42* ReadSlot14(NativeInterop.NativeRecord015* slot)
    {
        return *(NativeInterop.WideBlock42**)slot;
    }

    /// <summary>
    /// Reads slot's first field as a WideBlock41 pointer.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock41* ReadSlot15(NativeInterop.NativeRecord014* slot)
    {
        return *(NativeInterop.WideBlock41**)slot;
    }

    /// <summary>
    /// Reads slot's first field as a WideBlock40 pointer.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock40* ReadSlot16(NativeInterop.NativeRecord013* slot)
    {
        return *(NativeInterop.WideBlock40**)slot;
    }

    /// <summary>
    /// Reads slot's first field as a WideBlock39 pointer.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock39* ReadSlot17(NativeInterop.NativeRecord012* slot)
    {
        return *(NativeInterop.WideBlock39**)slot;
    }

    /// <summary>
    /// Takes NativeRecord010 and not NativeRecord011, even though it sits before ReadSlot19. Its
    /// WideBlock37 result feeds ReadStandardDBItemSequenceValuesPointer.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock37* ReadSlot18(NativeInterop.NativeRecord010* slot)
    {
        return *(NativeInterop.WideBlock37**)slot;
    }

    /// <summary>
    /// Takes NativeRecord011 and yields the WideBlock38 pointer that
    /// ReadStandardDBItemValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock38* ReadSlot19(NativeInterop.NativeRecord011* slot)
    {
        return *(NativeInterop.WideBlock38**)slot;
    }

    /// <summary>
    /// Reads slot's first field as a WideBlock36 pointer.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock36* ReadSlot20(NativeInterop.NativeRecord009* slot)
    {
        return *(NativeInterop.WideBlock36**)slot;
    }

    /// <summary>
    /// Takes NativeRecord007 and yields the WideBlock34 pointer that
    /// ReadSpreadsheetLayoutDetailValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock34* ReadSlot21(NativeInterop.NativeRecord007* slot)
    {
        return *(NativeInterop.WideBlock34**)slot;
    }

    /// <summary>
    /// Takes NativeRecord008 and reads its first field as a WideBlock35 pointer.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock35* ReadSlot22(NativeInterop.NativeRecord008* slot)
    {
        return *(NativeInterop.WideBlock35**)slot;
    }

    /// <summary>
    /// Yields the WideBlock33 pointer that ReadSpreadsheetItemOrderValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock33* ReadSlot23(NativeInterop.NativeRecord006* slot)
    {
        return *(NativeInterop.WideBlock33**)slot;
    }

    /// <summary>
    /// Yields the WideBlock32 pointer that ReadSpreadsheetFilterValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock32* ReadSlot24(NativeInterop.NativeRecord005* slot)
    {
        return *(NativeInterop.WideBlock32**)slot;
    }

    /// <summary>
    /// Yields the WideBlock31 pointer that ReadSelfPerformValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock31* ReadSlot25(NativeInterop.NativeRecord004* slot)
    {
        return *(NativeInterop.WideBlock31**)slot;
    }

    /// <summary>
    /// Takes NativeRecord002 and yields the WideBlock29 pointer that
    /// ReadReportLayoutDetailValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock29* ReadSlot26(NativeInterop.NativeRecord002* slot)
    {
        return *(NativeInterop.WideBlock29**)slot;
    }

    /// <summary>
    /// Takes NativeRecord003 and reads its first field as a WideBlock30 pointer.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock30* ReadSlot27(NativeInterop.NativeRecord003* slot)
    {
        return *(NativeInterop.WideBlock30**)slot;
    }

    /// <summary>
    /// Reads the first field of NativeRecord001 as a WideBlock28 pointer.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock28* ReadSlot28(NativeInterop.NativeRecord001* slot)
    {
        return *(NativeInterop.WideBlock28**)slot;
    }

    /// <summary>
    /// Yields the WideBlock27 pointer that ReadRateTableDetailValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock27* ReadSlot29(NativeInterop.NativeRecord69* slot)
    {
        return *(NativeInterop.WideBlock27**)slot;
    }

    /// <summary>
    /// Yields the WideBlock26 pointer that ReadRateTableColumnHeadingValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock26* ReadSlot30(NativeInterop.NativeRecord68* slot)
    {
        return *(NativeInterop.WideBlock26**)slot;
    }

    /// <summary>
    /// Yields the WideBlock25 pointer that ReadProjectInfoValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock25* ReadSlot31(NativeInterop.NativeRecord67* slot)
    {
        return *(NativeInterop.WideBlock25**)slot;
    }

    /// <summary>
    /// Yields the WideBlock24 pointer that ReadPhaseValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock24* ReadSlot32(NativeInterop.NativeRecord66* slot)
    {
        return *(NativeInterop.WideBlock24**)slot;
    }

    /// <summary>
    /// Yields the WideBlock22 pointer that ReadOverlineValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock22* ReadSlot33(NativeInterop.NativeRecord64* slot)
    {
        return *(NativeInterop.WideBlock22**)slot;
    }

    /// <summary>
    /// Yields the WideBlock21 pointer that ReadNamedNoteValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock21* ReadSlot34(NativeInterop.NativeRecord63* slot)
    {
        return *(NativeInterop.WideBlock21**)slot;
    }

    /// <summary>
    /// Yields the WideBlock20 pointer that ReadMultiCurrencyConversionValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock20* ReadSlot35(NativeInterop.NativeRecord62* slot)
    {
        return *(NativeInterop.WideBlock20**)slot;
    }

    /// <summary>
    /// Takes NativeRecord60 and yields the WideBlock18 pointer that
    /// ReadModelVariableValueValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock18* ReadSlot36(NativeInterop.NativeRecord60* slot)
    {
        return *(NativeInterop.WideBlock18**)slot;
    }

    /// <summary>
    /// Takes NativeRecord61 and yields the WideBlock19 pointer that ReadModelVariableValuesPointer
    /// consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock19* ReadSlot37(NativeInterop.NativeRecord61* slot)
    {
        return *(NativeInterop.WideBlock19**)slot;
    }

    /// <summary>
    /// Reads slot's first field as a WideBlock17 pointer.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock17* ReadSlot38(NativeInterop.NativeRecord59* slot)
    {
        return *(NativeInterop.WideBlock17**)slot;
    }

    /// <summary>
    /// Reads slot's first field as a WideBlock16 pointer.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock16* ReadSlot39(NativeInterop.NativeRecord58* slot)
    {
        return *(NativeInterop.WideBlock16**)slot;
    }

    /// <summary>
    /// Reads slot's first field as a WideBlock15 pointer.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock15* ReadSlot40(NativeInterop.NativeRecord57* slot)
    {
        return *(NativeInterop.WideBlock15**)slot;
    }

    /// <summary>
    /// Yields the WideBlock14 pointer that ReadModelListItemValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock14* ReadSlot41(NativeInterop.NativeRecord56* slot)
    {
        return *(NativeInterop.WideBlock14**)slot;
    }

    /// <summary>
    /// Reads slot's first field as a WideBlock13 pointer.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock13* ReadSlot42(NativeInterop.NativeRecord55* slot)
    {
        return *(NativeInterop.WideBlock13**)slot;
    }

    /// <summary>
    /// Reads slot's first field as a WideBlock12 pointer.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock12* ReadSlot43(NativeInterop.NativeRecord54* slot)
    {
        return *(NativeInterop.WideBlock12**)slot;
    }

    /// <summary>
    /// Yields the WideBlock11 pointer that ReadModelFormulaValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock11* ReadSlot44(NativeInterop.NativeRecord53* slot)
    {
        return *(NativeInterop.WideBlock11**)slot;
    }

    /// <summary>
    /// Takes NativeRecord51 and yields the WideBlock09 pointer that
    /// ReadModelFieldValueValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock09* ReadSlot45(NativeInterop.NativeRecord51* slot)
    {
        return *(NativeInterop.WideBlock09**)slot;
    }

    /// <summary>
    /// Takes NativeRecord52 and yields the WideBlock10 pointer that ReadModelFieldValuesPointer
    /// consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock10* ReadSlot46(NativeInterop.NativeRecord52* slot)
    {
        return *(NativeInterop.WideBlock10**)slot;
    }

    /// <summary>
    /// Yields the WideBlock07 pointer that ReadMaterialClassValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock07* ReadSlot47(NativeInterop.NativeRecord49* slot)
    {
        return *(NativeInterop.WideBlock07**)slot;
    }

    /// <summary>
    /// Yields the WideBlock06 pointer that ReadLocationValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock06* ReadSlot48(NativeInterop.NativeRecord48* slot)
    {
        return *(NativeInterop.WideBlock06**)slot;
    }

    /// <summary>
    /// Reads the first field of NativeRecord47 as a WideBlock04 pointer.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock04* ReadSlot49(NativeInterop.NativeRecord47* slot)
    {
        return *(NativeInterop.WideBlock04**)slot;
    }

    /// <summary>
    /// Yields the WideBlock03 pointer that ReadItemTableDetailValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock03* ReadSlot50(NativeInterop.NativeRecord46* slot)
    {
        return *(NativeInterop.WideBlock03**)slot;
    }

    /// <summary>
    /// Yields the WideBlock02 pointer that ReadItemCellFormatValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock02* ReadSlot51(NativeInterop.NativeRecord45* slot)
    {
        return *(NativeInterop.WideBlock02**)slot;
    }

    /// <summary>
    /// Yields the WideBlock01 pointer that ReadItemAttachmentValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.WideBlock01* ReadSlot52(NativeInterop.NativeRecord44* slot)
    {
        return *(NativeInterop.WideBlock01**)slot;
    }

    /// <summary>
    /// Yields the AnpHandle pointer that ReadImageDataValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.AnpHandle* ReadSlot53(NativeInterop.NativeRecord43* slot)
    {
        return *(NativeInterop.AnpHandle**)slot;
    }

    /// <summary>
    /// Yields the AnrHandle pointer that ReadGeneralSettingsValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.AnrHandle* ReadSlot54(NativeInterop.NativeRecord42* slot)
    {
        return *(NativeInterop.AnrHandle**)slot;
    }

    /// <summary>
    /// Yields the AntHandle pointer that ReadFormulaValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.AntHandle* ReadSlot55(NativeInterop.NativeRecord41* slot)
    {
        return *(NativeInterop.AntHandle**)slot;
    }

    /// <summary>
    /// Yields the AnvHandle pointer that ReadFormulaTableValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.AnvHandle* ReadSlot56(NativeInterop.NativeRecord40* slot)
    {
        return *(NativeInterop.AnvHandle**)slot;
    }

    /// <summary>
    /// Yields a PointerSlot002 pointer, the type that PassThroughPointerSlot002 accepts.
    /// </summary>
    internal unsafe static NativeInterop.PointerSlot002* ReadSlot57(NativeInterop.NativeRecord39* slot)
    {
        return *(NativeInterop.PointerSlot002**)slot;
    }

    /// <summary>
    /// Yields the AnyHandle pointer that ReadDefaultSpreadsheetLayoutValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.AnyHandle* ReadSlot58(NativeInterop.NativeRecord38* slot)
    {
        return *(NativeInterop.AnyHandle**)slot;
    }

    /// <summary>
    /// Reads slot's first field as a PkHandle pointer.
    /// </summary>
    internal unsafe static NativeInterop.PkHandle* ReadSlot59(NativeInterop.NativeRecord37* slot)
    {
        return *(NativeInterop.PkHandle**)slot;
    }

    /// <summary>
    /// Reads slot's first field as a PointerSlot120 pointer.
    /// </summary>
    internal unsafe static NativeInterop.PointerSlot120* ReadSlot60(NativeInterop.NativeRecord36* slot)
    {
        return *(NativeInterop.PointerSlot120**)slot;
    }

    /// <summary>
    /// Reads slot's first field as a PointerSlot122 pointer.
    /// </summary>
    internal unsafe static NativeInterop.PointerSlot122* ReadSlot61(NativeInterop.NativeRecord35* slot)
    {
        return *(NativeInterop.PointerSlot122**)slot;
    }

    /// <summary>
    /// Yields the AodHandle pointer that ReadCrewDetailValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.AodHandle* ReadSlot62(NativeInterop.NativeRecord34* slot)
    {
        return *(NativeInterop.AodHandle**)slot;
    }

    /// <summary>
    /// Yields the AofHandle pointer that ReadCrewCalcValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.AofHandle* ReadSlot63(NativeInterop.NativeRecord33* slot)
    {
        return *(NativeInterop.AofHandle**)slot;
    }

    /// <summary>
    /// Yields the AohHandle pointer that ReadCoverPageValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.AohHandle* ReadSlot64(NativeInterop.NativeRecord32* slot)
    {
        return *(NativeInterop.AohHandle**)slot;
    }

    /// <summary>
    /// Yields the AojHandle pointer that ReadConstructValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.AojHandle* ReadSlot65(NativeInterop.NativeRecord31* slot)
    {
        return *(NativeInterop.AojHandle**)slot;
    }

    /// <summary>
    /// Takes NativeRecord29 and reads its first field as a PointerSlot132 pointer.
    /// </summary>
    internal unsafe static NativeInterop.PointerSlot132* ReadSlot66(NativeInterop.NativeRecord29* slot)
    {
        return *(NativeInterop.PointerSlot132**)slot;
    }

    /// <summary>
    /// Yields the AomHandle pointer that ReadCityCostIndexDetailValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.AomHandle* ReadSlot67(NativeInterop.NativeRecord28* slot)
    {
        return *(NativeInterop.AomHandle**)slot;
    }

    /// <summary>
    /// Yields the AooHandle pointer that ReadBuildInfoValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.AooHandle* ReadSlot68(NativeInterop.NativeRecord27* slot)
    {
        return *(NativeInterop.AooHandle**)slot;
    }

    /// <summary>
    /// Takes NativeRecord25 and not NativeRecord26; its AoqHandle result feeds
    /// ReadBidGroupSelectionValuesPointer.
    /// </summary>
    internal unsafe static NativeInterop.AoqHandle* ReadSlot69(NativeInterop.NativeRecord25* slot)
    {
        return *(NativeInterop.AoqHandle**)slot;
    }

    /// <summary>
    /// Takes NativeRecord26 and reads its first field as a PointerSlot140 pointer.
    /// </summary>
    internal unsafe static NativeInterop.PointerSlot140* ReadSlot70(NativeInterop.NativeRecord26* slot)
    {
        return *(NativeInterop.PointerSlot140**)slot;
    }

    /// <summary>
    /// Reads slot's first field as a PointerSlot142 pointer.
    /// </summary>
    internal unsafe static NativeInterop.PointerSlot142* ReadSlot71(NativeInterop.NativeRecord24* slot)
    {
        return *(NativeInterop.PointerSlot142**)slot;
    }

    /// <summary>
    /// Reads slot's first field as a PointerSlot144 pointer.
    /// </summary>
    internal unsafe static NativeInterop.PointerSlot144* ReadSlot72(NativeInterop.NativeRecord23* slot)
    {
        return *(NativeInterop.PointerSlot144**)slot;
    }

    /// <summary>
    /// Yields the AovHandle pointer that ReadAssemblyAttachmentValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.AovHandle* ReadSlot73(NativeInterop.NativeRecord22* slot)
    {
        return *(NativeInterop.AovHandle**)slot;
    }

    /// <summary>
    /// Takes NativeRecord20 and reads its first field as a PointerSlot148 pointer.
    /// </summary>
    internal unsafe static NativeInterop.PointerSlot148* ReadSlot74(NativeInterop.NativeRecord20* slot)
    {
        return *(NativeInterop.PointerSlot148**)slot;
    }

    /// <summary>
    /// Takes NativeRecord21 and reads its first field as a PointerSlot150 pointer.
    /// </summary>
    internal unsafe static NativeInterop.PointerSlot150* ReadSlot75(NativeInterop.NativeRecord21* slot)
    {
        return *(NativeInterop.PointerSlot150**)slot;
    }

    /// <summary>
    /// Yields the AozHandle pointer that ReadAddressBookCompanyValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.AozHandle* ReadSlot76(NativeInterop.NativeRecord19* slot)
    {
        return *(NativeInterop.AozHandle**)slot;
    }

    /// <summary>
    /// Reads slot's first field as a PmHandle pointer.
    /// </summary>
    internal unsafe static NativeInterop.PmHandle* ReadSlot77(NativeInterop.NativeRecord18* slot)
    {
        return *(NativeInterop.PmHandle**)slot;
    }

    /// <summary>
    /// Yields the ApcHandle pointer that ReadAddonBondValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.ApcHandle* ReadSlot78(NativeInterop.NativeRecord17* slot)
    {
        return *(NativeInterop.ApcHandle**)slot;
    }

    /// <summary>
    /// Yields the ApjHandle pointer that ReadAddonBasisValuesPointer consumes.
    /// </summary>
    internal unsafe static NativeInterop.ApjHandle* ReadSlot79(NativeInterop.NativeRecord16* slot)
    {
        return *(NativeInterop.ApjHandle**)slot;
    }

    /// <summary>
    /// The tag argument is never read; only its type selects this overload. The method clears the
    /// first eight bytes of slot, like ZeroOutPointerSlot, and returns the same pointer.
    /// </summary>
    internal unsafe static NativeInterop.LongRecord22* ZeroInitFromNullTag(NativeInterop.LongRecord22* slot, NativeInterop._Zero_then_variadic_args_t tag)
    {
        *(long*)slot = 0L;
        return slot;
    }

    /// <summary>
    /// Second read after ReadSlot34: it treats the WideBlock21's first field as a CNamedNoteValues
    /// pointer. A null stored there comes back as null.
    /// </summary>
    internal unsafe static CNamedNoteValues* ReadNamedNoteValuesPointer(NativeInterop.WideBlock21* slot)
    {
        return *(CNamedNoteValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot06; it returns the CUnitValues pointer held at offset zero.
    /// </summary>
    internal unsafe static CUnitValues* ReadUnitValuesPointer(NativeInterop.WideBlock51* slot)
    {
        return *(CUnitValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot35, producing a CMultiCurrencyConversionValues pointer.
    /// </summary>
    internal unsafe static CMultiCurrencyConversionValues* ReadMultiCurrencyConversionValuesPointer(NativeInterop.WideBlock20* slot)
    {
        return *(CMultiCurrencyConversionValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot48, producing a CLocationValues pointer.
    /// </summary>
    internal unsafe static CLocationValues* ReadLocationValuesPointer(NativeInterop.WideBlock06* slot)
    {
        return *(CLocationValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot53, producing a CImageDataValues pointer.
    /// </summary>
    internal unsafe static CImageDataValues* ReadImageDataValuesPointer(NativeInterop.AnpHandle* slot)
    {
        return *(CImageDataValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot76, producing a CAddressBookCompanyValues pointer.
    /// </summary>
    internal unsafe static CAddressBookCompanyValues* ReadAddressBookCompanyValuesPointer(NativeInterop.AozHandle* slot)
    {
        return *(CAddressBookCompanyValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot79, producing a CAddonBasisValues pointer.
    /// </summary>
    internal unsafe static CAddonBasisValues* ReadAddonBasisValuesPointer(NativeInterop.ApjHandle* slot)
    {
        return *(CAddonBasisValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot05, producing a CUserFieldNamesValues pointer.
    /// </summary>
    internal unsafe static CUserFieldNamesValues* ReadUserFieldNamesValuesPointer(NativeInterop.WideBlock52* slot)
    {
        return *(CUserFieldNamesValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot09, producing a CTotalsValues pointer.
    /// </summary>
    internal unsafe static CTotalsValues* ReadTotalsValuesPointer(NativeInterop.WideBlock47* slot)
    {
        return *(CTotalsValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot23, producing a CSpreadsheetItemOrderValues pointer.
    /// </summary>
    internal unsafe static CSpreadsheetItemOrderValues* ReadSpreadsheetItemOrderValuesPointer(NativeInterop.WideBlock33* slot)
    {
        return *(CSpreadsheetItemOrderValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot31, producing a CProjectInfoValues pointer.
    /// </summary>
    internal unsafe static CProjectInfoValues* ReadProjectInfoValuesPointer(NativeInterop.WideBlock25* slot)
    {
        return *(CProjectInfoValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot54, producing a CGeneralSettingsValues pointer.
    /// </summary>
    internal unsafe static CGeneralSettingsValues* ReadGeneralSettingsValuesPointer(NativeInterop.AnrHandle* slot)
    {
        return *(CGeneralSettingsValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot64, producing a CCoverPageValues pointer.
    /// </summary>
    internal unsafe static CCoverPageValues* ReadCoverPageValuesPointer(NativeInterop.AohHandle* slot)
    {
        return *(CCoverPageValues**)slot;
    }

    /// <summary>
    /// Completes the path NativeRecord029 to WideBlock56 (ReadSlot01) to CXmlStorageValues. The two
    /// reads happen at separate times, so the result reflects the slot's contents when this call
    /// runs.
    /// </summary>
    internal unsafe static CXmlStorageValues* ReadXmlStorageValuesPointer(NativeInterop.WideBlock56* slot)
    {
        return *(CXmlStorageValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot68, producing a CBuildInfoValues pointer.
    /// </summary>
    internal unsafe static CBuildInfoValues* ReadBuildInfoValuesPointer(NativeInterop.AooHandle* slot)
    {
        return *(CBuildInfoValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot02, producing a CWbsValueValues pointer.
    /// </summary>
    internal unsafe static CWbsValueValues* ReadWbsValueValuesPointer(NativeInterop.WideBlock55* slot)
    {
        return *(CWbsValueValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot03, producing a CWbsDefinitionValues pointer.
    /// </summary>
    internal unsafe static CWbsDefinitionValues* ReadWbsDefinitionValuesPointer(NativeInterop.WideBlock54* slot)
    {
        return *(CWbsDefinitionValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot32, producing a CPhaseValues pointer.
    /// </summary>
    internal unsafe static CPhaseValues* ReadPhaseValuesPointer(NativeInterop.WideBlock24* slot)
    {
        return *(CPhaseValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot47, producing a CMaterialClassValues pointer.
    /// </summary>
    internal unsafe static CMaterialClassValues* ReadMaterialClassValuesPointer(NativeInterop.WideBlock07* slot)
    {
        return *(CMaterialClassValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot62, producing a CCrewDetailValues pointer.
    /// </summary>
    internal unsafe static CCrewDetailValues* ReadCrewDetailValuesPointer(NativeInterop.AodHandle* slot)
    {
        return *(CCrewDetailValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot67, producing a CCityCostIndexDetailValues pointer.
    /// </summary>
    internal unsafe static CCityCostIndexDetailValues* ReadCityCostIndexDetailValuesPointer(NativeInterop.AomHandle* slot)
    {
        return *(CCityCostIndexDetailValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot78, producing a CAddonBondValues pointer.
    /// </summary>
    internal unsafe static CAddonBondValues* ReadAddonBondValuesPointer(NativeInterop.ApcHandle* slot)
    {
        return *(CAddonBondValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot63, producing a CCrewCalcValues pointer.
    /// </summary>
    internal unsafe static CCrewCalcValues* ReadCrewCalcValuesPointer(NativeInterop.AofHandle* slot)
    {
        return *(CCrewCalcValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot14, producing a CTakeoffAuditDimensionValues pointer.
    /// </summary>
    internal unsafe static CTakeoffAuditDimensionValues* ReadTakeoffAuditDimensionValuesPointer(NativeInterop.WideBlock42* slot)
    {
        return *(CTakeoffAuditDimensionValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot29, producing a CRateTableDetailValues pointer.
    /// </summary>
    internal unsafe static CRateTableDetailValues* ReadRateTableDetailValuesPointer(NativeInterop.WideBlock27* slot)
    {
        return *(CRateTableDetailValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot30, producing a CRateTableColumnHeadingValues pointer.
    /// </summary>
    internal unsafe static CRateTableColumnHeadingValues* ReadRateTableColumnHeadingValuesPointer(NativeInterop.WideBlock26* slot)
    {
        return *(CRateTableColumnHeadingValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot33, producing a COverlineValues pointer.
    /// </summary>
    internal unsafe static COverlineValues* ReadOverlineValuesPointer(NativeInterop.WideBlock22* slot)
    {
        return *(COverlineValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot44, producing a CModelFormulaValues pointer.
    /// </summary>
    internal unsafe static CModelFormulaValues* ReadModelFormulaValuesPointer(NativeInterop.WideBlock11* slot)
    {
        return *(CModelFormulaValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot46, producing a CModelFieldValues pointer.
    /// </summary>
    internal unsafe static CModelFieldValues* ReadModelFieldValuesPointer(NativeInterop.WideBlock10* slot)
    {
        return *(CModelFieldValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot69, producing a CBidGroupSelectionValues pointer.
    /// </summary>
    internal unsafe static CBidGroupSelectionValues* ReadBidGroupSelectionValuesPointer(NativeInterop.AoqHandle* slot)
    {
        return *(CBidGroupSelectionValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot73, producing a CAssemblyAttachmentValues pointer.
    /// </summary>
    internal unsafe static CAssemblyAttachmentValues* ReadAssemblyAttachmentValuesPointer(NativeInterop.AovHandle* slot)
    {
        return *(CAssemblyAttachmentValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot52, producing a CItemAttachmentValues pointer.
    /// </summary>
    internal unsafe static CItemAttachmentValues* ReadItemAttachmentValuesPointer(NativeInterop.WideBlock01* slot)
    {
        return *(CItemAttachmentValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot51, producing a CItemCellFormatValues pointer.
    /// </summary>
    internal unsafe static CItemCellFormatValues* ReadItemCellFormatValuesPointer(NativeInterop.WideBlock02* slot)
    {
        return *(CItemCellFormatValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot13, producing a CTakeoffAuditItemValues pointer.
    /// </summary>
    internal unsafe static CTakeoffAuditItemValues* ReadTakeoffAuditItemValuesPointer(NativeInterop.WideBlock43* slot)
    {
        return *(CTakeoffAuditItemValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot25, producing a CSelfPerformValues pointer.
    /// </summary>
    internal unsafe static CSelfPerformValues* ReadSelfPerformValuesPointer(NativeInterop.WideBlock31* slot)
    {
        return *(CSelfPerformValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot37, producing a CModelVariableValues pointer.
    /// </summary>
    internal unsafe static CModelVariableValues* ReadModelVariableValuesPointer(NativeInterop.WideBlock19* slot)
    {
        return *(CModelVariableValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot41, producing a CModelListItemValues pointer.
    /// </summary>
    internal unsafe static CModelListItemValues* ReadModelListItemValuesPointer(NativeInterop.WideBlock14* slot)
    {
        return *(CModelListItemValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot45, producing a CModelFieldValueValues pointer.
    /// </summary>
    internal unsafe static CModelFieldValueValues* ReadModelFieldValueValuesPointer(NativeInterop.WideBlock09* slot)
    {
        return *(CModelFieldValueValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot36, producing a CModelVariableValueValues pointer.
    /// </summary>
    internal unsafe static CModelVariableValueValues* ReadModelVariableValueValuesPointer(NativeInterop.WideBlock18* slot)
    {
        return *(CModelVariableValueValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot65, producing a CConstructValues pointer.
    /// </summary>
    internal unsafe static CConstructValues* ReadConstructValuesPointer(NativeInterop.AojHandle* slot)
    {
        return *(CConstructValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot07, producing a CUnitConversionValues pointer.
    /// </summary>
    internal unsafe static CUnitConversionValues* ReadUnitConversionValuesPointer(NativeInterop.WideBlock50* slot)
    {
        return *(CUnitConversionValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot21, producing a CSpreadsheetLayoutDetailValues pointer.
    /// </summary>
    internal unsafe static CSpreadsheetLayoutDetailValues* ReadSpreadsheetLayoutDetailValuesPointer(NativeInterop.WideBlock34* slot)
    {
        return *(CSpreadsheetLayoutDetailValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot24, producing a CSpreadsheetFilterValues pointer.
    /// </summary>
    internal unsafe static CSpreadsheetFilterValues* ReadSpreadsheetFilterValuesPointer(NativeInterop.WideBlock32* slot)
    {
        return *(CSpreadsheetFilterValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot26, producing a CReportLayoutDetailValues pointer.
    /// </summary>
    internal unsafe static CReportLayoutDetailValues* ReadReportLayoutDetailValuesPointer(NativeInterop.WideBlock29* slot)
    {
        return *(CReportLayoutDetailValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot58, producing a CDefaultSpreadsheetLayoutValues pointer.
    /// </summary>
    internal unsafe static CDefaultSpreadsheetLayoutValues* ReadDefaultSpreadsheetLayoutValuesPointer(NativeInterop.AnyHandle* slot)
    {
        return *(CDefaultSpreadsheetLayoutValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot18, producing a CStandardDBItemSequenceValues pointer.
    /// </summary>
    internal unsafe static CStandardDBItemSequenceValues* ReadStandardDBItemSequenceValuesPointer(NativeInterop.WideBlock37* slot)
    {
        return *(CStandardDBItemSequenceValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot56, producing a CFormulaTableValues pointer.
    /// </summary>
    internal unsafe static CFormulaTableValues* ReadFormulaTableValuesPointer(NativeInterop.AnvHandle* slot)
    {
        return *(CFormulaTableValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot55, producing a CFormulaValues pointer.
    /// </summary>
    internal unsafe static CFormulaValues* ReadFormulaValuesPointer(NativeInterop.AntHandle* slot)
    {
        return *(CFormulaValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot04, producing a CVariableValues pointer.
    /// </summary>
    internal unsafe static CVariableValues* ReadVariableValuesPointer(NativeInterop.WideBlock53* slot)
    {
        return *(CVariableValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot11, producing a CTotalsPageTemplateDetailValues pointer.
    /// </summary>
    internal unsafe static CTotalsPageTemplateDetailValues* ReadTotalsPageTemplateDetailValuesPointer(NativeInterop.WideBlock45* slot)
    {
        return *(CTotalsPageTemplateDetailValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot19, producing a CStandardDBItemValues pointer.
    /// </summary>
    internal unsafe static CStandardDBItemValues* ReadStandardDBItemValuesPointer(NativeInterop.WideBlock38* slot)
    {
        return *(CStandardDBItemValues**)slot;
    }

    /// <summary>
    /// Second read after ReadSlot50, producing a CItemTableDetailValues pointer. As with every
    /// reader here, slot must be non-null, and the value stored there is returned unchecked.
    /// </summary>
    internal unsafe static CItemTableDetailValues* ReadItemTableDetailValuesPointer(NativeInterop.WideBlock03* slot)
    {
        return *(CItemTableDetailValues**)slot;
    }
}
