internal partial class Module1
{
    /// <summary>
    /// Assigns a CAddressBookDBInfo in two parts. The part at offset 0 goes to btf and the part 12
    /// bytes in goes to btc, each paired with the matching part of A_0. It returns p so calls can
    /// be chained.
    /// </summary>
    internal static unsafe CAddressBookDBInfo* AssignDBInfo(CAddressBookDBInfo* p, CAddressBookDBInfo* A_0)
    {
        btf((std.er*)p, (std.er*)A_0);
        // The part at offset 12 is viewed as std.es, the type PushBackEntry and
        // ConstructEntryAtEnd work on. The part at offset 0 is viewed as std.er, the type
        // PushBackItem works on.
        btc((std.es*)((byte*)p + 12), (std.es*)((byte*)A_0 + 12));
        return p;
    }

    /// <summary>
    /// Walks the same two parts in the same order as AssignDBInfo, offset 0 first and offset 12
    /// second. Here kqx takes the first part and kqv the second.
    /// </summary>
    internal static unsafe CAddressBookDBInfo* MoveDBInfo(CAddressBookDBInfo* p, CAddressBookDBInfo* A_0)
    {
        kqx((std.er*)p, (std.er*)A_0);
        kqv((std.es*)((byte*)p + 12), (std.es*)((byte*)A_0 + 12));
        return p;
    }

    /// <summary>
    /// Reads nothing from A_0 and changes neither object. It only hands p back, so a caller can
    /// chain on the result; MoveDBService has the same body.
    /// </summary>
    internal static unsafe CAddressBookDBService* AssignDBService(CAddressBookDBService* p, CAddressBookDBService* A_0)
    {
        return p;
    }

    internal static unsafe CAddressBookDBService* MoveDBService(CAddressBookDBService* p, CAddressBookDBService* A_0)
    {
        return p;
    }

    /// <summary>
    /// Like the DB service pair, this method and MoveExceptionHelper leave both objects untouched
    /// and return p.
    /// </summary>
    internal static unsafe CDotNetExceptionHelper* AssignExceptionHelper(CDotNetExceptionHelper* p, CDotNetExceptionHelper* A_0)
    {
        return p;
    }

    internal static unsafe CDotNetExceptionHelper* MoveExceptionHelper(CDotNetExceptionHelper* p, CDotNetExceptionHelper* A_0)
    {
        return p;
    }

    /// <summary>
    /// Appends the 8-byte item at r to the container at p. The word at offset 4 is where
    /// ConstructItemAtEnd writes next, and the word at offset 8 is the limit it is checked against.
    /// While they differ, the item is built in place; once they are equal, the work goes to coo and
    /// its result is returned as is.
    /// </summary>
    internal static unsafe std.eo* PushBackItem(std.er* p, std.eo* r)
    {
        uint t = (uint)(*(int*)((byte*)p + 4));
        int @as;
        // @as becomes 1 only when the two words differ. For example, offset 4 at 0x1008 with
        // offset 8 at 0x1010 leaves room for one item, so the in-place path runs and moves offset
        // 4 to 0x1010. The next call then finds the words equal and takes the coo path.
        if (*(int*)((byte*)p + 8) == (int)t)
        {
            @as = 0;
        }
        else
        {
            @as = 1;
        }
        if ((byte)@as != 0)
        {
            return ConstructItemAtEnd(p, r);
        }
        // t is the offset-4 word read before anything changed, and coo receives it as a plain int.
        int ar = (int)t;
        return coo(p, ar, r);
    }

    /// <summary>
    /// Precondition: the word at offset 4 of p must differ from the word at offset 8; PushBackItem
    /// checks this and nothing here does. The slot that offset 4 points to is zeroed, both words of
    /// r are copied into it, then r is zeroed. After that the two words live only in the new slot.
    /// </summary>
    internal static unsafe std.eo* ConstructItemAtEnd(std.er* p, std.eo* r)
    {
        std.eo* t = (std.eo*)*(int*)((byte*)p + 4);
        *(int*)t = 0;
        *(int*)((byte*)t + 4) = 0;
        *(int*)t = *(int*)r;
        *(int*)((byte*)t + 4) = *(int*)((byte*)r + 4);
        *(int*)r = 0;
        *(int*)((byte*)r + 4) = 0;
        // The slot address is kept in @as before offset 4 moves ahead by one 8-byte item, so the
        // caller gets the slot just filled and not the next free one. For example, offset 4 at
        // 0x2000 returns 0x2000 and leaves 0x2008 behind.
        int ar = *(int*)((byte*)p + 4);
        int @as = ar;
        *(int*)((byte*)p + 4) = ar + 8;
        return (std.eo*)@as;
    }

    /// <summary>
    /// Uses the same append logic as PushBackItem, but for the std.es part. When offsets 4 and 8
    /// differ, ConstructEntryAtEnd fills the slot in place; when they are equal, cop gets the
    /// current offset-4 word.
    /// </summary>
    internal static unsafe std.ep* PushBackEntry(std.es* p, std.ep* r)
    {
        uint t = (uint)(*(int*)((byte*)p + 4));
        int @as;
        if (*(int*)((byte*)p + 8) == (int)t)
        {
            @as = 0;
        }
        else
        {
            @as = 1;
        }
        if ((byte)@as != 0)
        {
            return ConstructEntryAtEnd(p, r);
        }
        // ar holds the offset-4 word taken before any write, and it is passed to cop unchanged.
        int ar = (int)t;
        return cop(p, ar, r);
    }

    /// <summary>
    /// Precondition: offset 4 must differ from offset 8, which only PushBackEntry checks. The two
    /// words of r are copied into the slot at offset 4, and r is then left zeroed.
    /// </summary>
    internal static unsafe std.ep* ConstructEntryAtEnd(std.es* p, std.ep* r)
    {
        std.ep* t = (std.ep*)*(int*)((byte*)p + 4);
        *(int*)t = 0;
        *(int*)((byte*)t + 4) = 0;
        *(int*)t = *(int*)r;
        *(int*)((byte*)t + 4) = *(int*)((byte*)r + 4);
        *(int*)r = 0;
        *(int*)((byte*)r + 4) = 0;
        // Returns the slot address as it was before offset 4 advanced by 8, so the result points
        // at the entry just written.
        int ar = *(int*)((byte*)p + 4);
        int @as = ar;
        *(int*)((byte*)p + 4) = ar + 8;
        return (std.ep*)@as;
    }

    /// <summary>
    /// Reports through result whether the database behind dataSourceInfo is supported. result is
    /// cleared first, so it stays false if the conversion, ReadDBInfo or VerifySupported throws, or
    /// if ReadDBInfo returns null. It becomes true only after VerifySupported returns normally.
    /// </summary>
    internal static unsafe void CheckDatabaseSupported(CDataSourceInfo* dataSourceInfo, bool* result)
    {
        *(sbyte*)result = 0;
        DorriVia.Data.DBInfo p;
        // The helper's return value is cast to AddressBookDBConnectionInfo. An object of another
        // type makes the cast throw InvalidCastException, which leaves result false.
        DorriVia.AddressBookDBConnectionInfo r = (DorriVia.AddressBookDBConnectionInfo)(object)DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(dataSourceInfo);
        // A DBService is built from the instance-level connection info and asked for the database
        // named in r. The DBInfo it returns is the object that gets checked.
        p = new DorriVia.Data.DBService(((DorriVia.DBConnectionInfo)r).InstanceConnectionInfo).ReadDBInfo(((DorriVia.DBConnectionInfo)r).Name);
        if ((object)p != null)
        {
            // VerifySupported is told which connection-info type the check is for. Returning
            // normally is the only success signal, since result is set on the next line.
            p.VerifySupported(typeof(DorriVia.AddressBookDBConnectionInfo));
            *(sbyte*)result = 1;
        }
    }

    /// <summary>
    /// Forwards p to btl and does nothing else.
    /// </summary>
    internal static unsafe void DestroyEntries(std.eu* p)
    {
        btl(p);
    }

    /// <summary>
    /// Assigns the contents of _Right to p. The words at offsets 0 and 4 of _Right go to cst
    /// together with a forward_iterator_tag, the standard C++ tag type that is passed for its type
    /// alone.
    /// </summary>
    internal static unsafe std.ex* AssignList1(std.ex* p, std.ex* _Right)
    {
        // When p and _Right are the same object, nothing is called, so self-assignment leaves p as
        // it was. The offset-8 word of _Right is not read on this path.
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            cst(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    /// <summary>
    /// Forwards p to bto. It works on the same three-word layout that InitList1 and MoveList1
    /// write.
    /// </summary>
    internal static unsafe void DestroyList1(std.ex* p)
    {
        bto(p);
    }

    /// <summary>
    /// Moves the three words at offsets 0, 4 and 8 from _Right into p and zeroes _Right. A
    /// moved-from object therefore matches what InitList1 writes. p's old words are overwritten
    /// with no call on them. With p equal to _Right, the opening writes also clear the source, so
    /// the object ends up all zeros.
    /// </summary>
    internal static unsafe std.ex* MoveList1(std.ex* p, std.ex* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Writes zero to all three words, the same state MoveList1 leaves in its source.
    /// </summary>
    internal static unsafe std.ex* InitList1(std.ex* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// Uses the same guarded assign as AssignList1, for std.ey. csv receives the first two words of
    /// _Right when the objects differ.
    /// </summary>
    internal static unsafe std.ey* AssignList2(std.ey* p, std.ey* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            csv(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList2(std.ey* p)
    {
        // Forwards p to btr.
        btr(p);
    }

    /// <summary>
    /// Performs the three-word move of MoveList1 for std.ey. Afterwards _Right holds the zeros that
    /// InitList2 writes.
    /// </summary>
    internal static unsafe std.ey* MoveList2(std.ey* p, std.ey* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Zeroes offsets 0, 4 and 8 and returns p for chaining.
    /// </summary>
    internal static unsafe std.ey* InitList2(std.ey* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// Skips all work when p is _Right. Otherwise csx gets the words at offsets 0 and 4 of _Right.
    /// </summary>
    internal static unsafe std.ez* AssignList3(std.ez* p, std.ez* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            csx(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList3(std.ez* p)
    {
        // Forwards p to btu.
        btu(p);
    }

    /// <summary>
    /// Copies three words from _Right into p, then clears _Right. Nothing in p is released before
    /// it is overwritten.
    /// </summary>
    internal static unsafe std.ez* MoveList3(std.ez* p, std.ez* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Leaves all three words at zero, matching a moved-from std.ez.
    /// </summary>
    internal static unsafe std.ez* InitList3(std.ez* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// Self-assignment is a no-op. For distinct objects, csz receives the first two words of _Right
    /// and a forward_iterator_tag.
    /// </summary>
    internal static unsafe std.fa* AssignList4(std.fa* p, std.fa* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            csz(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList4(std.fa* p)
    {
        // Forwards p to btx.
        btx(p);
    }

    /// <summary>
    /// Zero, copy, then zero the source: the std.fa version of the three-word move.
    /// </summary>
    internal static unsafe std.fa* MoveList4(std.fa* p, std.fa* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Starts a std.fa at all zeros.
    /// </summary>
    internal static unsafe std.fa* InitList4(std.fa* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// Guards against p equal to _Right, then passes the two leading words of _Right to ctb.
    /// </summary>
    internal static unsafe std.fb* AssignList5(std.fb* p, std.fb* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            ctb(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList5(std.fb* p)
    {
        // Forwards p to bua.
        bua(p);
    }

    /// <summary>
    /// Transfers offsets 0 to 8 of _Right to p. _Right is left in the zero state of InitList5.
    /// </summary>
    internal static unsafe std.fb* MoveList5(std.fb* p, std.fb* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Sets the three words of a std.fb to zero.
    /// </summary>
    internal static unsafe std.fb* InitList5(std.fb* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// When the objects differ, ctd gets the words at offsets 0 and 4 of _Right. Otherwise p comes
    /// back untouched.
    /// </summary>
    internal static unsafe std.fc* AssignList6(std.fc* p, std.fc* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            ctd(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList6(std.fc* p)
    {
        // Forwards p to bud.
        bud(p);
    }

    /// <summary>
    /// Moves three words from _Right to p and empties _Right. The result is the same layout
    /// InitList6 writes.
    /// </summary>
    internal static unsafe std.fc* MoveList6(std.fc* p, std.fc* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Zeroes offsets 0, 4 and 8 of a std.fc.
    /// </summary>
    internal static unsafe std.fc* InitList6(std.fc* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// Applies the same p-versus-_Right guard as the other assigns, with ctf as the worker.
    /// </summary>
    internal static unsafe std.fd* AssignList7(std.fd* p, std.fd* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            ctf(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList7(std.fd* p)
    {
        // Forwards p to bug.
        bug(p);
    }

    /// <summary>
    /// Moves the std.fd words across. The source ends with all three words at zero.
    /// </summary>
    internal static unsafe std.fd* MoveList7(std.fd* p, std.fd* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Produces the empty std.fd state, all three words zero.
    /// </summary>
    internal static unsafe std.fd* InitList7(std.fd* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// For distinct objects, cth receives the two leading words of _Right and the tag. When p is
    /// _Right, nothing happens.
    /// </summary>
    internal static unsafe std.fe* AssignList8(std.fe* p, std.fe* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            cth(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList8(std.fe* p)
    {
        // Forwards p to buj.
        buj(p);
    }

    /// <summary>
    /// Overwrites p with the three words of _Right, then clears _Right.
    /// </summary>
    internal static unsafe std.fe* MoveList8(std.fe* p, std.fe* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Writes zero to the three words of a std.fe.
    /// </summary>
    internal static unsafe std.fe* InitList8(std.fe* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// Calls ctj only when p and _Right are different addresses.
    /// </summary>
    internal static unsafe std.ff* AssignList9(std.ff* p, std.ff* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            ctj(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList9(std.ff* p)
    {
        // Forwards p to bum.
        bum(p);
    }

    /// <summary>
    /// Performs the std.ff three-word move. The moved-from object equals a fresh InitList9 result.
    /// </summary>
    internal static unsafe std.ff* MoveList9(std.ff* p, std.ff* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Zeroes a std.ff and returns it for chaining.
    /// </summary>
    internal static unsafe std.ff* InitList9(std.ff* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// Skips self-assignment. ctl otherwise gets the words at offsets 0 and 4 of _Right.
    /// </summary>
    internal static unsafe std.fg* AssignList10(std.fg* p, std.fg* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            ctl(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList10(std.fg* p)
    {
        // Forwards p to bup.
        bup(p);
    }

    /// <summary>
    /// Copies offsets 0, 4 and 8 from _Right into p and zeroes the source.
    /// </summary>
    internal static unsafe std.fg* MoveList10(std.fg* p, std.fg* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Sets a std.fg to its all-zero state.
    /// </summary>
    internal static unsafe std.fg* InitList10(std.fg* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// When the objects differ, ctn receives the first two words of _Right with a
    /// forward_iterator_tag.
    /// </summary>
    internal static unsafe std.fh* AssignList11(std.fh* p, std.fh* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            ctn(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList11(std.fh* p)
    {
        // Forwards p to bus.
        bus(p);
    }

    /// <summary>
    /// Moves three words and leaves _Right zeroed. The old contents of p are simply overwritten.
    /// </summary>
    internal static unsafe std.fh* MoveList11(std.fh* p, std.fh* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Zeroes the three words of a std.fh.
    /// </summary>
    internal static unsafe std.fh* InitList11(std.fh* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// Applies the same self-assignment guard, here delegating to ctp.
    /// </summary>
    internal static unsafe std.fi* AssignList12(std.fi* p, std.fi* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            ctp(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList12(std.fi* p)
    {
        // Forwards p to buv.
        buv(p);
    }

    /// <summary>
    /// Transfers the std.fi words to p. _Right ends in the InitList12 state.
    /// </summary>
    internal static unsafe std.fi* MoveList12(std.fi* p, std.fi* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Writes the empty std.fi state.
    /// </summary>
    internal static unsafe std.fi* InitList12(std.fi* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// ctr gets the two leading words of _Right unless p and _Right are the same.
    /// </summary>
    internal static unsafe std.fj* AssignList13(std.fj* p, std.fj* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            ctr(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList13(std.fj* p)
    {
        // Forwards p to buy.
        buy(p);
    }

    /// <summary>
    /// Performs the three-word move for std.fj, zeroing the source afterwards.
    /// </summary>
    internal static unsafe std.fj* MoveList13(std.fj* p, std.fj* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Zeroes offsets 0, 4 and 8 of a std.fj.
    /// </summary>
    internal static unsafe std.fj* InitList13(std.fj* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// Does nothing on self-assignment. Otherwise ctt receives the words at offsets 0 and 4 of
    /// _Right.
    /// </summary>
    internal static unsafe std.fk* AssignList14(std.fk* p, std.fk* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            ctt(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList14(std.fk* p)
    {
        // Forwards p to bvb.
        bvb(p);
    }

    /// <summary>
    /// Copies three words from _Right to p and clears _Right to zeros.
    /// </summary>
    internal static unsafe std.fk* MoveList14(std.fk* p, std.fk* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Puts a std.fk in the all-zero state.
    /// </summary>
    internal static unsafe std.fk* InitList14(std.fk* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// For different objects, ctv gets the first two words of _Right and the tag.
    /// </summary>
    internal static unsafe std.fl* AssignList15(std.fl* p, std.fl* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            ctv(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList15(std.fl* p)
    {
        // Forwards p to bve.
        bve(p);
    }

    /// <summary>
    /// Performs the std.fl move. The moved-from object matches InitList15 output.
    /// </summary>
    internal static unsafe std.fl* MoveList15(std.fl* p, std.fl* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Zeroes the three words of a std.fl.
    /// </summary>
    internal static unsafe std.fl* InitList15(std.fl* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// Guards against p equal to _Right and passes the leading words on to ctx.
    /// </summary>
    internal static unsafe std.fm* AssignList16(std.fm* p, std.fm* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            ctx(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList16(std.fm* p)
    {
        // Forwards p to bvh.
        bvh(p);
    }

    /// <summary>
    /// Moves offsets 0 to 8 from _Right into p, then zeroes _Right.
    /// </summary>
    internal static unsafe std.fm* MoveList16(std.fm* p, std.fm* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Writes zeros to a std.fm.
    /// </summary>
    internal static unsafe std.fm* InitList16(std.fm* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// ctz receives the words at offsets 0 and 4 of _Right only when the two objects differ.
    /// </summary>
    internal static unsafe std.fn* AssignList17(std.fn* p, std.fn* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            ctz(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList17(std.fn* p)
    {
        // Forwards p to bvk.
        bvk(p);
    }

    /// <summary>
    /// Performs the three-word std.fn move. The source is left empty.
    /// </summary>
    internal static unsafe std.fn* MoveList17(std.fn* p, std.fn* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Sets a std.fn to all zeros.
    /// </summary>
    internal static unsafe std.fn* InitList17(std.fn* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// Self-assignment returns p unchanged. Otherwise cub gets the first two words of _Right.
    /// </summary>
    internal static unsafe std.fo* AssignList18(std.fo* p, std.fo* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            cub(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList18(std.fo* p)
    {
        // Forwards p to bvn.
        bvn(p);
    }

    /// <summary>
    /// Copies three words into p and clears them in _Right, as InitList18 would.
    /// </summary>
    internal static unsafe std.fo* MoveList18(std.fo* p, std.fo* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Zeroes offsets 0, 4 and 8 of a std.fo.
    /// </summary>
    internal static unsafe std.fo* InitList18(std.fo* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// For distinct objects, cud is called with the two leading words of _Right and the tag.
    /// </summary>
    internal static unsafe std.fp* AssignList19(std.fp* p, std.fp* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            cud(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList19(std.fp* p)
    {
        // Forwards p to bvq.
        bvq(p);
    }

    /// <summary>
    /// Performs the std.fp move: zero p, copy from _Right, zero _Right.
    /// </summary>
    internal static unsafe std.fp* MoveList19(std.fp* p, std.fp* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Writes the empty std.fp state.
    /// </summary>
    internal static unsafe std.fp* InitList19(std.fp* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// Skips work when p is _Right. Otherwise cuf receives the words at offsets 0 and 4.
    /// </summary>
    internal static unsafe std.fq* AssignList20(std.fq* p, std.fq* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            cuf(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList20(std.fq* p)
    {
        // Forwards p to bvt.
        bvt(p);
    }

    /// <summary>
    /// Moves three words to p and leaves _Right with zeros at offsets 0, 4 and 8.
    /// </summary>
    internal static unsafe std.fq* MoveList20(std.fq* p, std.fq* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Zeroes a std.fq and returns it.
    /// </summary>
    internal static unsafe std.fq* InitList20(std.fq* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// cuh gets the leading two words of _Right unless the objects are the same.
    /// </summary>
    internal static unsafe std.fr* AssignList21(std.fr* p, std.fr* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            cuh(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList21(std.fr* p)
    {
        // Forwards p to bvw.
        bvw(p);
    }

    /// <summary>
    /// Performs the three-word std.fr move. The moved-from side matches InitList21.
    /// </summary>
    internal static unsafe std.fr* MoveList21(std.fr* p, std.fr* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Sets the three words of a std.fr to zero.
    /// </summary>
    internal static unsafe std.fr* InitList21(std.fr* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// Applies the same self-assignment guard, with cuj doing the work for distinct objects.
    /// </summary>
    internal static unsafe std.fs* AssignList22(std.fs* p, std.fs* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            cuj(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList22(std.fs* p)
    {
        // Forwards p to bvz.
        bvz(p);
    }

    /// <summary>
    /// Copies offsets 0 to 8 from _Right into p, then zeroes _Right.
    /// </summary>
    internal static unsafe std.fs* MoveList22(std.fs* p, std.fs* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Writes the all-zero std.fs state.
    /// </summary>
    internal static unsafe std.fs* InitList22(std.fs* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// For different objects, cul receives the words at offsets 0 and 4 of _Right and a
    /// forward_iterator_tag.
    /// </summary>
    internal static unsafe std.ft* AssignList23(std.ft* p, std.ft* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            cul(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList23(std.ft* p)
    {
        // Forwards p to bwc.
        bwc(p);
    }

    /// <summary>
    /// Performs the std.ft move. p's prior words are overwritten and _Right is zeroed.
    /// </summary>
    internal static unsafe std.ft* MoveList23(std.ft* p, std.ft* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Zeroes a std.ft.
    /// </summary>
    internal static unsafe std.ft* InitList23(std.ft* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// Does nothing on self-assignment. Otherwise cun is given the first two words of _Right.
    /// </summary>
    internal static unsafe std.fu* AssignList24(std.fu* p, std.fu* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            cun(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList24(std.fu* p)
    {
        // Forwards p to bwf.
        bwf(p);
    }

    /// <summary>
    /// Moves three words into p and leaves _Right in the InitList24 zero state.
    /// </summary>
    internal static unsafe std.fu* MoveList24(std.fu* p, std.fu* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }

    /// <summary>
    /// Sets offsets 0, 4 and 8 of a std.fu to zero.
    /// </summary>
    internal static unsafe std.fu* InitList24(std.fu* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        return p;
    }

    /// <summary>
    /// cup receives the leading words of _Right only when p is a different object.
    /// </summary>
    internal static unsafe std.fv* AssignList25(std.fv* p, std.fv* _Right)
    {
        if (p != _Right)
        {
            std.forward_iterator_tag r;
            cup(p, *(int*)_Right, *(int*)((byte*)_Right + 4), r);
        }
        return p;
    }

    internal static unsafe void DestroyList25(std.fv* p)
    {
        // Forwards p to bwi.
        bwi(p);
    }

    /// <summary>
    /// Performs the last three-word move, for std.fv: p takes the words of _Right and _Right is
    /// left all zeros.
    /// </summary>
    internal static unsafe std.fv* MoveList25(std.fv* p, std.fv* _Right)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)p = *(int*)_Right;
        *(int*)((byte*)p + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)p + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return p;
    }
}
