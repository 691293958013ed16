using System.CodeDom.Compiler;

namespace DorriVia.Security
{
    [GeneratedCode("RolesClassGeneratorInternalOnlyUtil", "1.0.0.1")]
    internal sealed class CreateEstimateSecuredFeature : ISecuredFeature
    {
        internal const string Code = "0C37801C-3BEE-482E-AEB9-D597EE78ABC6";
        public string FeatureCode { get { return Code; } }
    }
}
