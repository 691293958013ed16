/*
 * Keeps three heading strings, with String.Empty passed to the base as the starting value; SetItem
 * maps a null assignment to String.Empty before storing it.
 */
using System;
using DorriVia.Collections.ObjectModel;

namespace DorriVia.Data {
    public sealed class CoverPageHeadingCollection : FixedSizeCollection<string> {
        internal CoverPageHeadingCollection()
            : base(FixedCount, String.Empty) {
        }

        protected override void SetItem(int index, string item) {
            item = item ?? String.Empty;
            base.SetItem(index, item);
        }

        public const int FixedCount = 3;
    }
}
