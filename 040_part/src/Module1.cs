/*
 * Wraps native estimating objects behind static helpers. A few members forward to the integration
 * and Eos helpers, compare strings, keep a main window handle, send window messages and round to
 * fixed decimal counts. Most of the class is sets of single-pointer helpers, one set per held
 * type, and each helper reads or writes the 8-byte pointer stored at the start of the holder
 * passed as c. Move and Detach hand a pointer over and zero the source slot. Replace and Release
 * pass a non-null old pointer to a per-type routine (fnx, fow, fpu, fqs, or frk, inx, ioh, iny,
 * inz or ioa followed by delete). Set, Construct and Swap overwrite slots without clearing the
 * source, so two slots can end up holding one pointer.
 */
using System.Runtime.InteropServices;
using Sage.EstBusinessObjects;
using ATL;
using NativeLayout;

internal partial class Module1
{
    /// <summary>
    /// Forwards the identifier pointer unchanged to AutodeskIntegrationHelper.ImportScope; nothing
    /// is checked or converted here, so a null pointer reaches the helper as is.
    /// </summary>
    internal static unsafe void RunImportScope(co* estimateGuid)
    {
        AutodeskIntegrationHelper.ImportScope(estimateGuid);
    }
    
    /// <summary>
    /// Same pass-through as RunImportScope, but to PublishResults; neither of the two calls the
    /// other.
    /// </summary>
    internal static unsafe void RunPublishResults(co* estimateGuid)
    {
        AutodeskIntegrationHelper.PublishResults(estimateGuid);
    }
    
    /// <summary>
    /// The U1 attribute marshals the bool to native callers as a single byte: 1 for equal, 0
    /// otherwise.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsStringEqualToChars(co* str1, char* psz2)
    {
        // A zero result from ijv maps to true and nonzero maps to false.
        return ijv(str1, psz2) == 0;
    }
    
    /// <summary>
    /// Returns whatever AfxGetStringManager yields, the MFC accessor for the string manager that
    /// ATL/MFC CString objects allocate through.
    /// </summary>
    internal static unsafe IAtlStringMgr* GetStringManager()
    {
        return AfxGetStringManager();
    }
    
    /// <summary>
    /// Queries EosHelper on every call; nothing is cached here, and the answer crosses to native
    /// code as one byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CheckNavigatorInstalled()
    {
        return EosHelper.GetIsNavigatorInstalled();
    }
    
    /// <summary>
    /// Launches without consulting CheckNavigatorInstalled first, so callers that need that check
    /// must make it themselves.
    /// </summary>
    internal static void StartNavigator()
    {
        EosHelper.LaunchNavigator();
    }
    
    /// <summary>
    /// The attachment pointer is read from the first 8 bytes of the parameter block by
    /// reinterpreting it as the holder type and handing it to ReleaseAttachmentHandle.
    /// </summary>
    internal static unsafe void ReleaseAttachmentParameter(EditItemAttachmentParameter* c)
    {
        ReleaseAttachmentHandle((cx*)c);
    }
    
    /// <summary>
    /// Reads the first 8 bytes at c as a 64-bit value and treats it as the data pointer; a zero
    /// slot means nothing is held, and fnx is skipped. The slot is not zeroed afterward, so
    /// releasing the same holder twice passes the same pointer to fnx twice.
    /// </summary>
    internal static unsafe void ReleaseAttachmentHandle(cx* c)
    {
        ItemAttachmentData* h = (ItemAttachmentData*)*(long*)c;
        if (h != null)
        {
            fnx(h, 1);
        }
    }
    
    /// <summary>
    /// Pure reinterpretation of the address; no data moves, so the result aliases c.
    /// </summary>
    internal static unsafe cz* CastToAttachmentBase(NativeBlock8N40* c)
    {
        return (cz*)c;
    }
    
    /// <summary>
    /// Acts only on _Ptr: a non-null pointer goes to fnx with the same flag 1 that
    /// ReleaseAttachmentHandle uses, and the slot in c keeps its value.
    /// </summary>
    internal static unsafe void ResetAttachmentBase(cz* c, ItemAttachmentData* _Ptr)
    {
        if (_Ptr != null)
        {
            fnx(_Ptr, 1);
        }
    }
    
    /// <summary>
    /// Reads the source, zeroes it, then writes c, in that order. c's previous pointer is
    /// overwritten without going to fnx, so c must be empty; use MoveAndReplaceAttachmentHandle for
    /// an occupied slot. The read-before-zero order keeps a self-move intact: with c == _Right
    /// holding P, h = P, the slot becomes 0, then P is written back.
    /// </summary>
    internal static unsafe cx* MoveAttachmentHandle(cx* c, cx* _Right)
    {
        ItemAttachmentData* h = *(ItemAttachmentData**)_Right;
        *(long*)_Right = 0;
        *(ItemAttachmentData**)c = h;
        return c;
    }
    
    /// <summary>
    /// Self-move trace: with c == _Right holding P, h = P, the slot is zeroed, and
    /// ReplaceAttachmentHandle then sees an old value of 0. It stores P and passes nothing to fnx,
    /// so P stays in place.
    /// </summary>
    internal static unsafe cx* MoveAndReplaceAttachmentHandle(cx* c, cx* _Right)
    {
        ItemAttachmentData* h = *(ItemAttachmentData**)_Right;
        *(long*)_Right = 0;
        ReplaceAttachmentHandle(c, h);
        return c;
    }
    
    /// <summary>
    /// Stores the new pointer before fnx runs on the old one. _Ptr must not be the non-null pointer
    /// already held, because it would be stored and then passed to fnx. A null _Ptr leaves the slot
    /// empty.
    /// </summary>
    internal static unsafe void ReplaceAttachmentHandle(cx* c, ItemAttachmentData* _Ptr)
    {
        ItemAttachmentData* h = *(ItemAttachmentData**)c;
        *(ItemAttachmentData**)c = _Ptr;
        if (h != null)
        {
            fnx(h, 1);
        }
    }
    
    /// <summary>
    /// Returns the stored pointer and zeroes the slot, so a later ReleaseAttachmentHandle on c does
    /// nothing; the caller now decides where the pointer goes.
    /// </summary>
    internal static unsafe ItemAttachmentData* DetachAttachmentHandle(cx* c)
    {
        ItemAttachmentData* h = *(ItemAttachmentData**)c;
        *(long*)c = 0;
        return h;
    }
    
    internal static unsafe cz* CastAttachmentHandleToBase(cx* c)
    {
        return (cz*)c;
    }
    
    internal static unsafe cz* GetAttachmentBase(cz* _Arg)
    {
        return _Arg;
    }
    
    /// <summary>
    /// Copies the pointer held at h into c; h itself is not cleared, so both locations name the
    /// same data afterward.
    /// </summary>
    internal static unsafe NativeBlock8N40* ConstructAttachmentWithValue(NativeBlock8N40* c, _One_then_variadic_args_t _, cz* _Val1, ItemAttachmentData** h)
    {
        *(ItemAttachmentData**)c = *h;
        return c;
    }
    
    internal static unsafe ItemAttachmentData* IdentityAttachmentData(ItemAttachmentData* _Arg)
    {
        return _Arg;
    }
    
    /// <summary>
    /// A plain overwrite: unlike ReplaceAttachmentHandle, the previous pointer is not passed to
    /// fnx, so use it only on an empty slot.
    /// </summary>
    internal static unsafe cx* SetAttachmentHandle(cx* c, ItemAttachmentData* _Ptr)
    {
        *(ItemAttachmentData**)c = _Ptr;
        return c;
    }
    
    /// <summary>
    /// Returns the old pointer and stores the new one, but *_New_val is left as it was. Example:
    /// *_Val = A and *_New_val = B give a result of A, with *_Val = B and *_New_val = B.
    /// </summary>
    internal static unsafe ItemAttachmentData* SwapAttachmentPointer(ItemAttachmentData** _Val, ItemAttachmentData** _New_val)
    {
        ItemAttachmentData* _Result = *_Val;
        *_Val = *_New_val;
        return _Result;
    }
    
    /// <summary>
    /// Same exchange as SwapAttachmentPointer, but the 8 bytes at the untyped _New_val are taken as
    /// an attachment pointer without any type check.
    /// </summary>
    internal static unsafe ItemAttachmentData* ExchangeAttachmentPointer(ItemAttachmentData** _Val, void** _New_val)
    {
        ItemAttachmentData* _Result = *_Val;
        *_Val = *(ItemAttachmentData**)_New_val;
        return _Result;
    }
    
    internal static unsafe ItemAttachmentData** AddressOfAttachmentPointer(ItemAttachmentData** _Arg)
    {
        return _Arg;
    }
    
    /// <summary>
    /// Same pointer copy as ConstructAttachmentWithValue; h keeps its value here too.
    /// </summary>
    internal static unsafe NativeBlock8N40* ConstructEmptyAttachment(NativeBlock8N40* c, _Zero_then_variadic_args_t _, ItemAttachmentData** h)
    {
        *(ItemAttachmentData**)c = *h;
        return c;
    }
    
    internal static unsafe ItemAttachmentData** IdentityAttachmentPointer(ItemAttachmentData** _Arg)
    {
        return _Arg;
    }
    
    /// <summary>
    /// Crew counterpart of ReleaseAttachmentParameter; the crew pointer comes from the first 8
    /// bytes of the parameter block.
    /// </summary>
    internal static unsafe void ReleaseCrewParameter(EditItemCrewParameter* c)
    {
        ReleaseCrewHandle((da*)c);
    }
    
    /// <summary>
    /// Same null-checked release as ReleaseAttachmentHandle, with fow in place of fnx; the slot is
    /// not cleared, so a second call repeats the fow call.
    /// </summary>
    internal static unsafe void ReleaseCrewHandle(da* c)
    {
        ItemCrewData* h = (ItemCrewData*)*(long*)c;
        if (h != null)
        {
            fow(h, 1);
        }
    }
    
    internal static unsafe dd* CastToCrewBase(NativeBlock8N41* c)
    {
        return (dd*)c;
    }
    
    /// <summary>
    /// Passes only _Ptr to fow when it is non-null; c is not read or changed.
    /// </summary>
    internal static unsafe void ResetCrewBase(dd* c, ItemCrewData* _Ptr)
    {
        if (_Ptr != null)
        {
            fow(_Ptr, 1);
        }
    }
    
    /// <summary>
    /// Moves the crew pointer and zeroes the source; c's old pointer is overwritten without fow, so
    /// c must be empty.
    /// </summary>
    internal static unsafe da* MoveCrewHandle(da* c, da* _Right)
    {
        ItemCrewData* h = *(ItemCrewData**)_Right;
        *(long*)_Right = 0;
        *(ItemCrewData**)c = h;
        return c;
    }
    
    /// <summary>
    /// Replacing move: a pointer already in c goes to fow through ReplaceCrewHandle, and a
    /// self-move leaves the pointer in place.
    /// </summary>
    internal static unsafe da* MoveAndReplaceCrewHandle(da* c, da* _Right)
    {
        ItemCrewData* h = *(ItemCrewData**)_Right;
        *(long*)_Right = 0;
        ReplaceCrewHandle(c, h);
        return c;
    }
    
    /// <summary>
    /// Stores first and then calls fow on the old non-null pointer; passing the pointer already
    /// held would store it and then release it.
    /// </summary>
    internal static unsafe void ReplaceCrewHandle(da* c, ItemCrewData* _Ptr)
    {
        ItemCrewData* h = *(ItemCrewData**)c;
        *(ItemCrewData**)c = _Ptr;
        if (h != null)
        {
            fow(h, 1);
        }
    }
    
    /// <summary>
    /// Zeroes the slot after reading it, so a later ReleaseCrewHandle on c skips fow.
    /// </summary>
    internal static unsafe ItemCrewData* DetachCrewHandle(da* c)
    {
        ItemCrewData* h = *(ItemCrewData**)c;
        *(long*)c = 0;
        return h;
    }
    
    internal static unsafe dd* CastCrewHandleToBase(da* c)
    {
        return (dd*)c;
    }
    
    internal static unsafe dd* GetCrewBase(dd* _Arg)
    {
        return _Arg;
    }
    
    /// <summary>
    /// Copies *h into c without clearing h, leaving two slots holding the same crew pointer.
    /// </summary>
    internal static unsafe NativeBlock8N41* ConstructCrewWithValue(NativeBlock8N41* c, _One_then_variadic_args_t _, dd* _Val1, ItemCrewData** h)
    {
        *(ItemCrewData**)c = *h;
        return c;
    }
    
    internal static unsafe ItemCrewData* IdentityCrewData(ItemCrewData* _Arg)
    {
        return _Arg;
    }
    
    /// <summary>
    /// Overwrites the slot without calling fow on the previous pointer.
    /// </summary>
    internal static unsafe da* SetCrewHandle(da* c, ItemCrewData* _Ptr)
    {
        *(ItemCrewData**)c = _Ptr;
        return c;
    }
    
    /// <summary>
    /// Returns the old pointer and stores the new one, leaving *_New_val unchanged, as in
    /// SwapAttachmentPointer.
    /// </summary>
    internal static unsafe ItemCrewData* SwapCrewPointer(ItemCrewData** _Val, ItemCrewData** _New_val)
    {
        ItemCrewData* _Result = *_Val;
        *_Val = *_New_val;
        return _Result;
    }
    
    internal static unsafe ItemCrewData* ExchangeCrewPointer(ItemCrewData** _Val, void** _New_val)
    {
        ItemCrewData* _Result = *_Val;
        *_Val = *(ItemCrewData**)_New_val;
        return _Result;
    }
    
    internal static unsafe ItemCrewData** AddressOfCrewPointer(ItemCrewData** _Arg)
    {
        return _Arg;
    }
    
    internal static unsafe NativeBlock8N41* ConstructEmptyCrew(NativeBlock8N41* c, _Zero_then_variadic_args_t _, ItemCrewData** h)
    {
        *(ItemCrewData**)c = *h;
        return c;
    }
    
    internal static unsafe ItemCrewData** IdentityCrewPointer(ItemCrewData** _Arg)
    {
        return _Arg;
    }
    
    /// <summary>
    /// Price-link counterpart of ReleaseAttachmentParameter; the pointer is read from the start of
    /// the parameter block.
    /// </summary>
    internal static unsafe void ReleasePriceLinkParameter(EditItemPriceLinkParameter* c)
    {
        ReleasePriceLinkHandle((de*)c);
    }
    
    /// <summary>
    /// Null-checked call to fpu with flag 1; a zero slot does nothing, and the slot keeps its value
    /// after the call.
    /// </summary>
    internal static unsafe void ReleasePriceLinkHandle(de* c)
    {
        ItemPriceLinkData* h = (ItemPriceLinkData*)*(long*)c;
        if (h != null)
        {
            fpu(h, 1);
        }
    }
    
    internal static unsafe dg* CastToPriceLinkBase(NativeBlock8N42* c)
    {
        return (dg*)c;
    }
    
    /// <summary>
    /// Acts on _Ptr alone; c is left untouched.
    /// </summary>
    internal static unsafe void ResetPriceLinkBase(dg* c, ItemPriceLinkData* _Ptr)
    {
        if (_Ptr != null)
        {
            fpu(_Ptr, 1);
        }
    }
    
    /// <summary>
    /// Non-releasing move: the source is zeroed and c's earlier pointer is overwritten without fpu.
    /// </summary>
    internal static unsafe de* MovePriceLinkHandle(de* c, de* _Right)
    {
        ItemPriceLinkData* h = *(ItemPriceLinkData**)_Right;
        *(long*)_Right = 0;
        *(ItemPriceLinkData**)c = h;
        return c;
    }
    
    /// <summary>
    /// Releasing move through ReplacePriceLinkHandle; the old pointer in c goes to fpu when it is
    /// non-null.
    /// </summary>
    internal static unsafe de* MoveAndReplacePriceLinkHandle(de* c, de* _Right)
    {
        ItemPriceLinkData* h = *(ItemPriceLinkData**)_Right;
        *(long*)_Right = 0;
        ReplacePriceLinkHandle(c, h);
        return c;
    }
    
    /// <summary>
    /// The new pointer is written before fpu runs on the old one; the same-pointer rule of
    /// ReplaceAttachmentHandle applies.
    /// </summary>
    internal static unsafe void ReplacePriceLinkHandle(de* c, ItemPriceLinkData* _Ptr)
    {
        ItemPriceLinkData* h = *(ItemPriceLinkData**)c;
        *(ItemPriceLinkData**)c = _Ptr;
        if (h != null)
        {
            fpu(h, 1);
        }
    }
    
    /// <summary>
    /// Hands the pointer out and zeroes the slot, so ReleasePriceLinkHandle on c becomes a no-op.
    /// </summary>
    internal static unsafe ItemPriceLinkData* DetachPriceLinkHandle(de* c)
    {
        ItemPriceLinkData* h = *(ItemPriceLinkData**)c;
        *(long*)c = 0;
        return h;
    }
    
    internal static unsafe dg* CastPriceLinkHandleToBase(de* c)
    {
        return (dg*)c;
    }
    
    internal static unsafe dg* GetPriceLinkBase(dg* _Arg)
    {
        return _Arg;
    }
    
    /// <summary>
    /// Copies *h into c; h is not cleared.
    /// </summary>
    internal static unsafe NativeBlock8N42* ConstructPriceLinkWithValue(NativeBlock8N42* c, _One_then_variadic_args_t _, dg* _Val1, ItemPriceLinkData** h)
    {
        *(ItemPriceLinkData**)c = *h;
        return c;
    }
    
    internal static unsafe ItemPriceLinkData* IdentityPriceLinkData(ItemPriceLinkData* _Arg)
    {
        return _Arg;
    }
    
    /// <summary>
    /// Overwrites without calling fpu.
    /// </summary>
    internal static unsafe de* SetPriceLinkHandle(de* c, ItemPriceLinkData* _Ptr)
    {
        *(ItemPriceLinkData**)c = _Ptr;
        return c;
    }
    
    /// <summary>
    /// Exchanges like SwapAttachmentPointer; *_New_val keeps the new pointer too.
    /// </summary>
    internal static unsafe ItemPriceLinkData* SwapPriceLinkPointer(ItemPriceLinkData** _Val, ItemPriceLinkData** _New_val)
    {
        ItemPriceLinkData* _Result = *_Val;
        *_Val = *_New_val;
        return _Result;
    }
    
    internal static unsafe ItemPriceLinkData* ExchangePriceLinkPointer(ItemPriceLinkData** _Val, void** _New_val)
    {
        ItemPriceLinkData* _Result = *_Val;
        *_Val = *(ItemPriceLinkData**)_New_val;
        return _Result;
    }
    
    internal static unsafe ItemPriceLinkData** AddressOfPriceLinkPointer(ItemPriceLinkData** _Arg)
    {
        return _Arg;
    }
    
    internal static unsafe NativeBlock8N42* ConstructEmptyPriceLink(NativeBlock8N42* c, _Zero_then_variadic_args_t _, ItemPriceLinkData** h)
    {
        *(ItemPriceLinkData**)c = *h;
        return c;
    }
    
    internal static unsafe ItemPriceLinkData** IdentityPriceLinkPointer(ItemPriceLinkData** _Arg)
    {
        return _Arg;
    }
    
    /// <summary>
    /// WBS values counterpart of ReleaseAttachmentParameter.
    /// </summary>
    internal static unsafe void ReleaseWbsValuesParameter(EditItemWbsValuesParameter* c)
    {
        ReleaseWbsValuesHandle((dh*)c);
    }
    
    /// <summary>
    /// Null-checked call to fqs with flag 1; the slot is not cleared.
    /// </summary>
    internal static unsafe void ReleaseWbsValuesHandle(dh* c)
    {
        ItemWbsValuesData* h = (ItemWbsValuesData*)*(long*)c;
        if (h != null)
        {
            fqs(h, 1);
        }
    }
    
    internal static unsafe dj* CastToWbsValuesBase(NativeBlock8N43* c)
    {
        return (dj*)c;
    }
    
    internal static unsafe void ResetWbsValuesBase(dj* c, ItemWbsValuesData* _Ptr)
    {
        if (_Ptr != null)
        {
            fqs(_Ptr, 1);
        }
    }
    
    /// <summary>
    /// Non-releasing move; c must be empty, because its old pointer is overwritten without fqs.
    /// </summary>
    internal static unsafe dh* MoveWbsValuesHandle(dh* c, dh* _Right)
    {
        ItemWbsValuesData* h = *(ItemWbsValuesData**)_Right;
        *(long*)_Right = 0;
        *(ItemWbsValuesData**)c = h;
        return c;
    }
    
    /// <summary>
    /// Releasing move; c's old pointer reaches fqs through ReplaceWbsValuesHandle.
    /// </summary>
    internal static unsafe dh* MoveAndReplaceWbsValuesHandle(dh* c, dh* _Right)
    {
        ItemWbsValuesData* h = *(ItemWbsValuesData**)_Right;
        *(long*)_Right = 0;
        ReplaceWbsValuesHandle(c, h);
        return c;
    }
    
    /// <summary>
    /// The store comes before fqs, so the slot already holds _Ptr when the old pointer is released.
    /// </summary>
    internal static unsafe void ReplaceWbsValuesHandle(dh* c, ItemWbsValuesData* _Ptr)
    {
        ItemWbsValuesData* h = *(ItemWbsValuesData**)c;
        *(ItemWbsValuesData**)c = _Ptr;
        if (h != null)
        {
            fqs(h, 1);
        }
    }
    
    /// <summary>
    /// Returns the pointer and zeroes the slot.
    /// </summary>
    internal static unsafe ItemWbsValuesData* DetachWbsValuesHandle(dh* c)
    {
        ItemWbsValuesData* h = *(ItemWbsValuesData**)c;
        *(long*)c = 0;
        return h;
    }
    
    internal static unsafe dj* CastWbsValuesHandleToBase(dh* c)
    {
        return (dj*)c;
    }
    
    internal static unsafe dj* GetWbsValuesBase(dj* _Arg)
    {
        return _Arg;
    }
    
    /// <summary>
    /// Copies *h into c, leaving h unchanged.
    /// </summary>
    internal static unsafe NativeBlock8N43* ConstructWbsValuesWithValue(NativeBlock8N43* c, _One_then_variadic_args_t _, dj* _Val1, ItemWbsValuesData** h)
    {
        *(ItemWbsValuesData**)c = *h;
        return c;
    }
    
    internal static unsafe ItemWbsValuesData* IdentityWbsValuesData(ItemWbsValuesData* _Arg)
    {
        return _Arg;
    }
    
    /// <summary>
    /// Overwrites without calling fqs.
    /// </summary>
    internal static unsafe dh* SetWbsValuesHandle(dh* c, ItemWbsValuesData* _Ptr)
    {
        *(ItemWbsValuesData**)c = _Ptr;
        return c;
    }
    
    /// <summary>
    /// Returns the old pointer; *_New_val still holds the pointer now stored in *_Val.
    /// </summary>
    internal static unsafe ItemWbsValuesData* SwapWbsValuesPointer(ItemWbsValuesData** _Val, ItemWbsValuesData** _New_val)
    {
        ItemWbsValuesData* _Result = *_Val;
        *_Val = *_New_val;
        return _Result;
    }
    
    internal static unsafe ItemWbsValuesData* ExchangeWbsValuesPointer(ItemWbsValuesData** _Val, void** _New_val)
    {
        ItemWbsValuesData* _Result = *_Val;
        *_Val = *(ItemWbsValuesData**)_New_val;
        return _Result;
    }
    
    internal static unsafe ItemWbsValuesData** AddressOfWbsValuesPointer(ItemWbsValuesData** _Arg)
    {
        return _Arg;
    }
    
    internal static unsafe NativeBlock8N43* ConstructEmptyWbsValues(NativeBlock8N43* c, _Zero_then_variadic_args_t _, ItemWbsValuesData** h)
    {
        *(ItemWbsValuesData**)c = *h;
        return c;
    }
    
    internal static unsafe ItemWbsValuesData** IdentityWbsValuesPointer(ItemWbsValuesData** _Arg)
    {
        return _Arg;
    }
    
    /// <summary>
    /// Returns c as passed, with no copy made.
    /// </summary>
    internal static unsafe MessagingInfo* ReturnMessagingInfo(MessagingInfo* c, MessagingInfo* A_0)
    {
        return c;
    }

    internal static unsafe MessagingInfo* PassThroughMessagingInfo(MessagingInfo* c, MessagingInfo* A_0)
    {
        return c;
    }
    
    /// <summary>
    /// bwy is shared across all callers; whichever handle was set last is what GetMainWindowHandle
    /// returns, and nothing here synchronises access.
    /// </summary>
    internal static unsafe void SetMainWindowHandle(HWND__* hMainWindow)
    {
        // Sets a global variable
        bwy = hMainWindow;
    }
    
    internal static unsafe HWND__* GetMainWindowHandle()
    {
        // Returns a global variable
        return bwy;
    }
    
    /// <summary>
    /// Releases through ReleaseSpreadsheetLayoutHandle using the pointer in the first 8 bytes of
    /// the parameter block.
    /// </summary>
    internal static unsafe void ReleaseSpreadsheetLayoutParameter(EditSpreadsheetLayoutParameter* c)
    {
        ReleaseSpreadsheetLayoutHandle((dk*)c);
    }
    
    /// <summary>
    /// Reads the held pointer without clearing the slot, so the holder keeps it.
    /// </summary>
    internal static unsafe SpreadsheetLayoutData* GetSpreadsheetLayoutData(dk* c)
    {
        return *(SpreadsheetLayoutData**)c;
    }
    
    /// <summary>
    /// Unlike the item sets, release here is two steps: frk on the object, then delete with size
    /// 40. A zero slot skips both, and the slot keeps its value afterward.
    /// </summary>
    internal static unsafe void ReleaseSpreadsheetLayoutHandle(dk* c)
    {
        SpreadsheetLayoutData* h = (SpreadsheetLayoutData*)*(long*)c;
        if (h != null)
        {
            frk(h);
            delete(h, 40);
        }
    }
    
    /// <summary>
    /// Reads without taking the pointer; GetCrewData and GetAttachmentData below do the same for
    /// their holders.
    /// </summary>
    internal static unsafe ItemPriceLinkData* GetPriceLinkData(de* c)
    {
        return *(ItemPriceLinkData**)c;
    }
    
    internal static unsafe ItemCrewData* GetCrewData(da* c)
    {
        return *(ItemCrewData**)c;
    }
    
    internal static unsafe ItemAttachmentData* GetAttachmentData(cx* c)
    {
        return *(ItemAttachmentData**)c;
    }
    
    internal static unsafe dm* CastToSpreadsheetLayoutBase(NativeBlock8N44* c)
    {
        return (dm*)c;
    }
    
    /// <summary>
    /// Runs the same frk and delete(…, 40) pair as ReleaseSpreadsheetLayoutHandle, on _Ptr only; c
    /// is not touched.
    /// </summary>
    internal static unsafe void ResetSpreadsheetLayoutBase(dm* c, SpreadsheetLayoutData* _Ptr)
    {
        if (_Ptr != null)
        {
            frk(_Ptr);
            delete(_Ptr, 40);
        }
    }
    
    /// <summary>
    /// Always runs frk; bit 0 of A_0 decides whether delete with size 40 follows. Example: A_0 = 1
    /// runs frk then delete, while A_0 = 0 runs only frk. c is returned either way, so after a
    /// freeing call the result must not be dereferenced.
    /// </summary>
    internal static unsafe void* DestroySpreadsheetLayoutData(SpreadsheetLayoutData* c, uint A_0)
    {
        frk(c);
        if ((A_0 & 1) != 0)
            delete(c, 40);
        return c;
    }
    
    /// <summary>
    /// Non-releasing move: zeroes the source and overwrites c without frk or delete.
    /// </summary>
    internal static unsafe dk* MoveSpreadsheetLayoutHandle(dk* c, dk* _Right)
    {
        SpreadsheetLayoutData* h = *(SpreadsheetLayoutData**)_Right;
        *(long*)_Right = 0;
        *(SpreadsheetLayoutData**)c = h;
        return c;
    }
    
    /// <summary>
    /// Replacing move; an old non-null pointer in c goes through frk and delete.
    /// </summary>
    internal static unsafe dk* MoveAndReplaceSpreadsheetLayoutHandle(dk* c, dk* _Right)
    {
        SpreadsheetLayoutData* h = *(SpreadsheetLayoutData**)_Right;
        *(long*)_Right = 0;
        ReplaceSpreadsheetLayoutHandle(c, h);
        return c;
    }
    
    /// <summary>
    /// Stores _Ptr, then runs frk and delete on the old non-null pointer; passing the pointer
    /// already held would store it and then free it.
    /// </summary>
    internal static unsafe void ReplaceSpreadsheetLayoutHandle(dk* c, SpreadsheetLayoutData* _Ptr)
    {
        SpreadsheetLayoutData* h = *(SpreadsheetLayoutData**)c;
        *(SpreadsheetLayoutData**)c = _Ptr;
        if (h != null)
        {
            frk(h);
            delete(h, 40);
        }
    }
    
    /// <summary>
    /// Returns the pointer and zeroes the slot, so a later release of c frees nothing.
    /// </summary>
    internal static unsafe SpreadsheetLayoutData* DetachSpreadsheetLayoutHandle(dk* c)
    {
        SpreadsheetLayoutData* h = *(SpreadsheetLayoutData**)c;
        *(long*)c = 0;
        return h;
    }
    
    internal static unsafe dm* CastSpreadsheetLayoutHandleToBase(dk* c)
    {
        return (dm*)c;
    }
    
    internal static unsafe dm* GetSpreadsheetLayoutBase(dm* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Copies *h into c; h keeps its value, so two slots name the same layout data.
    /// </summary>
    internal static unsafe NativeBlock8N44* ConstructSpreadsheetLayoutWithValue(NativeBlock8N44* c, _One_then_variadic_args_t _, dm* _Val1, SpreadsheetLayoutData** h)
    {
        *(SpreadsheetLayoutData**)c = *h;
        return c;
    }
    
    /// <summary>
    /// Returns the old pointer and stores the new one, leaving *_New_val unchanged.
    /// </summary>
    internal static unsafe SpreadsheetLayoutData* SwapSpreadsheetLayoutPointer(SpreadsheetLayoutData** _Val, SpreadsheetLayoutData** _New_val)
    {
        SpreadsheetLayoutData* _Result = *_Val;
        *_Val = *_New_val;
        return _Result;
    }
    
    internal static unsafe SpreadsheetLayoutData* ExchangeSpreadsheetLayoutPointer(SpreadsheetLayoutData** _Val, void** _New_val)
    {
        SpreadsheetLayoutData* _Result = *_Val;
        *_Val = *(SpreadsheetLayoutData**)_New_val;
        return _Result;
    }
    
    internal static unsafe SpreadsheetLayoutData** AddressOfSpreadsheetLayoutPointer(SpreadsheetLayoutData** _Arg)
    {
        return _Arg;
    }
    
    /// <summary>
    /// Calls Win32 SendMessageW, which delivers the message to the window's procedure and waits for
    /// it to return. The 64-bit wParam and lParam pass through, and the result comes back as a
    /// long.
    /// </summary>
    internal static unsafe long SendMessage(HWND__* hWnd, uint Msg, ulong wParam, long lParam)
    {
        return SendMessageW(hWnd, Msg, wParam, lParam);
    }
    
    /// <summary>
    /// Returns 0 on every call; nothing is initialised here.
    /// </summary>
    internal static int _AfxInitManaged()
    {
        return 0;
    }
    
    /// <summary>
    /// The three decimal-count getters return fixed literals: 2 for amounts, 3 for prices and 7 for
    /// category conversions.
    /// </summary>
    internal static ushort GetAmountDecimalPlaces()
    {
        return 2;
    }
    
    internal static ushort GetPriceDecimalPlaces()
    {
        return 3;
    }
    
    internal static ushort GetCategoryConversionDecimalPlaces()
    {
        return 7;
    }
    
    /// <summary>
    /// Passes the literal 3 rather than calling GetPriceDecimalPlaces, so changing one without the
    /// other makes the rounding and the reported precision disagree.
    /// </summary>
    internal static double RoundToPriceDecimals(double value)
    {
        return EsRound(value, 3);
    }
    
    /// <summary>
    /// The literal 7 duplicates GetCategoryConversionDecimalPlaces in the same way.
    /// </summary>
    internal static double RoundToCategoryDecimals(double value)
    {
        return EsRound(value, 7);
    }
    
    /// <summary>
    /// Example: 0 and -1 give true, while 1 and -2 give false; the result marshals as one byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsZeroOrMinusOne(int value)
    {
        return value == 0 || value == -1;
    }
    
    /// <summary>
    /// str2 is reinterpreted as cs* and passed through ika before ijv compares it with str1; as in
    /// IsStringEqualToChars, a zero from ijv means equal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreStringsEqual(co* str1, co* str2)
    {
        return ijv(str1, ika((cs*)str2)) == 0;
    }
    
    /// <summary>
    /// Reinterprets the first 8 bytes as a double; MFC's COleDateTime keeps its value there as an
    /// OLE DATE, counting days with the time of day as the fraction.
    /// </summary>
    internal static unsafe double GetOleDateValue(COleDateTime* c)
    {
        return *(double*)c;
    }
    
    /// <summary>
    /// Runs inr, then bit 0 of A_0 decides whether memory is released, and bit 2 picks the form:
    /// clear calls delete(c), set calls delete(c, 632). Example: A_0 = 1 gives delete(c), 5 gives
    /// delete(c, 632), and 4 runs only inr. c is returned in every case.
    /// </summary>
    internal static unsafe void* DestroyEstTotals(CEstTotals* c, uint A_0)
    {
        inr(c);
        if ((A_0 & 1) != 0)
        {
            if ((A_0 & 4) == 0)
                delete(c);
            else
                delete(c, 632);
        }
        return c;
    }
    
    /// <summary>
    /// Forwards to fwf and returns its result unchanged; ConvertCompoundKey does the same with fwi.
    /// </summary>
    internal static unsafe ee* ConvertGroupPhaseKey(Block47* c, gc* h)
    {
        return fwf(c, h);
    }
    
    internal static unsafe ee* ConvertCompoundKey(Block47* c, gd* h)
    {
        return fwi(c, h);
    }
    
    /// <summary>
    /// n is 1 for a non-null stored pointer and 0 otherwise, so the result is true exactly when the
    /// slot is occupied.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasWbsValueValues(gj* c)
    {
        byte n = (*(CWbsValueValues**)c != null) ? (byte)1 : (byte)0;
        return n != 0;
    }
    
    internal static unsafe CWbsValueValues* GetWbsValueValues(gj* c)
    {
        return *(CWbsValueValues**)c;
    }
    
    /// <summary>
    /// Releases in two steps, inx and then delete with size 56; both are skipped for a zero slot,
    /// and the slot is not cleared.
    /// </summary>
    internal static unsafe void ReleaseWbsValueValuesHandle(gj* c)
    {
        CWbsValueValues* h = (CWbsValueValues*)*(long*)c;
        if (h != null)
        {
            inx(h);
            delete(h, 56);
        }
    }
    
    /// <summary>
    /// Delegates the non-null case to ResetRangeFilterBase, which follows ioh with an unsized
    /// delete, unlike the sized deletes in the spreadsheet and WBS value releases.
    /// </summary>
    internal static unsafe void ReleaseRangeFilterHandle(gk* c)
    {
        CRangeFilter* h = (CRangeFilter*)*(long*)c;
        if (h != null)
        {
            ResetRangeFilterBase((hm*)c, h);
        }
    }
    
    /// <summary>
    /// Same pattern as ReleaseRangeFilterHandle, through ResetCombineJobCostAgentBase and iny.
    /// </summary>
    internal static unsafe void ReleaseCombineJobCostAgentHandle(gl* c)
    {
        CCombineJobCostExportAgent* h = (CCombineJobCostExportAgent*)*(long*)c;
        if (h != null)
        {
            ResetCombineJobCostAgentBase((ho*)c, h);
        }
    }
    
    /// <summary>
    /// Same pattern, through ResetIncludedItemsFilterBase and inz.
    /// </summary>
    internal static unsafe void ReleaseIncludedItemsFilterHandle(gm* c)
    {
        CIncludedItemsOnlyFilter* h = (CIncludedItemsOnlyFilter*)*(long*)c;
        if (h != null)
        {
            ResetIncludedItemsFilterBase((hq*)c, h);
        }
    }
    
    internal static unsafe CCompoundKey* GetCompoundKey(gd* c)
    {
        return *(CCompoundKey**)c;
    }
    
    internal static unsafe CPhaseKey* GetPhaseKey(gn* c)
    {
        return *(CPhaseKey**)c;
    }
    
    internal static unsafe CGroupPhaseKey* GetGroupPhaseKey(gc* c)
    {
        return *(CGroupPhaseKey**)c;
    }
    
    /// <summary>
    /// Same pattern, through ResetGroupPhaseKeyBase and ioa; the slot in c keeps its pointer.
    /// </summary>
    internal static unsafe void ReleaseGroupPhaseKeyHandle(gc* c)
    {
        CGroupPhaseKey* h = (CGroupPhaseKey*)*(long*)c;
        if (h != null)
        {
            ResetGroupPhaseKeyBase((hx*)c, h);
        }
    }
    
    /// <summary>
    /// Reads the slot as a 64-bit value and zeroes it, so the returned iterator is no longer held
    /// by c.
    /// </summary>
    internal static unsafe CBaseIterator* DetachBaseIterator(ed* c)
    {
        CBaseIterator* h = (CBaseIterator*)*(long*)c;
        *(long*)c = 0;
        return h;
    }
    /// <summary>
    /// Forwards to fvi with c; nothing else is done here.
    /// </summary>
    internal static unsafe void ClearIteratorState(Block47* c)
    {
        fvi(c);
    }
    
    internal static unsafe hk* CastToWbsValueValuesBase(NativeBlock8N39* c)
    {
        return (hk*)c;
    }
    
    /// <summary>
    /// Runs inx and delete(…, 56) on a non-null _Ptr; c is not touched.
    /// </summary>
    internal static unsafe void ResetWbsValueValuesBase(hk* c, CWbsValueValues* _Ptr)
    {
        if (_Ptr != null)
        {
            inx(_Ptr);
            delete(_Ptr, 56);
        }
    }
    
    internal static unsafe hm* CastToRangeFilterBase(NativeBlock8N32* c)
    {
        return (hm*)c;
    }
    
    /// <summary>
    /// Runs ioh then an unsized delete on a non-null _Ptr.
    /// </summary>
    internal static unsafe void ResetRangeFilterBase(hm* c, CRangeFilter* _Ptr)
    {
        if (_Ptr != null)
        {
            ioh(_Ptr);
            delete(_Ptr);
        }
    }
    
    internal static unsafe ho* CastToCombineJobCostAgentBase(NativeBlock8N10* c)
    {
        return (ho*)c;
    }
    
    /// <summary>
    /// Runs iny then an unsized delete on a non-null _Ptr.
    /// </summary>
    internal static unsafe void ResetCombineJobCostAgentBase(ho* c, CCombineJobCostExportAgent* _Ptr)
    {
        if (_Ptr != null)
        {
            iny(_Ptr);
            delete(_Ptr);
        }
    }
    
    internal static unsafe hq* CastToIncludedItemsFilterBase(NativeBlock8N21* c)
    {
        return (hq*)c;
    }
    
    /// <summary>
    /// Runs inz then an unsized delete on a non-null _Ptr.
    /// </summary>
    internal static unsafe void ResetIncludedItemsFilterBase(hq* c, CIncludedItemsOnlyFilter* _Ptr)
    {
        if (_Ptr != null)
        {
            inz(_Ptr);
            delete(_Ptr);
        }
    }
    
    internal static unsafe ht* CastToRecordBase(NativeBlock8N13* c)
    {
        return (ht*)c;
    }
    
    internal static unsafe hv* CastToKeyBase(NativeBlock8N29* c)
    {
        return (hv*)c;
    }
    
    internal static unsafe hx* CastToGroupPhaseKeyBase(NativeBlock8N20* c)
    {
        return (hx*)c;
    }
    
    /// <summary>
    /// Runs ioa then an unsized delete on a non-null _Ptr.
    /// </summary>
    internal static unsafe void ResetGroupPhaseKeyBase(hx* c, CGroupPhaseKey* _Ptr)
    {
        if (_Ptr != null)
        {
            ioa(_Ptr);
            delete(_Ptr);
        }
    }
    
    internal static unsafe id* CastToBaseIteratorHolder(NativeBlock8N09* c)
    {
        return (id*)c;
    }
    internal static unsafe ih* CastToPhaseIteratorHolder(NativeBlock8N33* c)
    {
        return (ih*)c;
    }
    
    internal static unsafe ij* CastToIteratorHolder(NativeBlock8N08* c)
    {
        return (ij*)c;
    }
    internal static unsafe iq* CastToIteratorHolderBase(NativeBlock8N22* c)
    {
        return (iq*)c;
    }
    /// <summary>
    /// Only bit 0 matters here: when set, delete always gets size 56, with no bit-2 choice as in
    /// DestroyRangeFilter.
    /// </summary>
    internal static unsafe void* DestroyWbsValueValues(CWbsValueValues* c, uint A_0)
    {
        inx(c);
        if ((A_0 & 1) != 0)
            delete(c, 56);
        return c;
    }
    
    /// <summary>
    /// Example: A_0 = 5 runs ioh then delete(c, 40), A_0 = 1 uses the unsized delete, and A_0 = 0
    /// only runs ioh.
    /// </summary>
    internal static unsafe void* DestroyRangeFilter(CRangeFilter* c, uint A_0)
    {
        ioh(c);
        if ((A_0 & 1) != 0)
        {
            if ((A_0 & 4) == 0)
                delete(c);
            else
                delete(c, 40);
        }
        return c;
    }
    
    /// <summary>
    /// Same bit scheme as DestroyRangeFilter, with size 6048 when bit 2 is set.
    /// </summary>
    internal static unsafe void* DestroyCombineJobCostAgent(CCombineJobCostExportAgent* c, uint A_0)
    {
        iny(c);
        if ((A_0 & 1) != 0)
        {
            if ((A_0 & 4) == 0)
                delete(c);
            else
                delete(c, 6048);
        }
        return c;
    }
    
    /// <summary>
    /// Same bit scheme, with size 16.
    /// </summary>
    internal static unsafe void* DestroyIncludedItemsFilter(CIncludedItemsOnlyFilter* c, uint A_0)
    {
        inz(c);
        if ((A_0 & 1) != 0)
        {
            if ((A_0 & 4) == 0)
                delete(c);
            else
                delete(c, 16);
        }
        return c;
    }
    
    /// <summary>
    /// Same bit scheme, with size 40.
    /// </summary>
    internal static unsafe void* DestroyGroupPhaseKey(CGroupPhaseKey* c, uint A_0)
    {
        ioa(c);
        if ((A_0 & 1) != 0)
        {
            if ((A_0 & 4) == 0)
                delete(c);
            else
                delete(c, 40);
        }
        return c;
    }
    
    internal static unsafe iz* CastToIteratorBase(Block47* c)
    {
        return (iz*)c;
    }
    
    internal static unsafe iz* CastToIteratorBaseFromJb(NativeBlock24N82* c)
    {
        return (iz*)c;
    }
    
    internal static unsafe ee* IdentityKeyHolder(ee* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Zeroes the slot without releasing whatever it held.
    /// </summary>
    internal static unsafe gi* ClearGroupHandle(gi* c)
    {
        *(long*)c = 0;
        return c;
    }

    internal static unsafe gc* IdentityGroupPhaseKeyHandle(gc* _Arg)
    {
        return _Arg;
    }
    
    /// <summary>
    /// Moves the group-phase pointer into the key slot: read, zero the source, write the target.
    /// The target's previous pointer is overwritten unreleased.
    /// </summary>
    internal static unsafe ee* MoveGroupPhaseKeyIntoKey(ee* c, gc* _Right)
    {
        CGroupPhaseKey* h = *(CGroupPhaseKey**)_Right;
        *(long*)_Right = 0;
        *(CGroupPhaseKey**)c = h;
        return c;
    }

    internal static unsafe gn* IdentityPhaseKeyHandle(gn* _Arg)
    {
        return _Arg;
    }
    
    /// <summary>
    /// Same move for a phase key pointer.
    /// </summary>
    internal static unsafe ee* MovePhaseKeyIntoKey(ee* c, gn* _Right)
    {
        CPhaseKey* h = *(CPhaseKey**)_Right;
        *(long*)_Right = 0;
        *(CPhaseKey**)c = h;
        return c;
    }

    internal static unsafe gc* IdentityGroupPhaseKeyPointer(gc* _Arg)
    {
        return _Arg;
    }

    internal static unsafe gd* IdentityCompoundKeyHolder(gd* _Arg)
    {
        return _Arg;
    }

    internal static unsafe gd* IdentityCompoundKeyPointer(gd* _Arg)
    {
        return _Arg;
    }

    internal static unsafe Block47* IdentityIteratorHolder(Block47* _Arg)
    {
        return _Arg;
    }
    
    /// <summary>
    /// Writes the pointer as a 64-bit integer, overwriting the previous slot content without
    /// releasing it.
    /// </summary>
    internal static unsafe ed* SetBaseIterator(ed* c, CBaseIterator* _Ptr)
    {
        *(long*)c = (long)_Ptr;
        return c;
    }
    
    /// <summary>
    /// Move into the filter slot: the source is zeroed and the target's old pointer is overwritten.
    /// </summary>
    internal static unsafe eu* MoveIncludedItemsFilterIntoHolder(eu* c, gm* _Right)
    {
        CIncludedItemsOnlyFilter* h = *(CIncludedItemsOnlyFilter**)_Right;
        *(long*)_Right = 0;
        *(CIncludedItemsOnlyFilter**)c = h;
        return c;
    }
    
    /// <summary>
    /// Same move for the combine agent pointer.
    /// </summary>
    internal static unsafe gi* MoveCombineJobCostAgentIntoHolder(gi* c, gl* _Right)
    {
        CCombineJobCostExportAgent* h = *(CCombineJobCostExportAgent**)_Right;
        *(long*)_Right = 0;
        *(CCombineJobCostExportAgent**)c = h;
        return c;
    }
    
    /// <summary>
    /// Same move for the range filter pointer.
    /// </summary>
    internal static unsafe eu* MoveRangeFilterIntoHolder(eu* c, gk* _Right)
    {
        CRangeFilter* h = *(CRangeFilter**)_Right;
        *(long*)_Right = 0;
        *(CRangeFilter**)c = h;
        return c;
    }
    
    /// <summary>
    /// Plain overwrite, like SetBaseIterator.
    /// </summary>
    internal static unsafe eu* SetRecordFilter(eu* c, CRecordFilter* _Ptr)
    {
        *(long*)c = (long)_Ptr;
        return c;
    }
    
    /// <summary>
    /// Plain overwrite of the key slot.
    /// </summary>
    internal static unsafe ee* SetKey(ee* c, CKey* _Ptr)
    {
        *(long*)c = (long)_Ptr;
        return c;
    }
    
    internal static unsafe gi* IdentityCombineHolder(gi* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Writes zero whatever __Formal holds.
    /// </summary>
    internal static unsafe eu* ClearRecordFilterHolder(eu* c, void* __Formal)
    {
        *(long*)c = 0;
        return c;
    }
    
    /// <summary>
    /// Returns the old iterator pointer and stores the new one; *_New_val keeps its pointer.
    /// </summary>
    internal static unsafe CBaseIterator* ExchangeBaseIteratorPointer(CBaseIterator** _Val, void** _New_val)
    {
        CBaseIterator* _Result = *_Val;
        *_Val = *(CBaseIterator**)_New_val;
        return _Result;
    }

    /// <summary>
    /// Returns the pointer and zeroes the slot, so ReleaseRangeFilterHandle on c does nothing
    /// afterward.
    /// </summary>
    internal static unsafe CRangeFilter* DetachRangeFilter(gk* c)
    {
        CRangeFilter* h = *(CRangeFilter**)c;
        *(long*)c = 0;
        return h;
    }
    
    internal static unsafe hm* CastRangeFilterHolderToBase(gk* c)
    {
        return (hm*)c;
    }
    
    /// <summary>
    /// Same detach for the combine agent pointer.
    /// </summary>
    internal static unsafe CCombineJobCostExportAgent* DetachCombineJobCostAgent(gl* c)
    {
        CCombineJobCostExportAgent* h = *(CCombineJobCostExportAgent**)c;
        *(long*)c = 0;
        return h;
    }
    
    internal static unsafe ho* CastCombineJobCostHolderToBase(gl* c)
    {
        return (ho*)c;
    }
    
    /// <summary>
    /// Same detach for the included-items filter pointer.
    /// </summary>
    internal static unsafe CIncludedItemsOnlyFilter* DetachIncludedItemsFilter(gm* c)
    {
        CIncludedItemsOnlyFilter* h = *(CIncludedItemsOnlyFilter**)c;
        *(long*)c = 0;
        return h;
    }
    
    internal static unsafe hq* CastIncludedItemsHolderToBase(gm* c)
    {
        return (hq*)c;
    }
    
    /// <summary>
    /// Same detach for the phase key pointer.
    /// </summary>
    internal static unsafe CPhaseKey* DetachPhaseKey(gn* c)
    {
        CPhaseKey* h = *(CPhaseKey**)c;
        *(long*)c = 0;
        return h;
    }
    
    internal static unsafe hv* CastPhaseKeyHolderToBase(gn* c)
    {
        return (hv*)c;
    }
    
    /// <summary>
    /// Same detach; ReleaseGroupPhaseKeyHandle on c is then a no-op.
    /// </summary>
    internal static unsafe CGroupPhaseKey* DetachGroupPhaseKey(gc* c)
    {
        CGroupPhaseKey* h = *(CGroupPhaseKey**)c;
        *(long*)c = 0;
        return h;
    }
    
    internal static unsafe hx* CastGroupPhaseKeyHolderToBase(gc* c)
    {
        return (hx*)c;
    }
    
    internal static unsafe iz* IdentityIteratorBase(iz* c)
    {
        return c;
    }
    
    /// <summary>
    /// Same detach for the key slot.
    /// </summary>
    internal static unsafe CKey* DetachKey(ee* c)
    {
        CKey* h = *(CKey**)c;
        *(long*)c = 0;
        return h;
    }

    internal static unsafe iq* IdentityIteratorPointer(iq* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Zeroes the slot and returns c.
    /// </summary>
    internal static unsafe NativeBlock8N33* ClearPhaseIteratorHolder(NativeBlock8N33* c, _Zero_then_variadic_args_t _)
    {
        *(long*)c = 0;
        return c;
    }

    /// <summary>
    /// Zeroes the slot and returns c.
    /// </summary>
    internal static unsafe NativeBlock8N09* ClearBaseIteratorHolder(NativeBlock8N09* c, _Zero_then_variadic_args_t _)
    {
        *(long*)c = 0;
        return c;
    }

    internal static unsafe CPhaseFormat* IdentityPhaseFormat(CPhaseFormat* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Plain 64-bit overwrite, with no release of the old pointer.
    /// </summary>
    internal static unsafe gc* SetGroupPhaseKey(gc* c, CGroupPhaseKey* _Ptr)
    {
        *(long*)c = (long)_Ptr;
        return c;
    }
    
    internal static unsafe gn* SetPhaseKey(gn* c, CPhaseKey* _Ptr)
    {
        *(long*)c = (long)_Ptr;
        return c;
    }
    
    internal static unsafe gd* SetCompoundKey(gd* c, CCompoundKey* _Ptr)
    {
        *(long*)c = (long)_Ptr;
        return c;
    }

    internal static unsafe hx* IdentityGroupPhaseKeyBase(hx* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores *h in c without clearing h.
    /// </summary>
    internal static unsafe NativeBlock8N22* ConstructGroupPhaseKeyIterator(NativeBlock8N22* c, _One_then_variadic_args_t _, hx* _Val1, CGroupPhaseKey** h)
    {
        *(long*)c = (long)*h;
        return c;
    }

    internal static unsafe hv* IdentityPhaseKeyBase(hv* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores *h in c without clearing h.
    /// </summary>
    internal static unsafe NativeBlock8N22* ConstructPhaseKeyIterator(NativeBlock8N22* c, _One_then_variadic_args_t _, hv* _Val1, CPhaseKey** h)
    {
        *(long*)c = (long)*h;
        return c;
    }

    /// <summary>
    /// Stores the iterator pointer from h; h keeps its value.
    /// </summary>
    internal static unsafe NativeBlock8N08* ConstructBaseIteratorHolder(NativeBlock8N08* c, _Zero_then_variadic_args_t _, CBaseIterator** h)
    {
        *(long*)c = (long)*h;
        return c;
    }

    internal static unsafe CBaseIterator* IdentityBaseIterator(CBaseIterator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Plain overwrite of the filter slot.
    /// </summary>
    internal static unsafe gm* SetIncludedItemsFilter(gm* c, CIncludedItemsOnlyFilter* _Ptr)
    {
        *(long*)c = (long)_Ptr;
        return c;
    }

    internal static unsafe hq* IdentityIncludedItemsFilterBase(hq* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores *h in c; h is not cleared.
    /// </summary>
    internal static unsafe NativeBlock8N33* ConstructIncludedItemsIterator(NativeBlock8N33* c, _One_then_variadic_args_t _, hq* _Val1, CIncludedItemsOnlyFilter** h)
    {
        *(long*)c = (long)*h;
        return c;
    }

    internal static unsafe CEstimate* IdentityEstimate(CEstimate* _Arg)
    {
        return _Arg;
    }

    internal static unsafe eExtraSortLevel* IdentityExtraSortLevel(eExtraSortLevel* _Arg)
    {
        return _Arg;
    }

    internal static unsafe int* IdentityIntPointer(int* _Arg)
    {
        return _Arg;
    }

    internal static unsafe bool* IdentityBoolPointer(bool* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Plain overwrite of the agent slot.
    /// </summary>
    internal static unsafe gl* SetCombineJobCostAgent(gl* c, CCombineJobCostExportAgent* _Ptr)
    {
        *(long*)c = (long)_Ptr;
        return c;
    }

    internal static unsafe ho* IdentityCombineJobCostBase(ho* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores *h in c; h is not cleared.
    /// </summary>
    internal static unsafe NativeBlock8N09* ConstructCombineJobCostIterator(NativeBlock8N09* c, _One_then_variadic_args_t _, ho* _Val1, CCombineJobCostExportAgent** h)
    {
        *(long*)c = (long)*h;
        return c;
    }

    internal static unsafe CRecord** IdentityRecordPointer(CRecord** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CKeyRangeList* IdentityKeyRangeList(CKeyRangeList* _Arg)
    {
        return _Arg;
    }
}
