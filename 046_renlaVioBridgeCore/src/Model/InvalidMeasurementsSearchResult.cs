/*
 * Result of a search for invalid measurements: whether any exist, false by default, plus an error
 * code and text.
 */
namespace renlaVio.Bridge.Core.Model
{
    public class InvalidMeasurementsSearchResult
    {
        public InvalidMeasurementsSearchResult()
        {
            InvalidMeasurementExists = false;
        }
        public string ErrorCode { get; set; }
        public string ErrorInfo { get; set; }
        public bool InvalidMeasurementExists { get; set; }
    }    
}
