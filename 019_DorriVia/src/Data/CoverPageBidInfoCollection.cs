/*
 * Keeps a fixed collection of FixedCount (4) CoverPageBidInfo objects, all created once at
 * construction; SetItem throws NotSupportedException, so an entry cannot be swapped through it.
 */
using System.Collections.Generic;
using DorriVia.Collections.ObjectModel;

namespace DorriVia.Data {
    public sealed class CoverPageBidInfoCollection : FixedSizeCollection<CoverPageBidInfo> {
        internal CoverPageBidInfoCollection()
            : base(CreateCollection(FixedCount)) {
        }

        public const int FixedCount = 4;
        protected override void SetItem(int index, CoverPageBidInfo item) {throw new System.NotSupportedException();}

        /// <summary>
        /// Fills the list with count distinct new instances, so no slot starts out null.
        /// </summary>
        private static IList<CoverPageBidInfo> CreateCollection(int count) {
            var result = new List<CoverPageBidInfo>(count);
            for (var i = 0; i < count; i++) result.Add(new CoverPageBidInfo());
            return result;
        }
    }
}
