using System.CodeDom.Compiler;

namespace DorriVia.Security
{
    [GeneratedCode("RolesClassGeneratorInternalOnlyUtil", "1.0.0.1")]
    internal sealed class ChangeEstimateSecuritySecuredFeature : ISecuredFeature
    {
        internal const string Code = "DDE332D0-C864-46F2-A381-2CEA08E079A6";
        public string FeatureCode { get { return Code; } }
    }
}
