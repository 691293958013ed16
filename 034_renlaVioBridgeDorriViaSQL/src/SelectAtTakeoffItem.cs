/*
 * Identifies a takeoff item by phase code, item code, ordinal and pass id, and streams all four
 * under short keywords. Both stream methods share one keyword table built from the enum. The
 * parameterless constructor lets StreamIn fill a fresh instance.
 */
using renlaVio.Domain;
namespace renlaVio.Bridge.DorriVia.SQL
{
    public class SelectAtTakeoffItem : IRStreamable
    {
        /// <summary>
        /// Member names are the stored keywords, so renaming one changes what is written and
        /// matched.
        /// </summary>
        public enum SelectAtTakeoffItemProperty
        {
            IC,
            PC,
            Ord,
            PId
        }
        #region Fields

        string itemCode;
        string phaseCode;
        /// <summary>
        /// Both numbers default to 0 when not set by a constructor or StreamIn.
        /// </summary>
        int passId = 0;
        int ordinal = 0;
        /// <summary>
        /// Built per instance, unlike the static table in the backup config; its order sets write
        /// order: IC, PC, Ord, PId.
        /// </summary>
        private readonly RKwd[] _keywordArray = new[]
        {
            new RKwd((int)SelectAtTakeoffItemProperty.IC, SelectAtTakeoffItemProperty.IC.ToString()),
            new RKwd((int)SelectAtTakeoffItemProperty.PC, SelectAtTakeoffItemProperty.PC.ToString()),
            new RKwd((int)SelectAtTakeoffItemProperty.Ord, SelectAtTakeoffItemProperty.Ord.ToString()),
            new RKwd((int)SelectAtTakeoffItemProperty.PId, SelectAtTakeoffItemProperty.PId.ToString())
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves every field at its default, for StreamIn to fill.
        /// </summary>
        public SelectAtTakeoffItem()
        {

        }
        /// <summary>
        /// PassId is not a parameter and stays 0 until set.
        /// </summary>
        public SelectAtTakeoffItem(int ordinal, string phaseCode, string itemCode)
        {
            this.phaseCode = phaseCode;
            this.itemCode = itemCode;
            this.ordinal = ordinal;
        }

        #endregion

        #region Properties
        public string ItemCode
        {
            get { return itemCode; }
            set { itemCode = value; }
        }

        public string PhaseCode
        {
            get { return phaseCode; }
            set { phaseCode = value; }
        }

        public int Ordinal
        {
            get { return ordinal; }
            set { ordinal = value; }
        }

        public int PassId
        {
            get { return passId; }
            set { passId = value; }
        }
        #endregion

        #region IRStreamable Implementation

        /// <summary>
        /// Some cases set fields and others properties; since the properties only wrap the fields,
        /// the result is the same. Missing keywords leave their values unchanged.
        /// </summary>
        public void StreamIn(renlaVio.Domain.RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                switch (reader.GetPropertyId(_keywordArray))
                {
                    case (int)SelectAtTakeoffItemProperty.IC:
                        ItemCode = reader.ReadString();
                        break;
                    case (int)SelectAtTakeoffItemProperty.PC:
                        phaseCode = reader.ReadString();
                        break;
                    case (int)SelectAtTakeoffItemProperty.PId:
                        passId = reader.ReadInteger();
                        break;
                    case (int)SelectAtTakeoffItemProperty.Ord:
                        Ordinal = reader.ReadInteger();
                        break;
                }
            }
        }

        /// <summary>
        /// Writes all four keywords each call, the two codes as strings and ordinal and pass id as
        /// integers.
        /// </summary>
        public void StreamOut(renlaVio.Domain.RStrmOut writer)
        {
            foreach (RKwd rKwd in _keywordArray)
            {
                string keyword = rKwd.Name;
                switch (rKwd.Id)
                {
                    case (int)SelectAtTakeoffItemProperty.IC:
                        writer.WriteString(keyword, itemCode);
                        break;
                    case (int)SelectAtTakeoffItemProperty.PC:
                        writer.WriteString(keyword, phaseCode);
                        break;
                    case (int)SelectAtTakeoffItemProperty.Ord:
                        writer.WriteInteger(keyword, Ordinal);
                        break;
                    case (int)SelectAtTakeoffItemProperty.PId:
                        writer.WriteInteger(keyword, PassId);
                        break;
                }
            }
        }


        #endregion

    }
}
