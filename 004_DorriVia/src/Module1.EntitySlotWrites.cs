/*
 * Runs per-entity routines for one connection inside the caller's SqlTransaction, with one method
 * per entity or group. Each method first reads the connection's entity database type and returns
 * at once if that type has any bit outside the method's mask of 6, 4, 2 or 8, so each method
 * applies only to some database types. Five methods take a CValueWriteContext pointer and call
 * their own routine twice, first with InsertUpdateDeleteOperation.Insert and then with Update. The
 * other methods locate an std.ek at a fixed byte offset inside the CValueOperations block and read
 * the int at byte 8 of it as a count. At five or more they pass the entity name and that pointer
 * to hvi, at one to four they call a routine specific to that entity, and at zero they do nothing.
 */
using System.Data.SqlClient;

internal partial class Module1
{
    /// <summary>
    /// Calls inc for database types that pass mask 6, giving it the same connection, transaction,
    /// context and valueOperations both times.
    /// </summary>
    internal static unsafe void hyn(
      DorriVia.ConnectionInfo connectionInfo,
      SqlTransaction transaction,
      CValueWriteContext* context,
      CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        // A masked value is at most 6, so the byte cast cannot change it, and the test only asks
        // whether the type has a bit outside 6. Types 0, 2, 4 and 6 continue, while 8 (8 & 6 = 0)
        // and 3 (3 & 6 = 2) return before any call.
        if ((byte) ((int) entityDbType & 6) != (int) entityDbType)
            return;
        // Insert is passed first and Update second, so the Update pass starts only after the
        // Insert pass has returned.
        inc(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        inc(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
    }

    /// <summary>
    /// Same shape as hyn but with mask 4 and routine ind, so only types 0 and 4 reach the calls. A
    /// type of 6 is turned away here even though hyn accepts it.
    /// </summary>
    internal static unsafe void hyo(
      DorriVia.ConnectionInfo connectionInfo,
      SqlTransaction transaction,
      CValueWriteContext* context,
      CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        // For type 4, 4 & 4 = 4 equals the type, so the method goes on. For type 2 the masked
        // value is 0, which differs, so it returns.
        if ((byte) ((int) entityDbType & 4) != (int) entityDbType)
            return;
        // If ind throws during the Insert pass, the Update call on the next line never runs.
        ind(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        ind(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
    }

    /// <summary>
    /// Mask-4 counterpart that drives ine through the Insert pass and then the Update pass.
    /// </summary>
    internal static unsafe void hyp(
      DorriVia.ConnectionInfo connectionInfo,
      SqlTransaction transaction,
      CValueWriteContext* context,
      CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        // Type 0 also passes, because 0 & 4 = 0 equals the type.
        if ((byte) ((int) entityDbType & 4) != (int) entityDbType)
            return;
        // Unlike the slot methods further down, this method checks no count: ine is called for
        // both passes whenever the type test passes.
        ine(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        ine(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
    }

    /// <summary>
    /// Mask-6 variant for inf, so it runs for types 2, 4 and 6 as well as 0.
    /// </summary>
    internal static unsafe void hyq(
      DorriVia.ConnectionInfo connectionInfo,
      SqlTransaction transaction,
      CValueWriteContext* context,
      CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 6) != (int) entityDbType)
            return;
        // The context pointer is handed on unchanged, and both passes share it.
        inf(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        inf(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
    }

    /// <summary>
    /// Mask-4 variant for ing. It has the same ordering as hyo: Insert is passed, then Update.
    /// </summary>
    internal static unsafe void hyr(
      DorriVia.ConnectionInfo connectionInfo,
      SqlTransaction transaction,
      CValueWriteContext* context,
      CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        // A type of 2 or 6 fails here, because the masked value 0 or 4 differs from the type.
        if ((byte) ((int) entityDbType & 4) != (int) entityDbType)
            return;
        ing(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        ing(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
    }

    /// <summary>
    /// Handles the RateTableDetail slot. The count in the slot chooses between hvi and ils, and a
    /// count of zero leads to no call at all.
    /// </summary>
    internal static unsafe void hxd(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 6) != (int) entityDbType)
            return;
        string entityName = "RateTableDetail";
        // The offset is a hard-coded byte distance into CValueOperations and must match that
        // struct's layout. Neighbouring slots used in this class sit 56 bytes apart, such as 2656
        // for RateTableColumnHeading and 2712 here.
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 2712);
        // The int at byte 8 of the slot is read as the count and cast to uint before the two
        // tests.
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        // A count of 5 or 12 goes to hvi, a count of 1 to 4 goes to ils, and a count of 0 matches
        // neither branch, so the method returns without a call.
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            ils(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the RateTableColumnHeading slot at offset 2656 under mask 6, using ilt for small
    /// counts.
    /// </summary>
    internal static unsafe void hxe(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 6) != (int) entityDbType)
            return;
        string entityName = "RateTableColumnHeading";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 2656);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        // hvi receives the entity name as well as the slot, so one routine covers every entity at
        // five or more. Below five, each entity has its own routine, ilt here.
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            ilt(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the Overline slot at 2488. Because of mask 4, only types 0 and 4 reach it.
    /// </summary>
    internal static unsafe void hxf(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 4) != (int) entityDbType)
            return;
        string entityName = "Overline";
        // 2488 lies below ModelVariableValue at 2376 + 56 = 2432, so slots are not all contiguous
        // in this block.
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 2488);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            ilu(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the ModelLine slot at 2040 under mask 6, using ilv for one to four entries.
    /// </summary>
    internal static unsafe void hxg(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 6) != (int) entityDbType)
            return;
        string entityName = "ModelLine";
        // ModelListItem at 2096 and ModelTakeoffPass at 2152 follow this slot at steps of 56
        // bytes.
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 2040);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            ilv(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the ModelFormula slot at 1928 under mask 6, using ilw for small counts.
    /// </summary>
    internal static unsafe void hxh(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        // A type of 6 passes here because 6 & 6 = 6.
        if ((byte) ((int) entityDbType & 6) != (int) entityDbType)
            return;
        string entityName = "ModelFormula";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 1928);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            ilw(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the ModelField slot at 1816 under mask 6, using ilx for small counts.
    /// </summary>
    internal static unsafe void hxi(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 6) != (int) entityDbType)
            return;
        string entityName = "ModelField";
        // The next slot, ModelFieldValue at 1872, is checked with mask 4 instead, so for type 2
        // only this one of the pair runs.
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 1816);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            ilx(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles one of two Item slots: this one is at 1200 under mask 4 with ily. The other is in
    /// hyl at 3216 under mask 2 with ina.
    /// </summary>
    internal static unsafe void hxj(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        // Type 4 reaches only this Item slot and type 2 reaches only the one in hyl, but type 0
        // passes both tests, so both run for it.
        if ((byte) ((int) entityDbType & 4) != (int) entityDbType)
            return;
        string entityName = "Item";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 1200);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            ily(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the BidGroupSelection slot at 528 under mask 4, using ilz for small counts.
    /// </summary>
    internal static unsafe void hxk(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 4) != (int) entityDbType)
            return;
        string entityName = "BidGroupSelection";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 528);
        // A count of exactly 5 already takes the hvi branch, because the test is greater than or
        // equal.
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            ilz(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the AssemblyAttachment slot at 304 under mask 6, using ima for small counts. This is
    /// the smallest offset in this class.
    /// </summary>
    internal static unsafe void hxl(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 6) != (int) entityDbType)
            return;
        string entityName = "AssemblyAttachment";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 304);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            ima(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the ItemAttachment slot at 1480 under mask 6, using imb for small counts.
    /// </summary>
    internal static unsafe void hxm(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 6) != (int) entityDbType)
            return;
        string entityName = "ItemAttachment";
        // ItemCellFormat at 1536 and ItemTableDetail at 1592 follow this slot at steps of 56
        // bytes.
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 1480);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            imb(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the ItemCellFormat slot at 1536 under mask 4, so unlike ItemAttachment it does not
    /// run for type 2.
    /// </summary>
    internal static unsafe void hxn(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 4) != (int) entityDbType)
            return;
        string entityName = "ItemCellFormat";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 1536);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            imc(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the TakeoffAuditItem slot at 3552 under mask 4, using imd for counts of one to four.
    /// </summary>
    internal static unsafe void hxo(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 4) != (int) entityDbType)
            return;
        string entityName = "TakeoffAuditItem";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 3552);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            imd(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the SelfPerform slot at 2936 under mask 4, using ime for small counts.
    /// </summary>
    internal static unsafe void hxp(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 4) != (int) entityDbType)
            return;
        string entityName = "SelfPerform";
        // 2936 is 56 bytes past ReportLayoutDetail at 2880, a slot that this class tests with mask
        // 8.
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 2936);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            ime(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the ModelVariable slot at 2320 under mask 6, using imf for small counts.
    /// </summary>
    internal static unsafe void hxq(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 6) != (int) entityDbType)
            return;
        string entityName = "ModelVariable";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 2320);
        // The count is read fresh from the block on each call, so whatever the block holds at that
        // moment decides the branch.
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            imf(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the ModelTakeoffPass slot at 2152 under mask 4, using img for small counts.
    /// </summary>
    internal static unsafe void hxr(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 4) != (int) entityDbType)
            return;
        string entityName = "ModelTakeoffPass";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 2152);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            img(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the ModelListItem slot at 2096 under mask 6, using imh for small counts.
    /// </summary>
    internal static unsafe void hxs(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 6) != (int) entityDbType)
            return;
        string entityName = "ModelListItem";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 2096);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            imh(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the ModelFieldValue slot at 1872 under mask 4, using imi for small counts.
    /// </summary>
    internal static unsafe void hxt(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 4) != (int) entityDbType)
            return;
        string entityName = "ModelFieldValue";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 1872);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            imi(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the ModelVariablePass slot at 2264 under mask 4, using imj for small counts.
    /// </summary>
    internal static unsafe void hxu(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 4) != (int) entityDbType)
            return;
        string entityName = "ModelVariablePass";
        // 2264 sits 56 bytes before ModelVariable at 2320, which is tested with mask 6 rather than
        // 4.
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 2264);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            imj(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the ModelVariableValue slot at 2376 under mask 4, using imk for small counts.
    /// </summary>
    internal static unsafe void hxv(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 4) != (int) entityDbType)
            return;
        string entityName = "ModelVariableValue";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 2376);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            imk(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the _Construct slot at 752 under mask 2. Only types 0 and 2 reach it, and the name
    /// string is passed to hvi exactly as written.
    /// </summary>
    internal static unsafe void hxw(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        // With mask 2, type 6 fails because 6 & 2 = 2, which differs from 6.
        if ((byte) ((int) entityDbType & 2) != (int) entityDbType)
            return;
        string entityName = "_Construct";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 752);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            iml(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the UnitConversionSystem slot at 3888 under mask 8, using imm for small counts.
    /// </summary>
    internal static unsafe void hxx(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        // Mask 8 passes only types 0 and 8. A type of 8 fails every mask-6, mask-4 and mask-2
        // method here, so only this group of methods runs for it.
        if ((byte) ((int) entityDbType & 8) != (int) entityDbType)
            return;
        string entityName = "UnitConversionSystem";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 3888);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            imm(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the UnitConversion slot at 3944 under mask 8, 56 bytes past UnitConversionSystem,
    /// using imn for small counts.
    /// </summary>
    internal static unsafe void hxy(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 8) != (int) entityDbType)
            return;
        string entityName = "UnitConversion";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 3944);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            imn(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the SpreadsheetLayout slot at 3048 under mask 8, using imo for small counts.
    /// </summary>
    internal static unsafe void hxz(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 8) != (int) entityDbType)
            return;
        string entityName = "SpreadsheetLayout";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 3048);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            imo(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the SpreadsheetLayoutDetail slot at 3104 under mask 8, using imp for small counts.
    /// </summary>
    internal static unsafe void hya(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 8) != (int) entityDbType)
            return;
        string entityName = "SpreadsheetLayoutDetail";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 3104);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            imp(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the ReportLayout slot at 2824 under mask 8, using imq for small counts.
    /// </summary>
    internal static unsafe void hyb(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 8) != (int) entityDbType)
            return;
        string entityName = "ReportLayout";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 2824);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            imq(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the ReportLayoutDetail slot at 2880 under mask 8, using imr for small counts.
    /// </summary>
    internal static unsafe void hyc(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 8) != (int) entityDbType)
            return;
        string entityName = "ReportLayoutDetail";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 2880);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            imr(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the DefaultSpreadsheetLayout slot at 1144 under mask 8, using ims for small counts.
    /// </summary>
    internal static unsafe void hyd(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 8) != (int) entityDbType)
            return;
        string entityName = "DefaultSpreadsheetLayout";
        // The next slot, Item at 1200, is tested with mask 4, so the slot order in the block does
        // not follow the type masks.
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 1144);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            ims(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the StandardDBItemSequence slot at 3272 under mask 2, using imt for small counts.
    /// </summary>
    internal static unsafe void hye(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 2) != (int) entityDbType)
            return;
        string entityName = "StandardDBItemSequence";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 3272);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            imt(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the FormulaTable slot at 1256 under mask 2, using imu for small counts.
    /// </summary>
    internal static unsafe void hyf(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 2) != (int) entityDbType)
            return;
        string entityName = "FormulaTable";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 1256);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            imu(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the ItemTable slot at 1648 under mask 2, using imv for small counts.
    /// </summary>
    internal static unsafe void hyg(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 2) != (int) entityDbType)
            return;
        string entityName = "ItemTable";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 1648);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            imv(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the TotalsPageTemplate slot at 3720 under mask 2, using imw for small counts.
    /// </summary>
    internal static unsafe void hyh(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 2) != (int) entityDbType)
            return;
        string entityName = "TotalsPageTemplate";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 3720);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            imw(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the Formula slot at 1312 under mask 2, using imx for small counts.
    /// </summary>
    internal static unsafe void hyi(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 2) != (int) entityDbType)
            return;
        string entityName = "Formula";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 1312);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            imx(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the Variable slot at 4112 under mask 2, using imy for small counts. This is the
    /// largest offset here, so the block must extend past 4112 + 12 bytes for the count read to
    /// stay inside it.
    /// </summary>
    internal static unsafe void hyj(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 2) != (int) entityDbType)
            return;
        string entityName = "Variable";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 4112);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            imy(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the TotalsPageTemplateDetail slot at 3664 under mask 2, using imz for small counts.
    /// </summary>
    internal static unsafe void hyk(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 2) != (int) entityDbType)
            return;
        string entityName = "TotalsPageTemplateDetail";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 3664);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            imz(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the second Item slot at 3216 under mask 2 with ina. Both Item methods pass the same
    /// name string to hvi, so the slot pointer is the only argument that tells them apart there.
    /// </summary>
    internal static unsafe void hyl(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 2) != (int) entityDbType)
            return;
        string entityName = "Item";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 3216);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            ina(connectionInfo, transaction, entityName, pwSql);
    }

    /// <summary>
    /// Handles the ItemTableDetail slot at 1592 under mask 2, using inb for counts of one to four.
    /// </summary>
    internal static unsafe void hym(
        DorriVia.ConnectionInfo connectionInfo,
        SqlTransaction transaction,
        CValueOperations* valueOperations)
    {
        DorriVia.Data.EntityDBTypes entityDbType = DorriVia.Data.Entity.GetEntityDBType(connectionInfo);
        if ((byte) ((int) entityDbType & 2) != (int) entityDbType)
            return;
        string entityName = "ItemTableDetail";
        std.ek* pwSql = (std.ek*) ((byte*) valueOperations + 1592);
        uint num = (uint) *(int*) ((byte*) pwSql + 8);
        if (num >= 5U)
            hvi(connectionInfo, transaction, entityName, pwSql);
        else if (num > 0U)
            inb(connectionInfo, transaction, entityName, pwSql);
    }
}
