/*
 * Gates a set of paired write calls on the type of the connection's entity database. Each method
 * reads that type and continues only when all of its bits fall inside a fixed mask. Then it calls
 * its own helper twice on the same transaction, first with a Delete operation and then with an
 * Insert operation. Methods named Flag4 use mask 4, so only type values 0 and 4 pass, while Flag6
 * methods use mask 6 and accept 0, 2, 4 and 6. No state is held between calls. The connection,
 * transaction and both unmanaged pointers pass through unchanged, so the caller must keep the
 * pointed-to memory valid until the method returns.
 */
using System.Data.SqlClient;
using DorriVia;
using DorriVia.Data;

internal partial class Module1
{
    /// <summary>
    /// Runs bjrm with Delete and then Insert only when the connection's entity DB type is 0 or 4.
    /// Any other value returns without any call, so the transaction and the pointed-to data are
    /// left as they were.
    /// </summary>
    internal static unsafe void ApplyFlag4Writes01(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        // The type is looked up once, so both passes below share a single decision. An exception
        // thrown by the lookup leaves this method before any helper call.
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        // Subset test: the AND keeps only bit 4, so equality holds only when the value has no
        // other bits. Type 4 gives 4 & 4 = 4, which is equal, so it runs. Type 5 gives 5 & 4 = 4,
        // not 5, so it is skipped. Type 0 gives 0, which is equal, so a zero type also passes.
        if (((int)entityDBType & 4) == (int)entityDBType)
        {
            // The Delete pass comes first, and the Insert pass on the next line only starts after
            // it returns. If this call throws, the Insert pass never runs. This method neither
            // commits nor rolls back the transaction.
            bjrm(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            // The same context pointer is passed as in the Delete pass, so any change made through
            // it during that pass is seen here.
            bjrm(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Same mask-4 gate as ApplyFlag4Writes01, but it forwards to bjrn. Types 0 and 4 run both
    /// passes, and every other value returns at once.
    /// </summary>
    internal static unsafe void ApplyFlag4Writes02(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        // The enum is cast to int so the mask works on the raw value. A negative value such as -1
        // fails, because -1 & 4 = 4, which is not -1.
        if (((int)entityDBType & 4) == (int)entityDBType)
        {
            bjrn(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjrn(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-4 gate for bjro. It returns nothing, so a caller cannot tell from the result whether
    /// the two passes ran.
    /// </summary>
    internal static unsafe void ApplyFlag4Writes03(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 4) == (int)entityDBType)
        {
            bjro(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjro(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Uses the wider mask 6, so types 0, 2, 4 and 6 run bjrp with Delete then Insert, and every
    /// other value makes no call.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes01(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        // Mask 6 admits bits 2 and 4, alone or together. Type 6 gives 6 & 6 = 6 and runs, and type
        // 2 gives 2 and runs. Type 3 gives 3 & 6 = 2, not 3, so it is skipped, and type 8 gives 0,
        // not 8, so it is skipped too.
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            // Swapping this call with the Insert call below would change the order in which bjrp
            // receives the two operations.
            bjrp(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjrp(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjrq. This method never dereferences context or valueOperations itself and
    /// only hands them on.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes02(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjrq(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjrq(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjrr. Every type that passes a mask-4 gate (0 or 4) also passes here,
    /// because 4 is a subset of 6.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes03(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        // Type 1 is rejected here (1 & 6 = 0, not 1), as in every Flag6 method, because bit 1 lies
        // outside the mask.
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjrr(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjrr(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-4 gate for bjrs. Type 2 passes the Flag6 gates but fails here, because 2 &amp; 4 = 0,
    /// which is not 2.
    /// </summary>
    internal static unsafe void ApplyFlag4Writes04(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 4) == (int)entityDBType)
        {
            bjrs(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjrs(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjrt, calling Delete and then Insert with the arguments unchanged.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes04(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        // Type 7 fails: 7 & 6 = 6, which is not 7.
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjrt(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjrt(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-4 gate for bjru. Type 6 fails it, because 6 &amp; 4 = 4, not 6, even though 6 passes
    /// every Flag6 gate.
    /// </summary>
    internal static unsafe void ApplyFlag4Writes05(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 4) == (int)entityDBType)
        {
            bjru(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjru(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjrv. It accepts 0, 2, 4 or 6 and otherwise returns without a call.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes05(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjrv(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjrv(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjrw. The explicit return below only ends the void method and carries no
    /// value.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes06(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjrw(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjrw(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-4 gate for bjrx. Types 0 and 4 run both passes, and any other type is silently ignored,
    /// with no exception or log.
    /// </summary>
    internal static unsafe void ApplyFlag4Writes06(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 4) == (int)entityDBType)
        {
            bjrx(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjrx(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjry. The Insert pass always follows the Delete pass when the gate passes;
    /// neither pass runs without the other unless the first one throws.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes07(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjry(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjry(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-4 gate for bjrz. Type 12 fails, because 12 &amp; 4 = 4, not 12.
    /// </summary>
    internal static unsafe void ApplyFlag4Writes07(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 4) == (int)entityDBType)
        {
            bjrz(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjrz(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-4 gate for bjsa. The same transaction object goes to both passes, so both run inside
    /// whatever scope the caller opened.
    /// </summary>
    internal static unsafe void ApplyFlag4Writes08(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 4) == (int)entityDBType)
        {
            bjsa(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjsa(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjsb, calling Delete then Insert for types 0, 2, 4 or 6.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes08(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        // Type 10 fails: 10 & 6 = 2, not 10.
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjsb(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjsb(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-4 gate for bjsc. It accepts only 0 or 4.
    /// </summary>
    internal static unsafe void ApplyFlag4Writes09(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 4) == (int)entityDBType)
        {
            bjsc(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjsc(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjsd. Both passes receive the same valueOperations pointer.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes09(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjsd(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjsd(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-4 gate for bjse, running the Delete and Insert passes in that order.
    /// </summary>
    internal static unsafe void ApplyFlag4Writes10(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 4) == (int)entityDBType)
        {
            bjse(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjse(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjsf. The type is read again on each call rather than stored, so repeated
    /// calls follow the connection's current answer.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes10(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjsf(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjsf(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjsg, with accepted types 0, 2, 4 and 6.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes11(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjsg(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjsg(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-4 gate for bjsh, with accepted types 0 and 4.
    /// </summary>
    internal static unsafe void ApplyFlag4Writes11(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 4) == (int)entityDBType)
        {
            bjsh(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjsh(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-4 gate for bjsi. A zero type passes, because 0 &amp; 4 = 0, so types with no bits set
    /// also get both passes.
    /// </summary>
    internal static unsafe void ApplyFlag4Writes12(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 4) == (int)entityDBType)
        {
            bjsi(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjsi(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjsj. A zero type passes here as well, since 0 &amp; 6 = 0.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes12(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjsj(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjsj(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjsk, calling Delete then Insert.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes13(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjsk(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjsk(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjsl. Type 14 fails, because 14 &amp; 6 = 6, not 14.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes14(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjsl(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjsl(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjsm, with accepted types 0, 2, 4 and 6.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes15(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjsm(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjsm(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjsn. Values outside the gate return without reaching the helper.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes16(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjsn(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjsn(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjso, forwarding both pointers unchanged to each pass.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes17(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjso(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjso(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjsp, calling Delete then Insert.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes18(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjsp(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjsp(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjsq. Type 16 fails, because 16 &amp; 6 = 0, not 16.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes19(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjsq(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjsq(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjsr, with accepted types 0, 2, 4 and 6.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes20(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjsr(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjsr(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjss, running the Delete pass before the Insert pass.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes21(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjss(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjss(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjst, which returns at once for any type outside the mask.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes22(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjst(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjst(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-4 gate for bjsu. Type 2 is rejected here, while the Flag6 gates accept it.
    /// </summary>
    internal static unsafe void ApplyFlag4Writes13(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 4) == (int)entityDBType)
        {
            bjsu(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjsu(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjsv, calling Delete then Insert.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes23(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjsv(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjsv(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjsw, with accepted types 0, 2, 4 and 6.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes24(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjsw(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjsw(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-4 gate for bjsx, with accepted types 0 and 4.
    /// </summary>
    internal static unsafe void ApplyFlag4Writes14(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 4) == (int)entityDBType)
        {
            bjsx(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjsx(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjsy. The same connectionInfo used for the lookup goes on to both passes.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes25(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjsy(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjsy(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjsz, running the Delete pass before the Insert pass.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes26(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjsz(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjsz(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjta, calling Delete then Insert.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes27(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjta(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjta(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-4 gate for bjtb. Type 6 is rejected here, because 6 &amp; 4 = 4.
    /// </summary>
    internal static unsafe void ApplyFlag4Writes15(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 4) == (int)entityDBType)
        {
            bjtb(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjtb(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-4 gate for bjtc, with accepted types 0 and 4.
    /// </summary>
    internal static unsafe void ApplyFlag4Writes16(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 4) == (int)entityDBType)
        {
            bjtc(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjtc(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjtd, calling Delete then Insert.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes28(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjtd(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjtd(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-6 gate for bjte, with accepted types 0, 2, 4 and 6.
    /// </summary>
    internal static unsafe void ApplyFlag6Writes29(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            bjte(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjte(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }

    /// <summary>
    /// Mask-4 gate for bjtf, running the Delete pass and then the Insert pass when the type is 0 or
    /// 4.
    /// </summary>
    internal static unsafe void ApplyFlag4Writes17(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 4) == (int)entityDBType)
        {
            bjtf(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            bjtf(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
        return;
    }
}
