using System.CodeDom.Compiler;

namespace DorriVia.Security
{
    [GeneratedCode("RolesClassGeneratorInternalOnlyUtil", "1.0.0.1")]
    internal sealed class SetUpUsersAndRolesSecuredFeature : ISecuredFeature
    {
        internal const string Code = "444CAC5E-EB6E-48DF-A564-DC6629D7A7BE";
        public string FeatureCode { get { return Code; } }
    }
}
