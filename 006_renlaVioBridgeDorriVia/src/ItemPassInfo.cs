/*
 * Records an item's place in a pass (pass index, resource, item sequence, id, one-time flag and
 * pass sequence) and streams it through IRStreamable. Reading accepts both the current short
 * keyword names and an older set of long names. Writing uses only the short names, so data read in
 * the old form is written back in the new one.
 */
using renlaVio.Domain;

namespace renlaVio.Bridge.DorriVia
{
    public class ItemPassInfo : IRStreamable
    {
        public enum ItemPassInfoProperty
        {
            Pass,
            Res,
            Seq,
            Id,
            OTi,
            PSId
        }

        /// <summary>
        /// Older names mapped to the same ids as the current ones. The one-time flag and pass
        /// sequence have no old name, so old data leaves them at false and 0.
        /// </summary>
        private static readonly RKwd[] KeywordArrayOld =
        {
            new RKwd((int)ItemPassInfoProperty.Pass, "PassIndex"),
            new RKwd((int)ItemPassInfoProperty.Res, "ResourceId"),
            new RKwd((int)ItemPassInfoProperty.Seq, "ItemId"),
            new RKwd((int)ItemPassInfoProperty.Id, "Id")
        };

        /// <summary>
        /// Current names, equal to the enum member names; used for writing and tried first when
        /// reading.
        /// </summary>
        private static readonly RKwd[] KeywordArray =
        {
            new RKwd((int)ItemPassInfoProperty.Pass, ItemPassInfoProperty.Pass.ToString()),
            new RKwd((int)ItemPassInfoProperty.Res, ItemPassInfoProperty.Res.ToString()),
            new RKwd((int)ItemPassInfoProperty.Seq, ItemPassInfoProperty.Seq.ToString()),
            new RKwd((int)ItemPassInfoProperty.Id, ItemPassInfoProperty.Id.ToString()),
            new RKwd((int)ItemPassInfoProperty.OTi, ItemPassInfoProperty.OTi.ToString()),
            new RKwd((int)ItemPassInfoProperty.PSId, ItemPassInfoProperty.PSId.ToString())
        };

        public int PassIndex { get; set; }
        public string ResourceId { get; set; }
        public int ItemSequenceId { get; set; }
        public string Id { get; set; }
        public bool OneTimeItem { get; set; }
        public int PassSequenceId { get; set; }

        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                int currentProperty = reader.GetPropertyId(KeywordArray);
                // Example: an entry named ResourceId is not in KeywordArray and gives -1, and it
                // is then found in KeywordArrayOld as Res. A name in neither list stays -1,
                // matches no case and is skipped.
                if (currentProperty == -1)
                // -1 means that the property id was not found in the properties name array
                {
                    // try to look it up on the list of deprecated properties
                    currentProperty = reader.GetPropertyId(KeywordArrayOld);
                }
                // Cases compare against the enum, so an entry is read into the same property
                // whichever list matched it.
                switch (currentProperty)
                {
                    case (int)ItemPassInfoProperty.Res:
                        ResourceId = reader.ReadString();
                        break;
                    case (int)ItemPassInfoProperty.Pass:
                        PassIndex = reader.ReadInteger();
                        break;
                    case (int)ItemPassInfoProperty.Seq:
                        ItemSequenceId = reader.ReadInteger();
                        break;
                    case (int)ItemPassInfoProperty.Id:
                        Id = reader.ReadString();
                        break;
                    case (int)ItemPassInfoProperty.OTi:
                        OneTimeItem = reader.ReadBoolean();
                        break;
                    case (int)ItemPassInfoProperty.PSId:
                        PassSequenceId = reader.ReadInteger();
                        break;
                }
            }
        }

        public void StreamOut(RStrmOut writer)
        {
            // Writes all six properties in KeywordArray order; null strings are passed to the
            // writer unchanged.
            foreach (RKwd kw in KeywordArray)
            {
                string name = kw.Name;
                switch (kw.Id)
                {
                    case (int)ItemPassInfoProperty.Res:
                        writer.WriteString(name, ResourceId);
                        break;
                    case (int)ItemPassInfoProperty.Pass:
                        writer.WriteInteger(name, PassIndex);
                        break;
                    case (int)ItemPassInfoProperty.Seq:
                        writer.WriteInteger(name, ItemSequenceId);
                        break;
                    case (int)ItemPassInfoProperty.Id:
                        writer.WriteString(name, Id);
                        break;
                    case (int)ItemPassInfoProperty.OTi:
                        writer.WriteBoolean(name, OneTimeItem);
                        break;
                    case (int)ItemPassInfoProperty.PSId:
                        writer.WriteInteger(name, PassSequenceId);
                        break;
                }
            }
        }
    }
}
