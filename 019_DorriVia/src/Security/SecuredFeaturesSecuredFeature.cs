using System.CodeDom.Compiler;

namespace DorriVia.Security
{
    [GeneratedCode("RolesClassGeneratorInternalOnlyUtil", "1.0.0.1")]
    internal sealed class SecuredFeaturesSecuredFeature : ISecuredFeature
    {
        internal const string Code = "C8C7D372-D604-42EE-A202-1B45C75CFAD8";
        public string FeatureCode { get { return Code; } }
    }
}
