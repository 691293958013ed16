using System.CodeDom.Compiler;

namespace DorriVia.Security
{
    [GeneratedCode("RolesClassGeneratorInternalOnlyUtil", "1.0.0.1")]
    internal sealed class ManageSqlDatabasesSecuredFeature : ISecuredFeature
    {
        internal const string Code = "8A3B20CE-7F34-44B4-BEF5-7403C00E8FDE";
        public string FeatureCode { get { return Code; } }
    }
}
