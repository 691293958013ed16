/*
 * Decides, from the database type reported for a connection, whether an operation applies, and for
 * several write paths runs a delete pass and then an update pass over value changes when it does.
 * Every check reads the type fresh through Entity.GetEntityDBType and treats it as a bit set: the
 * type passes when it holds no bit outside the allowed mask. The boolean helpers take the mask
 * from the caller. Each write method hard-codes a mask of 4 or 6 and forwards the same connection,
 * transaction and two native pointers to its own WriteValueOperations routine. No state is kept
 * between calls, so the only ordering rule is inside each write method: Delete runs before Update.
 */
using System.Data.SqlClient;
using DorriVia;
using DorriVia.Data;
using DorriVia.DataMessages;

internal partial class Module1
{
    /// <summary>
    /// Returns true when the connection's type is a subset of supportedTypes, that is, when every
    /// bit it sets is also set in the mask. Example: type 4 against mask 6 gives 4 &amp; 6 = 4,
    /// which equals 4, so the result is true; type 2 against mask 4 gives 0, not 2, so the result
    /// is false.
    /// </summary>
    internal static bool IsEntityDbTypeSupported(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        // The type is fetched on each call rather than stored, and this method keeps no copy of it
        // between calls.
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        // A type of zero always passes, since 0 & mask is 0 for any mask. A type with several bits
        // passes only when the mask covers all of them: type 6 against mask 4 yields 4, not 6, and
        // returns false. An empty mask rejects every non-zero type.
        return (entityDBType & supportedTypes) == entityDBType;
    }

    /// <summary>
    /// Same subset test as IsEntityDbTypeSupported. A caller can pass a combined mask such as 2 | 4
    /// = 6 so that types 0, 2, 4 and 6 all pass.
    /// </summary>
    internal static bool IsEntityDbTypeSupported2(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        // Equality is tested against entityDBType, not against supportedTypes. Testing (type &
        // mask) == mask instead would ask the reverse question, whether the type covers the whole
        // mask.
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported3(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        // Example with a combined type: type 5 against mask 6 gives 5 & 6 = 4, which differs from
        // 5, so the check fails because bit 1 lies outside the mask.
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported4(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported5(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported6(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported7(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        // Example with a wider mask: type 3 against mask 7 gives 3 & 7 = 3, so the result is true.
        // Any type whose bits all lie within the low three bits passes that mask.
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported8(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported9(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported10(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported11(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported12(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported13(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        // Passing the connection's own type as the mask always returns true, since x & x equals x.
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported14(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported15(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported16(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported17(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported18(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported19(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        // The result depends only on the two bit patterns. The connection is used solely to obtain
        // the type, and supportedTypes is only read.
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported20(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported21(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported22(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported23(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported24(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported25(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        // The comparison works on the raw underlying values, so any bit set in the type, whether
        // named in EntityDBTypes or not, must also be set in the mask.
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported26(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported27(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported28(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported29(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported30(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported31(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        // Example with mask 1: only types 0 and 1 pass, because type 2 gives 2 & 1 = 0, which is
        // not 2.
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported32(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported33(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported34(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported35(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported36(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported37(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        // Anything GetEntityDBType throws is not caught here and reaches the caller, so no default
        // answer is returned on failure.
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported38(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported39(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported40(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported41(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported42(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported43(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        // Example: type 8 against mask 8 | 4 = 12 gives 8 & 12 = 8, so the result is true. Type 12
        // against mask 8 gives 8, not 12, so the result is false.
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported44(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported45(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported46(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported47(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported48(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported49(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        // Widening the mask can only turn false results into true ones, because adding bits to the
        // mask never clears a bit of the type from type & mask.
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported50(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported51(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported52(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported53(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported54(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        return (entityDBType & supportedTypes) == entityDBType;
    }

    internal static bool IsEntityDbTypeSupported55(ConnectionInfo connectionInfo, EntityDBTypes supportedTypes)
    {
        EntityDBTypes entityDBType = Entity.GetEntityDBType(connectionInfo);
        // The body matches IsEntityDbTypeSupported, so this helper applies the same subset rule to
        // the same inputs.
        return (entityDBType & supportedTypes) == entityDBType;
    }

    /// <summary>
    /// Runs the delete pass and then the update pass through WriteValueOperations, but only when
    /// the connection's type has no bit outside 4, which as integers means a type of 0 or 4. Any
    /// other type, such as 2 or 6, makes the method return without writing.
    /// </summary>
    internal static unsafe void WriteValueChangesForFlag4(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = Entity.GetEntityDBType(connectionInfo);
        // The enum is cast to int and tested against a literal mask, which is the same subset rule
        // as IsEntityDbTypeSupported with supportedTypes fixed at 4. Example: type 4 gives 4 & 4 =
        // 4, so it writes; type 6 gives 4, not 6, so it skips.
        if (((int)entityDBType & 4) == (int)entityDBType)
        {
            // Both passes receive the same transaction and pointers, and nothing in this method
            // commits or rolls back. Deletes are issued first, then updates.
            WriteValueOperations(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            // The pointers are passed on unchanged and are not checked for null here. The caller
            // must keep context and valueOperations pointing at live memory until both passes have
            // returned.
            WriteValueOperations(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }

    /// <summary>
    /// Same pattern with mask 6: types 0, 2, 4 and 6 lead to writes through WriteValueOperations2,
    /// while types such as 1, 3 or 8 skip both passes.
    /// </summary>
    internal static unsafe void WriteValueChangesForFlag6(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = Entity.GetEntityDBType(connectionInfo);
        // Example: type 2 gives 2 & 6 = 2, so it writes; type 3 gives 2, not 3, so it returns with
        // nothing written.
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            WriteValueOperations2(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            // The update pass starts only after the delete pass returns, and it receives the same
            // context and valueOperations pointers.
            WriteValueOperations2(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }

    /// <summary>
    /// Mask 4 again, routed to WriteValueOperations3. Types 0 and 4 write, and any other type
    /// returns at once.
    /// </summary>
    internal static unsafe void WriteValueChangesForFlag4B(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 4) == (int)entityDBType)
        {
            WriteValueOperations3(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            // Update follows Delete with no try block between them, so if the delete pass throws,
            // the update pass never starts and the exception reaches the caller.
            WriteValueOperations3(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }

    /// <summary>
    /// Mask 4, routed to WriteValueOperations4, with the same Delete-then-Update order and the same
    /// gate: only types 0 and 4 reach the writes.
    /// </summary>
    internal static unsafe void WriteValueChangesForFlag4C(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = Entity.GetEntityDBType(connectionInfo);
        // Example: type 1 gives 1 & 4 = 0, which is not 1, so neither pass runs.
        if (((int)entityDBType & 4) == (int)entityDBType)
        {
            WriteValueOperations4(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            WriteValueOperations4(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }

    /// <summary>
    /// Mask 6, routed to WriteValueOperations5. Types 0, 2, 4 and 6 write, and a type carrying bit
    /// 1 or any bit above 4 does not.
    /// </summary>
    internal static unsafe void WriteValueChangesForFlag6B(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = Entity.GetEntityDBType(connectionInfo);
        // Example: type 6 gives 6 & 6 = 6, so both passes run; type 7 gives 6, not 7, so neither
        // runs.
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            WriteValueOperations5(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            WriteValueOperations5(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }

    /// <summary>
    /// Mask 4, routed to WriteValueOperations6, with the same gate and the same Delete-then-Update
    /// order as the other mask-4 writers.
    /// </summary>
    internal static unsafe void WriteValueChangesForFlag4D(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = Entity.GetEntityDBType(connectionInfo);
        if (((int)entityDBType & 4) == (int)entityDBType)
        {
            WriteValueOperations6(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            // As in the other writers, the update pass reuses the transaction and pointers handed
            // to the delete pass, so they must stay valid across both calls.
            WriteValueOperations6(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }

    /// <summary>
    /// Mask 6, routed to WriteValueOperations7. The type is read again on this call, and no result
    /// from an earlier check is reused.
    /// </summary>
    internal static unsafe void WriteValueChangesForFlag6C(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        EntityDBTypes entityDBType;
        entityDBType = Entity.GetEntityDBType(connectionInfo);
        // A type of zero passes here as in every gate in this class, since 0 & 6 = 0, so both
        // passes run for it.
        if (((int)entityDBType & 6) == (int)entityDBType)
        {
            WriteValueOperations7(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Delete, valueOperations);
            // Update is the last step and the method returns nothing, so a caller cannot tell from
            // the return whether the gate let the writes run.
            WriteValueOperations7(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
        }
    }
}
