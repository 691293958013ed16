/*
 * Name-and-order pair for one history variable, read and written through the keyword stream using
 * ModelSchema.HistoryVariableKeywordArray.
 */
using renlaVio.Bridge.DataProvider;
using renlaVio.Domain;

namespace renlaVio.Bridge.Core.Model
{
    public class HistoryVariable : ModelBase, IRStreamable
    {
        public string VariableName { get; set; }

        public int Order { get; set; }

        /// <summary>
        /// Reads until MoveNext returns false. Ids other than VariableName and Order match no case
        /// and nothing is read for them, and a property absent from the stream keeps its current
        /// value.
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                int propertyId = reader.GetPropertyId(ModelSchema.HistoryVariableKeywordArray);
                switch (propertyId)
                {
                    case (int)HistoryVariableProperty.VariableName:
                        VariableName = reader.ReadString();
                        break;

                    case (int)HistoryVariableProperty.Order:
                        Order = reader.ReadInteger();
                        break;
                }
            }
        }

        /// <summary>
        /// Writes every keyword in the collection's order. Both values are written unconditionally,
        /// so an Order of 0 still appears in the output.
        /// </summary>
        public void StreamOut(RStrmOut writer)
        {
            foreach (RKwd property in ModelSchema.HistoryVariableKeywordArray.RKwdCollection)
            {
                string propertyName = property.Name;
                int propertyId = property.Id;
                switch (propertyId)
                {
                    case (int)HistoryVariableProperty.VariableName:
                        writer.WriteString(propertyName, VariableName);
                        break;

                    case (int)HistoryVariableProperty.Order:
                        writer.WriteInteger(propertyName, Order);
                        break;
                }
            }
        }
    }
}
