/*
 * Sets up pairs of regions inside a caller-owned CValueOperations block, but only for some entity
 * database types, and reads pointer fields out of single structures. Each method in the first
 * group asks Entity.GetEntityDBType for the connection's type and checks that the type has no bits
 * outside one mask. If it passes, the method takes a fixed byte offset into the block and calls
 * its same-named overload twice: once at that offset and once 12 bytes further on. Each one-line
 * method in the second group turns the 32-bit integer at byte 0 or byte 4 of a structure into a
 * typed pointer. Many of those structure types, such as std.fa and std.fe, are the ones the first
 * group hands to its overloads.
 */
using DorriVia;
using DorriVia.Data;
using System;

internal partial class Module1
{
  /// <summary>
  /// Runs only for connections whose type lies within Sage300 and Sage300PWT. It passes the std.hf
  /// regions at bytes 896 and 908 of the block to the std.hf* overload of ict, lower one first.
  /// </summary>
  internal static unsafe void ict(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // The test (type & mask) == type holds only when the type has no bits outside the mask. A type
    // that is only Sage300, only Sage300PWT, both, or zero passes. Any extra flag clears a bit on
    // the left and makes the whole method a no-op. GetEntityDBType is called once for each side of
    // the comparison.
    if ((Entity.GetEntityDBType(connectionInfo) & (EntityDBTypes.Sage300 | EntityDBTypes.Sage300PWT)) == Entity.GetEntityDBType(connectionInfo))
    {
      // The offset is added to an IntPtr, so 896 counts bytes, not ints. The region therefore
      // starts 896 bytes past the start of the block. The int* type only carries the address until
      // the casts below.
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 896);
      Module1.ict((std.hf*) numPtr1);
      // The second region starts 12 bytes after the first, at byte 908. So the block must hold two
      // such regions back to back from byte 896 on.
      Module1.ict((std.hf*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  /// <summary>
  /// Same guard as ict. It passes the std.hk regions at bytes 616 and 628 to the std.hk* overload
  /// of icu.
  /// </summary>
  internal static unsafe void icu(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    if ((Entity.GetEntityDBType(connectionInfo) & (EntityDBTypes.Sage300 | EntityDBTypes.Sage300PWT)) == Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 616);
      Module1.icu((std.hk*) numPtr1);
      Module1.icu((std.hk*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  /// <summary>
  /// Under the Sage300/Sage300PWT guard, it hands the std.hp regions at bytes 336 and 348 to the
  /// matching icv overload.
  /// </summary>
  internal static unsafe void icv(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    if ((Entity.GetEntityDBType(connectionInfo) & (EntityDBTypes.Sage300 | EntityDBTypes.Sage300PWT)) == Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 336);
      Module1.icv((std.hp*) numPtr1);
      Module1.icv((std.hp*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  /// <summary>
  /// It uses the smallest offset of any method here: the std.hv regions at bytes 56 and 68. Both
  /// are passed to icw, with the same Sage300/Sage300PWT guard.
  /// </summary>
  internal static unsafe void icw(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    if ((Entity.GetEntityDBType(connectionInfo) & (EntityDBTypes.Sage300 | EntityDBTypes.Sage300PWT)) == Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 56);
      Module1.icw((std.hv*) numPtr1);
      Module1.icw((std.hv*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  /// <summary>
  /// Under the Sage300/Sage300PWT guard, it passes the std.hg regions at bytes 840 and 852 to the
  /// icx overload.
  /// </summary>
  internal static unsafe void icx(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    if ((Entity.GetEntityDBType(connectionInfo) & (EntityDBTypes.Sage300 | EntityDBTypes.Sage300PWT)) == Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 840);
      Module1.icx((std.hg*) numPtr1);
      Module1.icx((std.hg*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void icy(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // The mask here is the plain integer 4, and both sides are cast to int. Only types 4 and 0
    // pass. For example, a type of 6 gives 6 & 4 = 4, which is not 6, so the std.fl regions at
    // bytes 3472 and 3484 are left alone.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 4) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 3472);
      Module1.icy((std.fl*) numPtr1);
      Module1.icy((std.fl*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  /// <summary>
  /// Under the Sage300/Sage300PWT guard, it passes the std.fz regions at bytes 2688 and 2700 to
  /// icz. igm and ign read the fields of std.fz.
  /// </summary>
  internal static unsafe void icz(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    if ((Entity.GetEntityDBType(connectionInfo) & (EntityDBTypes.Sage300 | EntityDBTypes.Sage300PWT)) == Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 2688);
      Module1.icz((std.fz*) numPtr1);
      Module1.icz((std.fz*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  /// <summary>
  /// Under the Sage300/Sage300PWT guard, it passes the std.ga regions at bytes 2632 and 2644 to
  /// ida. igo and igp read the fields of std.ga.
  /// </summary>
  internal static unsafe void ida(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    if ((Entity.GetEntityDBType(connectionInfo) & (EntityDBTypes.Sage300 | EntityDBTypes.Sage300PWT)) == Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 2632);
      Module1.ida((std.ga*) numPtr1);
      Module1.ida((std.ga*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void idb(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Uses the integer mask 4, so only type 4 or 0 reaches the std.gd regions at bytes 2464 and
    // 2476. igu and igv read std.gd.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 4) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 2464);
      Module1.idb((std.gd*) numPtr1);
      Module1.idb((std.gd*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void idc(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Under the Sage300/Sage300PWT guard, it passes the std.gl regions at bytes 2016 and 2028 to
    // idc. ihk and ihl read std.gl.
    if ((Entity.GetEntityDBType(connectionInfo) & (EntityDBTypes.Sage300 | EntityDBTypes.Sage300PWT)) == Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 2016);
      Module1.idc((std.gl*) numPtr1);
      Module1.idc((std.gl*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void idd(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Under the Sage300/Sage300PWT guard, it passes the std.gn regions at bytes 1904 and 1916 to
    // idd. iho and ihp read std.gn.
    if ((Entity.GetEntityDBType(connectionInfo) & (EntityDBTypes.Sage300 | EntityDBTypes.Sage300PWT)) == Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 1904);
      Module1.idd((std.gn*) numPtr1);
      Module1.idd((std.gn*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void ide(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Under the Sage300/Sage300PWT guard, it passes the std.gp regions at bytes 1792 and 1804 to
    // ide. ihs and iht read std.gp.
    if ((Entity.GetEntityDBType(connectionInfo) & (EntityDBTypes.Sage300 | EntityDBTypes.Sage300PWT)) == Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 1792);
      Module1.ide((std.gp*) numPtr1);
      Module1.ide((std.gp*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void idf(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Uses the integer mask 4 and passes the std.ha regions at bytes 1176 and 1188 to idf.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 4) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 1176);
      Module1.idf((std.ha*) numPtr1);
      Module1.idf((std.ha*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void idg(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Uses the integer mask 4 and passes the std.hm regions at bytes 504 and 516 to idg.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 4) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 504);
      Module1.idg((std.hm*) numPtr1);
      Module1.idg((std.hm*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void idh(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Under the Sage300/Sage300PWT guard, it passes the std.hq regions at bytes 280 and 292 to
    // idh.
    if ((Entity.GetEntityDBType(connectionInfo) & (EntityDBTypes.Sage300 | EntityDBTypes.Sage300PWT)) == Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 280);
      Module1.idh((std.hq*) numPtr1);
      Module1.idh((std.hq*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void idi(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Under the Sage300/Sage300PWT guard, it passes the std.gv regions at bytes 1456 and 1468 to
    // idi. iie and iif read std.gv.
    if ((Entity.GetEntityDBType(connectionInfo) & (EntityDBTypes.Sage300 | EntityDBTypes.Sage300PWT)) == Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 1456);
      Module1.idi((std.gv*) numPtr1);
      Module1.idi((std.gv*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void idj(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Uses the integer mask 4 and passes the std.gu regions at bytes 1512 and 1524 to idj. These
    // regions sit right after idi's, since 1468 + 12 = 1480 is below 1512.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 4) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 1512);
      Module1.idj((std.gu*) numPtr1);
      Module1.idj((std.gu*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void idk(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Uses the integer mask 4 and passes the std.fk regions at bytes 3528 and 3540 to idk. ifi and
    // ifj read std.fk.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 4) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 3528);
      Module1.idk((std.fk*) numPtr1);
      Module1.idk((std.fk*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void idl(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Uses the integer mask 4 and passes the std.fv regions at bytes 2912 and 2924 to idl. ige and
    // igf read std.fv.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 4) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 2912);
      Module1.idl((std.fv*) numPtr1);
      Module1.idl((std.fv*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void idm(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Under the Sage300/Sage300PWT guard, it passes the std.gg regions at bytes 2296 and 2308 to
    // idm. iha and ihb read std.gg.
    if ((Entity.GetEntityDBType(connectionInfo) & (EntityDBTypes.Sage300 | EntityDBTypes.Sage300PWT)) == Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 2296);
      Module1.idm((std.gg*) numPtr1);
      Module1.idm((std.gg*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void idn(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Uses the integer mask 4 and passes the std.gj regions at bytes 2128 and 2140 to idn. ihg and
    // ihh read std.gj.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 4) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 2128);
      Module1.idn((std.gj*) numPtr1);
      Module1.idn((std.gj*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void ido(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Under the Sage300/Sage300PWT guard, it passes the std.gk regions at bytes 2072 and 2084 to
    // ido. ihi and ihj read std.gk.
    if ((Entity.GetEntityDBType(connectionInfo) & (EntityDBTypes.Sage300 | EntityDBTypes.Sage300PWT)) == Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 2072);
      Module1.ido((std.gk*) numPtr1);
      Module1.ido((std.gk*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void idp(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Uses the integer mask 4 and passes the std.go regions at bytes 1848 and 1860 to idp. ihq and
    // ihr read std.go.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 4) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 1848);
      Module1.idp((std.go*) numPtr1);
      Module1.idp((std.go*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void idq(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Uses the integer mask 4 and passes the std.gh regions at bytes 2240 and 2252 to idq. ihc and
    // ihd read std.gh.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 4) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 2240);
      Module1.idq((std.gh*) numPtr1);
      Module1.idq((std.gh*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void idr(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Uses the integer mask 4 and passes the std.gf regions at bytes 2352 and 2364 to idr. igy and
    // igz read std.gf.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 4) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 2352);
      Module1.idr((std.gf*) numPtr1);
      Module1.idr((std.gf*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void ids(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Mask 2 lets only type 2 or 0 through. For example, type 3 gives 3 & 2 = 2, not 3, so it is
    // skipped. When the check passes, the std.hi regions at bytes 728 and 740 go to ids.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 2) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 728);
      Module1.ids((std.hi*) numPtr1);
      Module1.ids((std.hi*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void idt(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Mask 8 lets only type 8 or 0 through. For example, type 12 gives 12 & 8 = 8 and is skipped.
    // When the check passes, the std.fe regions at bytes 3864 and 3876 go to idt, and iey and iez
    // read std.fe.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 8) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 3864);
      Module1.idt((std.fe*) numPtr1);
      Module1.idt((std.fe*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void idu(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Mask 8. Passes the std.fd regions at bytes 3920 and 3932 to idu. iew and iex read std.fd.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 8) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 3920);
      Module1.idu((std.fd*) numPtr1);
      Module1.idu((std.fd*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void idv(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Mask 8. Passes the std.ft regions at bytes 3024 and 3036 to idv. iga and igb read std.ft.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 8) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 3024);
      Module1.idv((std.ft*) numPtr1);
      Module1.idv((std.ft*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void idw(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Mask 8. Passes the std.fs regions at bytes 3080 and 3092 to idw. ify and ifz read std.fs.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 8) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 3080);
      Module1.idw((std.fs*) numPtr1);
      Module1.idw((std.fs*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void idx(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Mask 8. Passes the std.fx regions at bytes 2800 and 2812 to idx. igi and igj read std.fx.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 8) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 2800);
      Module1.idx((std.fx*) numPtr1);
      Module1.idx((std.fx*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void idy(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Mask 8. Passes the std.fw regions at bytes 2856 and 2868 to idy. igg and igh read std.fw.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 8) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 2856);
      Module1.idy((std.fw*) numPtr1);
      Module1.idy((std.fw*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void idz(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Mask 8. Passes the std.hb regions at bytes 1120 and 1132 to idz.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 8) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 1120);
      Module1.idz((std.hb*) numPtr1);
      Module1.idz((std.hb*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void iea(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Mask 2. Passes the std.fp regions at bytes 3248 and 3260 to iea. ifs and ift read std.fp.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 2) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 3248);
      Module1.iea((std.fp*) numPtr1);
      Module1.iea((std.fp*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void ieb(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Mask 2. Passes the std.gz regions at bytes 1232 and 1244 to ieb.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 2) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 1232);
      Module1.ieb((std.gz*) numPtr1);
      Module1.ieb((std.gz*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void iec(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Mask 2. Passes the std.gs regions at bytes 1624 and 1636 to iec. ihy and ihz read std.gs.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 2) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 1624);
      Module1.iec((std.gs*) numPtr1);
      Module1.iec((std.gs*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void ied(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Mask 2. Passes the std.fh regions at bytes 3696 and 3708 to ied. ifc and ifd read std.fh.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 2) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 3696);
      Module1.ied((std.fh*) numPtr1);
      Module1.ied((std.fh*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void iee(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Mask 2. Passes the std.gy regions at bytes 1288 and 1300 to iee.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 2) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 1288);
      Module1.iee((std.gy*) numPtr1);
      Module1.iee((std.gy*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void ief(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Mask 2. It reaches furthest into the block: the std.fa regions at bytes 4088 and 4100. The
    // block must therefore extend past byte 4100 for this type. ieq and ier read std.fa.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 2) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 4088);
      Module1.ief((std.fa*) numPtr1);
      Module1.ief((std.fa*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void ieg(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Mask 2. Passes the std.fi regions at bytes 3640 and 3652 to ieg. ife and iff read std.fi.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 2) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 3640);
      Module1.ieg((std.fi*) numPtr1);
      Module1.ieg((std.fi*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void ieh(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Mask 2. Passes the std.fq regions at bytes 3192 and 3204 to ieh. ifu and ifv read std.fq.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 2) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 3192);
      Module1.ieh((std.fq*) numPtr1);
      Module1.ieh((std.fq*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  internal static unsafe void iei(
    ConnectionInfo connectionInfo,
    CValueOperations* valueOperations)
  {
    // Mask 2. Passes the std.gt regions at bytes 1568 and 1580 to iei. iia and iib read std.gt.
    if (((int) Entity.GetEntityDBType(connectionInfo) & 2) == (int) Entity.GetEntityDBType(connectionInfo))
    {
      int* numPtr1 = (int*) ((IntPtr) ((void*) valueOperations) + 1568);
      Module1.iei((std.gt*) numPtr1);
      Module1.iei((std.gt*) ((IntPtr) ((void*) numPtr1) + 12));
    }
  }

  /// <summary>
  /// Reads the 32-bit integer at byte 4 of the std.ex structure and returns it as a std.jq pointer.
  /// It does not check p, so p must point at readable memory at least 8 bytes long. For example, if
  /// bytes 4 to 7 hold 8192, the result is address 8192.
  /// </summary>
  internal static unsafe std.jq* iek(std.ex* p)
  {
    return (std.jq*) *(int*) ((IntPtr) (void*) p + 4);
  }

  /// <summary>
  /// Counterpart of iek that reads byte 0. If bytes 0 to 3 hold 4096, it returns address 4096, so
  /// the two methods give the pair of fields in the first 8 bytes.
  /// </summary>
  internal static unsafe std.jq* iel(std.ex* p) => (std.jq*) *(int*) ((IntPtr) (void*) p);

  /// <summary>
  /// Same layout for std.ey: byte 4 is read as a std.js pointer.
  /// </summary>
  internal static unsafe std.js* iem(std.ey* p)
  {
    return (std.js*) *(int*) ((IntPtr) (void*) p + 4);
  }

  /// <summary>
  /// Byte 0 of std.ey is read as a std.js pointer.
  /// </summary>
  internal static unsafe std.js* ien(std.ey* p) => (std.js*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.ju* ieo(std.ez* p)
  {
    return (std.ju*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.ju* iep(std.ez* p) => (std.ju*) *(int*) ((IntPtr) (void*) p);

  /// <summary>
  /// Reads byte 4 of std.fa, the region type that ief passes on, as a std.jw pointer.
  /// </summary>
  internal static unsafe std.jw* ieq(std.fa* p)
  {
    return (std.jw*) *(int*) ((IntPtr) (void*) p + 4);
  }

  /// <summary>
  /// Reads byte 0 of std.fa as a std.jw pointer.
  /// </summary>
  internal static unsafe std.jw* ier(std.fa* p) => (std.jw*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.jy* ies(std.fb* p)
  {
    return (std.jy*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.jy* iet(std.fb* p) => (std.jy*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.ka* ieu(std.fc* p)
  {
    return (std.ka*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.ka* iev(std.fc* p) => (std.ka*) *(int*) ((IntPtr) (void*) p);

  /// <summary>
  /// Reads byte 4 of std.fd, the type idu handles, as a std.kc pointer.
  /// </summary>
  internal static unsafe std.kc* iew(std.fd* p)
  {
    return (std.kc*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.kc* iex(std.fd* p) => (std.kc*) *(int*) ((IntPtr) (void*) p);

  /// <summary>
  /// Reads byte 4 of std.fe, the type idt handles. Unlike most pairs here, the result type std.hy
  /// does not follow the alphabetical run of its neighbours.
  /// </summary>
  internal static unsafe std.hy* iey(std.fe* p)
  {
    return (std.hy*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.hy* iez(std.fe* p) => (std.hy*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.kh* ifa(std.fg* p)
  {
    return (std.kh*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.kh* ifb(std.fg* p) => (std.kh*) *(int*) ((IntPtr) (void*) p);

  /// <summary>
  /// Reads byte 4 of std.fh, the type ied handles, as a std.io pointer.
  /// </summary>
  internal static unsafe std.io* ifc(std.fh* p)
  {
    return (std.io*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.io* ifd(std.fh* p) => (std.io*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.kk* ife(std.fi* p)
  {
    return (std.kk*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.kk* iff(std.fi* p) => (std.kk*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.iy* ifg(std.fj* p)
  {
    return (std.iy*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.iy* ifh(std.fj* p) => (std.iy*) *(int*) ((IntPtr) (void*) p);

  /// <summary>
  /// Reads byte 4 of std.fk, the type idk handles, as a std.kn pointer.
  /// </summary>
  internal static unsafe std.kn* ifi(std.fk* p)
  {
    return (std.kn*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.kn* ifj(std.fk* p) => (std.kn*) *(int*) ((IntPtr) (void*) p);

  /// <summary>
  /// Reads byte 4 of std.fl, the type icy handles, as a std.kp pointer.
  /// </summary>
  internal static unsafe std.kp* ifk(std.fl* p)
  {
    return (std.kp*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.kp* ifl(std.fl* p) => (std.kp*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.hz* ifm(std.fm* p)
  {
    return (std.hz*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.hz* ifn(std.fm* p) => (std.hz*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.iw* ifo(std.fn* p)
  {
    return (std.iw*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.iw* ifp(std.fn* p) => (std.iw*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.jb* ifq(std.fo* p)
  {
    return (std.jb*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.jb* ifr(std.fo* p) => (std.jb*) *(int*) ((IntPtr) (void*) p);

  /// <summary>
  /// Reads byte 4 of std.fp, the type iea handles, as a std.ku pointer.
  /// </summary>
  internal static unsafe std.ku* ifs(std.fp* p)
  {
    return (std.ku*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.ku* ift(std.fp* p) => (std.ku*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.kw* ifu(std.fq* p)
  {
    return (std.kw*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.kw* ifv(std.fq* p) => (std.kw*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.im* ifw(std.fr* p)
  {
    return (std.im*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.im* ifx(std.fr* p) => (std.im*) *(int*) ((IntPtr) (void*) p);

  /// <summary>
  /// Reads byte 4 of std.fs, the type idw handles, as a std.kz pointer.
  /// </summary>
  internal static unsafe std.kz* ify(std.fs* p)
  {
    return (std.kz*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.kz* ifz(std.fs* p) => (std.kz*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.ip* iga(std.ft* p)
  {
    return (std.ip*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.ip* igb(std.ft* p) => (std.ip*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.lc* igc(std.fu* p)
  {
    return (std.lc*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.lc* igd(std.fu* p) => (std.lc*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.le* ige(std.fv* p)
  {
    return (std.le*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.le* igf(std.fv* p) => (std.le*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.lg* igg(std.fw* p)
  {
    return (std.lg*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.lg* igh(std.fw* p) => (std.lg*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.ia* igi(std.fx* p)
  {
    return (std.ia*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.ia* igj(std.fx* p) => (std.ia*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.it* igk(std.fy* p)
  {
    return (std.it*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.it* igl(std.fy* p) => (std.it*) *(int*) ((IntPtr) (void*) p);

  /// <summary>
  /// Reads byte 4 of std.fz, the type icz handles, as a std.lk pointer.
  /// </summary>
  internal static unsafe std.lk* igm(std.fz* p)
  {
    return (std.lk*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.lk* ign(std.fz* p) => (std.lk*) *(int*) ((IntPtr) (void*) p);

  /// <summary>
  /// Reads byte 4 of std.ga, the type ida handles, as a std.lm pointer.
  /// </summary>
  internal static unsafe std.lm* igo(std.ga* p)
  {
    return (std.lm*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.lm* igp(std.ga* p) => (std.lm*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.lo* igq(std.gb* p)
  {
    return (std.lo*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.lo* igr(std.gb* p) => (std.lo*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.lq* igs(std.gc* p)
  {
    return (std.lq*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.lq* igt(std.gc* p) => (std.lq*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.ls* igu(std.gd* p)
  {
    return (std.ls*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.ls* igv(std.gd* p) => (std.ls*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.lu* igw(std.ge* p)
  {
    return (std.lu*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.lu* igx(std.ge* p) => (std.lu*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.lw* igy(std.gf* p)
  {
    return (std.lw*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.lw* igz(std.gf* p) => (std.lw*) *(int*) ((IntPtr) (void*) p);

  /// <summary>
  /// Reads byte 4 of std.gg, the type idm handles, as a std.ly pointer.
  /// </summary>
  internal static unsafe std.ly* iha(std.gg* p)
  {
    return (std.ly*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.ly* ihb(std.gg* p) => (std.ly*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.ic* ihc(std.gh* p)
  {
    return (std.ic*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.ic* ihd(std.gh* p) => (std.ic*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.ih* ihe(std.gi* p)
  {
    return (std.ih*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.ih* ihf(std.gi* p) => (std.ih*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.ii* ihg(std.gj* p)
  {
    return (std.ii*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.ii* ihh(std.gj* p) => (std.ii*) *(int*) ((IntPtr) (void*) p);

  /// <summary>
  /// Reads byte 4 of std.gk, the type ido handles, as a std.md pointer.
  /// </summary>
  internal static unsafe std.md* ihi(std.gk* p)
  {
    return (std.md*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.md* ihj(std.gk* p) => (std.md*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.ij* ihk(std.gl* p)
  {
    return (std.ij*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.ij* ihl(std.gl* p) => (std.ij*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.ie* ihm(std.gm* p)
  {
    return (std.ie*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.ie* ihn(std.gm* p) => (std.ie*) *(int*) ((IntPtr) (void*) p);

  /// <summary>
  /// Reads byte 4 of std.gn, the type idd handles, as a std.mh pointer.
  /// </summary>
  internal static unsafe std.mh* iho(std.gn* p)
  {
    return (std.mh*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.mh* ihp(std.gn* p) => (std.mh*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.mj* ihq(std.go* p)
  {
    return (std.mj*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.mj* ihr(std.go* p) => (std.mj*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.ml* ihs(std.gp* p)
  {
    return (std.ml*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.ml* iht(std.gp* p) => (std.ml*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.mn* ihu(std.gq* p)
  {
    return (std.mn*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.mn* ihv(std.gq* p) => (std.mn*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.mp* ihw(std.gr* p)
  {
    return (std.mp*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.mp* ihx(std.gr* p) => (std.mp*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.ik* ihy(std.gs* p)
  {
    return (std.ik*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.ik* ihz(std.gs* p) => (std.ik*) *(int*) ((IntPtr) (void*) p);

  /// <summary>
  /// Reads byte 4 of std.gt, the type iei handles, as a std.ms pointer.
  /// </summary>
  internal static unsafe std.ms* iia(std.gt* p)
  {
    return (std.ms*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.ms* iib(std.gt* p) => (std.ms*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.mu* iic(std.gu* p)
  {
    return (std.mu*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.mu* iid(std.gu* p) => (std.mu*) *(int*) ((IntPtr) (void*) p);

  /// <summary>
  /// Reads byte 4 of std.gv, the type idi handles, as a std.mw pointer.
  /// </summary>
  internal static unsafe std.mw* iie(std.gv* p)
  {
    return (std.mw*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.mw* iif(std.gv* p) => (std.mw*) *(int*) ((IntPtr) (void*) p);

  internal static unsafe std.my* iig(std.gw* p)
  {
    return (std.my*) *(int*) ((IntPtr) (void*) p + 4);
  }

  internal static unsafe std.my* iih(std.gw* p) => (std.my*) *(int*) ((IntPtr) (void*) p);

  /// <summary>
  /// Reads byte 4 of std.gx as a std.na pointer. As with every accessor here, the value is not
  /// checked, so a zero stored there comes back as a null pointer.
  /// </summary>
  internal static unsafe std.na* iii(std.gx* p)
  {
    return (std.na*) *(int*) ((IntPtr) (void*) p + 4);
  }

  /// <summary>
  /// Reads byte 0 of std.gx as a std.na pointer.
  /// </summary>
  internal static unsafe std.na* iij(std.gx* p) => (std.na*) *(int*) ((IntPtr) (void*) p);
}
