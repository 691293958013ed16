using System.CodeDom.Compiler;

namespace DorriVia.Security
{
    [GeneratedCode("RolesClassGeneratorInternalOnlyUtil", "1.0.0.1")]
    internal sealed class PermanentlyDeleteEstimateSecuredFeature : ISecuredFeature
    {
        internal const string Code = "28D1FF7B-7365-464B-88E2-EE6BE913271C";
        public string FeatureCode { get { return Code; } }
    }
}
