/*
 * Assignment history for one assignment and bridge, read and written through the RStrm reader and
 * writer using keyword ids from ModelSchema.BridgeAssignmentHistoryKeywordArray. StreamIn reads
 * keywords in whatever order they come and adds one AssignmentHistory each time keyword 2 appears.
 * StreamOut writes keywords in the order of the keyword array and writes the collection as
 * repeated objects under the same keyword name.
 */
using System.Collections.ObjectModel;
using renlaVio.Bridge.DataProvider;
using renlaVio.Domain;

namespace renlaVio.Bridge.Core.Model
{
    public class BridgeAssignmentHistory : ModelBase, IRStreamable
    {
        public BridgeAssignmentHistory()
        {
            // Starts empty so StreamIn can add to it and StreamOut can loop over it without a null
            // check.
            AssignmentHistoryCollection = new Collection<AssignmentHistory>();
        }

        #region Class properties
        public string AssignmentId { get; set; } 

        public string BridgeId { get; set; }

        #endregion

        public Collection<AssignmentHistory> AssignmentHistoryCollection { get; set; }

        #region "Public IRStreamable implementation"
        public void StreamIn(RStrmIn reader)
        {
            // Notifications stay off while the fields are read and are turned back on at the end;
            // if reading throws, they remain off.
            NotifyOnPropertyChange = false;
            while (reader.MoveNext())
            {
                // Ids other than 0, 1 and 2 match no case and are not stored.
                int index = reader.GetPropertyId(ModelSchema.BridgeAssignmentHistoryKeywordArray);

                switch (index)
                {
                    case 0:
                        AssignmentId = reader.ReadString();
                        break;
                    case 1:
                        BridgeId = reader.ReadString();
                        break;
                    case 2: // AssignmentHistoryCollection
                        // Each entry is constructed with the same fixed string and then filled
                        // from the reader.
                        var assignmentHistory = new AssignmentHistory("f08a8e4f-eb82-48a5-a8e8-ffa6def3007a");
                        assignmentHistory.StreamIn(reader);
                        // Entries are added, so reading into an instance that already has history
                        // adds to it instead of replacing it.
                        AssignmentHistoryCollection.Add(assignmentHistory);
                        break;
                }
            }
            NotifyOnPropertyChange = true;
        }

        public void StreamOut(RStrmOut writer)
        {
            foreach (RKwd rKwd in ModelSchema.BridgeAssignmentHistoryKeywordArray.RKwdCollection)
            {
                string keyWordName = rKwd.Name;
                int keyWordId = rKwd.Id;
                switch (keyWordId)
                {
                    case 0:
                        writer.WriteString(keyWordName, AssignmentId);
                        break;
                    case 1:
                        writer.WriteString(keyWordName, BridgeId);
                        break;
                    case 2: // AssignmentHistoryCollection

                        // An empty collection writes nothing for this keyword; each entry gets its
                        // own ObjectBegin and ObjectEnd pair with the same name, which StreamIn
                        // reads back as repeats.
                        foreach (AssignmentHistory assignmentHistory in AssignmentHistoryCollection)
                        {
                            writer.ObjectBegin(keyWordName);
                            assignmentHistory.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                }
            }
        }
        #endregion
    }
}
