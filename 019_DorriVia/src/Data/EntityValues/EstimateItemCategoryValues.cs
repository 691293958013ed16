namespace DorriVia.Data.EntityValues
{
    #region << Using >>

    #endregion << Using >>

    /// <remarks>
    /// Estimate ItemCategory values
    /// </remarks>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
    internal class EstimateItemCategoryValues : ItemCategoryValues
    {
        #region << Constants >>

        /// <remarks>
        /// Maximum length of the CurrencyAbbrev column
        /// </remarks>
        public const int MaximumCurrencyAbbrevLength = 3;

        #endregion << Constants >>

        #region << Members and Properties >>

        /// <remarks>
        /// FLOAT
        /// </remarks>
        public double Amount; //Amount

        /// <remarks>
        /// FLOAT
        /// </remarks>
        public double CurrencyConversionFactor; //CurrencyConversionFactor

        /// <remarks>
        /// NVARCHAR(1)
        /// </remarks>
        public string ConversionFactorAdjustmentType = string.Empty; //ConversionFactorAdjustmentType

        /// <remarks>
        /// NVARCHAR(3)
        /// </remarks>
        public string CurrencyAbbrev = string.Empty; //CurrencyAbbrev

        /// <remarks>
        /// FLOAT
        /// </remarks>
        public double OriginalConversionFactor; //OriginalConversionFactor

        /// <remarks>
        /// NVARCHAR(1)
        /// </remarks>
        public string AdjustmentType = string.Empty; //AdjustmentType

        /// <remarks>
        /// FLOAT
        /// </remarks>
        public double Count; //Count

        /// <remarks>
        /// FLOAT
        /// </remarks>
        public double ManHours; //ManHours

        /// <remarks>
        /// BIT
        /// </remarks>
        public bool ForeignCurrencyControlPrice; //ForeignCurrencyControlPrice

        /// <remarks>
        /// FLOAT
        /// </remarks>
        public double ForeignCurrencyAmount; //ForeignCurrencyAmount

        /// <remarks>
        /// FLOAT
        /// </remarks>
        public double ForeignCurrencyPrice; //ForeignCurrencyPrice

        /// <remarks>
        /// FLOAT
        /// </remarks>
        public double CrewBasePrice; //CrewBasePrice

        /// <remarks>
        /// FLOAT
        /// </remarks>
        public double CrewTotalPrice; //CrewTotalPrice

        /// <remarks>
        /// INT
        /// </remarks>
        public int RateTableId; //RateTableId

        /// <remarks>
        /// FLOAT
        /// </remarks>
        public double ProductivityFactor; //ProductivityFactor

        /// <remarks>
        /// FLOAT
        /// </remarks>
        public double Factor; //Factor

        /// <remarks>
        /// FLOAT
        /// </remarks>
        public double UnroundedPrice; //UnroundedPrice

        /// <remarks>
        /// FLOAT
        /// </remarks>
        public double OriginalConversion; //OriginalConversion

        /// <remarks>
        /// FLOAT
        /// </remarks>
        public double OriginalAmount; //OriginalAmount

        /// <remarks>
        /// FLOAT
        /// </remarks>
        public double OriginalPrice; //OriginalPrice

        /// <remarks>
        /// BIT NOT NULL
        /// </remarks>
        public bool Lump; //Lump

        /// <remarks>
        /// INT NOT NULL DEFAULT ((1))
        /// </remarks>
        public int Included; //Included

        /// <remarks>
        /// FLOAT
        /// </remarks>
        public double OriginalFactor; //OriginalFactor

        /// <remarks>
        /// FLOAT
        /// </remarks>
        public double OriginalProductivityFactor; //OriginalProductivityFactor

        #endregion << Members and Properties >>
    } //class EstimateItemCategoryValues
}
