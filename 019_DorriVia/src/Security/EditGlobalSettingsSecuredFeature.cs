using System.CodeDom.Compiler;

namespace DorriVia.Security
{
    [GeneratedCode("RolesClassGeneratorInternalOnlyUtil", "1.0.0.1")]
    internal sealed class EditGlobalSettingsSecuredFeature : ISecuredFeature
    {
        internal const string Code = "A76021C9-69D4-4C3F-8DED-CBB12EF2E302";
        public string FeatureCode { get { return Code; } }
    }
}
