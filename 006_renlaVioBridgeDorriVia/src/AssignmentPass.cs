/*
 * Holds one assignment pass, meaning its resource variables and pass sequence id, and moves it to
 * and from a keyword-based stream through IRStreamable. StreamIn walks the reader's entries and
 * turns each nested ResourceVariable object into an EstResVariable. StreamOut does the reverse and
 * writes entries in KeywordArray order. Only the variables and PassSequenceId go through the
 * stream; the item collection, Quantity and IsRemoved are not read or written here.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Domain;
using renlaVio.Bridge.DorriVia.SQL;

namespace renlaVio.Bridge.DorriVia
{
    class AssignmentPass : IRStreamable
    {
        public enum AssignmentPassProperty
        {
            ResourceVariable,
            PSId
        }

        /// <summary>
        /// Maps each property's enum value to its stream name. Ids equal the enum values and names
        /// equal the enum member names, so renaming an enum member changes what is written and what
        /// is recognised on read.
        /// </summary>
        private static readonly RKwd[] KeywordArray =
        {
            new RKwd((int)AssignmentPassProperty.ResourceVariable, AssignmentPassProperty.ResourceVariable.ToString()),
            new RKwd((int)AssignmentPassProperty.PSId, AssignmentPassProperty.PSId.ToString())
        };

        public AssignmentPass()
        {
            // Both collections start empty, so StreamIn can append to them without null checks.
            ResourceVariableCollection = new Collection<EstResVariable>();
            ItemCollection = new Collection<SageEstItem>();
        }

        public ICollection<EstResVariable> ResourceVariableCollection { get; set; }
        public ICollection<SageEstItem> ItemCollection { get; set; }
        public double Quantity { get; set; }
        public bool IsRemoved { get; set; }
        public int PassSequenceId { get; set; }

        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                // Entries whose name is not in KeywordArray match no case and are skipped.
                int currentProperty = reader.GetPropertyId(KeywordArray);
                switch (currentProperty)
                {
                    case (int)AssignmentPassProperty.ResourceVariable:
                        {
                            // Each ResourceVariable entry adds one item, so repeated entries
                            // accumulate, and a second StreamIn call appends to what is already
                            // there.
                            var tmpResVariable = new ResourceVariable();
                            tmpResVariable.StreamIn(reader);
                            EstResVariable resVariable = new EstResVariable { Name = tmpResVariable.Name };
                            resVariable.Value.SetDouble(tmpResVariable.Value);
                            ResourceVariableCollection.Add(resVariable);
                        }
                        break;
                    case (int)AssignmentPassProperty.PSId:
                        PassSequenceId = reader.ReadInteger();
                        break;
                }
            }
        }

        public void StreamOut(RStrmOut writer)
        {
            foreach (RKwd kw in KeywordArray)
            {
                string name = kw.Name;
                switch (kw.Id)
                {
                    case (int)AssignmentPassProperty.ResourceVariable:
                        // Each variable is written as its own object under the same
                        // ResourceVariable name, which is the shape StreamIn reads back.
                        foreach (EstResVariable resVariable in ResourceVariableCollection)
                        {
                            writer.ObjectBegin(name);
                            new ResourceVariable { Name = resVariable.Name, Value = resVariable.Value.GetDouble() }.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                    case (int)AssignmentPassProperty.PSId:
                        writer.WriteInteger(name, PassSequenceId);
                        break;
                }
            }
        }
    }
}
