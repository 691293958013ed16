/*
 * Reads and writes an item's phase code and item code as keyed string properties. Both directions
 * share one keyword table that pairs each enum value's integer id with its name, so each key
 * written out is one the reader recognizes.
 */
namespace renlaVio.Bridge.DorriVia
{
    class ItemInfo : Domain.IRStreamable
    {
        public enum ItemInfoProperty
        {
            PC,
            IC
        }
        /// <summary>
        /// Table order sets the write order in StreamOut: PC first, then IC.
        /// </summary>
        private static readonly Domain.RKwd[] KeywordArray =
        {
            new Domain.RKwd((int) ItemInfoProperty.PC, ItemInfoProperty.PC.ToString()),
            new Domain.RKwd((int) ItemInfoProperty.IC, ItemInfoProperty.IC.ToString()),
        };
        public string ItemCode { get; set; }
        public string PhaseCode { get; set; }
        public double Quantity { get; set; }

        public void StreamIn(Domain.RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                // Unmatched ids are skipped and leave the property unchanged; a repeated key keeps
                // the last value read.
                switch (reader.GetPropertyId(KeywordArray))
                {
                    case (int)ItemInfoProperty.IC: ItemCode = reader.ReadString(); break;
                    case (int)ItemInfoProperty.PC: PhaseCode = reader.ReadString(); break;
                }
            }
        }

        public void StreamOut(Domain.RStrmOut writer)
        {
            foreach (var x in KeywordArray)
            {
                string key = x.Name;
                int propertyId = x.Id;
                switch (propertyId)
                {
                    case (int)ItemInfoProperty.IC: writer.WriteString(key, ItemCode); break;
                    case (int)ItemInfoProperty.PC: writer.WriteString(key, PhaseCode); break;
                }
            }
        }

    }
}
