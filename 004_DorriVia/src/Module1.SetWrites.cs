/*
 * Dispatches pending insert, update and delete work for many typed value sets to per-type helper
 * routines, given a connection and an SQL transaction. Each method finds its set at a fixed byte
 * offset inside the CValueOperations block. It picks the vector at offset 0 of the set for Insert,
 * or the one at offset 12 for any other operation, and gets a length from the vector's two leading
 * 32-bit words. A length of five or more goes to the matching _PopulateProducedItems routine, one
 * to four goes to _TDoInternal, and zero calls nothing; both routes also receive the
 * ComparisonSettings at offset 24 of the set. The methods keep no state of their own, so every
 * pointer must address a live block with exactly this layout while the call runs.
 */
using System.Data.SqlClient;
using DorriVia;

internal partial class Module1
{
    /// <summary>
    /// Reads the CStringSet held in the CValueOperations block and hands one of its two vectors to
    /// the Project_ helper pair. It returns without any call when that vector is empty, so a caller
    /// can invoke it for every operation without checking first.
    /// </summary>
    internal static unsafe void WriteStringSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.CStringVector* pVector2;
        // The set lives 1736 bytes into the block, and the cast checks nothing. The block must
        // really hold a CStringSet there, or every later read lands in a neighbouring field.
        CStringSet* _this = (CStringSet*)((byte*)valueOperations + 1736);
        // Only Insert selects the vector at the start of the set; every other value of the
        // operation enum falls to the else branch.
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.CStringVector*)_this;
        }
        else
        {
            // The second vector begins 12 bytes after the first, so the Insert vector, this vector
            // and the comparison settings at +24 sit one after another inside the set.
            pVector2 = (std.CStringVector*)((byte*)_this + 12);
        }
        // Subtraction binds tighter than the shift, so the length is (word at +4 minus word at +0)
        // >> 3; words 2000 and 2048 give 48 >> 3 = 6. If the second word were below the first, the
        // negative result would become a very large uint and take the first branch.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        // Five is the cut-off: a length of 5 or more takes the PopulateProducedItems route, 1 to 4
        // takes TDoInternal, and 0 skips both.
        if (_tmpLength >= 5)
        {
            // Both routes receive the same arguments, including the ComparisonSettings 24 bytes
            // into the set, so only the length decides which one runs.
            Project_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            // Reached for lengths 1 to 4; for example, words 2000 and 2032 give 32 >> 3 = 4. The
            // chosen vector pointer is passed on unchanged.
            Project_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Performs the same dispatch as WriteStringSet on the CGeometrySet, using the
    /// JobParameterItem_ helper pair.
    /// </summary>
    internal static unsafe void WriteGeometrySet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.GeometryVector* pVector2;
        // The CGeometrySet is read at byte 896 of the same CValueOperations block the other
        // methods here index into, so all of them depend on that one block layout.
        CGeometrySet* _this = (CGeometrySet*)((byte*)valueOperations + 896);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.GeometryVector*)_this;
        }
        else
        {
            pVector2 = (std.GeometryVector*)((byte*)_this + 12);
        }
        // Words 4096 and 4136 give 40 >> 3 = 5, which meets the threshold and goes to
        // JobParameterItem_PopulateProducedItems.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            JobParameterItem_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            // A vector whose two words are equal has length 0 and reaches neither call.
            JobParameterItem_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Dispatches the CActivationDescriptorSet at byte 616 of the block to the Geometry_ helpers,
    /// with the same Insert-versus-other vector choice as the rest of this file.
    /// </summary>
    internal static unsafe void WriteActivationDescriptorSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.ActivationDescriptorVector* pVector2;
        CActivationDescriptorSet* _this = (CActivationDescriptorSet*)((byte*)valueOperations + 616);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.ActivationDescriptorVector*)_this;
        }
        else
        {
            pVector2 = (std.ActivationDescriptorVector*)((byte*)_this + 12);
        }
        // Words 100 and 108 give 8 >> 3 = 1, the smallest length that still reaches a call, here
        // Geometry_TDoInternal.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            Geometry_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            Geometry_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Handles the CCompanyReportSet at byte 336 and calls the ActivationDescriptor_ pair with the
    /// vector that matches the operation.
    /// </summary>
    internal static unsafe void WriteCompanyReportSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.CompanyReportVector* pVector2;
        CCompanyReportSet* _this = (CCompanyReportSet*)((byte*)valueOperations + 336);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.CompanyReportVector*)_this;
        }
        else
        {
            // For any operation other than Insert, the vector measured is the one at set offset
            // 12, which is block offset 348, instead of the one at 336.
            pVector2 = (std.CompanyReportVector*)((byte*)_this + 12);
        }
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            ActivationDescriptor_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            ActivationDescriptor_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Reads the CActivatorSet only 56 bytes into the block, the lowest set offset in this file,
    /// and forwards it to the CompanyReport_ pair.
    /// </summary>
    internal static unsafe void WriteActivatorSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.ActivatorVector* pVector2;
        CActivatorSet* _this = (CActivatorSet*)((byte*)valueOperations + 56);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.ActivatorVector*)_this;
        }
        else
        {
            pVector2 = (std.ActivatorVector*)((byte*)_this + 12);
        }
        // Words 500 and 580 give 80 >> 3 = 10, so CompanyReport_PopulateProducedItems is chosen.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            // Its ComparisonSettings argument is at block offset 80, 24 bytes past the start of
            // the set.
            CompanyReport_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            CompanyReport_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Forwards the CProjectDocumentSet at byte 840 to the Activator_ pair; on Insert the vector is
    /// read at 840 itself, otherwise at 852.
    /// </summary>
    internal static unsafe void WriteProjectDocumentSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.ProjectDocumentVector* pVector2;
        CProjectDocumentSet* _this = (CProjectDocumentSet*)((byte*)valueOperations + 840);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.ProjectDocumentVector*)_this;
        }
        else
        {
            pVector2 = (std.ProjectDocumentVector*)((byte*)_this + 12);
        }
        // Words 1200 and 1224 give 24 >> 3 = 3, which is under the threshold, so
        // Activator_TDoInternal runs.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            Activator_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            Activator_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Handles the CBillingTrigItemSet at byte 3472 with the Estimate_ pair. This method writes
    /// nothing into the set; it only reads the two vector words and passes pointers on.
    /// </summary>
    internal static unsafe void WriteBillingTrigItemSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.CBillingTrigItemVector* pVector2;
        CBillingTrigItemSet* _this = (CBillingTrigItemSet*)((byte*)valueOperations + 3472);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.CBillingTrigItemVector*)_this;
        }
        else
        {
            pVector2 = (std.CBillingTrigItemVector*)((byte*)_this + 12);
        }
        // The result is unsigned, so the > 0 test on the else branch is the same as != 0: any
        // nonzero length below 5 goes to Estimate_TDoInternal.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            Estimate_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            Estimate_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Routes the CBillingDilutionSet at byte 2688 to the EstimateCategory_ pair, using the same
    /// length threshold of 5.
    /// </summary>
    internal static unsafe void WriteBillingDilutionSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.CBillingDilutionVector* pVector2;
        CBillingDilutionSet* _this = (CBillingDilutionSet*)((byte*)valueOperations + 2688);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.CBillingDilutionVector*)_this;
        }
        else
        {
            pVector2 = (std.CBillingDilutionVector*)((byte*)_this + 12);
        }
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            // Reached for a length of exactly 5 and above, for example words 3000 and 3040,
            // because the test is >= rather than >.
            EstimateCategory_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            EstimateCategory_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Handles the CBillingDiscountSet at byte 2632, 56 bytes below the billing dilution set, and
    /// calls the CustomField_ pair.
    /// </summary>
    internal static unsafe void WriteBillingDiscountSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.BillingDiscountVector* pVector2;
        CBillingDiscountSet* _this = (CBillingDiscountSet*)((byte*)valueOperations + 2632);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.BillingDiscountVector*)_this;
        }
        else
        {
            pVector2 = (std.BillingDiscountVector*)((byte*)_this + 12);
        }
        // Only the distance between the two words matters, not where they lie: words 64 and 96 and
        // words 9000 and 9032 both give 32 >> 3 = 4.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            CustomField_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            CustomField_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Forwards the CCustomFieldsDataSet at byte 2464 to the CustomFieldLibrary_ pair.
    /// </summary>
    internal static unsafe void WriteCustomFieldsDataSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.CustomFieldsDataVector* pVector2;
        CCustomFieldsDataSet* _this = (CCustomFieldsDataSet*)((byte*)valueOperations + 2464);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.CustomFieldsDataVector*)_this;
        }
        else
        {
            pVector2 = (std.CustomFieldsDataVector*)((byte*)_this + 12);
        }
        // The shift rounds down a distance that is not a multiple of 8: words 10 and 49 give 39 >>
        // 3 = 4, so CustomFieldLibrary_TDoInternal is used.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            CustomFieldLibrary_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            CustomFieldLibrary_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Handles the CTaxEntrySet at byte 2016 and passes the operation through unchanged, so the
    /// CustomFieldLibraryItem_ helpers still see whether it was Insert.
    /// </summary>
    internal static unsafe void WriteTaxEntrySet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.TaxEntryVector* pVector2;
        CTaxEntrySet* _this = (CTaxEntrySet*)((byte*)valueOperations + 2016);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.TaxEntryVector*)_this;
        }
        else
        {
            pVector2 = (std.TaxEntryVector*)((byte*)_this + 12);
        }
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            // Receives the ComparisonSettings at block offset 2040 (2016 + 24), whichever of the
            // two vectors was picked.
            CustomFieldLibraryItem_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            CustomFieldLibraryItem_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Dispatches the CTaxGroupSet at byte 1904 to the DocumentWorkItem_ pair.
    /// </summary>
    internal static unsafe void WriteTaxGroupSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.TaxGroupVector* pVector2;
        CTaxGroupSet* _this = (CTaxGroupSet*)((byte*)valueOperations + 1904);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.TaxGroupVector*)_this;
        }
        else
        {
            // Non-Insert operations read the vector at block offset 1916; its first two words
            // decide the call exactly as for the Insert vector.
            pVector2 = (std.TaxGroupVector*)((byte*)_this + 12);
        }
        // Words 800 and 960 give 160 >> 3 = 20, which is sent to
        // DocumentWorkItem_PopulateProducedItems.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            DocumentWorkItem_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            DocumentWorkItem_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Handles the CTaxGroupLibrarySet at byte 1792; its helper pair is the TaxEntry_ one.
    /// </summary>
    internal static unsafe void WriteTaxGroupLibrarySet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.TaxGroupLibraryVector* pVector2;
        CTaxGroupLibrarySet* _this = (CTaxGroupLibrarySet*)((byte*)valueOperations + 1792);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.TaxGroupLibraryVector*)_this;
        }
        else
        {
            pVector2 = (std.TaxGroupLibraryVector*)((byte*)_this + 12);
        }
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            TaxEntry_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            // With a length of zero neither TaxEntry_ call happens, so this method does no work at
            // all for that operation.
            TaxEntry_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Forwards the CTaxInfoSet at byte 1176 to the TaxGroup_ pair, choosing the vector by
    /// operation and the route by its length.
    /// </summary>
    internal static unsafe void WriteTaxInfoSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.TaxInfoVector* pVector2;
        CTaxInfoSet* _this = (CTaxInfoSet*)((byte*)valueOperations + 1176);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.TaxInfoVector*)_this;
        }
        else
        {
            pVector2 = (std.TaxInfoVector*)((byte*)_this + 12);
        }
        // Words 40 and 72 give 32 >> 3 = 4. One more 8-byte step (words 40 and 80) would reach 5
        // and switch to TaxGroup_PopulateProducedItems.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            TaxGroup_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            TaxGroup_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Handles the CTaxRuleGroupEntrySet at byte 504 with the TaxGroupLibrary_ helpers.
    /// </summary>
    internal static unsafe void WriteTaxRuleGroupEntrySet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.TaxRuleGroupEntryVector* pVector2;
        CTaxRuleGroupEntrySet* _this = (CTaxRuleGroupEntrySet*)((byte*)valueOperations + 504);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.TaxRuleGroupEntryVector*)_this;
        }
        else
        {
            // Every non-Insert operation uses the vector at block offset 516.
            pVector2 = (std.TaxRuleGroupEntryVector*)((byte*)_this + 12);
        }
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            TaxGroupLibrary_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            TaxGroupLibrary_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Dispatches the CTaxItemSet at byte 280 to the JobCostJournal_ pair. The transaction is only
    /// handed on; this method neither commits nor rolls it back.
    /// </summary>
    internal static unsafe void WriteTaxItemSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.TaxItemVector* pVector2;
        CTaxItemSet* _this = (CTaxItemSet*)((byte*)valueOperations + 280);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.TaxItemVector*)_this;
        }
        else
        {
            pVector2 = (std.TaxItemVector*)((byte*)_this + 12);
        }
        // Words 300 and 316 give 16 >> 3 = 2, which is sent to JobCostJournal_TDoInternal.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            JobCostJournal_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            JobCostJournal_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Handles the CTaxTemplateSet at byte 1456 with the DocumentListWithTaxRuleGroup_ pair.
    /// </summary>
    internal static unsafe void WriteTaxTemplateSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.TaxTemplateVector* pVector2;
        CTaxTemplateSet* _this = (CTaxTemplateSet*)((byte*)valueOperations + 1456);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.TaxTemplateVector*)_this;
        }
        else
        {
            pVector2 = (std.TaxTemplateVector*)((byte*)_this + 12);
        }
        // Two 32-bit ints are read, so the vector's first two fields must be 4-byte values at +0
        // and +4; words 0 and 200 give 25.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            DocumentListWithTaxRuleGroup_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            DocumentListWithTaxRuleGroup_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Forwards the CTaxTemplateItemSet at byte 1512, 56 bytes past the tax template set, to the
    /// DocumentListWithTaxSummary_ pair.
    /// </summary>
    internal static unsafe void WriteTaxTemplateItemSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.TaxTemplateItemVector* pVector2;
        CTaxTemplateItemSet* _this = (CTaxTemplateItemSet*)((byte*)valueOperations + 1512);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.TaxTemplateItemVector*)_this;
        }
        else
        {
            pVector2 = (std.TaxTemplateItemVector*)((byte*)_this + 12);
        }
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            DocumentListWithTaxSummary_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            // Runs for lengths 1 through 4, while its counterpart above runs for 5 and up, so
            // exactly one helper or none is called.
            DocumentListWithTaxSummary_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Handles the CApplicationServerOptionsSet at byte 3528 with the Integration_ pair.
    /// </summary>
    internal static unsafe void WriteApplicationServerOptionsSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.ApplicationServerOptionsVector* pVector2;
        CApplicationServerOptionsSet* _this = (CApplicationServerOptionsSet*)((byte*)valueOperations + 3528);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.ApplicationServerOptionsVector*)_this;
        }
        else
        {
            pVector2 = (std.ApplicationServerOptionsVector*)((byte*)_this + 12);
        }
        // Words 7000 and 7008 give 8 >> 3 = 1, which is enough for Integration_TDoInternal.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            Integration_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            Integration_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Routes the CDefaultOptionsSet at byte 2912 to the TemplateTaxItem_ helpers.
    /// </summary>
    internal static unsafe void WriteDefaultOptionsSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.DefaultOptionsVector* pVector2;
        CDefaultOptionsSet* _this = (CDefaultOptionsSet*)((byte*)valueOperations + 2912);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.DefaultOptionsVector*)_this;
        }
        else
        {
            // Any non-Insert operation measures the vector at block offset 2924 rather than 2912.
            pVector2 = (std.DefaultOptionsVector*)((byte*)_this + 12);
        }
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            TemplateTaxItem_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            TemplateTaxItem_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Dispatches the CStationSet at byte 2296 to the FRWindow_ pair.
    /// </summary>
    internal static unsafe void WriteStationSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.StationVector* pVector2;
        CStationSet* _this = (CStationSet*)((byte*)valueOperations + 2296);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.StationVector*)_this;
        }
        else
        {
            pVector2 = (std.StationVector*)((byte*)_this + 12);
        }
        // Words 256 and 512 give 256 >> 3 = 32, so FRWindow_PopulateProducedItems is called.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            FRWindow_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            FRWindow_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Handles the CResourceSet at byte 2128 with the Station_ pair of helpers.
    /// </summary>
    internal static unsafe void WriteResourceSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.ResourceVector* pVector2;
        CResourceSet* _this = (CResourceSet*)((byte*)valueOperations + 2128);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.ResourceVector*)_this;
        }
        else
        {
            pVector2 = (std.ResourceVector*)((byte*)_this + 12);
        }
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            // Takes its ComparisonSettings from block offset 2152.
            Station_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            Station_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Forwards the CResourceTypeSet at byte 2072 to the Resource_ pair.
    /// </summary>
    internal static unsafe void WriteResourceTypeSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.ResourceTypeVector* pVector2;
        CResourceTypeSet* _this = (CResourceTypeSet*)((byte*)valueOperations + 2072);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.ResourceTypeVector*)_this;
        }
        else
        {
            pVector2 = (std.ResourceTypeVector*)((byte*)_this + 12);
        }
        // Words 12 and 52 give 40 >> 3 = 5, the smallest length that reaches
        // Resource_PopulateProducedItems.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            Resource_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            Resource_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Handles the CThemesSet at byte 1848 with the ResourceType_ helpers.
    /// </summary>
    internal static unsafe void WriteThemesSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.ThemesVector* pVector2;
        CThemesSet* _this = (CThemesSet*)((byte*)valueOperations + 1848);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.ThemesVector*)_this;
        }
        else
        {
            // Non-Insert operations use the vector at block offset 1860.
            pVector2 = (std.ThemesVector*)((byte*)_this + 12);
        }
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            ResourceType_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            ResourceType_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Dispatches the CUserAdvFilterSet at byte 2240 to the Themes_ pair.
    /// </summary>
    internal static unsafe void WriteUserAdvFilterSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.UserAdvFilterVector* pVector2;
        CUserAdvFilterSet* _this = (CUserAdvFilterSet*)((byte*)valueOperations + 2240);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.UserAdvFilterVector*)_this;
        }
        else
        {
            pVector2 = (std.UserAdvFilterVector*)((byte*)_this + 12);
        }
        // Words 600 and 624 give 24 >> 3 = 3, so Themes_TDoInternal runs.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            Themes_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            Themes_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Handles the CStationAutoUpdateSet at byte 2352 with the UserAdvFilter_ pair.
    /// </summary>
    internal static unsafe void WriteStationAutoUpdateSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.StationAutoUpdateVector* pVector2;
        CStationAutoUpdateSet* _this = (CStationAutoUpdateSet*)((byte*)valueOperations + 2352);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.StationAutoUpdateVector*)_this;
        }
        else
        {
            pVector2 = (std.StationAutoUpdateVector*)((byte*)_this + 12);
        }
        // Words 2000 and 2800 give 800 >> 3 = 100, which is sent to
        // UserAdvFilter_PopulateProducedItems.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            UserAdvFilter_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            UserAdvFilter_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Forwards the CIndustryTypeSet at byte 728 to the IndustryType_ pair, with the same vector
    /// choice and threshold as the other methods here.
    /// </summary>
    internal static unsafe void WriteIndustryTypeSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.IndustryTypeVector* pVector2;
        CIndustryTypeSet* _this = (CIndustryTypeSet*)((byte*)valueOperations + 728);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.IndustryTypeVector*)_this;
        }
        else
        {
            pVector2 = (std.IndustryTypeVector*)((byte*)_this + 12);
        }
        // Words 90 and 106 give 16 >> 3 = 2, so IndustryType_TDoInternal is used.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            IndustryType_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            IndustryType_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Handles the CCustomReportLibrarySet at byte 3864 with the Elements_ helpers.
    /// </summary>
    internal static unsafe void WriteCustomReportLibrarySet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.CustomReportLibraryVector* pVector2;
        CCustomReportLibrarySet* _this = (CCustomReportLibrarySet*)((byte*)valueOperations + 3864);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.CustomReportLibraryVector*)_this;
        }
        else
        {
            // For non-Insert operations the vector is read at block offset 3876.
            pVector2 = (std.CustomReportLibraryVector*)((byte*)_this + 12);
        }
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            Elements_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            Elements_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Dispatches the CCustomReportStyleSet at byte 3920, the highest set offset in this file, to
    /// the ElementsCL_ pair; the block must reach at least its settings at 3944.
    /// </summary>
    internal static unsafe void WriteCustomReportStyleSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.CustomReportStyleVector* pVector2;
        CCustomReportStyleSet* _this = (CCustomReportStyleSet*)((byte*)valueOperations + 3920);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.CustomReportStyleVector*)_this;
        }
        else
        {
            pVector2 = (std.CustomReportStyleVector*)((byte*)_this + 12);
        }
        // Words 1000 and 1048 give 48 >> 3 = 6, which is sent to ElementsCL_PopulateProducedItems.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            ElementsCL_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            ElementsCL_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Handles the CCustomReportSet at byte 3024 with the ElementsPS_ pair.
    /// </summary>
    internal static unsafe void WriteCustomReportSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.CustomReportVector* pVector2;
        CCustomReportSet* _this = (CCustomReportSet*)((byte*)valueOperations + 3024);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.CustomReportVector*)_this;
        }
        else
        {
            pVector2 = (std.CustomReportVector*)((byte*)_this + 12);
        }
        // Words 500 and 504 give 4 >> 3 = 0, because the shift drops the remainder, so neither
        // ElementsPS_ call is made.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            ElementsPS_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            ElementsPS_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Forwards the CCustomReportPageSizeSet at byte 3080 to the ElementsSL_ pair.
    /// </summary>
    internal static unsafe void WriteCustomReportPageSizeSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.CustomReportPageSizeVector* pVector2;
        CCustomReportPageSizeSet* _this = (CCustomReportPageSizeSet*)((byte*)valueOperations + 3080);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.CustomReportPageSizeVector*)_this;
        }
        else
        {
            pVector2 = (std.CustomReportPageSizeVector*)((byte*)_this + 12);
        }
        // Words 320 and 352 give 32 >> 3 = 4, so ElementsSL_TDoInternal runs.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            ElementsSL_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            ElementsSL_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Handles the CCustomReportOrientationSet at byte 2800 with the ElementsOR_ helpers.
    /// </summary>
    internal static unsafe void WriteCustomReportOrientationSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.CustomReportOrientationVector* pVector2;
        CCustomReportOrientationSet* _this = (CCustomReportOrientationSet*)((byte*)valueOperations + 2800);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.CustomReportOrientationVector*)_this;
        }
        else
        {
            // The non-Insert vector is at block offset 2812.
            pVector2 = (std.CustomReportOrientationVector*)((byte*)_this + 12);
        }
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            ElementsOR_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            ElementsOR_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Dispatches the CCustomReportDataSourceSet at byte 2856 to the ElementsTL_ pair.
    /// </summary>
    internal static unsafe void WriteCustomReportDataSourceSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.CustomReportDataSourceVector* pVector2;
        CCustomReportDataSourceSet* _this = (CCustomReportDataSourceSet*)((byte*)valueOperations + 2856);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.CustomReportDataSourceVector*)_this;
        }
        else
        {
            pVector2 = (std.CustomReportDataSourceVector*)((byte*)_this + 12);
        }
        // Words 64 and 128 give 64 >> 3 = 8, which is sent to ElementsTL_PopulateProducedItems.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            ElementsTL_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            ElementsTL_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Handles the C_CombinedReportSetSet at byte 1120 with the CompanyThemesForClient_ pair.
    /// </summary>
    internal static unsafe void WriteCombinedReportSetSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.CombinedReportSetVector* pVector2;
        C_CombinedReportSetSet* _this = (C_CombinedReportSetSet*)((byte*)valueOperations + 1120);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.CombinedReportSetVector*)_this;
        }
        else
        {
            pVector2 = (std.CombinedReportSetVector*)((byte*)_this + 12);
        }
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            // The ComparisonSettings come from block offset 1144.
            CompanyThemesForClient_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            CompanyThemesForClient_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Forwards the CSystemSettingsSet at byte 3248 to the UserAdditionalFilter_ pair.
    /// </summary>
    internal static unsafe void WriteSystemSettingsSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.SystemSettingsVector* pVector2;
        CSystemSettingsSet* _this = (CSystemSettingsSet*)((byte*)valueOperations + 3248);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.SystemSettingsVector*)_this;
        }
        else
        {
            pVector2 = (std.SystemSettingsVector*)((byte*)_this + 12);
        }
        // Words 3300 and 3308 give 8 >> 3 = 1, which is enough for
        // UserAdditionalFilter_TDoInternal.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            UserAdditionalFilter_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            UserAdditionalFilter_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Handles the CResourceOperatorSet at byte 1232 with the CompanyThemes_ helpers.
    /// </summary>
    internal static unsafe void WriteResourceOperatorSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.ResourceOperatorVector* pVector2;
        CResourceOperatorSet* _this = (CResourceOperatorSet*)((byte*)valueOperations + 1232);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.ResourceOperatorVector*)_this;
        }
        else
        {
            // The non-Insert vector is at block offset 1244.
            pVector2 = (std.ResourceOperatorVector*)((byte*)_this + 12);
        }
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            CompanyThemes_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            CompanyThemes_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Dispatches the CEngineeringStandardValueIndexSet at byte 1624 to the CustomReportItem_ pair.
    /// </summary>
    internal static unsafe void WriteEngineeringStandardValueIndexSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.EngineeringStandardValueIndexVector* pVector2;
        CEngineeringStandardValueIndexSet* _this = (CEngineeringStandardValueIndexSet*)((byte*)valueOperations + 1624);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.EngineeringStandardValueIndexVector*)_this;
        }
        else
        {
            pVector2 = (std.EngineeringStandardValueIndexVector*)((byte*)_this + 12);
        }
        // Words 700 and 740 give 40 >> 3 = 5, which is sent to
        // CustomReportItem_PopulateProducedItems.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            CustomReportItem_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            CustomReportItem_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Handles the CElementsDataSet at byte 3696 with the CustomReportLibrary_ pair.
    /// </summary>
    internal static unsafe void WriteElementsDataSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.ElementsDataVector* pVector2;
        CElementsDataSet* _this = (CElementsDataSet*)((byte*)valueOperations + 3696);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.ElementsDataVector*)_this;
        }
        else
        {
            pVector2 = (std.ElementsDataVector*)((byte*)_this + 12);
        }
        // Words 0 and 24 give 24 >> 3 = 3, so CustomReportLibrary_TDoInternal runs.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            CustomReportLibrary_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            CustomReportLibrary_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }

    /// <summary>
    /// Forwards the CCompanyThemesSet at byte 1288 to the CompanyThemeForClient_ pair.
    /// </summary>
    internal static unsafe void WriteCompanyThemesSet(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.CompanyThemesVector* pVector2;
        CCompanyThemesSet* _this = (CCompanyThemesSet*)((byte*)valueOperations + 1288);
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector2 = (std.CompanyThemesVector*)_this;
        }
        else
        {
            pVector2 = (std.CompanyThemesVector*)((byte*)_this + 12);
        }
        // Words 1500 and 1580 give 80 >> 3 = 10, so CompanyThemeForClient_PopulateProducedItems is
        // called; equal words would call nothing.
        uint _tmpLength = (uint)(*(int*)((byte*)pVector2 + 4) - *(int*)pVector2 >> 3);
        if (_tmpLength >= 5)
        {
            CompanyThemeForClient_PopulateProducedItems(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
        else if (_tmpLength > 0)
        {
            CompanyThemeForClient_TDoInternal(connectionInfo, transaction, context, operation, pVector2, (std.ComparisonSettings*)((byte*)_this + 24));
        }
    }
}
