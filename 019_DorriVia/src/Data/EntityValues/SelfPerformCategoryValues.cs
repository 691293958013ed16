using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace DorriVia.Data.EntityValues
{
    /// <summary>
    /// Values for the SelfPerformCategory entity.
    /// </summary>
    [GeneratedCode("Human Values Generator", "1.0.0.0")]
    internal sealed class SelfPerformCategoryValues
    {
        #region Values

        /// <summary>
        /// The value of the IsApplicable data element.
        /// </summary>
        internal bool IsApplicable;

        /// <summary>
        /// The value of the Productivity data element.
        /// </summary>
        internal double Productivity;

        /// <summary>
        /// The value of the Price data element.
        /// </summary>
        internal double Price;

        /// <summary>
        /// The value of the Amount data element.
        /// </summary>
        internal double Amount;

        /// <summary>
        /// The value of the Lump data element.
        /// </summary>
        internal bool Lump;

        /// <summary>
        /// The value of the MultDiv data element.
        /// </summary>
        internal string MultDiv = String.Empty;

        /// <summary>
        /// The value of the Unit data element.
        /// </summary>
        internal string Unit = String.Empty;

        /// <summary>
        /// The value of the CurrencyAbbrev data element.
        /// </summary>
        internal string CurrencyAbbrev = String.Empty;

        /// <summary>
        /// The value of the CurrencyPrice data element.
        /// </summary>
        internal double CurrencyPrice;

        /// <summary>
        /// The value of the CurrencyAmount data element.
        /// </summary>
        internal double CurrencyAmount;

        /// <summary>
        /// The value of the IsForeignCurrencyControl data element.
        /// </summary>
        internal bool IsForeignCurrencyControl;

        /// <summary>
        /// The value of the CurrencyConversionFactor data element.
        /// </summary>
        internal double CurrencyConversionFactor;

        #endregion Values

        #region EntityValues

        /// <summary>
        /// Gets whether the values are equal.
        /// </summary>
        /// <param name="other">The other values to compare.</param>
        /// <returns>Whether the values are equal.</returns>
        internal bool ValuesEqual(SelfPerformCategoryValues other)
        {
            return object.ReferenceEquals(this, other) || (other != null
                && this.IsApplicable == other.IsApplicable
                && this.Productivity.Equals(other.Productivity)
                && this.Price.Equals(other.Price)
                && this.Amount.Equals(other.Amount)
                && this.Lump == other.Lump
                && this.MultDiv == other.MultDiv
                && this.Unit == other.Unit
                && this.CurrencyAbbrev == other.CurrencyAbbrev
                && this.CurrencyPrice.Equals(other.CurrencyPrice)
                && this.CurrencyAmount.Equals(other.CurrencyAmount)
                && this.IsForeignCurrencyControl == other.IsForeignCurrencyControl
                && this.CurrencyConversionFactor.Equals(other.CurrencyConversionFactor)
                );
        }

        /// <summary>
        /// Creates a shallow copy.
        /// </summary>
        /// <returns>The created copy.</returns>
        internal SelfPerformCategoryValues ShallowCopy()
        {
            return (SelfPerformCategoryValues)this.MemberwiseClone();
        }

        #endregion EntityValues
    }
}
