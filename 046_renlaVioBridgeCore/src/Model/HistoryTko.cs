/*
 * Describes one takeoff object type in a saved history: the type name, whether it is the primary
 * object, and a list of HistoryVariable entries. It reads and writes itself through the keyword
 * stream. Each variable is written as its own nested object under the collection keyword, so
 * StreamIn can rebuild the list one entry at a time. A constructor flag switches StreamIn to a
 * light read that keeps only the type and the primary flag.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using renlaVio.Bridge.DataProvider;
using renlaVio.Domain;

namespace renlaVio.Bridge.Core.Model
{
    public class HistoryTko : ModelBase, IRStreamable
    {
        /// <summary>
        /// Fixed at construction. When true, StreamIn skips every variable entry, so
        /// TkoVariableCollection stays empty after the read.
        /// </summary>
        private readonly bool _deserializeTkoTypeOnly;
        private ICollection<HistoryVariable> _tkoVariableCollection;

        public HistoryTko(bool deserializeTkoTypeOnly = false)
        {
            TkoVariableCollection = new Collection<HistoryVariable>();
            _deserializeTkoTypeOnly = deserializeTkoTypeOnly;
        }

        public bool IsPrimaryTko { get; set; }

        public string TakeoffObjectType { get; set; }

        public ICollection<HistoryVariable> TkoVariableCollection
        {
            // Assigning null is allowed: the next get replaces it with a new empty Collection, so
            // callers never see null.
            get => _tkoVariableCollection ?? (_tkoVariableCollection = new Collection<HistoryVariable>());
            set => _tkoVariableCollection = value;
        }

        public void StreamIn(RStrmIn reader)
        {
            if (_deserializeTkoTypeOnly)
            {
                while (reader.MoveNext())
                {
                    int propertyId = reader.GetPropertyId(ModelSchema.HistoryTkoKeywordArray);
                    switch (propertyId)
                    {
                        case (int)HistoryTkoProperty.TakeoffObjectType:
                            TakeoffObjectType = reader.ReadString();
                            break;

                        case (int)HistoryTkoProperty.IsPrimaryTko:
                            IsPrimaryTko = reader.ReadBoolean();
                            break;

                        // In the light read, every other property, including each variable entry,
                        // is skipped so the reader stays aligned with the stream.
                        default:
                            reader.SkipObject();
                            break;
                    }
                }
            }
            else
            {
                while (reader.MoveNext())
                {
                    int propertyId = reader.GetPropertyId(ModelSchema.HistoryTkoKeywordArray);
                    switch (propertyId)
                    {
                        case (int)HistoryTkoProperty.TakeoffObjectType:
                            TakeoffObjectType = reader.ReadString();
                            break;

                        // Each entry adds a new variable to the existing collection without
                        // clearing it, so calling StreamIn twice on one instance doubles the list.
                        case (int)HistoryTkoProperty.TkoVariableCollection:
                            HistoryVariable historyVariable = new HistoryVariable();
                            historyVariable.StreamIn(reader);
                            TkoVariableCollection.Add(historyVariable);
                            break;

                        case (int)HistoryTkoProperty.IsPrimaryTko:
                            IsPrimaryTko = reader.ReadBoolean();
                            break;
                    }
                }
            }
        }

        public void StreamOut(RStrmOut writer)
        {
            foreach (RKwd property in ModelSchema.HistoryTkoKeywordArray.RKwdCollection)
            {
                string propertyName = property.Name;
                int propertyId = property.Id;
                switch (propertyId)
                {
                    case (int)HistoryTkoProperty.TakeoffObjectType:
                        writer.WriteString(propertyName, TakeoffObjectType);
                        break;

                    case (int)HistoryTkoProperty.TkoVariableCollection:
                        // An empty collection writes nothing for this keyword, and reading that
                        // output leaves the collection empty.
                        foreach (HistoryVariable variable in TkoVariableCollection)
                        {
                            writer.ObjectBegin(propertyName);
                            variable.StreamOut(writer);
                            writer.ObjectEnd();
                        }

                        break;

                    case (int)HistoryTkoProperty.IsPrimaryTko:
                        writer.WriteBoolean(propertyName, IsPrimaryTko);
                        break;
                }
            }
        }
    }
}
