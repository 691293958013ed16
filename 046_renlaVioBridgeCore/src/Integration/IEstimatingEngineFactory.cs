/*
 * Exposes estimating engines as MEF export factories with their metadata, lists them as DTOs, and
 * resolves one to an estimate context by application id. The Try form returns success as a bool
 * and the context through an out parameter.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.EstimatingInterface;

namespace renlaVio.Bridge.Core.Integration
{
    public interface IEstimatingEngineFactory
    {
        IEnumerable<ExportFactory<EstimateContext, IEstimatingEngineMetadata>> EstimatingEngineCollection { get; set; }
        bool SageEssentialInstalled { get; }
        bool MultipleEstSourceExists { get; }
        IList<EstimatingSystemDto> GetAllEstimatingEngines();
        IEstimateContext GetEstimatingEngine(string applicationId);
        bool TryGetEstimatingEngine(string applicationId, out IEstimateContext result);
    }
}
