using System.CodeDom.Compiler;

namespace DorriVia.Security
{
    [GeneratedCode("RolesClassGeneratorInternalOnlyUtil", "1.0.0.1")]
    internal sealed class RunManagementConsoleSecuredFeature : ISecuredFeature
    {
        internal const string Code = "A63B0D3F-A57B-4789-9A43-54DF0FDB1C8C";
        public string FeatureCode { get { return Code; } }
    }
}
