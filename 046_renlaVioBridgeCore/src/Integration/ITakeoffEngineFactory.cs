/*
 * Takeoff counterpart of the estimating engine factory: MEF export factories with takeoff
 * metadata, a DTO listing, lookup of a project context by application id in plain or Try form, and
 * name and abbreviation lookups.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.TakeoffInterface;

namespace renlaVio.Bridge.Core.Integration
{
    public interface ITakeoffEngineFactory
    {
        IEnumerable<ExportFactory<TakeoffProjectContext, ITakeoffEngineMetadata>> TakeoffEngineCollection { get; set; }
        IList<TakeoffSystemDto> GetAllTakeoffEngines();
        bool TryGetTakeoffEngine(string applicationId, out ITakeoffProjectContext tkoContext);
        ITakeoffProjectContext GetTakeoffEngine(string applicationId);
        string GetTakeoffEngineName(string applicationId);
        string GetTakeoffEngineAbbreviation(string applicationId);
    }
}
