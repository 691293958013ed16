/*
 * Small unsafe pointer helpers, repeated once per pointee type. They store an address into an
 * 8-byte slot, copy such a slot, test a slot for zero, return an argument unchanged, hand a
 * pointer to a matching Release routine, and swap the value in a pointer slot while returning the
 * old one. The methods keep no state of their own and work through the memory their pointer
 * arguments name, so callers must pass valid, writable targets. Types link the groups:
 * NarrowBlock40 is both what IsIteratorNull015 tests and what DestroyNode001 releases, and
 * ig.NodeTypeB15 is both what WrapPointerIterator015 stores and what ExchangePointerValue002
 * swaps.
 */
using System.Runtime.InteropServices;
using NativeInterop;

internal partial class Module1 {
    /// <summary>
    /// Stores the address _Ptr as a 64-bit integer in the first 8 bytes at self and returns self.
    /// The target is reinterpreted as a long, so whatever NativeHandle46 declares, only its leading
    /// 8 bytes change and any later bytes keep their old contents. A null _Ptr leaves those 8 bytes
    /// zero, which is the value the IsIteratorNull methods report as null. Example: _Ptr at address
    /// 0x1000 makes *(long*)self read back 0x1000.
    /// </summary>
    internal static unsafe NativeHandle46* WrapPointerIterator001(NativeHandle46* self, ig.NodeTypeB01* _Ptr) {
        *(long*)self = (long)_Ptr;
        // Returning the same pointer that came in lets a caller initialize a slot in place and use
        // it in the same expression; no new storage is involved.
        return self;
    }
    /// <summary>
    /// Identity helper whose result is _Arg itself. No memory is read, so a null _Arg comes back as
    /// null. Each ReturnIteratorArg method in this class has this shape for its own pointer type.
    /// </summary>
    internal static unsafe NodeTypeA02* ReturnIteratorArg001(NodeTypeA02* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Fills the 8-byte slot at self with the 8 bytes stored at source, that is, the ig.NodeTypeB01
    /// address held in the caller's pointer variable, and returns self. The copied value comes only
    /// from source. Example: if *source holds 0x2000, then after the call *(long*)self is 0x2000
    /// and *source still holds 0x2000, because source is only read. Both places then name the same
    /// node, and nothing here tracks which of them owns it.
    /// </summary>
    internal static unsafe LongRecord66* CopyIteratorFromPointer001(LongRecord66* self, _One_then_variadic_args_t tag, NodeTypeA02* _Val1, ig.NodeTypeB01** source) {
        *(long*)self = *(long*)source;
        return self;
    }
    /// <summary>
    /// Reports whether the first 8 bytes at _Left are zero, meaning the stored address is null. The
    /// answer is taken from _Left alone, which must point at at least 8 readable bytes. The
    /// MarshalAs U1 attribute makes the bool cross to native callers as a single byte, 1 for true
    /// and 0 for false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNull001(NarrowBlock65* _Left, void* nullValue) {
        // Example: a slot filled by a WrapPointerIterator call with a null node pointer reads back
        // 0L and yields true, while a slot holding 0x1000 yields false.
        return *(long*)_Left == 0L;
    }
    /// <summary>
    /// Identity for NativeRecord079 pointers. The ReturnIteratorArg methods differ from each other
    /// only in their parameter and return type.
    /// </summary>
    internal static unsafe NativeRecord079* ReturnIteratorArg002(NativeRecord079* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Same store as WrapPointerIterator001, here writing an ig.NodeTypeB02 address into a
    /// NativeHandle48 slot. The write width is 8 bytes whatever the handle type declares.
    /// </summary>
    internal static unsafe NativeHandle48* WrapPointerIterator002(NativeHandle48* self, ig.NodeTypeB02* _Ptr) {
        *(long*)self = (long)_Ptr;
        return self;
    }
    internal static unsafe NodeTypeA07* ReturnIteratorArg003(NodeTypeA07* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Copies a stored ig.NodeTypeB02 address into a LongRecord66 slot. Every
    /// CopyIteratorFromPointer method writes into LongRecord66, whatever node type the source
    /// names. After the copy the slot is just an 8-byte value and holds nothing about which node
    /// type it came from.
    /// </summary>
    internal static unsafe LongRecord66* CopyIteratorFromPointer002(LongRecord66* self, _One_then_variadic_args_t tag, NodeTypeA07* _Val1, ig.NodeTypeB02** source) {
        *(long*)self = *(long*)source;
        return self;
    }
    /// <summary>
    /// Null test over a NarrowBlock64 slot, reading it the same way as IsIteratorNull001.
    /// NarrowBlock64 is also the type that ReturnIteratorArg067 returns further down.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNull002(NarrowBlock64* _Left, void* nullValue) {
        return *(long*)_Left == 0L;
    }
    internal static unsafe NativeRecord078* ReturnIteratorArg004(NativeRecord078* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Stores an ig.NodeTypeB03 address into a NativeHandle47 slot. Calling it twice on the same
    /// self overwrites the first address, and nothing is checked or released in the process.
    /// </summary>
    internal static unsafe NativeHandle47* WrapPointerIterator003(NativeHandle47* self, ig.NodeTypeB03* _Ptr) {
        *(long*)self = (long)_Ptr;
        return self;
    }
    internal static unsafe NodeTypeA11* ReturnIteratorArg005(NodeTypeA11* _Arg) {
        return _Arg;
    }
    internal static unsafe LongRecord66* CopyIteratorFromPointer003(LongRecord66* self, _One_then_variadic_args_t tag, NodeTypeA11* _Val1, ig.NodeTypeB03** source) {
        *(long*)self = *(long*)source;
        return self;
    }
    /// <summary>
    /// Null test over a NativeHandle16 slot. NativeHandle16 is also the pointer type that
    /// DestroyNode012 passes to ReleaseUnit, so the same handle type is both tested here and
    /// released there.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNull003(NativeHandle16* _Left, void* nullValue) {
        return *(long*)_Left == 0L;
    }
    internal static unsafe NativeRecord097* ReturnIteratorArg006(NativeRecord097* _Arg) {
        return _Arg;
    }
    internal static unsafe NativeHandle50* WrapPointerIterator004(NativeHandle50* self, ig.NodeTypeB04* _Ptr) {
        *(long*)self = (long)_Ptr;
        return self;
    }
    internal static unsafe NodeTypeA15* ReturnIteratorArg007(NodeTypeA15* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Same copy for the ig.NodeTypeB04 group. As in every copy helper, only the source's 8 bytes
    /// decide the result, and the previous contents of self are overwritten.
    /// </summary>
    internal static unsafe LongRecord66* CopyIteratorFromPointer004(LongRecord66* self, _One_then_variadic_args_t tag, NodeTypeA15* _Val1, ig.NodeTypeB04** source) {
        *(long*)self = *(long*)source;
        return self;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNull004(NativeHandle18* _Left, void* nullValue) {
        return *(long*)_Left == 0L;
    }
    internal static unsafe NativeRecord098* ReturnIteratorArg008(NativeRecord098* _Arg) {
        return _Arg;
    }
    internal static unsafe NativeHandle51* WrapPointerIterator005(NativeHandle51* self, ig.NodeTypeB05* _Ptr) {
        *(long*)self = (long)_Ptr;
        return self;
    }
    internal static unsafe NodeTypeA19* ReturnIteratorArg009(NodeTypeA19* _Arg) {
        return _Arg;
    }
    internal static unsafe LongRecord66* CopyIteratorFromPointer005(LongRecord66* self, _One_then_variadic_args_t tag, NodeTypeA19* _Val1, ig.NodeTypeB05** source) {
        *(long*)self = *(long*)source;
        return self;
    }
    /// <summary>
    /// Null test over NativeHandle20, the same type that DestroyNode011 hands to ReleaseWbsValue.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNull005(NativeHandle20* _Left, void* nullValue) {
        return *(long*)_Left == 0L;
    }
    internal static unsafe NativeRecord100* ReturnIteratorArg010(NativeRecord100* _Arg) {
        return _Arg;
    }
    internal static unsafe NativeHandle52* WrapPointerIterator006(NativeHandle52* self, ig.NodeTypeB06* _Ptr) {
        *(long*)self = (long)_Ptr;
        return self;
    }
    internal static unsafe NodeTypeA23* ReturnIteratorArg011(NodeTypeA23* _Arg) {
        return _Arg;
    }
    internal static unsafe LongRecord66* CopyIteratorFromPointer006(LongRecord66* self, _One_then_variadic_args_t tag, NodeTypeA23* _Val1, ig.NodeTypeB06** source) {
        *(long*)self = *(long*)source;
        return self;
    }
    /// <summary>
    /// Null test over NarrowBlock37. From this group on, each tested type reappears in a destroy
    /// helper: NarrowBlock37 is released by DestroyNode010 through ReleaseItemBom.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNull006(NarrowBlock37* _Left, void* nullValue) {
        return *(long*)_Left == 0L;
    }
    internal static unsafe NativeRecord054* ReturnIteratorArg012(NativeRecord054* _Arg) {
        return _Arg;
    }
    internal static unsafe NativeHandle33* WrapPointerIterator007(NativeHandle33* self, ig.NodeTypeB07* _Ptr) {
        *(long*)self = (long)_Ptr;
        return self;
    }
    internal static unsafe NodeTypeA27* ReturnIteratorArg013(NodeTypeA27* _Arg) {
        return _Arg;
    }
    internal static unsafe LongRecord66* CopyIteratorFromPointer007(LongRecord66* self, _One_then_variadic_args_t tag, NodeTypeA27* _Val1, ig.NodeTypeB07** source) {
        *(long*)self = *(long*)source;
        return self;
    }
    /// <summary>
    /// NarrowBlock47 is the type DestroyNode009 passes to ReleaseModelFieldValue.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNull007(NarrowBlock47* _Left, void* nullValue) {
        return *(long*)_Left == 0L;
    }
    internal static unsafe NativeRecord063* ReturnIteratorArg014(NativeRecord063* _Arg) {
        return _Arg;
    }
    internal static unsafe NativeHandle37* WrapPointerIterator008(NativeHandle37* self, ig.NodeTypeB08* _Ptr) {
        *(long*)self = (long)_Ptr;
        return self;
    }
    internal static unsafe NodeTypeA31* ReturnIteratorArg015(NodeTypeA31* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Copy helper for the ig.NodeTypeB08 group. Its null test takes NarrowBlock53, which
    /// DestroyNode008 releases through ReleaseModelTakeoffPass.
    /// </summary>
    internal static unsafe LongRecord66* CopyIteratorFromPointer008(LongRecord66* self, _One_then_variadic_args_t tag, NodeTypeA31* _Val1, ig.NodeTypeB08** source) {
        *(long*)self = *(long*)source;
        return self;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNull008(NarrowBlock53* _Left, void* nullValue) {
        return *(long*)_Left == 0L;
    }
    internal static unsafe NativeRecord068* ReturnIteratorArg016(NativeRecord068* _Arg) {
        return _Arg;
    }
    internal static unsafe NativeHandle41* WrapPointerIterator009(NativeHandle41* self, ig.NodeTypeB09* _Ptr) {
        *(long*)self = (long)_Ptr;
        return self;
    }
    internal static unsafe NodeTypeA35* ReturnIteratorArg017(NodeTypeA35* _Arg) {
        return _Arg;
    }
    internal static unsafe LongRecord66* CopyIteratorFromPointer009(LongRecord66* self, _One_then_variadic_args_t tag, NodeTypeA35* _Val1, ig.NodeTypeB09** source) {
        *(long*)self = *(long*)source;
        return self;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNull009(NarrowBlock55* _Left, void* nullValue) {
        return *(long*)_Left == 0L;
    }
    internal static unsafe NativeRecord070* ReturnIteratorArg018(NativeRecord070* _Arg) {
        return _Arg;
    }
    internal static unsafe NativeHandle43* WrapPointerIterator010(NativeHandle43* self, ig.NodeTypeB10* _Ptr) {
        *(long*)self = (long)_Ptr;
        return self;
    }
    internal static unsafe NodeTypeA39* ReturnIteratorArg019(NodeTypeA39* _Arg) {
        return _Arg;
    }
    internal static unsafe LongRecord66* CopyIteratorFromPointer010(LongRecord66* self, _One_then_variadic_args_t tag, NodeTypeA39* _Val1, ig.NodeTypeB10** source) {
        *(long*)self = *(long*)source;
        return self;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNull010(NarrowBlock56* _Left, void* nullValue) {
        return *(long*)_Left == 0L;
    }
    internal static unsafe NativeRecord071* ReturnIteratorArg020(NativeRecord071* _Arg) {
        return _Arg;
    }
    internal static unsafe NativeHandle44* WrapPointerIterator011(NativeHandle44* self, ig.NodeTypeB11* _Ptr) {
        *(long*)self = (long)_Ptr;
        return self;
    }
    internal static unsafe NodeTypeA43* ReturnIteratorArg021(NodeTypeA43* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Copy helper for the ig.NodeTypeB11 group. The matching null test reads NarrowBlock60, the
    /// type that DestroyNode005 hands to ReleaseOverline.
    /// </summary>
    internal static unsafe LongRecord66* CopyIteratorFromPointer011(LongRecord66* self, _One_then_variadic_args_t tag, NodeTypeA43* _Val1, ig.NodeTypeB11** source) {
        *(long*)self = *(long*)source;
        return self;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNull011(NarrowBlock60* _Left, void* nullValue) {
        return *(long*)_Left == 0L;
    }
    internal static unsafe NativeRecord075* ReturnIteratorArg022(NativeRecord075* _Arg) {
        return _Arg;
    }
    internal static unsafe NativeHandle45* WrapPointerIterator012(NativeHandle45* self, ig.NodeTypeB12* _Ptr) {
        *(long*)self = (long)_Ptr;
        return self;
    }
    internal static unsafe NodeTypeA47* ReturnIteratorArg023(NodeTypeA47* _Arg) {
        return _Arg;
    }
    internal static unsafe LongRecord66* CopyIteratorFromPointer012(LongRecord66* self, _One_then_variadic_args_t tag, NodeTypeA47* _Val1, ig.NodeTypeB12** source) {
        *(long*)self = *(long*)source;
        return self;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNull012(NarrowBlock33* _Left, void* nullValue) {
        return *(long*)_Left == 0L;
    }
    internal static unsafe NativeRecord052* ReturnIteratorArg024(NativeRecord052* _Arg) {
        return _Arg;
    }
    internal static unsafe NativeHandle32* WrapPointerIterator013(NativeHandle32* self, ig.NodeTypeB13* _Ptr) {
        *(long*)self = (long)_Ptr;
        return self;
    }
    internal static unsafe NodeTypeA51* ReturnIteratorArg025(NodeTypeA51* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Copy helper for the ig.NodeTypeB13 group. The following null test reads NarrowBlock32,
    /// released by DestroyNode003 through ReleaseFormulaTable.
    /// </summary>
    internal static unsafe LongRecord66* CopyIteratorFromPointer013(LongRecord66* self, _One_then_variadic_args_t tag, NodeTypeA51* _Val1, ig.NodeTypeB13** source) {
        *(long*)self = *(long*)source;
        return self;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNull013(NarrowBlock32* _Left, void* nullValue) {
        return *(long*)_Left == 0L;
    }
    internal static unsafe NativeRecord051* ReturnIteratorArg026(NativeRecord051* _Arg) {
        return _Arg;
    }
    internal static unsafe NativeHandle31* WrapPointerIterator014(NativeHandle31* self, ig.NodeTypeB14* _Ptr) {
        *(long*)self = (long)_Ptr;
        return self;
    }
    internal static unsafe NodeTypeA55* ReturnIteratorArg027(NodeTypeA55* _Arg) {
        return _Arg;
    }
    internal static unsafe LongRecord66* CopyIteratorFromPointer014(LongRecord66* self, _One_then_variadic_args_t tag, NodeTypeA55* _Val1, ig.NodeTypeB14** source) {
        *(long*)self = *(long*)source;
        return self;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNull014(NarrowBlock42* _Left, void* nullValue) {
        return *(long*)_Left == 0L;
    }
    internal static unsafe NativeRecord059* ReturnIteratorArg028(NativeRecord059* _Arg) {
        return _Arg;
    }
    internal static unsafe NativeHandle35* WrapPointerIterator015(NativeHandle35* self, ig.NodeTypeB15* _Ptr) {
        *(long*)self = (long)_Ptr;
        return self;
    }
    internal static unsafe NodeTypeA59* ReturnIteratorArg029(NodeTypeA59* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Copy helper for the ig.NodeTypeB15 group. NarrowBlock40, tested just below, is the first
    /// type handled by the destroy helpers further on.
    /// </summary>
    internal static unsafe LongRecord66* CopyIteratorFromPointer015(LongRecord66* self, _One_then_variadic_args_t tag, NodeTypeA59* _Val1, ig.NodeTypeB15** source) {
        *(long*)self = *(long*)source;
        return self;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNull015(NarrowBlock40* _Left, void* nullValue) {
        return *(long*)_Left == 0L;
    }
    internal static unsafe NativeRecord057* ReturnIteratorArg030(NativeRecord057* _Arg) {
        return _Arg;
    }
    internal static unsafe NativeHandle34* WrapPointerIterator016(NativeHandle34* self, ig.NodeTypeB16* _Ptr) {
        *(long*)self = (long)_Ptr;
        return self;
    }
    internal static unsafe NodeTypeA63* ReturnIteratorArg031(NodeTypeA63* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Copies a stored ig.NodeTypeB16 address. ExchangePointerValue001 swaps pointers of this same
    /// node type.
    /// </summary>
    internal static unsafe LongRecord66* CopyIteratorFromPointer016(LongRecord66* self, _One_then_variadic_args_t tag, NodeTypeA63* _Val1, ig.NodeTypeB16** source) {
        *(long*)self = *(long*)source;
        return self;
    }
    /// <summary>
    /// Identity for NarrowBlock40. From here to DestroyNode022, each ReturnIteratorArg is followed
    /// by a destroy helper taking the same pointer type.
    /// </summary>
    internal static unsafe NarrowBlock40* ReturnIteratorArg032(NarrowBlock40* _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Passes _Ptr straight to ReleaseItemTableDetail without checking or changing it, so a null
    /// _Ptr reaches that routine as null. Whether _Ptr may be used after this call depends on what
    /// ReleaseItemTableDetail does with the memory.
    /// </summary>
    internal static unsafe void DestroyNode001(NodeTypeA64* deleter, NarrowBlock40* _Ptr) {
        ReleaseItemTableDetail(_Ptr);
    }
    internal static unsafe NarrowBlock42* ReturnIteratorArg033(NarrowBlock42* _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Same forwarding for NarrowBlock42, the type IsIteratorNull014 tests, here to
    /// ReleaseItemTable.
    /// </summary>
    internal static unsafe void DestroyNode002(NodeTypeA65* deleter, NarrowBlock42* _Ptr) {
        ReleaseItemTable(_Ptr);
    }
    internal static unsafe NarrowBlock32* ReturnIteratorArg034(NarrowBlock32* _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Forwards NarrowBlock32, tested by IsIteratorNull013, to ReleaseFormulaTable.
    /// </summary>
    internal static unsafe void DestroyNode003(NodeTypeA66* deleter, NarrowBlock32* _Ptr) {
        ReleaseFormulaTable(_Ptr);
    }
    internal static unsafe NarrowBlock33* ReturnIteratorArg035(NarrowBlock33* _Ptr) {
        return _Ptr;
    }
    internal static unsafe void DestroyNode004(NodeTypeA67* deleter, NarrowBlock33* _Ptr) {
        ReleaseFormula(_Ptr);
    }
    internal static unsafe NarrowBlock60* ReturnIteratorArg036(NarrowBlock60* _Ptr) {
        return _Ptr;
    }
    internal static unsafe void DestroyNode005(NodeTypeA68* deleter, NarrowBlock60* _Ptr) {
        ReleaseOverline(_Ptr);
    }
    internal static unsafe NarrowBlock56* ReturnIteratorArg037(NarrowBlock56* _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Forwards NarrowBlock56, tested by IsIteratorNull010, to ReleaseModelVariableValue.
    /// </summary>
    internal static unsafe void DestroyNode006(NodeTypeA69* deleter, NarrowBlock56* _Ptr) {
        ReleaseModelVariableValue(_Ptr);
    }
    internal static unsafe NarrowBlock55* ReturnIteratorArg038(NarrowBlock55* _Ptr) {
        return _Ptr;
    }
    internal static unsafe void DestroyNode007(NodeTypeA70* deleter, NarrowBlock55* _Ptr) {
        ReleaseModelVariablePass(_Ptr);
    }
    internal static unsafe NarrowBlock53* ReturnIteratorArg039(NarrowBlock53* _Ptr) {
        return _Ptr;
    }
    internal static unsafe void DestroyNode008(NodeTypeA71* deleter, NarrowBlock53* _Ptr) {
        ReleaseModelTakeoffPass(_Ptr);
    }
    internal static unsafe NarrowBlock47* ReturnIteratorArg040(NarrowBlock47* _Ptr) {
        return _Ptr;
    }
    internal static unsafe void DestroyNode009(NodeTypeA72* deleter, NarrowBlock47* _Ptr) {
        ReleaseModelFieldValue(_Ptr);
    }
    internal static unsafe NarrowBlock37* ReturnIteratorArg041(NarrowBlock37* _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Forwards NarrowBlock37, tested by IsIteratorNull006, to ReleaseItemBom.
    /// </summary>
    internal static unsafe void DestroyNode010(NodeTypeA73* deleter, NarrowBlock37* _Ptr) {
        ReleaseItemBom(_Ptr);
    }
    internal static unsafe NativeHandle20* ReturnIteratorArg042(NativeHandle20* _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Forwards NativeHandle20 to ReleaseWbsValue. IsIteratorNull005 tests this same handle type,
    /// so the helpers for the ig.NodeTypeB05 group meet here.
    /// </summary>
    internal static unsafe void DestroyNode011(NodeTypeA74* deleter, NativeHandle20* _Ptr) {
        ReleaseWbsValue(_Ptr);
    }
    internal static unsafe NativeHandle16* ReturnIteratorArg043(NativeHandle16* _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Forwards NativeHandle16, tested by IsIteratorNull003, to ReleaseUnit.
    /// </summary>
    internal static unsafe void DestroyNode012(NodeTypeA75* deleter, NativeHandle16* _Ptr) {
        ReleaseUnit(_Ptr);
    }
    internal static unsafe NarrowBlock61* ReturnIteratorArg044(NarrowBlock61* _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Forwards NarrowBlock61 to ReleasePhase. NarrowBlock61 appears again in ReturnIteratorArg069,
    /// next to the ig.NodeTypeB17 exchange.
    /// </summary>
    internal static unsafe void DestroyNode013(NodeTypeA76* deleter, NarrowBlock61* _Ptr) {
        ReleasePhase(_Ptr);
    }
    internal static unsafe NarrowBlock52* ReturnIteratorArg045(NarrowBlock52* _Ptr) {
        return _Ptr;
    }
    internal static unsafe void DestroyNode014(NodeTypeA77* deleter, NarrowBlock52* _Ptr) {
        ReleaseModelListItem(_Ptr);
    }
    internal static unsafe NarrowBlock49* ReturnIteratorArg046(NarrowBlock49* _Ptr) {
        return _Ptr;
    }
    internal static unsafe void DestroyNode015(NodeTypeA78* deleter, NarrowBlock49* _Ptr) {
        ReleaseModelFormula(_Ptr);
    }
    internal static unsafe NarrowBlock48* ReturnIteratorArg047(NarrowBlock48* _Ptr) {
        return _Ptr;
    }
    internal static unsafe void DestroyNode016(NodeTypeA79* deleter, NarrowBlock48* _Ptr) {
        ReleaseModelField(_Ptr);
    }
    internal static unsafe NarrowBlock54* ReturnIteratorArg048(NarrowBlock54* _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Forwards NarrowBlock54 to ReleaseModel. The same type is returned by ReturnIteratorArg073,
    /// beside the ig.NodeTypeB21 exchange.
    /// </summary>
    internal static unsafe void DestroyNode017(NodeTypeA80* deleter, NarrowBlock54* _Ptr) {
        ReleaseModel(_Ptr);
    }
    internal static unsafe NarrowBlock45* ReturnIteratorArg049(NarrowBlock45* _Ptr) {
        return _Ptr;
    }
    internal static unsafe void DestroyNode018(NodeTypeA81* deleter, NarrowBlock45* _Ptr) {
        ReleaseMaterialClass(_Ptr);
    }
    internal static unsafe NarrowBlock29* ReturnIteratorArg050(NarrowBlock29* _Ptr) {
        return _Ptr;
    }
    internal static unsafe void DestroyNode019(NodeTypeA82* deleter, NarrowBlock29* _Ptr) {
        ReleaseEstimateItem(_Ptr);
    }
    internal static unsafe NarrowBlock18* ReturnIteratorArg051(NarrowBlock18* _Ptr) {
        return _Ptr;
    }
    internal static unsafe void DestroyNode020(NodeTypeA83* deleter, NarrowBlock18* _Ptr) {
        ReleaseCityCostIndex(_Ptr);
    }
    internal static unsafe NarrowBlock04* ReturnIteratorArg052(NarrowBlock04* _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Forwards _Ptr to axka along with a constant 0u second argument. This is the only destroy
    /// helper in the class that passes anything besides the pointer.
    /// </summary>
    internal static unsafe void DestroyNode021(NodeTypeA84* deleter, NarrowBlock04* _Ptr) {
        axka(_Ptr, 0u);
    }
    internal static unsafe NarrowBlock06* ReturnIteratorArg053(NarrowBlock06* _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Last destroy helper: it forwards NarrowBlock06 to ReleaseAddon, and ReturnIteratorArg083
    /// returns the same type near the end.
    /// </summary>
    internal static unsafe void DestroyNode022(NodeTypeA85* deleter, NarrowBlock06* _Ptr) {
        ReleaseAddon(_Ptr);
    }
    /// <summary>
    /// Swaps the address held in the slot _Val for the one held at _New_val and returns the address
    /// that was there before. ExchangePointerValue001 through 016 cover ig.NodeTypeB16 down to
    /// ig.NodeTypeB01, the reverse of the wrap and copy groups. Example: *_Val = A and *_New_val =
    /// B gives a return of A, *_Val = B, and *_New_val still B. The swap uses two ordinary memory
    /// accesses, not Interlocked.Exchange.
    /// </summary>
    internal static unsafe ig.NodeTypeB16* ExchangePointerValue001(ig.NodeTypeB16** _Val, void** _New_val) {
        // The old value must be read before the store. Reversing these lines would overwrite A
        // first and return B, losing the only copy of the old address.
        ig.NodeTypeB16* previous = *_Val;
        *_Val = (ig.NodeTypeB16*)*_New_val;
        // The caller gets the previous address and becomes responsible for it. _New_val is left
        // untouched, so both slots now hold the same new address.
        return previous;
    }
    /// <summary>
    /// NarrowBlock40 again. The identity helpers placed between the exchange helpers reuse pointer
    /// types that appeared above.
    /// </summary>
    internal static unsafe NarrowBlock40* ReturnIteratorArg054(NarrowBlock40* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB15* ExchangePointerValue002(ig.NodeTypeB15** _Val, void** _New_val) {
        ig.NodeTypeB15* previous = *_Val;
        *_Val = (ig.NodeTypeB15*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock42* ReturnIteratorArg055(NarrowBlock42* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB14* ExchangePointerValue003(ig.NodeTypeB14** _Val, void** _New_val) {
        ig.NodeTypeB14* previous = *_Val;
        *_Val = (ig.NodeTypeB14*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock32* ReturnIteratorArg056(NarrowBlock32* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB13* ExchangePointerValue004(ig.NodeTypeB13** _Val, void** _New_val) {
        ig.NodeTypeB13* previous = *_Val;
        *_Val = (ig.NodeTypeB13*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock33* ReturnIteratorArg057(NarrowBlock33* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB12* ExchangePointerValue005(ig.NodeTypeB12** _Val, void** _New_val) {
        ig.NodeTypeB12* previous = *_Val;
        *_Val = (ig.NodeTypeB12*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock60* ReturnIteratorArg058(NarrowBlock60* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB11* ExchangePointerValue006(ig.NodeTypeB11** _Val, void** _New_val) {
        ig.NodeTypeB11* previous = *_Val;
        *_Val = (ig.NodeTypeB11*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock56* ReturnIteratorArg059(NarrowBlock56* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB10* ExchangePointerValue007(ig.NodeTypeB10** _Val, void** _New_val) {
        ig.NodeTypeB10* previous = *_Val;
        *_Val = (ig.NodeTypeB10*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock55* ReturnIteratorArg060(NarrowBlock55* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB09* ExchangePointerValue008(ig.NodeTypeB09** _Val, void** _New_val) {
        ig.NodeTypeB09* previous = *_Val;
        *_Val = (ig.NodeTypeB09*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock53* ReturnIteratorArg061(NarrowBlock53* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB08* ExchangePointerValue009(ig.NodeTypeB08** _Val, void** _New_val) {
        ig.NodeTypeB08* previous = *_Val;
        *_Val = (ig.NodeTypeB08*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock47* ReturnIteratorArg062(NarrowBlock47* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB07* ExchangePointerValue010(ig.NodeTypeB07** _Val, void** _New_val) {
        ig.NodeTypeB07* previous = *_Val;
        *_Val = (ig.NodeTypeB07*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock37* ReturnIteratorArg063(NarrowBlock37* _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Exchange for ig.NodeTypeB06, the node type whose copy helper pairs with the NarrowBlock37
    /// null test.
    /// </summary>
    internal static unsafe ig.NodeTypeB06* ExchangePointerValue011(ig.NodeTypeB06** _Val, void** _New_val) {
        ig.NodeTypeB06* previous = *_Val;
        *_Val = (ig.NodeTypeB06*)*_New_val;
        return previous;
    }
    internal static unsafe NativeHandle20* ReturnIteratorArg064(NativeHandle20* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB05* ExchangePointerValue012(ig.NodeTypeB05** _Val, void** _New_val) {
        ig.NodeTypeB05* previous = *_Val;
        *_Val = (ig.NodeTypeB05*)*_New_val;
        return previous;
    }
    internal static unsafe NativeHandle18* ReturnIteratorArg065(NativeHandle18* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB04* ExchangePointerValue013(ig.NodeTypeB04** _Val, void** _New_val) {
        ig.NodeTypeB04* previous = *_Val;
        *_Val = (ig.NodeTypeB04*)*_New_val;
        return previous;
    }
    internal static unsafe NativeHandle16* ReturnIteratorArg066(NativeHandle16* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB03* ExchangePointerValue014(ig.NodeTypeB03** _Val, void** _New_val) {
        ig.NodeTypeB03* previous = *_Val;
        *_Val = (ig.NodeTypeB03*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock64* ReturnIteratorArg067(NarrowBlock64* _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Exchange for ig.NodeTypeB02. Like its neighbours, it accepts an untyped new value and casts
    /// it on store.
    /// </summary>
    internal static unsafe ig.NodeTypeB02* ExchangePointerValue015(ig.NodeTypeB02** _Val, void** _New_val) {
        ig.NodeTypeB02* previous = *_Val;
        *_Val = (ig.NodeTypeB02*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock65* ReturnIteratorArg068(NarrowBlock65* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB01* ExchangePointerValue016(ig.NodeTypeB01** _Val, void** _New_val) {
        ig.NodeTypeB01* previous = *_Val;
        *_Val = (ig.NodeTypeB01*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock61* ReturnIteratorArg069(NarrowBlock61* _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Exchange for ig.NodeTypeB17. It has the same read, store and return order as
    /// ExchangePointerValue001, so a null *_New_val empties the slot and returns the prior address.
    /// </summary>
    internal static unsafe ig.NodeTypeB17* ExchangePointerValue017(ig.NodeTypeB17** _Val, void** _New_val) {
        ig.NodeTypeB17* previous = *_Val;
        *_Val = (ig.NodeTypeB17*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock52* ReturnIteratorArg070(NarrowBlock52* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB18* ExchangePointerValue018(ig.NodeTypeB18** _Val, void** _New_val) {
        ig.NodeTypeB18* previous = *_Val;
        *_Val = (ig.NodeTypeB18*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock49* ReturnIteratorArg071(NarrowBlock49* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB19* ExchangePointerValue019(ig.NodeTypeB19** _Val, void** _New_val) {
        ig.NodeTypeB19* previous = *_Val;
        *_Val = (ig.NodeTypeB19*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock48* ReturnIteratorArg072(NarrowBlock48* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB20* ExchangePointerValue020(ig.NodeTypeB20** _Val, void** _New_val) {
        ig.NodeTypeB20* previous = *_Val;
        *_Val = (ig.NodeTypeB20*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock54* ReturnIteratorArg073(NarrowBlock54* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB21* ExchangePointerValue021(ig.NodeTypeB21** _Val, void** _New_val) {
        ig.NodeTypeB21* previous = *_Val;
        *_Val = (ig.NodeTypeB21*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock45* ReturnIteratorArg074(NarrowBlock45* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB22* ExchangePointerValue022(ig.NodeTypeB22** _Val, void** _New_val) {
        ig.NodeTypeB22* previous = *_Val;
        *_Val = (ig.NodeTypeB22*)*_New_val;
        return previous;
    }
    internal static unsafe NativeHandle02* ReturnIteratorArg075(NativeHandle02* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB23* ExchangePointerValue023(ig.NodeTypeB23** _Val, void** _New_val) {
        ig.NodeTypeB23* previous = *_Val;
        *_Val = (ig.NodeTypeB23*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock29* ReturnIteratorArg076(NarrowBlock29* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB24* ExchangePointerValue024(ig.NodeTypeB24** _Val, void** _New_val) {
        ig.NodeTypeB24* previous = *_Val;
        *_Val = (ig.NodeTypeB24*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock25* ReturnIteratorArg077(NarrowBlock25* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB25* ExchangePointerValue025(ig.NodeTypeB25** _Val, void** _New_val) {
        ig.NodeTypeB25* previous = *_Val;
        *_Val = (ig.NodeTypeB25*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock23* ReturnIteratorArg078(NarrowBlock23* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB26* ExchangePointerValue026(ig.NodeTypeB26** _Val, void** _New_val) {
        ig.NodeTypeB26* previous = *_Val;
        *_Val = (ig.NodeTypeB26*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock26* ReturnIteratorArg079(NarrowBlock26* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB27* ExchangePointerValue027(ig.NodeTypeB27** _Val, void** _New_val) {
        ig.NodeTypeB27* previous = *_Val;
        *_Val = (ig.NodeTypeB27*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock18* ReturnIteratorArg080(NarrowBlock18* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB28* ExchangePointerValue028(ig.NodeTypeB28** _Val, void** _New_val) {
        ig.NodeTypeB28* previous = *_Val;
        *_Val = (ig.NodeTypeB28*)*_New_val;
        return previous;
    }
    /// <summary>
    /// Exchange for ig.NodeTypeB29. The old-value-first order holds here too, so swapping a slot
    /// with itself (_Val equal to _New_val) returns the current address and leaves it in place.
    /// </summary>
    internal static unsafe ig.NodeTypeB29* ExchangePointerValue029(ig.NodeTypeB29** _Val, void** _New_val) {
        ig.NodeTypeB29* previous = *_Val;
        *_Val = (ig.NodeTypeB29*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock13* ReturnIteratorArg081(NarrowBlock13* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB30* ExchangePointerValue030(ig.NodeTypeB30** _Val, void** _New_val) {
        ig.NodeTypeB30* previous = *_Val;
        *_Val = (ig.NodeTypeB30*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock04* ReturnIteratorArg082(NarrowBlock04* _Ptr) {
        return _Ptr;
    }
    internal static unsafe ig.NodeTypeB31* ExchangePointerValue031(ig.NodeTypeB31** _Val, void** _New_val) {
        ig.NodeTypeB31* previous = *_Val;
        *_Val = (ig.NodeTypeB31*)*_New_val;
        return previous;
    }
    internal static unsafe NarrowBlock06* ReturnIteratorArg083(NarrowBlock06* _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Typed exchange for CItemTableDetailValues. Both slots share the element type, so no cast is
    /// needed. The rules are the same as in the untyped versions: the old address is returned and
    /// *_New_val keeps its value.
    /// </summary>
    internal static unsafe CItemTableDetailValues* ExchangePointerValue032(CItemTableDetailValues** _Val, CItemTableDetailValues** _New_val) {
        CItemTableDetailValues* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }
    internal static unsafe CItemTableValues* ExchangePointerValue033(CItemTableValues** _Val, CItemTableValues** _New_val) {
        CItemTableValues* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }
    internal static unsafe CFormulaTableValues* ExchangePointerValue034(CFormulaTableValues** _Val, CFormulaTableValues** _New_val) {
        CFormulaTableValues* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }
    internal static unsafe CFormulaValues* ExchangePointerValue035(CFormulaValues** _Val, CFormulaValues** _New_val) {
        CFormulaValues* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }
    internal static unsafe COverlineValues* ExchangePointerValue036(COverlineValues** _Val, COverlineValues** _New_val) {
        COverlineValues* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }
    internal static unsafe CModelVariableValueValues* ExchangePointerValue037(CModelVariableValueValues** _Val, CModelVariableValueValues** _New_val) {
        CModelVariableValueValues* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }
    internal static unsafe CModelVariablePassValues* ExchangePointerValue038(CModelVariablePassValues** _Val, CModelVariablePassValues** _New_val) {
        CModelVariablePassValues* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }
    /// <summary>
    /// Typed exchange for CModelTakeoffPassValues, following the same read, store and return
    /// sequence.
    /// </summary>
    internal static unsafe CModelTakeoffPassValues* ExchangePointerValue039(CModelTakeoffPassValues** _Val, CModelTakeoffPassValues** _New_val) {
        CModelTakeoffPassValues* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }
    internal static unsafe CModelFieldValueValues* ExchangePointerValue040(CModelFieldValueValues** _Val, CModelFieldValueValues** _New_val) {
        CModelFieldValueValues* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }
    internal static unsafe CItemBomValues* ExchangePointerValue041(CItemBomValues** _Val, CItemBomValues** _New_val) {
        CItemBomValues* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }
    internal static unsafe CWbsValueValues* ExchangePointerValue042(CWbsValueValues** _Val, CWbsValueValues** _New_val) {
        CWbsValueValues* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }
    /// <summary>
    /// Typed exchange for CVariableValues. If *_Val already equals *_New_val, the call returns that
    /// same address and nothing changes.
    /// </summary>
    internal static unsafe CVariableValues* ExchangePointerValue043(CVariableValues** _Val, CVariableValues** _New_val) {
        CVariableValues* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }
    internal static unsafe CUnitValues* ExchangePointerValue044(CUnitValues** _Val, CUnitValues** _New_val) {
        CUnitValues* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }
    /// <summary>
    /// Typed exchange for CRateTableDetailValues. It follows the same rule: the caller receives the
    /// displaced address and must not lose it if that memory is still owned.
    /// </summary>
    internal static unsafe CRateTableDetailValues* ExchangePointerValue045(CRateTableDetailValues** _Val, CRateTableDetailValues** _New_val) {
        CRateTableDetailValues* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }
    internal static unsafe CRateTableValues* ExchangePointerValue046(CRateTableValues** _Val, CRateTableValues** _New_val) {
        CRateTableValues* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }
    internal static unsafe CPhaseValues* ExchangePointerValue047(CPhaseValues** _Val, CPhaseValues** _New_val) {
        CPhaseValues* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }
    internal static unsafe CModelListItemValues* ExchangePointerValue048(CModelListItemValues** _Val, CModelListItemValues** _New_val) {
        CModelListItemValues* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }
    internal static unsafe CModelFormulaValues* ExchangePointerValue049(CModelFormulaValues** _Val, CModelFormulaValues** _New_val) {
        CModelFormulaValues* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }
    internal static unsafe CModelFieldValues* ExchangePointerValue050(CModelFieldValues** _Val, CModelFieldValues** _New_val) {
        CModelFieldValues* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }
    /// <summary>
    /// Final typed exchange, for CModelValues. Both parameters must point at readable pointer
    /// slots, and _Val must also be writable.
    /// </summary>
    internal static unsafe CModelValues* ExchangePointerValue051(CModelValues** _Val, CModelValues** _New_val) {
        CModelValues* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }
}
