/*
 * Holds an assembly assignment's state and reads and writes it as keyword-tagged properties
 * through the RStrm streams. The enum gives each property an integer id, and KeywordArray pairs
 * that id with the enum name, which is the keyword written to and matched from the stream.
 * StreamOut walks KeywordArray in order, so output has record id, assembly id, pass ids, deleted
 * pass ids, original pass count and overridden items in that sequence. StreamIn switches on each
 * property id, so it takes them in any order.
 */
using System.Collections.Generic;
using renlaVio.Domain;

namespace renlaVio.Bridge.DorriVia
{
    /// <summary>
    /// What an assembly assignment keeps in its context: the takeoff record id, the assembly, the
    /// pass ids, the deleted passes, the original pass count and the overridden item quantities.
    /// Keywords after the SQL engine's assignment context.
    /// </summary>
    internal class SageAssignmentContext : IRStreamable
    {
        /// <summary>
        /// Member order sets both the ids and, through KeywordArray, the order in which StreamOut
        /// writes the properties.
        /// </summary>
        private enum SageAssignmentContextProperty
        {
            RId,
            AId,
            PsId,
            DPsId,
            OPC,
            OIQ
        }

        private static readonly RKwd[] KeywordArray =
        {
            new RKwd((int)SageAssignmentContextProperty.RId, SageAssignmentContextProperty.RId.ToString()),
            new RKwd((int)SageAssignmentContextProperty.AId, SageAssignmentContextProperty.AId.ToString()),
            new RKwd((int)SageAssignmentContextProperty.PsId, SageAssignmentContextProperty.PsId.ToString()),
            new RKwd((int)SageAssignmentContextProperty.DPsId, SageAssignmentContextProperty.DPsId.ToString()),
            new RKwd((int)SageAssignmentContextProperty.OPC, SageAssignmentContextProperty.OPC.ToString()),
            new RKwd((int)SageAssignmentContextProperty.OIQ, SageAssignmentContextProperty.OIQ.ToString())
        };

        public string RecordId { get; set; }
        public string AssemblyResourceId { get; set; }
        public int OriginalPassCount { get; set; }
        /// <summary>
        /// Pass ids are strings, while deleted pass ids are integers. The lists cannot be replaced,
        /// and StreamIn appends to them without clearing, so reading into a filled object adds to
        /// what it holds.
        /// </summary>
        public List<string> PassIdCollection { get; } = new List<string>();
        public List<int> DeletedPassIdCollection { get; } = new List<int>();
        public List<ItemInfo> OverridenItemCollection { get; } = new List<ItemInfo>();

        /// <summary>
        /// Repeated keywords add one entry each, in stream order; unknown keywords are skipped.
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                switch (reader.GetPropertyId(KeywordArray))
                {
                    // Scalar keywords overwrite, so a repeated RId keeps the last value read.
                    case (int)SageAssignmentContextProperty.RId: RecordId = reader.ReadString(); break;
                    case (int)SageAssignmentContextProperty.AId: AssemblyResourceId = reader.ReadString(); break;
                    case (int)SageAssignmentContextProperty.PsId: PassIdCollection.Add(reader.ReadString()); break;
                    case (int)SageAssignmentContextProperty.DPsId: DeletedPassIdCollection.Add(reader.ReadInteger()); break;
                    case (int)SageAssignmentContextProperty.OPC: OriginalPassCount = reader.ReadInteger(); break;
                    // Each OIQ entry is a nested object that ItemInfo reads itself from the same
                    // reader.
                    case (int)SageAssignmentContextProperty.OIQ:
                        var item = new ItemInfo();
                        item.StreamIn(reader);
                        OverridenItemCollection.Add(item);
                        break;
                }
            }
        }

        public void StreamOut(RStrmOut writer)
        {
            foreach (var kwd in KeywordArray)
            {
                switch ((SageAssignmentContextProperty)kwd.Id)
                {
                    // Scalars are written every time. Each list writes one keyword per entry and
                    // nothing when empty, so an empty list reads back as empty on a new object.
                    case SageAssignmentContextProperty.RId: writer.WriteString(kwd.Name, RecordId); break;
                    case SageAssignmentContextProperty.AId: writer.WriteString(kwd.Name, AssemblyResourceId); break;
                    case SageAssignmentContextProperty.PsId:
                        PassIdCollection.ForEach(id => writer.WriteString(kwd.Name, id));
                        break;
                    case SageAssignmentContextProperty.DPsId:
                        DeletedPassIdCollection.ForEach(id => writer.WriteInteger(kwd.Name, id));
                        break;
                    case SageAssignmentContextProperty.OPC: writer.WriteInteger(kwd.Name, OriginalPassCount); break;
                    case SageAssignmentContextProperty.OIQ:
                        foreach (var item in OverridenItemCollection)
                        {
                            // ObjectBegin and ObjectEnd wrap each item, so StreamIn's OIQ case
                            // reads it as one nested value.
                            writer.ObjectBegin(kwd.Name);
                            item.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                }
            }
        }
    }
}
