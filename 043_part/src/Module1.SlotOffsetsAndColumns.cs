internal partial class Module1
{
    /// <summary>
    /// Returns the address of entry _Pos in a block whose base address is stored in the first 8
    /// bytes of c, with entries 16 bytes apart. For example, base 0x1000 and _Pos 3 give 0x1000 + 3
    /// × 16 = 0x1030. Nothing here compares _Pos with a length, so the caller must keep it inside
    /// the block.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock41* PointerAtOffset01(NativeInterop.NativeRecord014* c, ulong _Pos)
    {
        // The multiply is done in ulong. In the default unchecked context, a _Pos of 2^60 or more
        // wraps around, and the cast to long keeps the bit pattern, so the offset no longer grows
        // with _Pos.
        long _Off = (long)(_Pos * 16UL);

        // Dereferencing c reads the stored base as a signed 64-bit value, so c must point at
        // readable memory. The returned address itself is never read here.
        return (NativeInterop.WideBlock41*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Uses the same 16-byte stride as PointerAtOffset01, for NativeRecord013 and WideBlock40. A
    /// _Pos of 0 returns the stored base address unchanged.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock40* PointerAtOffset02(NativeInterop.NativeRecord013* c, ulong _Pos)
    {
        // _Pos 1 gives an offset of 16, and _Pos 10 gives 160.
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock40*)(*(long*)c + _Off);
    }

    /// <summary>
    /// The stride is fixed at 16 bytes whatever the declared size of WideBlock39, so entry n always
    /// starts n × 16 bytes past the base held by NativeRecord012.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock39* PointerAtOffset03(NativeInterop.NativeRecord012* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock39*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord010 with WideBlock37. The record-to-element pairing is fixed by each
    /// method's signature, not by the numbers in the names, so choose the method by its parameter
    /// type.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock37* PointerAtOffset04(NativeInterop.NativeRecord010* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock37*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord011 with WideBlock38. Entry 4 lies 64 bytes past the stored base.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock38* PointerAtOffset05(NativeInterop.NativeRecord011* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock38*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord009 with WideBlock36. Only the record's first 8 bytes are read, so its
    /// other fields play no part in the result.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock36* PointerAtOffset06(NativeInterop.NativeRecord009* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock36*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord007 with WideBlock34. With base 0x4000 and _Pos 2, the result is 0x4020.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock34* PointerAtOffset07(NativeInterop.NativeRecord007* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock34*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord008 with WideBlock35, the reverse of the order the method numbers would
    /// suggest.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock35* PointerAtOffset08(NativeInterop.NativeRecord008* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock35*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord006 with WideBlock33. If the stored base is zero, the result is just _Pos
    /// × 16, because the base value is not checked.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock33* PointerAtOffset09(NativeInterop.NativeRecord006* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock33*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord005 with WideBlock32. _Pos 5 gives an offset of 80 bytes (0x50).
    /// </summary>
    internal static unsafe NativeInterop.WideBlock32* PointerAtOffset10(NativeInterop.NativeRecord005* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock32*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord004 with WideBlock31. _Pos 16 gives an offset of 256 bytes (0x100).
    /// </summary>
    internal static unsafe NativeInterop.WideBlock31* PointerAtOffset11(NativeInterop.NativeRecord004* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock31*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord002 with WideBlock29, while the next method pairs NativeRecord003 with
    /// WideBlock30.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock29* PointerAtOffset12(NativeInterop.NativeRecord002* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock29*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord003 with WideBlock30. Consecutive _Pos values differ by exactly 16 bytes.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock30* PointerAtOffset13(NativeInterop.NativeRecord003* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock30*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord001 with WideBlock28. _Pos 8 gives base + 128.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock28* PointerAtOffset14(NativeInterop.NativeRecord001* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock28*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord69 with WideBlock27. _Pos 7 lands 112 bytes past the base.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock27* PointerAtOffset15(NativeInterop.NativeRecord69* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock27*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord68 with WideBlock26. The result points at the start of the entry, not at
    /// any field inside it.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock26* PointerAtOffset16(NativeInterop.NativeRecord68* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock26*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord67 with WideBlock25. Base 0x8000 and _Pos 1 give 0x8010.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock25* PointerAtOffset17(NativeInterop.NativeRecord67* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock25*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord66 with WideBlock24.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock24* PointerAtOffset18(NativeInterop.NativeRecord66* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock24*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord64 with WideBlock22. _Pos 12 gives an offset of 192.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock22* PointerAtOffset19(NativeInterop.NativeRecord64* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock22*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord63 with WideBlock21.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock21* PointerAtOffset20(NativeInterop.NativeRecord63* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock21*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord62 with WideBlock20. _Pos 100 gives an offset of 1600 bytes.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock20* PointerAtOffset21(NativeInterop.NativeRecord62* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock20*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord60 with WideBlock18, while NativeRecord61 maps to WideBlock19 in the next
    /// method.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock18* PointerAtOffset22(NativeInterop.NativeRecord60* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock18*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord61 with WideBlock19.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock19* PointerAtOffset23(NativeInterop.NativeRecord61* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock19*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord59 with WideBlock17. _Pos 6 gives base + 96.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock17* PointerAtOffset24(NativeInterop.NativeRecord59* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock17*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord58 with WideBlock16.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock16* PointerAtOffset25(NativeInterop.NativeRecord58* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock16*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord57 with WideBlock15. _Pos 9 gives base + 144.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock15* PointerAtOffset26(NativeInterop.NativeRecord57* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock15*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord56 with WideBlock14.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock14* PointerAtOffset27(NativeInterop.NativeRecord56* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock14*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord55 with WideBlock13. _Pos 11 gives base + 176.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock13* PointerAtOffset28(NativeInterop.NativeRecord55* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock13*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord54 with WideBlock12.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock12* PointerAtOffset29(NativeInterop.NativeRecord54* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock12*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord53 with WideBlock11.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock11* PointerAtOffset30(NativeInterop.NativeRecord53* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock11*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord51 with WideBlock09, and the next method pairs NativeRecord52 with
    /// WideBlock10.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock09* PointerAtOffset31(NativeInterop.NativeRecord51* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock09*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord52 with WideBlock10. _Pos 3 gives base + 48.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock10* PointerAtOffset32(NativeInterop.NativeRecord52* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock10*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord49 with WideBlock07.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock07* PointerAtOffset33(NativeInterop.NativeRecord49* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock07*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord48 with WideBlock06. _Pos 20 gives base + 320.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock06* PointerAtOffset34(NativeInterop.NativeRecord48* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock06*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord47 with WideBlock04.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock04* PointerAtOffset35(NativeInterop.NativeRecord47* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock04*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord46 with WideBlock03.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock03* PointerAtOffset36(NativeInterop.NativeRecord46* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock03*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord45 with WideBlock02.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock02* PointerAtOffset37(NativeInterop.NativeRecord45* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock02*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Pairs NativeRecord44 with WideBlock01. The result can go straight into
    /// ReadItemAttachmentValues; for example, entry 2 is read from base + 32.
    /// </summary>
    internal static unsafe NativeInterop.WideBlock01* PointerAtOffset38(NativeInterop.NativeRecord44* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.WideBlock01*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Uses the same base-plus-16 × _Pos rule, but types each entry as an AnpHandle for
    /// NativeRecord43.
    /// </summary>
    internal static unsafe NativeInterop.AnpHandle* PointerAtOffset39(NativeInterop.NativeRecord43* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.AnpHandle*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord42's block as AnrHandle.
    /// </summary>
    internal static unsafe NativeInterop.AnrHandle* PointerAtOffset40(NativeInterop.NativeRecord42* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.AnrHandle*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord41's block as AntHandle. _Pos 4 gives base + 64.
    /// </summary>
    internal static unsafe NativeInterop.AntHandle* PointerAtOffset41(NativeInterop.NativeRecord41* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.AntHandle*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord40's block as AnvHandle.
    /// </summary>
    internal static unsafe NativeInterop.AnvHandle* PointerAtOffset42(NativeInterop.NativeRecord40* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.AnvHandle*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord39's block as PointerSlot002.
    /// </summary>
    internal static unsafe NativeInterop.PointerSlot002* PointerAtOffset43(NativeInterop.NativeRecord39* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.PointerSlot002*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord38's block as AnyHandle.
    /// </summary>
    internal static unsafe NativeInterop.AnyHandle* PointerAtOffset44(NativeInterop.NativeRecord38* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.AnyHandle*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord37's block as PkHandle. _Pos 2 gives base + 32.
    /// </summary>
    internal static unsafe NativeInterop.PkHandle* PointerAtOffset45(NativeInterop.NativeRecord37* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.PkHandle*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord36's block as PointerSlot120.
    /// </summary>
    internal static unsafe NativeInterop.PointerSlot120* PointerAtOffset46(NativeInterop.NativeRecord36* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.PointerSlot120*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord35's block as PointerSlot122.
    /// </summary>
    internal static unsafe NativeInterop.PointerSlot122* PointerAtOffset47(NativeInterop.NativeRecord35* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.PointerSlot122*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord34's block as AodHandle.
    /// </summary>
    internal static unsafe NativeInterop.AodHandle* PointerAtOffset48(NativeInterop.NativeRecord34* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.AodHandle*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord33's block as AofHandle.
    /// </summary>
    internal static unsafe NativeInterop.AofHandle* PointerAtOffset49(NativeInterop.NativeRecord33* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.AofHandle*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord32's block as AohHandle.
    /// </summary>
    internal static unsafe NativeInterop.AohHandle* PointerAtOffset50(NativeInterop.NativeRecord32* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.AohHandle*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord31's block as AojHandle.
    /// </summary>
    internal static unsafe NativeInterop.AojHandle* PointerAtOffset51(NativeInterop.NativeRecord31* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.AojHandle*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord29's block as PointerSlot132.
    /// </summary>
    internal static unsafe NativeInterop.PointerSlot132* PointerAtOffset52(NativeInterop.NativeRecord29* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.PointerSlot132*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord28's block as AomHandle.
    /// </summary>
    internal static unsafe NativeInterop.AomHandle* PointerAtOffset53(NativeInterop.NativeRecord28* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.AomHandle*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord27's block as AooHandle.
    /// </summary>
    internal static unsafe NativeInterop.AooHandle* PointerAtOffset54(NativeInterop.NativeRecord27* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.AooHandle*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord25's block as AoqHandle, while NativeRecord26 maps to
    /// PointerSlot140 in the next method.
    /// </summary>
    internal static unsafe NativeInterop.AoqHandle* PointerAtOffset55(NativeInterop.NativeRecord25* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.AoqHandle*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord26's block as PointerSlot140.
    /// </summary>
    internal static unsafe NativeInterop.PointerSlot140* PointerAtOffset56(NativeInterop.NativeRecord26* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.PointerSlot140*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord24's block as PointerSlot142.
    /// </summary>
    internal static unsafe NativeInterop.PointerSlot142* PointerAtOffset57(NativeInterop.NativeRecord24* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.PointerSlot142*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord23's block as PointerSlot144.
    /// </summary>
    internal static unsafe NativeInterop.PointerSlot144* PointerAtOffset58(NativeInterop.NativeRecord23* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.PointerSlot144*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord22's block as AovHandle, the type
    /// ReadAssemblyAttachmentValues accepts.
    /// </summary>
    internal static unsafe NativeInterop.AovHandle* PointerAtOffset59(NativeInterop.NativeRecord22* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.AovHandle*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord20's block as PointerSlot148.
    /// </summary>
    internal static unsafe NativeInterop.PointerSlot148* PointerAtOffset60(NativeInterop.NativeRecord20* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.PointerSlot148*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord21's block as PointerSlot150.
    /// </summary>
    internal static unsafe NativeInterop.PointerSlot150* PointerAtOffset61(NativeInterop.NativeRecord21* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.PointerSlot150*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord19's block as AozHandle.
    /// </summary>
    internal static unsafe NativeInterop.AozHandle* PointerAtOffset62(NativeInterop.NativeRecord19* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.AozHandle*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord18's block as PmHandle.
    /// </summary>
    internal static unsafe NativeInterop.PmHandle* PointerAtOffset63(NativeInterop.NativeRecord18* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.PmHandle*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord17's block as ApcHandle.
    /// </summary>
    internal static unsafe NativeInterop.ApcHandle* PointerAtOffset64(NativeInterop.NativeRecord17* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.ApcHandle*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Types the entries of NativeRecord16's block as ApjHandle. _Pos 5 gives base + 80.
    /// </summary>
    internal static unsafe NativeInterop.ApjHandle* PointerAtOffset65(NativeInterop.NativeRecord16* c, ulong _Pos)
    {
        long _Off = (long)(_Pos * 16UL);

        return (NativeInterop.ApjHandle*)(*(long*)c + _Off);
    }

    /// <summary>
    /// Reinterprets the address stored in an AovHandle's first 8 bytes as a
    /// CAssemblyAttachmentValues pointer. Combined with PointerAtOffset59, entry _Pos of a
    /// NativeRecord22 block is read from base + 16 × _Pos.
    /// </summary>
    internal static unsafe CAssemblyAttachmentValues* ReadAssemblyAttachmentValues(NativeInterop.AovHandle* c)
    {
        // No offset is added. A handle that holds zero yields a null pointer, which the caller
        // must test before dereferencing.
        return (CAssemblyAttachmentValues*)(*(long*)c);
    }

    /// <summary>
    /// Works like ReadAssemblyAttachmentValues, but for the WideBlock01 entries that
    /// PointerAtOffset38 returns, giving a CItemAttachmentValues pointer.
    /// </summary>
    internal static unsafe CItemAttachmentValues* ReadItemAttachmentValues(NativeInterop.WideBlock01* c)
    {
        return (CItemAttachmentValues*)(*(long*)c);
    }

    /// <summary>
    /// MarshalAs U1 makes the bool cross to native code as a single byte holding 0 or 1, instead of
    /// the 4-byte default.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualHandleG(NativeInterop.BdgHandle* c, NativeInterop.BdgHandle* _Right)
    {
        // Only the first 8 bytes of each handle are compared. Two distinct handle objects that
        // hold the same address count as equal, so this returns false for them.
        if (*(long*)c == *(long*)_Right)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Is the exact negation of IsEqualHandleF, comparing the same 8 bytes of two BdfHandles.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualHandleF(NativeInterop.BdfHandle* c, NativeInterop.BdfHandle* _Right)
    {
        // Two handles that both hold zero are equal, so this returns false for them.
        if (*(long*)c == *(long*)_Right)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns true only when both BdgHandles store the same 64-bit address. For example, two
    /// handles filled by SetPositionG with the same _Where compare equal.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsEqualHandleG(NativeInterop.BdgHandle* c, NativeInterop.BdgHandle* _Right)
    {
        if (*(long*)c == *(long*)_Right)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Compares only the addresses two BdfHandles store, never the data those addresses point to.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsEqualHandleF(NativeInterop.BdfHandle* c, NativeInterop.BdfHandle* _Right)
    {
        // After CopyPositionF copies from the same XmHandle into two BdfHandles, this check
        // returns true for them.
        if (*(long*)c == *(long*)_Right)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Makes h point at _Where by storing _Where's address in h's first 8 bytes. With _Where at
    /// 0x2000, IsEqualHandleF(h, other) is then true exactly when other also holds 0x2000.
    /// </summary>
    internal static unsafe NativeInterop.BdfHandle* SetPositionF(NativeInterop.XmHandle* c, NativeInterop.BdfHandle* h, NativeInterop.ApqHandle* _Where)
    {
        *(long*)h = (long)_Where;

        // Returns the caller's own h so the result can be passed on directly; no new handle is
        // allocated.
        return h;
    }

    /// <summary>
    /// Is the G variant of SetPositionF, storing an ApsHandle address into a BdgHandle that
    /// IsEqualHandleG and IsNotEqualHandleG then compare.
    /// </summary>
    internal static unsafe NativeInterop.BdgHandle* SetPositionG(NativeInterop.YwHandle* c, NativeInterop.BdgHandle* h, NativeInterop.ApsHandle* _Where)
    {
        *(long*)h = (long)_Where;

        return h;
    }

    /// <summary>
    /// Overwrites h's first 8 bytes with the address held in c's first 8 bytes, so h then refers to
    /// the same place as c.
    /// </summary>
    internal static unsafe NativeInterop.BdfHandle* CopyPositionF(NativeInterop.XmHandle* c, NativeInterop.BdfHandle* h)
    {
        *(long*)h = *(long*)c;

        return h;
    }

    /// <summary>
    /// Is the G variant of CopyPositionF: the address is copied from a YwHandle into a BdgHandle
    /// and h is returned.
    /// </summary>
    internal static unsafe NativeInterop.BdgHandle* CopyPositionG(NativeInterop.YwHandle* c, NativeInterop.BdgHandle* h)
    {
        *(long*)h = *(long*)c;

        return h;
    }

    /// <summary>
    /// Appends the EstimateDB column set when isEstimate is true and the StandardDB set otherwise.
    /// Here the two sets come from two different provider classes.
    /// </summary>
    internal static void AddAddonColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            // AddRange appends the columns in array order after any columns already present. A
            // name already in the collection makes DataColumnCollection.Add throw
            // DuplicateNameException, so call this once per table.
            columns.AddRange(DorriVia.Data.EntityValues.EstimateAddonValues.EstimateDBCreateTableValuedParameterColumns());
            // The early return keeps the StandardDB set from being appended as well. Without it,
            // both sets would be added and any name shared by the two sets would throw.
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.StandardDBAddonValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Both column sets come from AddonBondValues, and isEstimate picks which one is appended.
    /// </summary>
    internal static void AddAddonBondColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.AddonBondValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.AddonBondValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Both column sets come from AddonBasisValues, chosen by isEstimate.
    /// </summary>
    internal static void AddAddonBasisColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.AddonBasisValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.AddonBasisValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Appends AddressBookCompanyValues' EstimateDB set for both values of isEstimate.
    /// </summary>
    internal static void AddAddressBookCompanyColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.AddressBookCompanyValues.EstimateDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Appends AlternateValues' EstimateDB set for either flag value.
    /// </summary>
    internal static void AddAlternateColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.AlternateValues.EstimateDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// isEstimate chooses between AlternateStatusValues' two column sets.
    /// </summary>
    internal static void AddAlternateStatusColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.AlternateStatusValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.AlternateStatusValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Like the addon helper, this draws from two provider classes: EstimateAssemblyValues or
    /// StandardDBAssemblyValues.
    /// </summary>
    internal static void AddAssemblyColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.EstimateAssemblyValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.StandardDBAssemblyValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// isEstimate chooses between AssemblyAttachmentValues' two sets.
    /// </summary>
    internal static void AddAssemblyAttachmentColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.AssemblyAttachmentValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.AssemblyAttachmentValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// isEstimate chooses between AssemblyDetailValues' two sets.
    /// </summary>
    internal static void AddAssemblyDetailColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.AssemblyDetailValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.AssemblyDetailValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Appends BidGroupValues' EstimateDB set for either flag value.
    /// </summary>
    internal static void AddBidGroupColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.BidGroupValues.EstimateDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Appends BidGroupSelectionValues' EstimateDB set for either flag value.
    /// </summary>
    internal static void AddBidGroupSelectionColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.BidGroupSelectionValues.EstimateDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// isEstimate chooses between CityCostIndexValues' two sets.
    /// </summary>
    internal static void AddCityCostIndexColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.CityCostIndexValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.CityCostIndexValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// isEstimate chooses between CityCostIndexDetailValues' two sets.
    /// </summary>
    internal static void AddCityCostIndexDetailColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.CityCostIndexDetailValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.CityCostIndexDetailValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// isEstimate chooses between CrewValues' two sets.
    /// </summary>
    internal static void AddCrewColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.CrewValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.CrewValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// isEstimate chooses between CrewDetailValues' two sets.
    /// </summary>
    internal static void AddCrewDetailColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.CrewDetailValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.CrewDetailValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// isEstimate chooses between CrewResourceValues' two sets.
    /// </summary>
    internal static void AddCrewResourceColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.CrewResourceValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.CrewResourceValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Appends DataSourceValues' EstimateDB set for either flag value.
    /// </summary>
    internal static void AddDataSourceColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.DataSourceValues.EstimateDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Appends FormulaValues' StandardDB set, not the EstimateDB one, for both values of
    /// isEstimate.
    /// </summary>
    internal static void AddFormulaColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.FormulaValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Appends FormulaTableValues' StandardDB set for either flag value.
    /// </summary>
    internal static void AddFormulaTableColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.FormulaTableValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Appends ImageDataValues' EstimateDB set for either flag value.
    /// </summary>
    internal static void AddImageDataColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.ImageDataValues.EstimateDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// isEstimate chooses between ItemAttachmentValues' two sets.
    /// </summary>
    internal static void AddItemAttachmentColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.ItemAttachmentValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.ItemAttachmentValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Appends ItemCellFormatValues' EstimateDB set for either flag value.
    /// </summary>
    internal static void AddItemCellFormatColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.ItemCellFormatValues.EstimateDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Appends ItemTableValues' StandardDB set for either flag value.
    /// </summary>
    internal static void AddItemTableColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.ItemTableValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Appends ItemTableDetailValues' StandardDB set for either flag value.
    /// </summary>
    internal static void AddItemTableDetailColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.ItemTableDetailValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Appends LocationValues' EstimateDB set for either flag value.
    /// </summary>
    internal static void AddLocationColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.LocationValues.EstimateDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// isEstimate chooses between MaterialClassValues' two sets.
    /// </summary>
    internal static void AddMaterialClassColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.MaterialClassValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.MaterialClassValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Draws from two provider classes, EstimateModelValues or StandardDBModelValues, chosen by
    /// isEstimate.
    /// </summary>
    internal static void AddModelColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.EstimateModelValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.StandardDBModelValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// isEstimate chooses between ModelAttachmentValues' two sets.
    /// </summary>
    internal static void AddModelAttachmentColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.ModelAttachmentValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.ModelAttachmentValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// isEstimate chooses between ModelFieldValues' two sets.
    /// </summary>
    internal static void AddModelFieldColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.ModelFieldValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.ModelFieldValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Appends ModelFieldValueValues' EstimateDB set for either flag value.
    /// </summary>
    internal static void AddModelFieldValueColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.ModelFieldValueValues.EstimateDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// isEstimate chooses between ModelFormulaValues' two sets.
    /// </summary>
    internal static void AddModelFormulaColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.ModelFormulaValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.ModelFormulaValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// isEstimate chooses between ModelLineValues' two sets.
    /// </summary>
    internal static void AddModelLineColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.ModelLineValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.ModelLineValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// isEstimate chooses between ModelLineImageValues' two sets.
    /// </summary>
    internal static void AddModelLineImageColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.ModelLineImageValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.ModelLineImageValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// isEstimate chooses between ModelListItemValues' two sets.
    /// </summary>
    internal static void AddModelListItemColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.ModelListItemValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.ModelListItemValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Appends ModelTakeoffPassValues' EstimateDB set for either flag value.
    /// </summary>
    internal static void AddModelTakeoffPassColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.ModelTakeoffPassValues.EstimateDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// isEstimate chooses between ModelVariableValues' two sets.
    /// </summary>
    internal static void AddModelVariableColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.ModelVariableValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.ModelVariableValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Appends ModelVariablePassValues' EstimateDB set for either flag value.
    /// </summary>
    internal static void AddModelVariablePassColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.ModelVariablePassValues.EstimateDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Appends ModelVariableValueValues' EstimateDB set for either flag value.
    /// </summary>
    internal static void AddModelVariableValueColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.ModelVariableValueValues.EstimateDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Appends MultiCurrencyConversionValues' EstimateDB set for either flag value.
    /// </summary>
    internal static void AddMultiCurrencyConversionColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.MultiCurrencyConversionValues.EstimateDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Appends NamedNoteValues' EstimateDB set for either flag value.
    /// </summary>
    internal static void AddNamedNoteColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.NamedNoteValues.EstimateDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// Appends OverlineValues' EstimateDB set for either flag value.
    /// </summary>
    internal static void AddOverlineColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        columns.AddRange(DorriVia.Data.EntityValues.OverlineValues.EstimateDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// isEstimate chooses between PhaseValues' two sets.
    /// </summary>
    internal static void AddPhaseColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.PhaseValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.PhaseValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// isEstimate chooses between RateTableValues' two sets.
    /// </summary>
    internal static void AddRateTableColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            columns.AddRange(DorriVia.Data.EntityValues.RateTableValues.EstimateDBCreateTableValuedParameterColumns());
            return;
        }

        columns.AddRange(DorriVia.Data.EntityValues.RateTableValues.StandardDBCreateTableValuedParameterColumns());
    }

    /// <summary>
    /// isEstimate chooses between RateTableColumnHeadingValues' two sets, appended after any
    /// existing columns.
    /// </summary>
    internal static void AddRateTableColumnHeadingColumns(System.Data.DataColumnCollection columns, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEstimate)
    {
        if (isEstimate)
        {
            // A column that already belongs to another DataTable makes Add throw
            // ArgumentException, so each call needs columns not yet attached to a table.
            columns.AddRange(DorriVia.Data.EntityValues.RateTableColumnHeadingValues.EstimateDBCreateTableValuedParameterColumns());
            // Returning here means exactly one of the two sets is appended.
            return;
        }

        // Reached only when isEstimate is false.
        columns.AddRange(DorriVia.Data.EntityValues.RateTableColumnHeadingValues.StandardDBCreateTableValuedParameterColumns());
    }
}
