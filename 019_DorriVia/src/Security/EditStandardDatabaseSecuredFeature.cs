using System.CodeDom.Compiler;

namespace DorriVia.Security
{
    [GeneratedCode("RolesClassGeneratorInternalOnlyUtil", "1.0.0.1")]
    internal sealed class EditStandardDatabaseSecuredFeature : ISecuredFeature
    {
        internal const string Code = "98B4DA6C-82F4-40C8-8394-CD43FFDC7364";
        public string FeatureCode { get { return Code; } }
    }
}
