/*
 * Reads one assignment-history record from an RStrmIn stream into plain properties; the type can
 * only be read, since StreamOut always throws NotSupportedException. Each property keyword is
 * matched first against the current keyword map and then against the older one, so records written
 * under either naming are understood. Nested history-takeoff objects are parsed in place, and only
 * the object types of non-primary ones are kept, in SecondaryTakeoffObjectTypeCollection.
 */
using System.Collections.ObjectModel;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.DataProvider;
using renlaVio.Domain;

namespace renlaVio.Bridge.Core.Model
{
    public class AssignmentHistorySummary : IRStreamable
    {
        public AssignmentHistorySummary()
        {
            // Created here so StreamIn can add secondary types at once; if a caller sets the
            // property to null, StreamIn fails on the first non-primary history takeoff.
            SecondaryTakeoffObjectTypeCollection = new Collection<string>();
        }

        public string TakeoffSystemId { get; set; }
        public string EstSystemId { get; set; }
        public string TakeoffObjectType { get; set; }
        public string EstResourceId { get; set; }
        public ResourceType EstResourceType { get; set; }
        public string EstResourceDesc { get; set; }
        public Common.AssignmentHistoryType AssignmentHistoryType { get; set; }

        public System.Collections.Generic.ICollection<string> SecondaryTakeoffObjectTypeCollection { get; set; }

        public void StreamIn(RStrmIn reader)
        {           
            while (reader.MoveNext())
            {
                var id = reader.GetPropertyId(ModelSchema.AssignmentHistoryKeywordArray);
                if(id == -1)
                {
                    // A -1 from the current map means the keyword is unknown there; a -1 from this
                    // fallback as well lands in the default branch.
                    id = reader.GetPropertyId(ModelSchema.AssignmentHistoryKeywordArrayOld);
                }
                switch (id)
                {
                    case (int)AssignmentHistoryProperty.TKOSYSTEMID:
                        TakeoffSystemId = reader.ReadString();
                        break;
                    case (int)AssignmentHistoryProperty.ESTSYSTEMID:
                        EstSystemId = reader.ReadString();
                        break;
                    case (int)AssignmentHistoryProperty.TKOOBJTYPE:
                        TakeoffObjectType = reader.ReadString();
                        break;
                    case (int)AssignmentHistoryProperty.ESTRESTYPE:
                        // Convert.ToChar(string) needs exactly one character: an empty or longer
                        // string throws FormatException and null throws ArgumentNullException,
                        // which ends the read.
                        EstResourceType = EnumHelper.GetResourceTypeFromDbChar(System.Convert.ToChar(reader.ReadString()));
                        break;
                    case (int)AssignmentHistoryProperty.ESTRESID:
                        EstResourceId = reader.ReadString();
                        break;
                    case (int)AssignmentHistoryProperty.ESTRESDESC:
                        EstResourceDesc = reader.ReadString();
                        break;
                    case (int)AssignmentHistoryProperty.ASGTYPE:
                        AssignmentHistoryType = EnumHelper.GetAssignmentHistoryTypeFromDbChar(System.Convert.ToChar(reader.ReadString()));
                        break;
                    case (int)AssignmentHistoryProperty.HISTORYTKO:
                        var historyTko = new HistoryTko(true);
                        historyTko.StreamIn(reader);
                        // Primary history takeoffs are consumed from the stream, but nothing of
                        // them is stored.
                        if (!historyTko.IsPrimaryTko)
                        {
                            SecondaryTakeoffObjectTypeCollection.Add(historyTko.TakeoffObjectType);
                        }
                        break;
                    default:
                        // Unrecognised properties are skipped, so the loop carries on with the
                        // next one.
                        reader.SkipObject();
                        break;
                }
            }
        }

        public void StreamOut(RStrmOut writer)
        {
            throw new System.NotSupportedException();
        }
    }
}
