/*
 * Picks one of two write helpers for a block of CValueOperations, based on how many entries that
 * block holds, and provides typed readers over raw pointer data. The four dispatchers (ipx, ipy,
 * ipz, iqa) each find their block at a fixed byte offset. Each one takes the slot at the start of
 * the block for Insert and the slot 12 bytes further on for any other operation. It then counts
 * the entries between that slot's first two 32-bit words and sends five or more to one helper and
 * one to four to another. The k-readers return one of those two words as a typed pointer, and the
 * i-readers turn such a pointer into a C…Values pointer, so kse followed by iup leads from the
 * std.fa slot that ipx selects to a CVariableValues. jjo reloads the shared SQL settings.
 */
using System.Data.SqlClient;

internal partial class Module1
{
    /// <summary>
    /// ipx passes the caller's connection, transaction, context and operation to jal or jam
    /// unchanged, so either helper runs inside the same SqlTransaction. When the selected slot
    /// counts zero entries, neither helper is called and the method simply returns.
    /// </summary>
    internal unsafe static void ipx(DorriVia.ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.fa* pVector;
        // The block is found by raw byte arithmetic on valueOperations, so this offset must match
        // the in-memory layout of CValueOperations exactly; any shift in that layout would make
        // every read below land on the wrong bytes.
        eg* ptr = (eg*)((byte*)valueOperations + 4088);
        
        // Only Insert takes the slot at the start of the block; every other value of the operation
        // enum goes to the else branch.
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector = (std.fa*)ptr;
        }
        else
        {
            // The non-insert slot starts 12 bytes after the insert slot, and a further area starts
            // 24 bytes in; the helpers receive that area on both paths.
            pVector = (std.fa*)((byte*)ptr + 12);
        }
        
        // Shift binds more loosely than subtraction, so this is (second word minus first word)
        // shifted right by three, meaning divided by eight. For words 0x1000 and 0x1028 the
        // difference is 40, giving a count of 5. These are the same two positions that ksf (offset
        // 0) and kse (offset 4) return as pointers.
        uint size = (uint)(*(int*)((byte*)pVector + 4) - *(int*)pVector >> 3);
        
        // The cutoff includes five: counts of 5 and above go to jal, and counts from 1 through 4
        // go to jam.
        if (size >= 5)
        {
            // The area 24 bytes into the block is passed as a std.ek pointer whichever slot was
            // chosen, so insert and non-insert writes share it.
            jal(connectionInfo, transaction, context, operation, pVector, (std.ek*)((byte*)ptr + 24));
        }
        else if (size > 0)
        {
            // An empty slot, where both words are equal, gives a count of 0 and skips both calls.
            jam(connectionInfo, transaction, context, operation, pVector, (std.ek*)((byte*)ptr + 24));
        }
    }

    /// <summary>
    /// ipy follows the same steps as ipx, but for the block at offset 3640, read as std.fi slots;
    /// jan takes five or more entries and jao takes one to four.
    /// </summary>
    internal unsafe static void ipy(DorriVia.ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.fi* pVector;
        // The four dispatchers use different offsets (4088, 3640, 3192, 1568), so each one owns a
        // separate region of CValueOperations, and any change to that layout needs each constant
        // updated.
        dz* ptr = (dz*)((byte*)valueOperations + 3640);
        
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector = (std.fi*)ptr;
        }
        else
        {
            // The slot offsets 0 and 12 and the area offset 24 are the same in all four
            // dispatchers, so the blocks they address must share one internal arrangement.
            pVector = (std.fi*)((byte*)ptr + 12);
        }
        
        // Counting works the same way as in ipx; kst and kss read these same two words of a std.fi
        // as std.kk pointers, which iur and ius then turn into CTotalsPageTemplateDetailValues
        // pointers.
        uint size = (uint)(*(int*)((byte*)pVector + 4) - *(int*)pVector >> 3);
        
        if (size >= 5)
        {
            // The helpers get the slot pointer itself rather than a copy of its entries, so they
            // read from the same words the count was taken from.
            jan(connectionInfo, transaction, context, operation, pVector, (std.ek*)((byte*)ptr + 24));
        }
        else if (size > 0)
        {
            jao(connectionInfo, transaction, context, operation, pVector, (std.ek*)((byte*)ptr + 24));
        }
    }

    /// <summary>
    /// ipz applies the same selection to the block at offset 3192, read as std.fq slots, sending
    /// five or more entries to jap and one to four to jaq.
    /// </summary>
    internal unsafe static void ipz(DorriVia.ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.fq* pVector;
        // The area passed at 24 bytes is relative to this block, not to valueOperations, so it
        // sits 3216 bytes into CValueOperations.
        dr* ptr = (dr*)((byte*)valueOperations + 3192);
        
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector = (std.fq*)ptr;
        }
        else
        {
            pVector = (std.fq*)((byte*)ptr + 12);
        }
        
        // With a word difference of 24 the count is 3, which falls into the one-to-four range and
        // reaches jaq.
        uint size = (uint)(*(int*)((byte*)pVector + 4) - *(int*)pVector >> 3);
        
        if (size >= 5)
        {
            jap(connectionInfo, transaction, context, operation, pVector, (std.ek*)((byte*)ptr + 24));
        }
        else if (size > 0)
        {
            jaq(connectionInfo, transaction, context, operation, pVector, (std.ek*)((byte*)ptr + 24));
        }
    }

    /// <summary>
    /// iqa does the same for the block at offset 1568, read as std.gt slots, with jar for five or
    /// more entries and jas for one to four.
    /// </summary>
    internal unsafe static void iqa(DorriVia.ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, InsertUpdateDeleteOperation operation, CValueOperations* valueOperations)
    {
        std.gt* pVector;
        // kvp and kvo read the two words of the chosen std.gt as std.ms pointers, and iuv or iuw
        // turns those into CItemTableDetailValues pointers.
        cm* ptr = (cm*)((byte*)valueOperations + 1568);
        
        if (operation == InsertUpdateDeleteOperation.Insert)
        {
            pVector = (std.gt*)ptr;
        }
        else
        {
            pVector = (std.gt*)((byte*)ptr + 12);
        }
        
        // A difference of 8 gives a count of 1, the smallest count that reaches jas; any
        // difference from 0 to 7 shifts down to 0, and then nothing is called.
        uint size = (uint)(*(int*)((byte*)pVector + 4) - *(int*)pVector >> 3);
        
        if (size >= 5)
        {
            jar(connectionInfo, transaction, context, operation, pVector, (std.ek*)((byte*)ptr + 24));
        }
        else if (size > 0)
        {
            jas(connectionInfo, transaction, context, operation, pVector, (std.ek*)((byte*)ptr + 24));
        }
    }

    /// <summary>
    /// Returns the first pointer-sized word at p, reinterpreted as a CUnitValues pointer; p must
    /// point to readable memory, because nothing is checked before the dereference.
    /// </summary>
    internal unsafe static CUnitValues* iqb(std.ka* p)
    {
        return *(CUnitValues**)p;
    }

    /// <summary>
    /// Has the same body as iqb, so both return the same pointer for the same p, and callers can
    /// use either one.
    /// </summary>
    internal unsafe static CUnitValues* iqc(std.ka* p)
    {
        return *(CUnitValues**)p;
    }

    /// <summary>
    /// Reads the CTakeoffAuditValues pointer stored at the start of a std.iy; ksv and ksu give
    /// std.iy pointers from the two words of a std.fj.
    /// </summary>
    internal unsafe static CTakeoffAuditValues* iqd(std.iy* p)
    {
        return *(CTakeoffAuditValues**)p;
    }

    /// <summary>
    /// Reads the CMultiCurrencyConversionValues pointer at the start of a std.lu; kul and kuk give
    /// std.lu pointers from a std.ge, and iqf is an identical twin.
    /// </summary>
    internal unsafe static CMultiCurrencyConversionValues* iqe(std.lu* p)
    {
        return *(CMultiCurrencyConversionValues**)p;
    }

    internal unsafe static CMultiCurrencyConversionValues* iqf(std.lu* p)
    {
        return *(CMultiCurrencyConversionValues**)p;
    }

    /// <summary>
    /// Reads the CModelLineImageValues pointer at the start of a std.ie, which kvb or kva obtains
    /// from a std.gm.
    /// </summary>
    internal unsafe static CModelLineImageValues* iqg(std.ie* p)
    {
        return *(CModelLineImageValues**)p;
    }

    /// <summary>
    /// Reads the CLocationValues pointer at the start of a std.mp; kvl and kvk give those std.mp
    /// pointers from a std.gr.
    /// </summary>
    internal unsafe static CLocationValues* iqh(std.mp* p)
    {
        return *(CLocationValues**)p;
    }

    internal unsafe static CLocationValues* iqi(std.mp* p)
    {
        return *(CLocationValues**)p;
    }

    /// <summary>
    /// Reads the CAlternateStatusValues pointer at the start of a std.ja, the pointer type returned
    /// by kxf and kxe for a std.hs.
    /// </summary>
    internal unsafe static CAlternateStatusValues* iqj(std.ja* p)
    {
        return *(CAlternateStatusValues**)p;
    }

    internal unsafe static CAlternateValues* iqk(std.ib* p)
    {
        return *(CAlternateValues**)p;
    }

    /// <summary>
    /// Reads the CImageDataValues pointer at the start of a std.my; kvt and kvs give std.my
    /// pointers from a std.gw.
    /// </summary>
    internal unsafe static CImageDataValues* iql(std.my* p)
    {
        return *(CImageDataValues**)p;
    }

    internal unsafe static CImageDataValues* iqm(std.my* p)
    {
        return *(CImageDataValues**)p;
    }

    /// <summary>
    /// Reads the CDataSourceValues pointer at the start of a std.jc, which kwd or kwc returns for a
    /// std.hc.
    /// </summary>
    internal unsafe static CDataSourceValues* iqn(std.jc* p)
    {
        return *(CDataSourceValues**)p;
    }

    internal unsafe static CCrewResourceValues* iqo(std.iq* p)
    {
        return *(CCrewResourceValues**)p;
    }

    internal unsafe static CCrewValues* iqp(std.ir* p)
    {
        return *(CCrewValues**)p;
    }

    /// <summary>
    /// Reads the CCityCostIndexValues pointer at the start of a std.iu; kwr and kwq return std.iu
    /// pointers from a std.hj.
    /// </summary>
    internal unsafe static CCityCostIndexValues* iqq(std.iu* p)
    {
        return *(CCityCostIndexValues**)p;
    }

    internal unsafe static CBidGroupValues* iqr(std.ix* p)
    {
        return *(CBidGroupValues**)p;
    }

    internal unsafe static CAssemblyValues* iqs(std.iz* p)
    {
        return *(CAssemblyValues**)p;
    }

    /// <summary>
    /// Reads the CAddressBookCompanyValues pointer at the start of a std.oi, the type kxj and kxi
    /// return from a std.hu; iqu matches it.
    /// </summary>
    internal unsafe static CAddressBookCompanyValues* iqt(std.oi* p)
    {
        return *(CAddressBookCompanyValues**)p;
    }

    internal unsafe static CAddressBookCompanyValues* iqu(std.oi* p)
    {
        return *(CAddressBookCompanyValues**)p;
    }

    internal unsafe static CAddonBasisValues* iqv(std.om* p)
    {
        return *(CAddonBasisValues**)p;
    }

    internal unsafe static CAddonBasisValues* iqw(std.om* p)
    {
        return *(CAddonBasisValues**)p;
    }

    /// <summary>
    /// Reads the CUserFieldNamesValues pointer at the start of a std.jy; ksh and ksg give std.jy
    /// pointers from a std.fb.
    /// </summary>
    internal unsafe static CUserFieldNamesValues* iqx(std.jy* p)
    {
        return *(CUserFieldNamesValues**)p;
    }

    internal unsafe static CUserFieldNamesValues* iqy(std.jy* p)
    {
        return *(CUserFieldNamesValues**)p;
    }

    /// <summary>
    /// Reads the CTotalsValues pointer at the start of a std.kh, obtained from a std.fg through ksp
    /// or kso.
    /// </summary>
    internal unsafe static CTotalsValues* iqz(std.kh* p)
    {
        return *(CTotalsValues**)p;
    }

    internal unsafe static CTotalsValues* ira(std.kh* p)
    {
        return *(CTotalsValues**)p;
    }

    internal unsafe static CSpreadsheetSequenceValues* irb(std.im* p)
    {
        return *(CSpreadsheetSequenceValues**)p;
    }

    internal unsafe static CSpreadsheetItemOrderValues* irc(std.lc* p)
    {
        return *(CSpreadsheetItemOrderValues**)p;
    }

    internal unsafe static CSpreadsheetItemOrderValues* ird(std.lc* p)
    {
        return *(CSpreadsheetItemOrderValues**)p;
    }

    /// <summary>
    /// Reads the CProjectInfoValues pointer at the start of a std.lo; kuf and kue return std.lo
    /// pointers from a std.gb.
    /// </summary>
    internal unsafe static CProjectInfoValues* ire(std.lo* p)
    {
        return *(CProjectInfoValues**)p;
    }

    internal unsafe static CProjectInfoValues* irf(std.lo* p)
    {
        return *(CProjectInfoValues**)p;
    }

    internal unsafe static CGeneralSettingsValues* irg(std.na* p)
    {
        return *(CGeneralSettingsValues**)p;
    }

    internal unsafe static CGeneralSettingsValues* irh(std.na* p)
    {
        return *(CGeneralSettingsValues**)p;
    }

    internal unsafe static CCoverPageValues* iri(std.nq* p)
    {
        return *(CCoverPageValues**)p;
    }

    internal unsafe static CCoverPageValues* irj(std.nq* p)
    {
        return *(CCoverPageValues**)p;
    }

    /// <summary>
    /// Reads the CXmlStorageValues pointer at the start of a std.jq, which krz or kry returns for a
    /// std.ex.
    /// </summary>
    internal unsafe static CXmlStorageValues* irk(std.jq* p)
    {
        return *(CXmlStorageValues**)p;
    }

    internal unsafe static CXmlStorageValues* irl(std.jq* p)
    {
        return *(CXmlStorageValues**)p;
    }

    internal unsafe static CBuildInfoValues* irm(std.nx* p)
    {
        return *(CBuildInfoValues**)p;
    }

    internal unsafe static CBuildInfoValues* irn(std.nx* p)
    {
        return *(CBuildInfoValues**)p;
    }

    /// <summary>
    /// Reads the CWbsValueValues pointer at the start of a std.js, reached from a std.ey through
    /// ksb or ksa.
    /// </summary>
    internal unsafe static CWbsValueValues* iro(std.js* p)
    {
        return *(CWbsValueValues**)p;
    }

    internal unsafe static CWbsValueValues* irp(std.js* p)
    {
        return *(CWbsValueValues**)p;
    }

    internal unsafe static CWbsDefinitionValues* irq(std.ju* p)
    {
        return *(CWbsDefinitionValues**)p;
    }

    internal unsafe static CWbsDefinitionValues* irr(std.ju* p)
    {
        return *(CWbsDefinitionValues**)p;
    }

    internal unsafe static CTakeoffAuditActionValues* irs(std.hz* p)
    {
        return *(CTakeoffAuditActionValues**)p;
    }

    internal unsafe static CSubcontractorBidValues* irt(std.iw* p)
    {
        return *(CSubcontractorBidValues**)p;
    }

    internal unsafe static CSubcategoryValues* iru(std.jb* p)
    {
        return *(CSubcategoryValues**)p;
    }

    internal unsafe static CRateTableValues* irv(std.it* p)
    {
        return *(CRateTableValues**)p;
    }

    /// <summary>
    /// Reads the CPhaseValues pointer at the start of a std.lq; kuh and kug give std.lq pointers
    /// from a std.gc.
    /// </summary>
    internal unsafe static CPhaseValues* irw(std.lq* p)
    {
        return *(CPhaseValues**)p;
    }

    internal unsafe static CPhaseValues* irx(std.lq* p)
    {
        return *(CPhaseValues**)p;
    }

    internal unsafe static CModelValues* iry(std.ih* p)
    {
        return *(CModelValues**)p;
    }

    internal unsafe static CMaterialClassValues* irz(std.mn* p)
    {
        return *(CMaterialClassValues**)p;
    }

    internal unsafe static CMaterialClassValues* isa(std.mn* p)
    {
        return *(CMaterialClassValues**)p;
    }

    internal unsafe static CCrewDetailValues* isb(std.nm* p)
    {
        return *(CCrewDetailValues**)p;
    }

    internal unsafe static CCrewDetailValues* isc(std.nm* p)
    {
        return *(CCrewDetailValues**)p;
    }

    /// <summary>
    /// Reads the CCityCostIndexDetailValues pointer at the start of a std.nv, obtained from a
    /// std.hk through kwt or kws.
    /// </summary>
    internal unsafe static CCityCostIndexDetailValues* isd(std.nv* p)
    {
        return *(CCityCostIndexDetailValues**)p;
    }

    internal unsafe static CCityCostIndexDetailValues* ise(std.nv* p)
    {
        return *(CCityCostIndexDetailValues**)p;
    }

    internal unsafe static CAssemblyDetailValues* isf(std.hx* p)
    {
        return *(CAssemblyDetailValues**)p;
    }

    internal unsafe static CAddonValues* isg(std.ok* p)
    {
        return *(CAddonValues**)p;
    }

    internal unsafe static CAddonValues* ish(std.ok* p)
    {
        return *(CAddonValues**)p;
    }

    internal unsafe static CCrewCalcValues* isi(std.no* p)
    {
        return *(CCrewCalcValues**)p;
    }

    internal unsafe static CCrewCalcValues* isj(std.no* p)
    {
        return *(CCrewCalcValues**)p;
    }

    internal unsafe static CTakeoffAuditDimensionValues* isk(std.kp* p)
    {
        return *(CTakeoffAuditDimensionValues**)p;
    }

    internal unsafe static CTakeoffAuditDimensionValues* isl(std.kp* p)
    {
        return *(CTakeoffAuditDimensionValues**)p;
    }

    /// <summary>
    /// Reads the CRateTableDetailValues pointer at the start of a std.lk; kub and kua return std.lk
    /// pointers from a std.fz.
    /// </summary>
    internal unsafe static CRateTableDetailValues* ism(std.lk* p)
    {
        return *(CRateTableDetailValues**)p;
    }

    internal unsafe static CRateTableDetailValues* isn(std.lk* p)
    {
        return *(CRateTableDetailValues**)p;
    }

    internal unsafe static CRateTableColumnHeadingValues* iso(std.lm* p)
    {
        return *(CRateTableColumnHeadingValues**)p;
    }

    internal unsafe static CRateTableColumnHeadingValues* isp(std.lm* p)
    {
        return *(CRateTableColumnHeadingValues**)p;
    }

    internal unsafe static COverlineValues* isq(std.ls* p)
    {
        return *(COverlineValues**)p;
    }

    internal unsafe static COverlineValues* isr(std.ls* p)
    {
        return *(COverlineValues**)p;
    }

    /// <summary>
    /// Reads the CModelLineValues pointer at the start of a std.ij, which kuz or kuy returns for a
    /// std.gl.
    /// </summary>
    internal unsafe static CModelLineValues* iss(std.ij* p)
    {
        return *(CModelLineValues**)p;
    }

    internal unsafe static CModelFormulaValues* ist(std.mh* p)
    {
        return *(CModelFormulaValues**)p;
    }

    internal unsafe static CModelFormulaValues* isu(std.mh* p)
    {
        return *(CModelFormulaValues**)p;
    }

    internal unsafe static CModelFieldValues* isv(std.ml* p)
    {
        return *(CModelFieldValues**)p;
    }

    internal unsafe static CModelFieldValues* isw(std.ml* p)
    {
        return *(CModelFieldValues**)p;
    }

    /// <summary>
    /// Reads the CEstimateItemValues pointer at the start of a std.iv; krx and krw give std.iv
    /// pointers from a std.ha.
    /// </summary>
    internal unsafe static CEstimateItemValues* isx(std.iv* p)
    {
        return *(CEstimateItemValues**)p;
    }

    internal unsafe static CBidGroupSelectionValues* isy(std.nz* p)
    {
        return *(CBidGroupSelectionValues**)p;
    }

    internal unsafe static CBidGroupSelectionValues* isz(std.nz* p)
    {
        return *(CBidGroupSelectionValues**)p;
    }

    internal unsafe static CAssemblyAttachmentValues* ita(std.oe* p)
    {
        return *(CAssemblyAttachmentValues**)p;
    }

    internal unsafe static CAssemblyAttachmentValues* itb(std.oe* p)
    {
        return *(CAssemblyAttachmentValues**)p;
    }

    internal unsafe static CItemAttachmentValues* itc(std.mw* p)
    {
        return *(CItemAttachmentValues**)p;
    }

    internal unsafe static CItemAttachmentValues* itd(std.mw* p)
    {
        return *(CItemAttachmentValues**)p;
    }

    internal unsafe static CItemCellFormatValues* ite(std.mu* p)
    {
        return *(CItemCellFormatValues**)p;
    }

    internal unsafe static CItemCellFormatValues* itf(std.mu* p)
    {
        return *(CItemCellFormatValues**)p;
    }

    internal unsafe static CTakeoffAuditItemValues* itg(std.kn* p)
    {
        return *(CTakeoffAuditItemValues**)p;
    }

    internal unsafe static CTakeoffAuditItemValues* ith(std.kn* p)
    {
        return *(CTakeoffAuditItemValues**)p;
    }

    internal unsafe static CSelfPerformValues* iti(std.le* p)
    {
        return *(CSelfPerformValues**)p;
    }

    internal unsafe static CSelfPerformValues* itj(std.le* p)
    {
        return *(CSelfPerformValues**)p;
    }

    /// <summary>
    /// Reads the CModelVariableValues pointer at the start of a std.ly, reached from a std.gg
    /// through kup or kuo.
    /// </summary>
    internal unsafe static CModelVariableValues* itk(std.ly* p)
    {
        return *(CModelVariableValues**)p;
    }

    internal unsafe static CModelVariableValues* itl(std.ly* p)
    {
        return *(CModelVariableValues**)p;
    }

    internal unsafe static CModelTakeoffPassValues* itm(std.ii* p)
    {
        return *(CModelTakeoffPassValues**)p;
    }

    internal unsafe static CModelListItemValues* itn(std.md* p)
    {
        return *(CModelListItemValues**)p;
    }

    internal unsafe static CModelListItemValues* ito(std.md* p)
    {
        return *(CModelListItemValues**)p;
    }

    internal unsafe static CModelFieldValueValues* itp(std.mj* p)
    {
        return *(CModelFieldValueValues**)p;
    }

    internal unsafe static CModelFieldValueValues* itq(std.mj* p)
    {
        return *(CModelFieldValueValues**)p;
    }

    /// <summary>
    /// Reads the CModelVariablePassValues pointer at the start of a std.ic, which kur or kuq
    /// returns for a std.gh.
    /// </summary>
    internal unsafe static CModelVariablePassValues* itr(std.ic* p)
    {
        return *(CModelVariablePassValues**)p;
    }

    internal unsafe static CModelVariableValueValues* its(std.lw* p)
    {
        return *(CModelVariableValueValues**)p;
    }

    internal unsafe static CModelVariableValueValues* itt(std.lw* p)
    {
        return *(CModelVariableValueValues**)p;
    }

    internal unsafe static CConstructValues* itu(std.ns* p)
    {
        return *(CConstructValues**)p;
    }

    internal unsafe static CConstructValues* itv(std.ns* p)
    {
        return *(CConstructValues**)p;
    }

    /// <summary>
    /// Reads the CUnitConversionSystemValues pointer at the start of a std.hy; ksn and ksm return
    /// std.hy pointers from a std.fe.
    /// </summary>
    internal unsafe static CUnitConversionSystemValues* itw(std.hy* p)
    {
        return *(CUnitConversionSystemValues**)p;
    }

    internal unsafe static CUnitConversionValues* itx(std.kc* p)
    {
        return *(CUnitConversionValues**)p;
    }

    internal unsafe static CUnitConversionValues* ity(std.kc* p)
    {
        return *(CUnitConversionValues**)p;
    }

    internal unsafe static CSpreadsheetLayoutValues* itz(std.ip* p)
    {
        return *(CSpreadsheetLayoutValues**)p;
    }

    internal unsafe static CSpreadsheetLayoutDetailValues* iua(std.kz* p)
    {
        return *(CSpreadsheetLayoutDetailValues**)p;
    }

    internal unsafe static CSpreadsheetLayoutDetailValues* iub(std.kz* p)
    {
        return *(CSpreadsheetLayoutDetailValues**)p;
    }

    /// <summary>
    /// Reads the CReportLayoutValues pointer at the start of a std.ia, obtained from a std.fx
    /// through ktx or ktw.
    /// </summary>
    internal unsafe static CReportLayoutValues* iuc(std.ia* p)
    {
        return *(CReportLayoutValues**)p;
    }

    internal unsafe static CReportLayoutDetailValues* iud(std.lg* p)
    {
        return *(CReportLayoutDetailValues**)p;
    }

    internal unsafe static CReportLayoutDetailValues* iue(std.lg* p)
    {
        return *(CReportLayoutDetailValues**)p;
    }

    internal unsafe static CDefaultSpreadsheetLayoutValues* iuf(std.nh* p)
    {
        return *(CDefaultSpreadsheetLayoutValues**)p;
    }

    internal unsafe static CDefaultSpreadsheetLayoutValues* iug(std.nh* p)
    {
        return *(CDefaultSpreadsheetLayoutValues**)p;
    }

    internal unsafe static CStandardDBItemSequenceValues* iuh(std.ku* p)
    {
        return *(CStandardDBItemSequenceValues**)p;
    }

    internal unsafe static CStandardDBItemSequenceValues* iui(std.ku* p)
    {
        return *(CStandardDBItemSequenceValues**)p;
    }

    /// <summary>
    /// Reads the CFormulaTableValues pointer at the start of a std.ne; kvz and kvy give std.ne
    /// pointers from a std.gz.
    /// </summary>
    internal unsafe static CFormulaTableValues* iuj(std.ne* p)
    {
        return *(CFormulaTableValues**)p;
    }

    internal unsafe static CFormulaTableValues* iuk(std.ne* p)
    {
        return *(CFormulaTableValues**)p;
    }

    internal unsafe static CItemTableValues* iul(std.ik* p)
    {
        return *(CItemTableValues**)p;
    }

    internal unsafe static CTotalsPageTemplateValues* ium(std.io* p)
    {
        return *(CTotalsPageTemplateValues**)p;
    }

    internal unsafe static CFormulaValues* iun(std.nc* p)
    {
        return *(CFormulaValues**)p;
    }

    internal unsafe static CFormulaValues* iuo(std.nc* p)
    {
        return *(CFormulaValues**)p;
    }

    /// <summary>
    /// Final step of the chain that starts at ipx: ksf or kse turns the selected std.fa slot into a
    /// std.jw pointer, and this method reads the CVariableValues pointer stored at its start.
    /// </summary>
    internal unsafe static CVariableValues* iup(std.jw* p)
    {
        return *(CVariableValues**)p;
    }

    internal unsafe static CVariableValues* iuq(std.jw* p)
    {
        return *(CVariableValues**)p;
    }

    /// <summary>
    /// Final step of the chain that starts at ipy: kst or kss turns the std.fi slot into a std.kk
    /// pointer, and this method reads the CTotalsPageTemplateDetailValues pointer stored at its
    /// start.
    /// </summary>
    internal unsafe static CTotalsPageTemplateDetailValues* iur(std.kk* p)
    {
        return *(CTotalsPageTemplateDetailValues**)p;
    }

    internal unsafe static CTotalsPageTemplateDetailValues* ius(std.kk* p)
    {
        return *(CTotalsPageTemplateDetailValues**)p;
    }

    /// <summary>
    /// Final step of the chain that starts at ipz: ktj or kti turns the std.fq slot into a std.kw
    /// pointer, and this method reads the CStandardDBItemValues pointer stored at its start.
    /// </summary>
    internal unsafe static CStandardDBItemValues* iut(std.kw* p)
    {
        return *(CStandardDBItemValues**)p;
    }

    internal unsafe static CStandardDBItemValues* iuu(std.kw* p)
    {
        return *(CStandardDBItemValues**)p;
    }

    /// <summary>
    /// Final step of the chain that starts at iqa: kvp or kvo turns the std.gt slot into a std.ms
    /// pointer, and this method reads the CItemTableDetailValues pointer stored at its start.
    /// </summary>
    internal unsafe static CItemTableDetailValues* iuv(std.ms* p)
    {
        return *(CItemTableDetailValues**)p;
    }

    internal unsafe static CItemTableDetailValues* iuw(std.ms* p)
    {
        return *(CItemTableDetailValues**)p;
    }

    /// <summary>
    /// In each k-reader pair, the first method reads the pointer stored 4 bytes into its argument
    /// and the second reads the one at offset 0. The two words sit next to each other only when
    /// pointers are 4 bytes wide, which matches the 32-bit reads the dispatchers use to count
    /// entries.
    /// </summary>
    internal unsafe static std.jq* kry(std.ex* p)
    {
        return *(std.jq**)((byte*)p + 4);
    }

    /// <summary>
    /// Returns the word at offset 0 of a std.ex as a std.jq pointer, with no null or range check.
    /// </summary>
    internal unsafe static std.jq* krz(std.ex* p)
    {
        return *(std.jq**)p;
    }

    internal unsafe static std.js* ksa(std.ey* p)
    {
        return *(std.js**)((byte*)p + 4);
    }

    internal unsafe static std.js* ksb(std.ey* p)
    {
        return *(std.js**)p;
    }

    internal unsafe static std.ju* ksc(std.ez* p)
    {
        return *(std.ju**)((byte*)p + 4);
    }

    internal unsafe static std.ju* ksd(std.ez* p)
    {
        return *(std.ju**)p;
    }

    /// <summary>
    /// For the std.fa slot that ipx selects, this returns the word that ipx subtracts from, and ksf
    /// returns the word that ipx subtracts. With 4-byte pointers, (kse minus ksf) in bytes divided
    /// by eight equals the count ipx computes.
    /// </summary>
    internal unsafe static std.jw* kse(std.fa* p)
    {
        return *(std.jw**)((byte*)p + 4);
    }

    /// <summary>
    /// Returns the slot's first word, the base of ipx's count; when it equals kse's result, ipx
    /// treats the slot as empty.
    /// </summary>
    internal unsafe static std.jw* ksf(std.fa* p)
    {
        return *(std.jw**)p;
    }

    internal unsafe static std.jy* ksg(std.fb* p)
    {
        return *(std.jy**)((byte*)p + 4);
    }

    internal unsafe static std.jy* ksh(std.fb* p)
    {
        return *(std.jy**)p;
    }

    internal unsafe static std.ka* ksi(std.fc* p)
    {
        return *(std.ka**)((byte*)p + 4);
    }

    internal unsafe static std.ka* ksj(std.fc* p)
    {
        return *(std.ka**)p;
    }

    internal unsafe static std.kc* ksk(std.fd* p)
    {
        return *(std.kc**)((byte*)p + 4);
    }

    internal unsafe static std.kc* ksl(std.fd* p)
    {
        return *(std.kc**)p;
    }

    internal unsafe static std.hy* ksm(std.fe* p)
    {
        return *(std.hy**)((byte*)p + 4);
    }

    internal unsafe static std.hy* ksn(std.fe* p)
    {
        return *(std.hy**)p;
    }

    internal unsafe static std.kh* kso(std.fg* p)
    {
        return *(std.kh**)((byte*)p + 4);
    }

    internal unsafe static std.kh* ksp(std.fg* p)
    {
        return *(std.kh**)p;
    }

    internal unsafe static std.io* ksq(std.fh* p)
    {
        return *(std.io**)((byte*)p + 4);
    }

    internal unsafe static std.io* ksr(std.fh* p)
    {
        return *(std.io**)p;
    }

    /// <summary>
    /// Returns the offset-4 word of the std.fi slot that ipy counts; kst returns the offset-0 word,
    /// and the byte distance between them divided by eight gives ipy's count.
    /// </summary>
    internal unsafe static std.kk* kss(std.fi* p)
    {
        return *(std.kk**)((byte*)p + 4);
    }

    internal unsafe static std.kk* kst(std.fi* p)
    {
        return *(std.kk**)p;
    }

    internal unsafe static std.iy* ksu(std.fj* p)
    {
        return *(std.iy**)((byte*)p + 4);
    }

    internal unsafe static std.iy* ksv(std.fj* p)
    {
        return *(std.iy**)p;
    }

    internal unsafe static std.kn* ksw(std.fk* p)
    {
        return *(std.kn**)((byte*)p + 4);
    }

    internal unsafe static std.kn* ksx(std.fk* p)
    {
        return *(std.kn**)p;
    }

    internal unsafe static std.kp* ksy(std.fl* p)
    {
        return *(std.kp**)((byte*)p + 4);
    }

    internal unsafe static std.kp* ksz(std.fl* p)
    {
        return *(std.kp**)p;
    }

    internal unsafe static std.hz* kta(std.fm* p)
    {
        return *(std.hz**)((byte*)p + 4);
    }

    internal unsafe static std.hz* ktb(std.fm* p)
    {
        return *(std.hz**)p;
    }

    internal unsafe static std.iw* ktc(std.fn* p)
    {
        return *(std.iw**)((byte*)p + 4);
    }

    internal unsafe static std.iw* ktd(std.fn* p)
    {
        return *(std.iw**)p;
    }

    internal unsafe static std.jb* kte(std.fo* p)
    {
        return *(std.jb**)((byte*)p + 4);
    }

    internal unsafe static std.jb* ktf(std.fo* p)
    {
        return *(std.jb**)p;
    }

    internal unsafe static std.ku* ktg(std.fp* p)
    {
        return *(std.ku**)((byte*)p + 4);
    }

    internal unsafe static std.ku* kth(std.fp* p)
    {
        return *(std.ku**)p;
    }

    /// <summary>
    /// Returns the offset-4 word of the std.fq slot that ipz counts, as a std.kw pointer; ktj
    /// supplies the offset-0 word.
    /// </summary>
    internal unsafe static std.kw* kti(std.fq* p)
    {
        return *(std.kw**)((byte*)p + 4);
    }

    internal unsafe static std.kw* ktj(std.fq* p)
    {
        return *(std.kw**)p;
    }

    internal unsafe static std.im* ktk(std.fr* p)
    {
        return *(std.im**)((byte*)p + 4);
    }

    internal unsafe static std.im* ktl(std.fr* p)
    {
        return *(std.im**)p;
    }

    internal unsafe static std.kz* ktm(std.fs* p)
    {
        return *(std.kz**)((byte*)p + 4);
    }

    internal unsafe static std.kz* ktn(std.fs* p)
    {
        return *(std.kz**)p;
    }

    internal unsafe static std.ip* kto(std.ft* p)
    {
        return *(std.ip**)((byte*)p + 4);
    }

    internal unsafe static std.ip* ktp(std.ft* p)
    {
        return *(std.ip**)p;
    }

    internal unsafe static std.lc* ktq(std.fu* p)
    {
        return *(std.lc**)((byte*)p + 4);
    }

    internal unsafe static std.lc* ktr(std.fu* p)
    {
        return *(std.lc**)p;
    }

    internal unsafe static std.le* kts(std.fv* p)
    {
        return *(std.le**)((byte*)p + 4);
    }

    internal unsafe static std.le* ktt(std.fv* p)
    {
        return *(std.le**)p;
    }

    internal unsafe static std.lg* ktu(std.fw* p)
    {
        return *(std.lg**)((byte*)p + 4);
    }

    internal unsafe static std.lg* ktv(std.fw* p)
    {
        return *(std.lg**)p;
    }

    internal unsafe static std.ia* ktw(std.fx* p)
    {
        return *(std.ia**)((byte*)p + 4);
    }

    internal unsafe static std.ia* ktx(std.fx* p)
    {
        return *(std.ia**)p;
    }

    internal unsafe static std.it* kty(std.fy* p)
    {
        return *(std.it**)((byte*)p + 4);
    }

    internal unsafe static std.it* ktz(std.fy* p)
    {
        return *(std.it**)p;
    }

    internal unsafe static std.lk* kua(std.fz* p)
    {
        return *(std.lk**)((byte*)p + 4);
    }

    internal unsafe static std.lk* kub(std.fz* p)
    {
        return *(std.lk**)p;
    }

    internal unsafe static std.lm* kuc(std.ga* p)
    {
        return *(std.lm**)((byte*)p + 4);
    }

    internal unsafe static std.lm* kud(std.ga* p)
    {
        return *(std.lm**)p;
    }

    internal unsafe static std.lo* kue(std.gb* p)
    {
        return *(std.lo**)((byte*)p + 4);
    }

    internal unsafe static std.lo* kuf(std.gb* p)
    {
        return *(std.lo**)p;
    }

    internal unsafe static std.lq* kug(std.gc* p)
    {
        return *(std.lq**)((byte*)p + 4);
    }

    internal unsafe static std.lq* kuh(std.gc* p)
    {
        return *(std.lq**)p;
    }

    internal unsafe static std.ls* kui(std.gd* p)
    {
        return *(std.ls**)((byte*)p + 4);
    }

    internal unsafe static std.ls* kuj(std.gd* p)
    {
        return *(std.ls**)p;
    }

    internal unsafe static std.lu* kuk(std.ge* p)
    {
        return *(std.lu**)((byte*)p + 4);
    }

    internal unsafe static std.lu* kul(std.ge* p)
    {
        return *(std.lu**)p;
    }

    internal unsafe static std.lw* kum(std.gf* p)
    {
        return *(std.lw**)((byte*)p + 4);
    }

    internal unsafe static std.lw* kun(std.gf* p)
    {
        return *(std.lw**)p;
    }

    internal unsafe static std.ly* kuo(std.gg* p)
    {
        return *(std.ly**)((byte*)p + 4);
    }

    internal unsafe static std.ly* kup(std.gg* p)
    {
        return *(std.ly**)p;
    }

    internal unsafe static std.ic* kuq(std.gh* p)
    {
        return *(std.ic**)((byte*)p + 4);
    }

    internal unsafe static std.ic* kur(std.gh* p)
    {
        return *(std.ic**)p;
    }

    internal unsafe static std.ih* kus(std.gi* p)
    {
        return *(std.ih**)((byte*)p + 4);
    }

    internal unsafe static std.ih* kut(std.gi* p)
    {
        return *(std.ih**)p;
    }

    internal unsafe static std.ii* kuu(std.gj* p)
    {
        return *(std.ii**)((byte*)p + 4);
    }

    internal unsafe static std.ii* kuv(std.gj* p)
    {
        return *(std.ii**)p;
    }

    internal unsafe static std.md* kuw(std.gk* p)
    {
        return *(std.md**)((byte*)p + 4);
    }

    internal unsafe static std.md* kux(std.gk* p)
    {
        return *(std.md**)p;
    }

    internal unsafe static std.ij* kuy(std.gl* p)
    {
        return *(std.ij**)((byte*)p + 4);
    }

    internal unsafe static std.ij* kuz(std.gl* p)
    {
        return *(std.ij**)p;
    }

    internal unsafe static std.ie* kva(std.gm* p)
    {
        return *(std.ie**)((byte*)p + 4);
    }

    internal unsafe static std.ie* kvb(std.gm* p)
    {
        return *(std.ie**)p;
    }

    internal unsafe static std.mh* kvc(std.gn* p)
    {
        return *(std.mh**)((byte*)p + 4);
    }

    internal unsafe static std.mh* kvd(std.gn* p)
    {
        return *(std.mh**)p;
    }

    internal unsafe static std.mj* kve(std.go* p)
    {
        return *(std.mj**)((byte*)p + 4);
    }

    internal unsafe static std.mj* kvf(std.go* p)
    {
        return *(std.mj**)p;
    }

    internal unsafe static std.ml* kvg(std.gp* p)
    {
        return *(std.ml**)((byte*)p + 4);
    }

    internal unsafe static std.ml* kvh(std.gp* p)
    {
        return *(std.ml**)p;
    }

    internal unsafe static std.mn* kvi(std.gq* p)
    {
        return *(std.mn**)((byte*)p + 4);
    }

    internal unsafe static std.mn* kvj(std.gq* p)
    {
        return *(std.mn**)p;
    }

    internal unsafe static std.mp* kvk(std.gr* p)
    {
        return *(std.mp**)((byte*)p + 4);
    }

    internal unsafe static std.mp* kvl(std.gr* p)
    {
        return *(std.mp**)p;
    }

    internal unsafe static std.ik* kvm(std.gs* p)
    {
        return *(std.ik**)((byte*)p + 4);
    }

    internal unsafe static std.ik* kvn(std.gs* p)
    {
        return *(std.ik**)p;
    }

    /// <summary>
    /// Returns the offset-4 word of the std.gt slot that iqa counts, as a std.ms pointer; kvp
    /// supplies the offset-0 word.
    /// </summary>
    internal unsafe static std.ms* kvo(std.gt* p)
    {
        return *(std.ms**)((byte*)p + 4);
    }

    internal unsafe static std.ms* kvp(std.gt* p)
    {
        return *(std.ms**)p;
    }

    internal unsafe static std.mu* kvq(std.gu* p)
    {
        return *(std.mu**)((byte*)p + 4);
    }

    internal unsafe static std.mu* kvr(std.gu* p)
    {
        return *(std.mu**)p;
    }

    internal unsafe static std.my* kvs(std.gw* p)
    {
        return *(std.my**)((byte*)p + 4);
    }

    internal unsafe static std.my* kvt(std.gw* p)
    {
        return *(std.my**)p;
    }

    internal unsafe static std.na* kvu(std.gx* p)
    {
        return *(std.na**)((byte*)p + 4);
    }

    internal unsafe static std.na* kvv(std.gx* p)
    {
        return *(std.na**)p;
    }

    internal unsafe static std.nc* kvw(std.gy* p)
    {
        return *(std.nc**)((byte*)p + 4);
    }

    internal unsafe static std.nc* kvx(std.gy* p)
    {
        return *(std.nc**)p;
    }

    internal unsafe static std.ne* kvy(std.gz* p)
    {
        return *(std.ne**)((byte*)p + 4);
    }

    internal unsafe static std.ne* kvz(std.gz* p)
    {
        return *(std.ne**)p;
    }

    /// <summary>
    /// Follows the same pattern as its neighbours despite sitting out of name order: it reads
    /// offset 4 of a std.ha as a std.iv pointer, which isx turns into CEstimateItemValues.
    /// </summary>
    internal unsafe static std.iv* krw(std.ha* p)
    {
        return *(std.iv**)((byte*)p + 4);
    }

    internal unsafe static std.iv* krx(std.ha* p)
    {
        return *(std.iv**)p;
    }

    internal unsafe static std.nh* kwa(std.hb* p)
    {
        return *(std.nh**)((byte*)p + 4);
    }

    internal unsafe static std.nh* kwb(std.hb* p)
    {
        return *(std.nh**)p;
    }

    internal unsafe static std.jc* kwc(std.hc* p)
    {
        return *(std.jc**)((byte*)p + 4);
    }

    internal unsafe static std.jc* kwd(std.hc* p)
    {
        return *(std.jc**)p;
    }

    internal unsafe static std.ir* kwe(std.hd* p)
    {
        return *(std.ir**)((byte*)p + 4);
    }

    internal unsafe static std.ir* kwf(std.hd* p)
    {
        return *(std.ir**)p;
    }

    internal unsafe static std.iq* kwg(std.he* p)
    {
        return *(std.iq**)((byte*)p + 4);
    }

    internal unsafe static std.iq* kwh(std.he* p)
    {
        return *(std.iq**)p;
    }

    internal unsafe static std.nm* kwi(std.hf* p)
    {
        return *(std.nm**)((byte*)p + 4);
    }

    internal unsafe static std.nm* kwj(std.hf* p)
    {
        return *(std.nm**)p;
    }

    internal unsafe static std.no* kwk(std.hg* p)
    {
        return *(std.no**)((byte*)p + 4);
    }

    internal unsafe static std.no* kwl(std.hg* p)
    {
        return *(std.no**)p;
    }

    internal unsafe static std.nq* kwm(std.hh* p)
    {
        return *(std.nq**)((byte*)p + 4);
    }

    internal unsafe static std.nq* kwn(std.hh* p)
    {
        return *(std.nq**)p;
    }

    internal unsafe static std.ns* kwo(std.hi* p)
    {
        return *(std.ns**)((byte*)p + 4);
    }

    internal unsafe static std.ns* kwp(std.hi* p)
    {
        return *(std.ns**)p;
    }

    internal unsafe static std.iu* kwq(std.hj* p)
    {
        return *(std.iu**)((byte*)p + 4);
    }

    internal unsafe static std.iu* kwr(std.hj* p)
    {
        return *(std.iu**)p;
    }

    internal unsafe static std.nv* kws(std.hk* p)
    {
        return *(std.nv**)((byte*)p + 4);
    }

    internal unsafe static std.nv* kwt(std.hk* p)
    {
        return *(std.nv**)p;
    }

    internal unsafe static std.nx* kwu(std.hl* p)
    {
        return *(std.nx**)((byte*)p + 4);
    }

    internal unsafe static std.nx* kwv(std.hl* p)
    {
        return *(std.nx**)p;
    }

    internal unsafe static std.nz* kww(std.hm* p)
    {
        return *(std.nz**)((byte*)p + 4);
    }

    internal unsafe static std.nz* kwx(std.hm* p)
    {
        return *(std.nz**)p;
    }

    internal unsafe static std.ix* kwy(std.hn* p)
    {
        return *(std.ix**)((byte*)p + 4);
    }

    internal unsafe static std.ix* kwz(std.hn* p)
    {
        return *(std.ix**)p;
    }

    internal unsafe static std.iz* kxa(std.ho* p)
    {
        return *(std.iz**)((byte*)p + 4);
    }

    internal unsafe static std.iz* kxb(std.ho* p)
    {
        return *(std.iz**)p;
    }

    internal unsafe static std.hx* kxc(std.hp* p)
    {
        return *(std.hx**)((byte*)p + 4);
    }

    internal unsafe static std.hx* kxd(std.hp* p)
    {
        return *(std.hx**)p;
    }

    internal unsafe static std.ja* kxe(std.hs* p)
    {
        return *(std.ja**)((byte*)p + 4);
    }

    internal unsafe static std.ja* kxf(std.hs* p)
    {
        return *(std.ja**)p;
    }

    internal unsafe static std.ib* kxg(std.ht* p)
    {
        return *(std.ib**)((byte*)p + 4);
    }

    internal unsafe static std.ib* kxh(std.ht* p)
    {
        return *(std.ib**)p;
    }

    internal unsafe static std.oi* kxi(std.hu* p)
    {
        return *(std.oi**)((byte*)p + 4);
    }

    internal unsafe static std.oi* kxj(std.hu* p)
    {
        return *(std.oi**)p;
    }

    internal unsafe static std.ok* kxk(std.hv* p)
    {
        return *(std.ok**)((byte*)p + 4);
    }

    internal unsafe static std.ok* kxl(std.hv* p)
    {
        return *(std.ok**)p;
    }

    /// <summary>
    /// Last k-reader pair: it reads a std.hw as std.om pointers, which iqv or iqw turns into
    /// CAddonBasisValues pointers.
    /// </summary>
    internal unsafe static std.om* kxm(std.hw* p)
    {
        return *(std.om**)((byte*)p + 4);
    }

    internal unsafe static std.om* kxn(std.hw* p)
    {
        return *(std.om**)p;
    }

    /// <summary>
    /// Takes no arguments and returns nothing; its only effect is the Refresh call on the shared
    /// static SqlDBSettings.Settings instance.
    /// </summary>
    internal static void jjo()
    {
        DorriVia.SqlClient.SqlDBSettings.Settings.Refresh();
    }
}
