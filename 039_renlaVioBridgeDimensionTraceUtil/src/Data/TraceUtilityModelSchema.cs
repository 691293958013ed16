/*
 * Builds a static keyword map that pairs each DimensionTraceItemProperty member's integer value
 * with that member's own name, using the RKwd and RKwdMap types from renlaVio.Domain. The map is a
 * static field, built once when the type's static fields are initialized, from a hand-written list
 * of RKwd entries in enum order. The nested enum supplies both halves of every entry, so its
 * numbers become the keyword ids and its member names become the keyword text. Nothing here is
 * held per instance: the constructor sets no state, and callers read the map through the type
 * itself.
 */
using renlaVio.Domain;
using System.Collections.Generic;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Data
{
    /// <summary>
    /// Holds no instance data. Everything it exposes is static, so the keyword map and the nested
    /// enum are reached as TraceUtilityModelSchema.DimensionTraceItemKeywordArray and
    /// TraceUtilityModelSchema.DimensionTraceItemProperty, without creating an object.
    /// </summary>
    public class TraceUtilityModelSchema
    {
        /// <summary>
        /// Empty public constructor. Creating an instance neither builds nor copies the keyword
        /// map, which belongs to the type and is shared by all code that reads it.
        /// </summary>
        public TraceUtilityModelSchema()
        {
        }

        // DimensionTraceItem-Schema-Keyword array which is to be used to initialize the schema-object
        public static renlaVio.Domain.RKwdMap DimensionTraceItemKeywordArray = new RKwdMap(new List<renlaVio.Domain.RKwd>
        {
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.DId, DimensionTraceItemProperty.DId.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Id, DimensionTraceItemProperty.Id.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.RId, DimensionTraceItemProperty.RId.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.PId, DimensionTraceItemProperty.PId.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Cde, DimensionTraceItemProperty.Cde.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.SId, DimensionTraceItemProperty.SId.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.EId, DimensionTraceItemProperty.EId.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.SqId, DimensionTraceItemProperty.SqId.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.GId, DimensionTraceItemProperty.GId.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Lvl, DimensionTraceItemProperty.Lvl.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Itm, DimensionTraceItemProperty.Itm.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Typ, DimensionTraceItemProperty.Typ.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Des, DimensionTraceItemProperty.Des.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.FDes, DimensionTraceItemProperty.FDes.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.RFDes, DimensionTraceItemProperty.RFDes.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Fld, DimensionTraceItemProperty.Fld.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.PFld, DimensionTraceItemProperty.PFld.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Fml, DimensionTraceItemProperty.Fml.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Lyr, DimensionTraceItemProperty.Lyr.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Unt, DimensionTraceItemProperty.Unt.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Sts, DimensionTraceItemProperty.Sts.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Std, DimensionTraceItemProperty.Std.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Hdn, DimensionTraceItemProperty.Hdn.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Dft, DimensionTraceItemProperty.Dft.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Amp, DimensionTraceItemProperty.Amp.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Ahc, DimensionTraceItemProperty.Ahc.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Ext, DimensionTraceItemProperty.Ext.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Pcl, DimensionTraceItemProperty.Pcl.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.DPs, DimensionTraceItemProperty.DPs.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.DLs, DimensionTraceItemProperty.DLs.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.DFs, DimensionTraceItemProperty.DFs.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.DPc, DimensionTraceItemProperty.DPc.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.DLc, DimensionTraceItemProperty.DLc.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.DFc, DimensionTraceItemProperty.DFc.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Ps, DimensionTraceItemProperty.Ps.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.PSz, DimensionTraceItemProperty.PSz.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Fs, DimensionTraceItemProperty.Fs.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Ls, DimensionTraceItemProperty.Ls.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Lcl, DimensionTraceItemProperty.Lcl.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Fcl, DimensionTraceItemProperty.Fcl.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.PTy, DimensionTraceItemProperty.PTy.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.LTy, DimensionTraceItemProperty.LTy.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Fty, DimensionTraceItemProperty.Fty.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Lw, DimensionTraceItemProperty.Lw.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Lc, DimensionTraceItemProperty.Lc.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Dnw, DimensionTraceItemProperty.Dnw.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.Sq, DimensionTraceItemProperty.Sq.ToString()),
            new renlaVio.Domain.RKwd((int)DimensionTraceItemProperty.RDes, DimensionTraceItemProperty.RDes.ToString())
        });

        // Items defined in schema model starting at specific word offset of the data structure
        //  -- each item MUST be supplied with its position in the RKwd Array above (first paramter)
        public enum DimensionTraceItemProperty
        {
            /// <summary>
            /// Each map entry takes its id from the cast to int and its text from ToString. For
            /// Lvl, for example, the pair is 10 and "Lvl". Renaming a member therefore changes its
            /// keyword text, and renumbering it changes its id. DId, at 0, is also the value that
            /// any unset field of this enum type holds.
            /// </summary>
            DId = 0,
            /// <summary>
            /// Only these assigned numbers become keyword ids, not the positions of the entries in
            /// the list, because each RKwd is built from the cast value.
            /// </summary>
            Id = 1,
            RId = 2,
            PId = 3,
            Cde = 4,
            SId = 6,
            EId = 7, 
            SqId = 8, 
            GId = 9,
            Lvl = 10,
            Itm = 11, 
            Typ = 12, 
            Des = 13, 
            FDes = 14,
            RFDes = 15,
            Fld = 16, 
            PFld = 17, 
            Fml = 18,
            Lyr = 19,
            Unt = 20,
            Sts = 21,
            Std = 22,
            Hdn = 23,
            Dft = 24,
            Amp = 25,
            Ahc = 26,
            Ext = 27,
            Pcl = 28,
            DPs = 29,
            DLs = 30,
            DFs = 31,
            DPc = 32,
            DLc = 33,
            DFc = 34,
            Ps = 35,
            PSz = 36,
            Fs = 37,
            Ls = 38,
            Lcl = 39,
            Fcl = 40,
            PTy = 41,
            LTy = 42,
            Fty = 43,
            Lw = 44,
            Lc = 45,
            Dnw = 46,
            Sq = 47,
            /// <summary>
            /// RDes, at 48, is the highest value and the last entry in the keyword list. A new
            /// member needs both a value here and its own RKwd line in the list, since the list is
            /// written out by hand and not generated from the enum.
            /// </summary>
            RDes = 48
        }
    }
}
