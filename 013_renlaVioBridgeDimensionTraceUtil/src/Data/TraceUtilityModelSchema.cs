/*
 * Defines the keyword set for trace item properties. A nested enum gives each short property name
 * an integer, and a static map pairs every member's integer with its own name text. The map is
 * built from the enum when the static field is first read. The enum and the array must be edited
 * together when members are added, removed or renamed.
 */
using renlaVio.Domain;

namespace renlaVio.Bridge.DimensionTraceUtility.Data
{
    /// <summary>
    /// Serves only as a holder for the static map and the nested enum; nothing here needs an
    /// instance.
    /// </summary>
    public class TraceUtilityModelSchema
    {
        /// <summary>
        /// Empty; creating an instance neither builds nor touches the static map, which belongs to
        /// the type.
        /// </summary>
        public TraceUtilityModelSchema()
        {
        }

        /// <summary>
        /// Each entry pairs a member's cast integer with its ToString() name, e.g. SId gives 6 and
        /// "SId". Entries follow the enum's declared order from DId to RDes, 48 in all. Renaming a
        /// member changes its text key here. Inserting a member without an explicit value shifts
        /// the integers of those after it. A member added to the enum but not to this array gets no
        /// entry in the map.
        /// </summary>
        public static RKwdMap DimensionTraceItemKeywordArray = new RKwdMap(new[] {
                    new RKwd((int)DimensionTraceItemProperty.DId, DimensionTraceItemProperty.DId.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Id, DimensionTraceItemProperty.Id.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.RId, DimensionTraceItemProperty.RId.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.PId, DimensionTraceItemProperty.PId.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Cde, DimensionTraceItemProperty.Cde.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.SId, DimensionTraceItemProperty.SId.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.EId, DimensionTraceItemProperty.EId.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.SqId, DimensionTraceItemProperty.SqId.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.GId, DimensionTraceItemProperty.GId.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Lvl, DimensionTraceItemProperty.Lvl.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Itm, DimensionTraceItemProperty.Itm.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Typ, DimensionTraceItemProperty.Typ.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Des, DimensionTraceItemProperty.Des.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.FDes, DimensionTraceItemProperty.FDes.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.RFDes, DimensionTraceItemProperty.RFDes.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Fld, DimensionTraceItemProperty.Fld.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.PFld, DimensionTraceItemProperty.PFld.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Fml, DimensionTraceItemProperty.Fml.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Lyr, DimensionTraceItemProperty.Lyr.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Unt, DimensionTraceItemProperty.Unt.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Sts, DimensionTraceItemProperty.Sts.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Std, DimensionTraceItemProperty.Std.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Hdn, DimensionTraceItemProperty.Hdn.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Dft, DimensionTraceItemProperty.Dft.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Amp, DimensionTraceItemProperty.Amp.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Ahc, DimensionTraceItemProperty.Ahc.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Ext, DimensionTraceItemProperty.Ext.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Pcl, DimensionTraceItemProperty.Pcl.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.DPs, DimensionTraceItemProperty.DPs.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.DLs, DimensionTraceItemProperty.DLs.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.DFs, DimensionTraceItemProperty.DFs.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.DPc, DimensionTraceItemProperty.DPc.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.DLc, DimensionTraceItemProperty.DLc.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.DFc, DimensionTraceItemProperty.DFc.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Ps, DimensionTraceItemProperty.Ps.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.PSz, DimensionTraceItemProperty.PSz.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Fs, DimensionTraceItemProperty.Fs.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Ls, DimensionTraceItemProperty.Ls.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Lcl, DimensionTraceItemProperty.Lcl.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Fcl, DimensionTraceItemProperty.Fcl.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.PTy, DimensionTraceItemProperty.PTy.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.LTy, DimensionTraceItemProperty.LTy.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Fty, DimensionTraceItemProperty.Fty.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Lw, DimensionTraceItemProperty.Lw.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Lc, DimensionTraceItemProperty.Lc.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Dnw, DimensionTraceItemProperty.Dnw.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.Sq, DimensionTraceItemProperty.Sq.ToString()),
                    new RKwd((int)DimensionTraceItemProperty.RDes, DimensionTraceItemProperty.RDes.ToString()) });

        /// <summary>
        /// Values run from 0 in declared order, but SId is pinned at 6. No member has value 5, and
        /// each later member is one above the one before it, ending at RDes = 48.
        /// </summary>
        public enum DimensionTraceItemProperty
        {
            /// <summary>
            /// A member inserted between Cde and SId would take 5 while SId stays 6; one inserted
            /// after SId would push every later value up by one, changing the integers paired in
            /// the map.
            /// </summary>
            DId, Id, RId, PId, Cde, SId = 6, EId, SqId, GId, Lvl, Itm, Typ, Des, FDes, RFDes, Fld, PFld, Fml, Lyr, Unt, Sts, Std, Hdn, Dft, Amp, Ahc, Ext, Pcl, DPs, DLs, DFs, DPc, DLc, DFc, Ps, PSz, Fs, Ls, Lcl, Fcl, PTy, LTy, Fty, Lw, Lc, Dnw, Sq, RDes
        }
    }
}
