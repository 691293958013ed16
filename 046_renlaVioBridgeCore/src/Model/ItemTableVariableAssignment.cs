/*
 * Extends VariableAssignment with an ItemTableName that is read and written under its own keyword.
 * Both overrides handle that one id and then call the base implementation for every property id.
 * This includes ItemTableName after it has been handled here, so the base sees each id as well.
 */
using renlaVio.Bridge.DataProvider;
using renlaVio.Domain;

namespace renlaVio.Bridge.Core.Model
{
    public class ItemTableVariableAssignment : VariableAssignment
    {
        public string ItemTableName { get; set; }

        public override void DefaultStreamIn(int propertyId, RStrmIn reader)
        {
            switch (propertyId)
            {
                case (int)VariableAssignmentProperty.ItemTableName:
                    ItemTableName = reader.ReadString();
                    break;
            }

            base.DefaultStreamIn(propertyId, reader);
        }

        public override void DefaultStreamOut(RKwd property, RStrmOut writer)
        {
            switch (property.Id)
            {
                case (int)VariableAssignmentProperty.ItemTableName:
                    writer.WriteString(property.Name, ItemTableName);
                    break;
            }

            base.DefaultStreamOut(property, writer);
        }
    }
}
