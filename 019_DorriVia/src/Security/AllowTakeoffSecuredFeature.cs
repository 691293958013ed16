using System.CodeDom.Compiler;

namespace DorriVia.Security
{
    [GeneratedCode("RolesClassGeneratorInternalOnlyUtil", "1.0.0.1")]
    internal sealed class AllowTakeoffSecuredFeature : ISecuredFeature
    {
        internal const string Code = "BCF2BE1D-7461-4C81-BEBE-4C2FFCDB71D0";
        public string FeatureCode { get { return Code; } }
    }
}
