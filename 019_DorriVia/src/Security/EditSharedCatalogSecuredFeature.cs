using System.CodeDom.Compiler;

namespace DorriVia.Security
{
    [GeneratedCode("RolesClassGeneratorInternalOnlyUtil", "1.0.0.1")]
    internal sealed class EditSharedCatalogSecuredFeature : ISecuredFeature
    {
        internal const string Code = "012BA338-443C-45C9-8B27-44DCAFFB2A93";
        public string FeatureCode { get { return Code; } }
    }
}
