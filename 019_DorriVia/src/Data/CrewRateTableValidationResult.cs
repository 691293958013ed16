/*
 * Collects the result of checking crew details against a rate table as two flags and two lists,
 * which code inside this assembly fills through the internal setters and the get-only lists.
 */
using System.Collections.Generic;

namespace DorriVia.Data {
    public sealed class CrewRateTableValidationResult {
        internal CrewRateTableValidationResult() {}

        /// <summary>
        /// True only when both flags are false and both lists are empty, so a single zero-rate
        /// entry makes it false.
        /// </summary>
        public bool Succeeded {get {
            return 
                !MissingRateTable && 
                !MismatchedCategory && 
                ZeroRateTableRates.Count == 0 &&
                MissingRateTableResources.Count == 0;
        }}

        public bool MissingRateTable {get; internal set;}
        public bool MismatchedCategory {get; internal set;}

        public IList<CrewRateTableValidationZeroRateTableRateInfo> ZeroRateTableRates {get;} =
            new List<CrewRateTableValidationZeroRateTableRateInfo>();

        public IList<CrewDetailEntity> MissingRateTableResources {get;} =
            new List<CrewDetailEntity>();
    }
}
