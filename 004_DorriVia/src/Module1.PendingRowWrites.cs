/*
 * Routes pending row changes, held in one large CValueOperations memory block, to per-collection
 * writer routines, and reads the begin and end pointers of native vector structures. Each Write
 * method finds its collection at a fixed byte offset in that block. It then picks a vector: the
 * one at the collection's start for an insert, or the one 12 bytes later for any other operation.
 * It counts that vector's elements from the two pointers at its start, taking each element as 8
 * bytes. A count of five or more goes to the first routine of a fixed pair, one to four goes to
 * the second, and zero writes nothing. Both routines get the same connection, transaction,
 * context, operation, chosen vector and the update vector 24 bytes into the collection.
 */
using System;
using System.Data.SqlClient;
using DorriVia;

internal partial class Module1
{
    /// <summary>
    /// Reads the end pointer from the slot 4 bytes past the start of the vector structure. The
    /// begin pointer is at offset 0, so the two slots together bound the entries.
    /// </summary>
    internal static unsafe StringEntry* StringVectorEnd(StringVector* p)
    {
        return *(StringEntry**)((byte*)p + 4);
    }

    /// <summary>
    /// Reads the begin pointer from offset 0. When it equals the value StringVectorEnd returns, the
    /// span is zero bytes and there are no entries.
    /// </summary>
    internal static unsafe StringEntry* StringVectorBegin(StringVector* p)
    {
        return *(StringEntry**)p;
    }

    /// <summary>
    /// The end slot sits 4 bytes after the begin slot, which is the same layout every accessor pair
    /// here assumes.
    /// </summary>
    internal static unsafe EmCanSubOpsInfo* EmCanSubOpsInfoVectorEnd(EmCanSubOpsInfoVector* p)
    {
        return *(EmCanSubOpsInfo**)((byte*)p + 4);
    }
    /// <summary>
    /// Begin of the range whose end EmCanSubOpsInfoVectorEnd reads; equal pointers mean the vector
    /// is empty.
    /// </summary>
    internal static unsafe EmCanSubOpsInfo* EmCanSubOpsInfoVectorBegin(EmCanSubOpsInfoVector* p)
    {
        return *(EmCanSubOpsInfo**)p;
    }
    /// <summary>
    /// Returns the end bound of the VariantValue range from offset 4 of the vector.
    /// </summary>
    internal static unsafe VariantValue* VariantVectorEnd(VariantVector* p)
    {
        return *(VariantValue**)((byte*)p + 4);
    }
    /// <summary>
    /// Returns the first VariantValue slot from offset 0; an empty vector yields the same address
    /// as VariantVectorEnd.
    /// </summary>
    internal static unsafe VariantValue* VariantVectorBegin(VariantVector* p)
    {
        return *(VariantValue**)p;
    }
    /// <summary>
    /// End pointer of an EmCanMisc vector. WritePsCertifiedChanges reads the same two slots as raw
    /// ints to get its item count.
    /// </summary>
    internal static unsafe EmCanMisc* EmCanMiscVectorEnd(EmCanMiscVector* p)
    {
        return *(EmCanMisc**)((byte*)p + 4);
    }
    /// <summary>
    /// Begin pointer of an EmCanMisc vector, read from the slot the count arithmetic in
    /// WritePsCertifiedChanges also uses.
    /// </summary>
    internal static unsafe EmCanMisc* EmCanMiscVectorBegin(EmCanMiscVector* p)
    {
        return *(EmCanMisc**)p;
    }
    /// <summary>
    /// End pointer of an EmCanMemo vector, the layout WritePsCertifiedRevenue uses for its pending
    /// items.
    /// </summary>
    internal static unsafe EmCanMemo* EmCanMemoVectorEnd(EmCanMemoVector* p)
    {
        return *(EmCanMemo**)((byte*)p + 4);
    }
    /// <summary>
    /// First element of an EmCanMemo vector, read from offset 0.
    /// </summary>
    internal static unsafe EmCanMemo* EmCanMemoVectorBegin(EmCanMemoVector* p)
    {
        return *(EmCanMemo**)p;
    }
    /// <summary>
    /// End pointer of an EmChanMiscCur vector, the layout WritePsCertifiedCost uses for its pending
    /// items.
    /// </summary>
    internal static unsafe EmChanMiscCur* EmChanMiscCurVectorEnd(EmChanMiscCurVector* p)
    {
        return *(EmChanMiscCur**)((byte*)p + 4);
    }
    /// <summary>
    /// Begin pointer of an EmChanMiscCur vector.
    /// </summary>
    internal static unsafe EmChanMiscCur* EmChanMiscCurVectorBegin(EmChanMiscCurVector* p)
    {
        return *(EmChanMiscCur**)p;
    }
    /// <summary>
    /// End bound for EmChanMisc entries, stored 4 bytes into the vector.
    /// </summary>
    internal static unsafe EmChanMisc* EmChanMiscVectorEnd(EmChanMiscVector* p)
    {
        return *(EmChanMisc**)((byte*)p + 4);
    }
    /// <summary>
    /// Begin bound for EmChanMisc entries, stored at the very start of the vector.
    /// </summary>
    internal static unsafe EmChanMisc* EmChanMiscVectorBegin(EmChanMiscVector* p)
    {
        return *(EmChanMisc**)p;
    }
    /// <summary>
    /// End pointer of an EmChanLaborCur vector, read from offset 4.
    /// </summary>
    internal static unsafe EmChanLaborCur* EmChanLaborCurVectorEnd(EmChanLaborCurVector* p)
    {
        return *(EmChanLaborCur**)((byte*)p + 4);
    }
    /// <summary>
    /// Begin pointer of an EmChanLaborCur vector, read from offset 0.
    /// </summary>
    internal static unsafe EmChanLaborCur* EmChanLaborCurVectorBegin(EmChanLaborCurVector* p)
    {
        return *(EmChanLaborCur**)p;
    }
    /// <summary>
    /// End pointer of an EmChanLabor vector, the layout WriteEmProfLabMisc uses for its pending
    /// items.
    /// </summary>
    internal static unsafe EmChanLabor* EmChanLaborVectorEnd(EmChanLaborVector* p)
    {
        return *(EmChanLabor**)((byte*)p + 4);
    }
    /// <summary>
    /// Begin pointer of an EmChanLabor vector.
    /// </summary>
    internal static unsafe EmChanLabor* EmChanLaborVectorBegin(EmChanLaborVector* p)
    {
        return *(EmChanLabor**)p;
    }
    /// <summary>
    /// End pointer of an EmCostAdjustment vector, read from offset 4.
    /// </summary>
    internal static unsafe EmCostAdjustment* EmCostAdjustmentVectorEnd(EmCostAdjustmentVector* p)
    {
        return *(EmCostAdjustment**)((byte*)p + 4);
    }
    /// <summary>
    /// Begin pointer of an EmCostAdjustment vector, read from offset 0.
    /// </summary>
    internal static unsafe EmCostAdjustment* EmCostAdjustmentVectorBegin(EmCostAdjustmentVector* p)
    {
        return *(EmCostAdjustment**)p;
    }
    /// <summary>
    /// End pointer of an EmCostAdjustmentLine vector, the layout WritePsMiscCur uses for its
    /// pending items.
    /// </summary>
    internal static unsafe EmCostAdjustmentLine* EmCostAdjustmentLineVectorEnd(EmCostAdjustmentLineVector* p)
    {
        return *(EmCostAdjustmentLine**)((byte*)p + 4);
    }
    /// <summary>
    /// Begin pointer of an EmCostAdjustmentLine vector.
    /// </summary>
    internal static unsafe EmCostAdjustmentLine* EmCostAdjustmentLineVectorBegin(EmCostAdjustmentLineVector* p)
    {
        return *(EmCostAdjustmentLine**)p;
    }
    /// <summary>
    /// End bound of an EmChannel vector, taken from the second pointer slot.
    /// </summary>
    internal static unsafe EmChannel* EmChannelVectorEnd(EmChannelVector* p)
    {
        return *(EmChannel**)((byte*)p + 4);
    }
    /// <summary>
    /// Begin bound of an EmChannel vector, taken from the first pointer slot.
    /// </summary>
    internal static unsafe EmChannel* EmChannelVectorBegin(EmChannelVector* p)
    {
        return *(EmChannel**)p;
    }
    /// <summary>
    /// End pointer of an EmChanSubcontractCur vector, the layout WriteEmSvcProviderConfigAll uses.
    /// </summary>
    internal static unsafe EmChanSubcontractCur* EmChanSubcontractCurVectorEnd(EmChanSubcontractCurVector* p)
    {
        return *(EmChanSubcontractCur**)((byte*)p + 4);
    }
    /// <summary>
    /// Begin pointer of an EmChanSubcontractCur vector.
    /// </summary>
    internal static unsafe EmChanSubcontractCur* EmChanSubcontractCurVectorBegin(EmChanSubcontractCurVector* p)
    {
        return *(EmChanSubcontractCur**)p;
    }
    /// <summary>
    /// End pointer of an EmChanSubcontract vector, read from offset 4.
    /// </summary>
    internal static unsafe EmChanSubcontract* EmChanSubcontractVectorEnd(EmChanSubcontractVector* p)
    {
        return *(EmChanSubcontract**)((byte*)p + 4);
    }
    /// <summary>
    /// Begin pointer of an EmChanSubcontract vector, read from offset 0.
    /// </summary>
    internal static unsafe EmChanSubcontract* EmChanSubcontractVectorBegin(EmChanSubcontractVector* p)
    {
        return *(EmChanSubcontract**)p;
    }
    /// <summary>
    /// End pointer of an EmKitMaterial vector, the layout WritePsPlanned uses for its pending
    /// items.
    /// </summary>
    internal static unsafe EmKitMaterial* EmKitMaterialVectorEnd(EmKitMaterialVector* p)
    {
        return *(EmKitMaterial**)((byte*)p + 4);
    }
    /// <summary>
    /// Begin pointer of an EmKitMaterial vector.
    /// </summary>
    internal static unsafe EmKitMaterial* EmKitMaterialVectorBegin(EmKitMaterialVector* p)
    {
        return *(EmKitMaterial**)p;
    }
    /// <summary>
    /// End pointer of an EmKitSubcontract vector, the layout WritePsMilestones uses.
    /// </summary>
    internal static unsafe EmKitSubcontract* EmKitSubcontractVectorEnd(EmKitSubcontractVector* p)
    {
        return *(EmKitSubcontract**)((byte*)p + 4);
    }
    /// <summary>
    /// Begin pointer of an EmKitSubcontract vector.
    /// </summary>
    internal static unsafe EmKitSubcontract* EmKitSubcontractVectorBegin(EmKitSubcontractVector* p)
    {
        return *(EmKitSubcontract**)p;
    }
    /// <summary>
    /// End bound of an EmChanEquipCur vector from the second slot.
    /// </summary>
    internal static unsafe EmChanEquipCur* EmChanEquipCurVectorEnd(EmChanEquipCurVector* p)
    {
        return *(EmChanEquipCur**)((byte*)p + 4);
    }
    /// <summary>
    /// Begin bound of an EmChanEquipCur vector from the first slot.
    /// </summary>
    internal static unsafe EmChanEquipCur* EmChanEquipCurVectorBegin(EmChanEquipCurVector* p)
    {
        return *(EmChanEquipCur**)p;
    }
    /// <summary>
    /// End pointer of an EmChanEquip vector, read from offset 4.
    /// </summary>
    internal static unsafe EmChanEquip* EmChanEquipVectorEnd(EmChanEquipVector* p)
    {
        return *(EmChanEquip**)((byte*)p + 4);
    }
    /// <summary>
    /// Begin pointer of an EmChanEquip vector, read from offset 0.
    /// </summary>
    internal static unsafe EmChanEquip* EmChanEquipVectorBegin(EmChanEquipVector* p)
    {
        return *(EmChanEquip**)p;
    }
    /// <summary>
    /// End pointer of an EmChanMaterialCur vector, the layout WritePendingImports uses.
    /// </summary>
    internal static unsafe EmChanMaterialCur* EmChanMaterialCurVectorEnd(EmChanMaterialCurVector* p)
    {
        return *(EmChanMaterialCur**)((byte*)p + 4);
    }
    /// <summary>
    /// Begin pointer of an EmChanMaterialCur vector.
    /// </summary>
    internal static unsafe EmChanMaterialCur* EmChanMaterialCurVectorBegin(EmChanMaterialCurVector* p)
    {
        return *(EmChanMaterialCur**)p;
    }
    /// <summary>
    /// End pointer of an EmChanMaterial vector, the layout WritePendingExports uses.
    /// </summary>
    internal static unsafe EmChanMaterial* EmChanMaterialVectorEnd(EmChanMaterialVector* p)
    {
        return *(EmChanMaterial**)((byte*)p + 4);
    }
    /// <summary>
    /// Begin pointer of an EmChanMaterial vector.
    /// </summary>
    internal static unsafe EmChanMaterial* EmChanMaterialVectorBegin(EmChanMaterialVector* p)
    {
        return *(EmChanMaterial**)p;
    }
    /// <summary>
    /// End pointer of an EmProfileLaborCur vector, the layout WritePsExpenses uses.
    /// </summary>
    internal static unsafe EmProfileLaborCur* EmProfileLaborCurVectorEnd(EmProfileLaborCurVector* p)
    {
        return *(EmProfileLaborCur**)((byte*)p + 4);
    }
    /// <summary>
    /// Begin pointer of an EmProfileLaborCur vector.
    /// </summary>
    internal static unsafe EmProfileLaborCur* EmProfileLaborCurVectorBegin(EmProfileLaborCurVector* p)
    {
        return *(EmProfileLaborCur**)p;
    }
    /// <summary>
    /// End pointer of an EmProfileLabor vector, read from offset 4.
    /// </summary>
    internal static unsafe EmProfileLabor* EmProfileLaborVectorEnd(EmProfileLaborVector* p)
    {
        return *(EmProfileLabor**)((byte*)p + 4);
    }
    /// <summary>
    /// Begin pointer of an EmProfileLabor vector, read from offset 0.
    /// </summary>
    internal static unsafe EmProfileLabor* EmProfileLaborVectorBegin(EmProfileLaborVector* p)
    {
        return *(EmProfileLabor**)p;
    }
    /// <summary>
    /// End pointer of an EmProfileMiscCur vector, the layout WritePsForecast uses at the very start
    /// of the operations block.
    /// </summary>
    internal static unsafe EmProfileMiscCur* EmProfileMiscCurVectorEnd(EmProfileMiscCurVector* p)
    {
        return *(EmProfileMiscCur**)((byte*)p + 4);
    }
    /// <summary>
    /// Begin pointer of an EmProfileMiscCur vector.
    /// </summary>
    internal static unsafe EmProfileMiscCur* EmProfileMiscCurVectorBegin(EmProfileMiscCurVector* p)
    {
        return *(EmProfileMiscCur**)p;
    }
    /// <summary>
    /// Writes the pending vote rows for one operation. The vote collection is 3976 bytes into the
    /// operations block, so this offset must match the CValueOperations layout.
    /// </summary>
    internal static unsafe void WriteVotes(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        VoteVector* items;
        CVotes* collection = (CVotes*)((byte*)valueOperations + 3976);
        // An insert reads the vector at the collection's start; every other operation value reads
        // the one 12 bytes later. Each collection therefore keeps one pending list for inserts and
        // a separate one for the rest.
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (VoteVector*)collection;
        else
            items = (VoteVector*)((byte*)collection + 12);
        // The two pointer slots are read as ints and subtracted before the shift, because '-'
        // binds tighter than '>>'. The byte span divided by 8 is the item count: begin 0x2000 and
        // end 0x2028 give 40 bytes, which is 5 items.
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        // Five or more items go to the first routine and one to four to the second. When begin
        // equals end the count is 0 and neither runs. Both calls receive the update vector at
        // collection offset 24, even for an insert.
        if (count >= 5)
            iux(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            iuy(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }

    /// <summary>
    /// Writes the pending value-tag rows; the collection sits 3584 bytes into the operations block.
    /// </summary>
    internal static unsafe void WriteValueTags(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        ValueTagVector* items;
        CValueTags* collection = (CValueTags*)((byte*)valueOperations + 3584);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (ValueTagVector*)collection;
        else
            items = (ValueTagVector*)((byte*)collection + 12);
        // Example: a 32-byte span gives 32 >> 3 = 4 items, so the second routine of the pair
        // handles it.
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            iuz(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            iva(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }

    /// <summary>
    /// Writes the pending EmChanUnitPrices rows from the collection at offset 2408, following the
    /// same insert-versus-other vector choice.
    /// </summary>
    internal static unsafe void WriteEmChanUnitPrices(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmChanUnitPriceVector* items;
        CEmChanUnitPrices* collection = (CEmChanUnitPrices*)((byte*)valueOperations + 2408);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmChanUnitPriceVector*)collection;
        else
            items = (EmChanUnitPriceVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        // Threshold of five: 40 bytes or more of items goes to the first routine, 8 to 32 bytes to
        // the second.
        if (count >= 5)
            ivb(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            ivc(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending PsHours rows from the collection at offset 1960.
    /// </summary>
    internal static unsafe void WritePsHours(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        PsHoursVector* items;
        CPsHours* collection = (CPsHours*)((byte*)valueOperations + 1960);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (PsHoursVector*)collection;
        else
            items = (PsHoursVector*)((byte*)collection + 12);
        // The count comes from the vector chosen by the operation, so a batch of pending inserts
        // is not counted when a delete runs.
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            ivd(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            ive(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending PsHistoricalEarnedValue rows from the collection at offset 1680.
    /// </summary>
    internal static unsafe void WritePsHistoricalEarnedValue(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        PsHistoricalEarnedValueVector* items;
        CPsHistoricalEarnedValue* collection = (CPsHistoricalEarnedValue*)((byte*)valueOperations + 1680);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (PsHistoricalEarnedValueVector*)collection;
        else
            items = (PsHistoricalEarnedValueVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        // A span of 8 bytes, one item, still gets written through the second routine; only an
        // exactly empty span skips both.
        if (count >= 5)
            ivf(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            ivg(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending-import rows from the collection at offset 224, reading them through the
    /// EmChanMaterialCur vector layout.
    /// </summary>
    internal static unsafe void WritePendingImports(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmChanMaterialCurVector* items;
        CPendingImports* collection = (CPendingImports*)((byte*)valueOperations + 224);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmChanMaterialCurVector*)collection;
        else
            items = (EmChanMaterialCurVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        // The same 8-bytes-per-item count and five-item threshold apply as in every other writer
        // here.
        if (count >= 5)
            ivh(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            ivi(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending-export rows from the collection at offset 168, which is 56 bytes before
    /// the pending-import collection. The items are read through the EmChanMaterial vector layout.
    /// </summary>
    internal static unsafe void WritePendingExports(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmChanMaterialVector* items;
        CPendingExports* collection = (CPendingExports*)((byte*)valueOperations + 168);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmChanMaterialVector*)collection;
        else
            items = (EmChanMaterialVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            ivj(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            ivk(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending PsInvIncomeMethodInfo rows from the collection at offset 1400.
    /// </summary>
    internal static unsafe void WritePsInvIncomeMethodInfo(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        PsInvIncomeMethodInfoVector* items;
        CPsInvIncomeMethodInfo* collection = (CPsInvIncomeMethodInfo*)((byte*)valueOperations + 1400);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (PsInvIncomeMethodInfoVector*)collection;
        else
            items = (PsInvIncomeMethodInfoVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        // Example: begin 0x5000 and end 0x5030 span 48 bytes, which is 6 items, so the first
        // routine runs.
        if (count >= 5)
            ivl(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            ivm(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending certified-change rows from the collection at offset 1064, read through
    /// the EmCanMisc vector layout.
    /// </summary>
    internal static unsafe void WritePsCertifiedChanges(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmCanMiscVector* items;
        CPsCertifiedChanges* collection = (CPsCertifiedChanges*)((byte*)valueOperations + 1064);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmCanMiscVector*)collection;
        else
            items = (EmCanMiscVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            ivn(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            ivo(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending certified-cost rows from the collection at offset 952, read through the
    /// EmChanMiscCur vector layout.
    /// </summary>
    internal static unsafe void WritePsCertifiedCost(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmChanMiscCurVector* items;
        CPsCertifiedCost* collection = (CPsCertifiedCost*)((byte*)valueOperations + 952);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmChanMiscCurVector*)collection;
        else
            items = (EmChanMiscCurVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            ivp(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            ivq(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending certified-revenue rows from the collection at offset 1008, between the
    /// certified-cost and certified-change collections, 56 bytes from each.
    /// </summary>
    internal static unsafe void WritePsCertifiedRevenue(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmCanMemoVector* items;
        CPsCertifiedRevenue* collection = (CPsCertifiedRevenue*)((byte*)valueOperations + 1008);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmCanMemoVector*)collection;
        else
            items = (EmCanMemoVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        // Exactly four items (32 bytes) stays on the second routine; the switch happens at five.
        if (count >= 5)
            ivr(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            ivs(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending PsMiscCur rows from the collection at offset 672, read through the
    /// EmCostAdjustmentLine vector layout.
    /// </summary>
    internal static unsafe void WritePsMiscCur(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmCostAdjustmentLineVector* items;
        CPsMiscCur* collection = (CPsMiscCur*)((byte*)valueOperations + 672);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmCostAdjustmentLineVector*)collection;
        else
            items = (EmCostAdjustmentLineVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            ivt(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            ivu(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending planned rows from the collection at offset 448, read through the
    /// EmKitMaterial vector layout.
    /// </summary>
    internal static unsafe void WritePsPlanned(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmKitMaterialVector* items;
        CPsPlanned* collection = (CPsPlanned*)((byte*)valueOperations + 448);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmKitMaterialVector*)collection;
        else
            items = (EmKitMaterialVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            ivv(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            ivw(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending milestone rows from the collection at offset 392, read through the
    /// EmKitSubcontract vector layout.
    /// </summary>
    internal static unsafe void WritePsMilestones(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmKitSubcontractVector* items;
        CPsMilestones* collection = (CPsMilestones*)((byte*)valueOperations + 392);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmKitSubcontractVector*)collection;
        else
            items = (EmKitSubcontractVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            ivx(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            ivy(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending expense rows from the collection at offset 112, read through the
    /// EmProfileLaborCur vector layout.
    /// </summary>
    internal static unsafe void WritePsExpenses(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmProfileLaborCurVector* items;
        CPsExpenses* collection = (CPsExpenses*)((byte*)valueOperations + 112);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmProfileLaborCurVector*)collection;
        else
            items = (EmProfileLaborCurVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            ivz(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            iwa(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending forecast rows. Unlike the other writers, this collection starts at offset
    /// 0 of the operations block itself, so no collection pointer is computed.
    /// </summary>
    internal static unsafe void WritePsForecast(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmProfileMiscCurVector* items;
        // With a zero collection offset, the insert vector is the first bytes of valueOperations,
        // the other vector is at 12 and the update vector is at 24.
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmProfileMiscCurVector*)valueOperations;
        else
            items = (EmProfileMiscCurVector*)((byte*)valueOperations + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        // The update vector here is 24 bytes into the operations block itself, the same relative
        // place every other writer uses inside its collection.
        if (count >= 5)
            iwb(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)valueOperations + 24));
        else if (count > 0)
            iwc(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)valueOperations + 24));
    }
    /// <summary>
    /// Writes the pending EsTax rows from the collection at offset 4032.
    /// </summary>
    internal static unsafe void WriteEsTax(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EsTaxVector* items;
        CEsTax* collection = (CEsTax*)((byte*)valueOperations + 4032);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EsTaxVector*)collection;
        else
            items = (EsTaxVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            iwd(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            iwe(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending EsSeries rows from the collection at offset 3752.
    /// </summary>
    internal static unsafe void WriteEsSeries(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EsSeriesVector* items;
        CEsSeries* collection = (CEsSeries*)((byte*)valueOperations + 3752);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EsSeriesVector*)collection;
        else
            items = (EsSeriesVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            iwf(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            iwg(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending PsTaxCode rows from the collection at offset 3136.
    /// </summary>
    internal static unsafe void WritePsTaxCode(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        PsTaxCodeVector* items;
        CPsTaxCode* collection = (CPsTaxCode*)((byte*)valueOperations + 3136);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (PsTaxCodeVector*)collection;
        else
            items = (PsTaxCodeVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            iwh(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            iwi(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending EstPerm rows from the collection at offset 2968.
    /// </summary>
    internal static unsafe void WriteEstPerm(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EstPermVector* items;
        CEstPerm* collection = (CEstPerm*)((byte*)valueOperations + 2968);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EstPermVector*)collection;
        else
            items = (EstPermVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        // Example: 16 bytes gives 2 items, so the second routine of the pair runs.
        if (count >= 5)
            iwj(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            iwk(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending EmVendMisc rows from the collection at offset 2576.
    /// </summary>
    internal static unsafe void WriteEmVendMisc(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmVendMiscVector* items;
        CEmVendMisc* collection = (CEmVendMisc*)((byte*)valueOperations + 2576);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmVendMiscVector*)collection;
        else
            items = (EmVendMiscVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            iwl(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            iwm(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending EmProfLabMiscCur rows from the collection at offset 1344.
    /// </summary>
    internal static unsafe void WriteEmProfLabMiscCur(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmProfLabMiscCurVector* items;
        CEmProfLabMiscCur* collection = (CEmProfLabMiscCur*)((byte*)valueOperations + 1344);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmProfLabMiscCurVector*)collection;
        else
            items = (EmProfLabMiscCurVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            iwn(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            iwo(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending EmProfLabMisc rows from the collection at offset 784, read through the
    /// EmChanLabor vector layout.
    /// </summary>
    internal static unsafe void WriteEmProfLabMisc(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmChanLaborVector* items;
        CEmProfLabMisc* collection = (CEmProfLabMisc*)((byte*)valueOperations + 784);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmChanLaborVector*)collection;
        else
            items = (EmChanLaborVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            iwp(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            iwq(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending EmTempMaterial rows from the collection at offset 4256, the largest
    /// offset used here, 56 bytes after the EmTempMiscNote collection.
    /// </summary>
    internal static unsafe void WriteEmTempMaterial(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmTempMaterialVector* items;
        CEmTempMaterial* collection = (CEmTempMaterial*)((byte*)valueOperations + 4256);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmTempMaterialVector*)collection;
        else
            items = (EmTempMaterialVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            iwr(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            iws(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending service-provider configuration rows from the collection at offset 560,
    /// read through the EmChanSubcontractCur vector layout.
    /// </summary>
    internal static unsafe void WriteEmSvcProviderConfigAll(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmChanSubcontractCurVector* items;
        CEmSvcProviderConfigAll* collection = (CEmSvcProviderConfigAll*)((byte*)valueOperations + 560);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmChanSubcontractCurVector*)collection;
        else
            items = (EmChanSubcontractCurVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            iwt(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            iwu(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending EmTempMiscNote rows from the collection at offset 4200.
    /// </summary>
    internal static unsafe void WriteEmTempMiscNote(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmTempMiscNoteVector* items;
        CEmTempMiscNote* collection = (CEmTempMiscNote*)((byte*)valueOperations + 4200);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmTempMiscNoteVector*)collection;
        else
            items = (EmTempMiscNoteVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            iwv(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            iww(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending EmTempMemo rows from the collection at offset 4144.
    /// </summary>
    internal static unsafe void WriteEmTempMemo(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmTempMemoVector* items;
        CEmTempMemo* collection = (CEmTempMemo*)((byte*)valueOperations + 4144);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmTempMemoVector*)collection;
        else
            items = (EmTempMemoVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            iwx(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            iwy(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending EmSubcontractCurByMisc rows from the collection at offset 3416.
    /// </summary>
    internal static unsafe void WriteEmSubcontractCurByMisc(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmSubcontractCurByMiscVector* items;
        CEmSubcontractCurByMisc* collection = (CEmSubcontractCurByMisc*)((byte*)valueOperations + 3416);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmSubcontractCurByMiscVector*)collection;
        else
            items = (EmSubcontractCurByMiscVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            iwz(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            ixa(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending EmSubcontractCur rows from the collection at offset 3360, 56 bytes before
    /// the by-misc variant.
    /// </summary>
    internal static unsafe void WriteEmSubcontractCur(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmSubcontractCurVector* items;
        CEmSubcontractCur* collection = (CEmSubcontractCur*)((byte*)valueOperations + 3360);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmSubcontractCurVector*)collection;
        else
            items = (EmSubcontractCurVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            ixb(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            ixc(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending EmSubcontract rows from the collection at offset 3304.
    /// </summary>
    internal static unsafe void WriteEmSubcontract(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmSubcontractVector* items;
        CEmSubcontract* collection = (CEmSubcontract*)((byte*)valueOperations + 3304);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmSubcontractVector*)collection;
        else
            items = (EmSubcontractVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        // Example: 80 bytes gives 10 items, at or above five, so the first routine runs.
        if (count >= 5)
            ixd(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            ixe(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending EmSubByMaterial rows from the collection at offset 2744.
    /// </summary>
    internal static unsafe void WriteEmSubByMaterial(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmSubByMaterialVector* items;
        CEmSubByMaterial* collection = (CEmSubByMaterial*)((byte*)valueOperations + 2744);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmSubByMaterialVector*)collection;
        else
            items = (EmSubByMaterialVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            ixf(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            ixg(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending EmSubByMisc rows from the collection at offset 2520.
    /// </summary>
    internal static unsafe void WriteEmSubByMisc(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmSubByMiscVector* items;
        CEmSubByMisc* collection = (CEmSubByMisc*)((byte*)valueOperations + 2520);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmSubByMiscVector*)collection;
        else
            items = (EmSubByMiscVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        if (count >= 5)
            ixh(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            ixi(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
    /// <summary>
    /// Writes the pending EmSubByName rows from the collection at offset 2184, choosing the vector
    /// and routine the same way as the writers above.
    /// </summary>
    internal static unsafe void WriteEmSubByName(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        EmSubByNameVector* items;
        CEmSubByName* collection = (CEmSubByName*)((byte*)valueOperations + 2184);
        if (operation == InsertUpdateDeleteOperation.Insert)
            items = (EmSubByNameVector*)collection;
        else
            items = (EmSubByNameVector*)((byte*)collection + 12);
        UInt32 count = (UInt32)(*(int*)((byte*)items + 4) - *(int*)items >> 3);
        // An empty vector for this operation makes the call a no-op, so callers can invoke it for
        // every operation kind.
        if (count >= 5)
            ixj(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
        else if (count > 0)
            ixk(connectionInfo, transaction, context, operation, items, (UpdateVector*)((byte*)collection + 24));
    }
}
