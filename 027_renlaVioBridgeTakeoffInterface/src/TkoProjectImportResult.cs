/*
 * Holds what ImportProject returns: the engine context, old and new project ids and names, and a
 * string-to-string measurement id map.
 */
using System.Collections.Generic;

namespace renlaVio.Bridge.TakeoffInterface
{
    public class TkoProjectImportResult
    {
        public TkoProjectImportResult()
        {
            // Starts empty rather than null, so callers can add entries immediately.
            NewMeasurementIdCollection = new Dictionary<string, string>();
        }

        public ITakeoffProjectContext TakeoffProjectContext { get; set; }

        public string OldProjectId { get; set; }

        public string OldProjectName { get; set; }

        public string ProjectId { get; set; }

        public string ProjectName { get; set; }

        public Dictionary<string, string> NewMeasurementIdCollection { get; set; }
    }
}
