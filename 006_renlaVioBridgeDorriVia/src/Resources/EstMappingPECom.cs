using renlaVio.Bridge.DorriVia.SQL;

namespace renlaVio.Bridge.DorriVia.Resources
{
    /// <summary>
    /// Mapping for one phase and item pair; Register adds the item to the estimate's item takeoff.
    /// </summary>
    public class EstMappingPEComItem : SageEstMapping
    {
        private readonly SageEstimateContext _estimateContext;

        public EstMappingPEComItem(SageEstimateContext estimateContext, string phaseCode, string itemCode, string description)
            : base(Helper.CreateItemId(phaseCode, itemCode), description)
        {
            _estimateContext = estimateContext;
            PhaseCode = phaseCode;
            ItemCode = itemCode;
        }

        internal string PhaseCode { get; }
        internal string ItemCode { get; }

        public override bool Register()
        {
            _estimateContext.ItemTakeoff.Add(PhaseCode, ItemCode, 0d, string.Empty);
            return true;
        }
    }

    /// <summary>
    /// Mapping for one assembly; Register loads the assembly into the estimate's assembly takeoff.
    /// </summary>
    public class EstMappingPEComAsm : SageEstMapping
    {
        private readonly SageEstimateContext _estimateContext;
        private readonly string _assembly;

        public EstMappingPEComAsm(SageEstimateContext estimateContext, string assembly, string description)
            : base(Helper.CreateAssemblyId(assembly), description)
        {
            _estimateContext = estimateContext;
            _assembly = assembly;
        }

        public override bool Register()
        {
            _estimateContext.AssemblyTakeoff.LoadAssembly(_assembly);
            return true;
        }
    }
}
