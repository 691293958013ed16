using System.CodeDom.Compiler;

namespace DorriVia.Security
{
    [GeneratedCode("RolesClassGeneratorInternalOnlyUtil", "1.0.0.1")]
    internal sealed class ManageSharedSpreadsheetLayoutsSecuredFeature : ISecuredFeature
    {
        internal const string Code = "F4C68684-E128-4FE6-A013-76C73D6BF672";
        public string FeatureCode { get { return Code; } }
    }
}
