/*
 * A leaf row (level 0, no children) for one assembly, whose ResourceId comes from the assembly
 * name.
 */
using renlaVio.Bridge.EstimatingInterface;
using FluentValidation;

namespace renlaVio.Bridge.DorriVia.SQL.Resources
{
    public class EstRowDataAsm : EstRowData
    {
        private readonly SageEstimateContext _estimateContext;

        internal EstRowDataAsm(EstimateContext context, EstResSchema schema) : base(schema, false)
        {
            base.Level = 0;
            _estimateContext = context as SageEstimateContext;
        }

        public override EstRowDataCollection Data => null;

        public override string ResourceId => Helper.CreateAssemblyId(Assembly);

        public string Group { get; set; }
        public string Assembly { get; set; }
        public string Desc { get; set; }

        public override EstMapping AddResource(int currentPassIndex)
        {
            // The description is the trimmed name, a space, then Desc, e.g. " WALL1" and "Stud
            // wall" give "WALL1 Stud wall". The mapping is returned only if OnNewResourceRequested
            // accepts it; otherwise the result is null.
            EstMappingAsm mapping = new EstMappingAsm(_estimateContext, Assembly, string.Format("{0} {1}", Assembly.Trim(), Desc));
            return !_estimateContext.OnNewResourceRequested(currentPassIndex, mapping, false)
                ? null
                : mapping;
        }
    }
}
