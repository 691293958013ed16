/*
 * Runs per-category write passes and value-operation calls only when the database type that
 * Entity.GetEntityDBType reports for the connection fits inside a fixed bit mask. Every gate goes
 * through IsDbTypeWithin. The first group of methods passes the same connection, transaction,
 * write context and operations block to a helper twice: first with Update, then with Insert, so
 * both passes share one SqlTransaction. The second group takes only the connection and the
 * operations block. Each of those finds an address at a fixed byte offset into the block, then
 * calls the one-argument overload of the same name with that address and with the address 12 bytes
 * past it.
 */
using System.Data.SqlClient;
using DorriVia;
using DorriVia.Data;

internal partial class Module1
{
    /// <summary>
    /// Subset test on bit flags. The AND clears any bit of dbType that allowedTypes lacks, so the
    /// result equals dbType only when no bit is lost. With allowedTypes 6 (binary 110), type values
    /// 2, 4 and 6 pass, while 1 and 8 fail. A value of 0 passes every mask, because 0 &amp; x is 0.
    /// </summary>
    private static bool IsDbTypeWithin(EntityDBTypes dbType, int allowedTypes)
    {
        return ((int)dbType & allowedTypes) == (int)dbType;
    }

    /// <summary>
    /// Mask 4 admits only type values 4 and 0. When the gate passes, ipf runs as an Update pass and
    /// then as an Insert pass. When it fails, neither pass runs and the method returns silently.
    /// </summary>
    internal static unsafe void iap(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations) {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 4))
        {
            // If this Update call throws, the Insert call below never runs. Any change it makes
            // through context or valueOperations is seen by the Insert call, because both calls
            // get the same pointers.
            ipf(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
            ipf(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
    }

    /// <summary>
    /// Mask 6 (binary 110) is the only mask in this group with two bits, so type values 2, 4, 6 and
    /// 0 all reach ipg. A value of 12 fails, because 12 &amp; 6 is 4, which is not 12.
    /// </summary>
    internal static unsafe void iaq(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 6))
        {
            ipg(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
            ipg(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
    }

    /// <summary>
    /// Same gate as iap (mask 4); it drives iph through the Update pass and then the Insert pass.
    /// </summary>
    internal static unsafe void iar(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        // A combined type value such as 5 fails here, because 5 & 4 is 4, which is not 5.
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 4))
        {
            iph(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
            iph(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
    }

    /// <summary>
    /// Mask-4 gate around ipi, called in Update-then-Insert order with the caller's transaction.
    /// </summary>
    internal static unsafe void ias(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 4))
        {
            ipi(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
            ipi(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
    }

    /// <summary>
    /// Mask-4 gate around ipj, called first with Update and then with Insert on one transaction.
    /// </summary>
    internal static unsafe void iat(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 4))
        {
            ipj(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
            ipj(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
    }

    /// <summary>
    /// Mask 2 admits only type values 2 and 0. On a match, ipk gets the Update pass and then the
    /// Insert pass.
    /// </summary>
    internal static unsafe void iau(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 2))
        {
            ipk(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
            ipk(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
    }

    /// <summary>
    /// Mask 8 admits only type values 8 and 0. Each method from here through ibb shares this gate
    /// and differs only in the helper it calls, here ipl.
    /// </summary>
    internal static unsafe void iav(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 8))
        {
            ipl(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
            ipl(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
    }

    /// <summary>
    /// Mask-8 gate around ipm, with Update before Insert.
    /// </summary>
    internal static unsafe void iaw(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 8))
        {
            ipm(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
            ipm(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
    }

    /// <summary>
    /// Mask-8 gate around ipn, with Update before Insert.
    /// </summary>
    internal static unsafe void iax(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 8))
        {
            ipn(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
            ipn(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
    }

    /// <summary>
    /// Mask-8 gate around ipo, with Update before Insert.
    /// </summary>
    internal static unsafe void iay(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 8))
        {
            ipo(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
            ipo(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
    }

    /// <summary>
    /// Mask-8 gate around ipp, with Update before Insert.
    /// </summary>
    internal static unsafe void iaz(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 8))
        {
            ipp(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
            ipp(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
    }

    /// <summary>
    /// Mask-8 gate around ipq, with Update before Insert.
    /// </summary>
    internal static unsafe void iba(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 8))
        {
            ipq(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
            ipq(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
    }

    /// <summary>
    /// Mask-8 gate around ipr, with Update before Insert. A type value of 10 fails here, because 10
    /// &amp; 8 is 8, which is not 10.
    /// </summary>
    internal static unsafe void ibb(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 8))
        {
            ipr(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
            ipr(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
    }

    /// <summary>
    /// Mask 2 admits only type values 2 and 0. Each method from here through ibk shares this gate;
    /// here the helper is ips.
    /// </summary>
    internal static unsafe void ibc(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 2))
        {
            ips(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
            ips(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
    }

    /// <summary>
    /// Mask-2 gate around ipt, with the Update pass first.
    /// </summary>
    internal static unsafe void ibd(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 2))
        {
            ipt(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
            ipt(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
    }

    /// <summary>
    /// Mask-2 gate around ipu, with the Update pass first.
    /// </summary>
    internal static unsafe void ibe(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 2))
        {
            ipu(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
            ipu(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
    }

    /// <summary>
    /// Mask-2 gate around ipv, with the Update pass first.
    /// </summary>
    internal static unsafe void ibf(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 2))
        {
            ipv(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
            ipv(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
    }

    /// <summary>
    /// Mask-2 gate around ipw, with the Update pass first.
    /// </summary>
    internal static unsafe void ibg(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 2))
        {
            ipw(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
            ipw(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
    }

    /// <summary>
    /// Mask-2 gate around ipx, with the Update pass first.
    /// </summary>
    internal static unsafe void ibh(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 2))
        {
            ipx(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
            ipx(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
    }

    /// <summary>
    /// Mask-2 gate around ipy, with the Update pass first.
    /// </summary>
    internal static unsafe void ibi(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 2))
        {
            ipy(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
            ipy(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
    }

    /// <summary>
    /// Mask-2 gate around ipz, with the Update pass first.
    /// </summary>
    internal static unsafe void ibj(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 2))
        {
            ipz(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
            ipz(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
    }

    /// <summary>
    /// Mask-2 gate around iqa. It is the last of the transaction-based passes; the methods below
    /// take no transaction or write context.
    /// </summary>
    internal static unsafe void ibk(ConnectionInfo connectionInfo, SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 2))
        {
            iqa(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
            iqa(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
        }
    }

    /// <summary>
    /// Mask 6 admits type values 2, 4, 6 and 0. When the gate passes, the block at byte offset 3976
    /// of valueOperations is handed to the one-argument ibl twice.
    /// </summary>
    internal static unsafe void ibl(ConnectionInfo connectionInfo, CValueOperations* valueOperations) {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 6))
        {
            // The pointer is cast to byte* before adding, so 3976 counts bytes. Adding it to an
            // ee* directly would advance by 3976 whole ee elements.
            ee* p = (ee*)((byte*)valueOperations + 3976);
            // Overload resolution picks the ibl that takes a single std.fc*, not this method,
            // because the argument count differs. The casts only reinterpret the address; no data
            // is converted.
            ibl((std.fc*)p);
            // This second call targets the address 12 bytes after p, which is valueOperations +
            // 3988.
            ibl((std.fc*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 4. The two addresses passed on are valueOperations + 3584 and + 3596, both typed as
    /// std.fj*.
    /// </summary>
    internal static unsafe void ibm(ConnectionInfo connectionInfo, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 4))
        {
            dy* p = (dy*)((byte*)valueOperations + 3584);
            ibm((std.fj*)p);
            ibm((std.fj*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 4. The addresses passed on are valueOperations + 2408 and + 2420, typed as std.ge*.
    /// </summary>
    internal static unsafe void ibn(ConnectionInfo connectionInfo, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 4))
        {
            db* p = (db*)((byte*)valueOperations + 2408);
            ibn((std.ge*)p);
            ibn((std.ge*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 6. The addresses passed on are valueOperations + 1960 and + 1972, typed as std.gm*.
    /// </summary>
    internal static unsafe void ibo(ConnectionInfo connectionInfo, CValueOperations* valueOperations) {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 6))
        {
            ct* p = (ct*)((byte*)valueOperations + 1960);
            ibo((std.gm*)p);
            ibo((std.gm*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 4. The addresses passed on are valueOperations + 1680 and + 1692, typed as std.gr*.
    /// </summary>
    internal static unsafe void ibp(ConnectionInfo connectionInfo, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 4))
        {
            co* p = (co*)((byte*)valueOperations + 1680);
            ibp((std.gr*)p);
            ibp((std.gr*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 4. The addresses passed on are valueOperations + 224 and + 236, typed as std.hs*.
    /// </summary>
    internal static unsafe void ibq(ConnectionInfo connectionInfo, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 4))
        {
            bn* p = (bn*)((byte*)valueOperations + 224);
            ibq((std.hs*)p);
            ibq((std.hs*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 4. The addresses passed on are valueOperations + 168 and + 180, typed as std.ht*.
    /// </summary>
    internal static unsafe void ibr(ConnectionInfo connectionInfo, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 4))
        {
            bm* p = (bm*)((byte*)valueOperations + 168);
            ibr((std.ht*)p);
            ibr((std.ht*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 4. The addresses passed on are valueOperations + 1400 and + 1412, typed as std.gw*.
    /// </summary>
    internal static unsafe void ibs(ConnectionInfo connectionInfo, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 4))
        {
            cj* p = (cj*)((byte*)valueOperations + 1400);
            ibs((std.gw*)p);
            ibs((std.gw*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 4. The addresses passed on are valueOperations + 1064 and + 1076, typed as std.hc*.
    /// </summary>
    internal static unsafe void ibt(ConnectionInfo connectionInfo, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 4))
        {
            cd* p = (cd*)((byte*)valueOperations + 1064);
            ibt((std.hc*)p);
            ibt((std.hc*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 6. The addresses passed on are valueOperations + 952 and + 964, typed as std.he*.
    /// </summary>
    internal static unsafe void ibu(ConnectionInfo connectionInfo, CValueOperations* valueOperations) {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 6))
        {
            cb* p = (cb*)((byte*)valueOperations + 952);
            ibu((std.he*)p);
            ibu((std.he*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 6. The addresses passed on are valueOperations + 1008 and + 1020, typed as std.hd*.
    /// </summary>
    internal static unsafe void ibv(ConnectionInfo connectionInfo, CValueOperations* valueOperations) {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 6))
        {
            cc* p = (cc*)((byte*)valueOperations + 1008);
            ibv((std.hd*)p);
            ibv((std.hd*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 6. The addresses passed on are valueOperations + 672 and + 684, typed as std.hj*.
    /// </summary>
    internal static unsafe void ibw(ConnectionInfo connectionInfo, CValueOperations* valueOperations) {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 6))
        {
            bv* p = (bv*)((byte*)valueOperations + 672);
            ibw((std.hj*)p);
            ibw((std.hj*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 4. The addresses passed on are valueOperations + 448 and + 460, typed as std.hn*.
    /// </summary>
    internal static unsafe void ibx(ConnectionInfo connectionInfo, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 4))
        {
            br* p = (br*)((byte*)valueOperations + 448);
            ibx((std.hn*)p);
            ibx((std.hn*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 6. The addresses passed on are valueOperations + 392 and + 404, typed as std.ho*.
    /// </summary>
    internal static unsafe void iby(ConnectionInfo connectionInfo, CValueOperations* valueOperations) {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 6))
        {
            bq* p = (bq*)((byte*)valueOperations + 392);
            iby((std.ho*)p);
            iby((std.ho*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 4. The addresses passed on are valueOperations + 112 and + 124, typed as std.hu*.
    /// </summary>
    internal static unsafe void ibz(ConnectionInfo connectionInfo, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 4))
        {
            bl* p = (bl*)((byte*)valueOperations + 112);
            ibz((std.hu*)p);
            ibz((std.hu*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 6. Unlike its neighbours, this method uses offset 0: it passes valueOperations itself
    /// and then the address 12 bytes in, both typed as std.hw*.
    /// </summary>
    internal static unsafe void ica(ConnectionInfo connectionInfo, CValueOperations* valueOperations) {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 6))
        {
            // No intermediate typed pointer is needed here, because the first block starts where
            // valueOperations points.
            ica((std.hw*)valueOperations);
            ica((std.hw*)((byte*)valueOperations + 0xC));
        }
    }

    /// <summary>
    /// Mask 6. The addresses passed on are valueOperations + 4032 and + 4044, typed as std.fb*.
    /// </summary>
    internal static unsafe void icb(ConnectionInfo connectionInfo, CValueOperations* valueOperations) {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 6))
        {
            ef* p = (ef*)((byte*)valueOperations + 4032);
            icb((std.fb*)p);
            icb((std.fb*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 4. The addresses passed on are valueOperations + 3752 and + 3764, typed as std.fg*.
    /// </summary>
    internal static unsafe void icc(ConnectionInfo connectionInfo, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 4))
        {
            eb* p = (eb*)((byte*)valueOperations + 3752);
            icc((std.fg*)p);
            icc((std.fg*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 6. The addresses passed on are valueOperations + 3136 and + 3148, typed as std.fr*.
    /// </summary>
    internal static unsafe void icd(ConnectionInfo connectionInfo, CValueOperations* valueOperations) {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 6))
        {
            dq* p = (dq*)((byte*)valueOperations + 3136);
            icd((std.fr*)p);
            icd((std.fr*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 4. The addresses passed on are valueOperations + 2968 and + 2980, typed as std.fu*.
    /// </summary>
    internal static unsafe void ice(ConnectionInfo connectionInfo, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 4))
        {
            dm* p = (dm*)((byte*)valueOperations + 2968);
            ice((std.fu*)p);
            ice((std.fu*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 4. The addresses passed on are valueOperations + 2576 and + 2588, typed as std.gb*.
    /// </summary>
    internal static unsafe void icf(ConnectionInfo connectionInfo, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 4))
        {
            df* p = (df*)((byte*)valueOperations + 2576);
            icf((std.gb*)p);
            icf((std.gb*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 6. The addresses passed on are valueOperations + 1344 and + 1356, typed as std.gx*.
    /// </summary>
    internal static unsafe void icg(ConnectionInfo connectionInfo, CValueOperations* valueOperations) {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 6))
        {
            ci* p = (ci*)((byte*)valueOperations + 1344);
            icg((std.gx*)p);
            icg((std.gx*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 4. The addresses passed on are valueOperations + 784 and + 796, typed as std.hh*.
    /// </summary>
    internal static unsafe void ich(ConnectionInfo connectionInfo, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 4))
        {
            bx* p = (bx*)((byte*)valueOperations + 784);
            ich((std.hh*)p);
            ich((std.hh*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 6. At 4256 this is the largest offset in the file; the addresses passed on are + 4256
    /// and + 4268, typed as std.ex*.
    /// </summary>
    internal static unsafe void ici(ConnectionInfo connectionInfo, CValueOperations* valueOperations) {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 6))
        {
            ej* p = (ej*)((byte*)valueOperations + 4256);
            ici((std.ex*)p);
            ici((std.ex*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 4. The addresses passed on are valueOperations + 560 and + 572, typed as std.hl*.
    /// </summary>
    internal static unsafe void icj(ConnectionInfo connectionInfo, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 4))
        {
            bt* p = (bt*)((byte*)valueOperations + 560);
            icj((std.hl*)p);
            icj((std.hl*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 6. The addresses passed on are valueOperations + 4200 and + 4212, typed as std.ey*.
    /// </summary>
    internal static unsafe void ick(ConnectionInfo connectionInfo, CValueOperations* valueOperations) {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 6))
        {
            ei* p = (ei*)((byte*)valueOperations + 4200);
            ick((std.ey*)p);
            ick((std.ey*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 6. The addresses passed on are valueOperations + 4144 and + 4156, typed as std.ez*.
    /// </summary>
    internal static unsafe void icl(ConnectionInfo connectionInfo, CValueOperations* valueOperations) {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 6))
        {
            eh* p = (eh*)((byte*)valueOperations + 4144);
            icl((std.ez*)p);
            icl((std.ez*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 4. The addresses passed on are valueOperations + 3416 and + 3428, typed as std.fm*.
    /// </summary>
    internal static unsafe void icm(ConnectionInfo connectionInfo, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 4))
        {
            dv* p = (dv*)((byte*)valueOperations + 3416);
            icm((std.fm*)p);
            icm((std.fm*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 4. The addresses passed on are valueOperations + 3360 and + 3372, typed as std.fn*.
    /// </summary>
    internal static unsafe void icn(ConnectionInfo connectionInfo, CValueOperations* valueOperations)
    {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 4))
        {
            du* p = (du*)((byte*)valueOperations + 3360);
            icn((std.fn*)p);
            icn((std.fn*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 6. The addresses passed on are valueOperations + 3304 and + 3316, typed as std.fo*.
    /// </summary>
    internal static unsafe void ico(ConnectionInfo connectionInfo, CValueOperations* valueOperations) {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 6))
        {
            dt* p = (dt*)((byte*)valueOperations + 3304);
            ico((std.fo*)p);
            ico((std.fo*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 6. The addresses passed on are valueOperations + 2744 and + 2756, typed as std.fy*.
    /// </summary>
    internal static unsafe void icp(ConnectionInfo connectionInfo, CValueOperations* valueOperations) {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 6))
        {
            di* p = (di*)((byte*)valueOperations + 2744);
            icp((std.fy*)p);
            icp((std.fy*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 6. The addresses passed on are valueOperations + 2520 and + 2532, typed as std.gc*.
    /// </summary>
    internal static unsafe void icq(ConnectionInfo connectionInfo, CValueOperations* valueOperations) {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 6))
        {
            de* p = (de*)((byte*)valueOperations + 2520);
            icq((std.gc*)p);
            icq((std.gc*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 6. The addresses passed on are valueOperations + 2184 and + 2196, typed as std.gi*.
    /// </summary>
    internal static unsafe void icr(ConnectionInfo connectionInfo, CValueOperations* valueOperations) {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 6))
        {
            cx* p = (cx*)((byte*)valueOperations + 2184);
            icr((std.gi*)p);
            icr((std.gi*)((byte*)p + 0xC));
        }
    }

    /// <summary>
    /// Mask 6. The addresses passed on are valueOperations + 1736 and + 1748, typed as std.gq*. If
    /// the first call throws, the second address is never processed.
    /// </summary>
    internal static unsafe void ics(ConnectionInfo connectionInfo, CValueOperations* valueOperations) {
        if (IsDbTypeWithin(Entity.GetEntityDBType(connectionInfo), 6))
        {
            cp* p = (cp*)((byte*)valueOperations + 1736);
            ics((std.gq*)p);
            ics((std.gq*)((byte*)p + 0xC));
        }
    }
}
