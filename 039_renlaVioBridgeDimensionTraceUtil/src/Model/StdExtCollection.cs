/*
 * Read-only stream container for StdExt items. StreamIn appends one StdExt for each StdExt keyword
 * and lets each item read its own nested values from the same reader.
 */
using renlaVio.Domain;
using System;
using System.Collections.Generic;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class StdExtCollection : IRStreamable
    {
        #region Enums

        private enum StdExtCollectionProperty
        {
            StdExt
        }

        #endregion

        public StdExtCollection()
        {
            Items = new List<StdExt>();
        }

        public List<StdExt> Items { get; set; }

        private static RKwdMap StdExtCollectionKeywordArray = new RKwdMap(new[]
            {
                new RKwd((int)StdExtCollectionProperty.StdExt, StdExtCollectionProperty.StdExt.ToString() )
            });

        /// <summary>
        /// Appends without clearing, so reading twice into one instance gives both sets. Keywords
        /// other than StdExt match no case and are skipped.
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                var propertyId = reader.GetPropertyId(StdExtCollectionKeywordArray);

                switch (propertyId)
                {
                    case (int)StdExtCollectionProperty.StdExt:
                        var readItem = new StdExt();
                        readItem.StreamIn(reader);
                        Items.Add(readItem);
                        break;
                }
            }
        }


        public void StreamOut(RStrmOut writer)
        {
            // Writing is not supported: any call throws NotSupportedException, so this type can
            // only be filled from a stream.
            throw new NotSupportedException();
        }
    }
}
