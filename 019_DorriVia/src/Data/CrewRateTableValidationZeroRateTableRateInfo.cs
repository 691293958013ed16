/*
 * Pairs one crew detail with one rate table detail for a zero-rate finding; only this assembly can
 * create or set one.
 */
namespace DorriVia.Data {
    public sealed class CrewRateTableValidationZeroRateTableRateInfo {
        internal CrewRateTableValidationZeroRateTableRateInfo() {}
        public CrewDetailEntity CrewDetail {get; internal set;}
        public RateTableDetailEntity RateTableDetail {get; internal set;}
    }
}
