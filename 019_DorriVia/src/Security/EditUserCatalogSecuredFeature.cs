using System.CodeDom.Compiler;

namespace DorriVia.Security
{
    [GeneratedCode("RolesClassGeneratorInternalOnlyUtil", "1.0.0.1")]
    internal sealed class EditUserCatalogSecuredFeature : ISecuredFeature
    {
        internal const string Code = "B4B6A1F2-9017-4532-B0E8-5CCCCB770BD0";
        public string FeatureCode { get { return Code; } }
    }
}
