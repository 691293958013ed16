using System.CodeDom.Compiler;

namespace DorriVia.Security
{
    [GeneratedCode("RolesClassGeneratorInternalOnlyUtil", "1.0.0.1")]
    internal sealed class CreateReportSecuredFeature : ISecuredFeature
    {
        internal const string Code = "71F6D332-0AD5-4BFD-983F-B54670C10161";
        public string FeatureCode { get { return Code; } }
    }
}
