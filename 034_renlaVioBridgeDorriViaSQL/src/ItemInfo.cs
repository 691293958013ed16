/*
 * Holds one estimate quantity line and converts it to and from the keyword stream format of
 * IRStreamable. A shared keyword table ties each ItemInfoProperty value to its name. StreamIn
 * matches incoming properties against that table, and StreamOut walks it to write them. Only the
 * phase and item codes are streamed; Quantity is not.
 */
using renlaVio.Domain;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// Represents a quantity entry for an estimate
    /// </summary>
    internal class ItemInfo : IRStreamable
    {
        public enum ItemInfoProperty
        {
            PC, // Phase Code
            IC // Item Code
        }

        /// <summary>
        /// The order of this table sets the write order, PC then IC; each keyword's id is the enum
        /// value and its name is the enum text.
        /// </summary>
        private static readonly RKwd[] KeywordArray =
            {
                new RKwd((int) ItemInfoProperty.PC, ItemInfoProperty.PC.ToString()),
                new RKwd((int) ItemInfoProperty.IC, ItemInfoProperty.IC.ToString())
            };

        public string ItemCode { get; set; }

        public string PhaseCode { get; set; }

        public double Quantity { get; set; }

        #region IRStreamable Members

        /// <summary>
        /// Reads until the reader has no more entries; property ids other than PC and IC are
        /// skipped and leave the fields unchanged.
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                switch (reader.GetPropertyId(KeywordArray))
                {
                    case (int) ItemInfoProperty.PC:
                        {
                            PhaseCode = reader.ReadString();
                            break;
                        }
                    case (int) ItemInfoProperty.IC:
                        {
                            ItemCode = reader.ReadString();
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Writes each keyword with its name paired with the matching code string, in table order.
        /// </summary>
        public void StreamOut(RStrmOut writer)
        {
            foreach (var keyword in KeywordArray)
            {
                var keywordName = keyword.Name;
                switch (keyword.Id)
                {
                    case (int) ItemInfoProperty.PC:
                        {
                            writer.WriteString(keywordName, PhaseCode);
                            break;
                        }
                    case (int) ItemInfoProperty.IC:
                        {
                            writer.WriteString(keywordName, ItemCode);
                            break;
                        }
                }
            }
        }

        #endregion
    }
}
