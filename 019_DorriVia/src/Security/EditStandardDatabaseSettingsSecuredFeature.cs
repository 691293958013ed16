using System.CodeDom.Compiler;

namespace DorriVia.Security
{
    [GeneratedCode("RolesClassGeneratorInternalOnlyUtil", "1.0.0.1")]
    internal sealed class EditStandardDatabaseSettingsSecuredFeature : ISecuredFeature
    {
        internal const string Code = "96A7CD75-0AC6-4FAD-9362-EFDD283C755C";
        public string FeatureCode { get { return Code; } }
    }
}
