/*
 * Lists assembly groups as the top rows of the assembly resource, rebuilding them on every read of
 * Data. Each group row is told the name of the next group so it can later select the assemblies
 * whose names fall between the two.
 */
using System.Linq;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Domain;
using DorriVia.Data;

namespace renlaVio.Bridge.DorriVia.SQL.Resources
{
    public class EstResDataAsm : EstResData
    {
        private readonly SageEstimateContext _estimateContext;
        private readonly EstRowDataCollection _data = new EstRowDataCollection();

        internal EstResDataAsm(EstimateContext context, EstResSchema schema) : base(schema)
        {
            _estimateContext = context as SageEstimateContext;
        }

        public EstRowDataCollection Data
        {
            get
            {
                // The list is rebuilt on every access. RootLoad clears _data before adding rows.
                RootLoad();
                return _data;
            }
        }

        private void RootLoad()
        {
            _data.Clear();
            var assemblies = _estimateContext.GetAllAssemblies().OrderBy(a => a.Name);

            EstResFieldSchema fldAsm = Schema["Assembly"], fldDesc = Schema["Description"];

            // When the alphabetically first assembly is not a group, a placeholder row with a null
            // code and "Group not found" is added first. It holds the assemblies that sort before
            // any group.
            if (assemblies.FirstOrDefault() != null && !assemblies.FirstOrDefault().IsGroup)
            {
                var refAsm = new EstRowDataAGrp(_estimateContext, Schema);
                refAsm.GroupPhaseCode = null;
                var v = new RVar();
                v.SetString(null);
                refAsm.SetFieldValue(fldAsm, v);
                v = new RVar();
                v.SetString("Group not found");
                refAsm.SetFieldValue(fldDesc, v);
                _data.Add(refAsm);
            }

            assemblies = assemblies.Where(assembly => assembly.IsGroup).OrderBy(a => a.Name);
            foreach (var assembly in assemblies)
            {
                var refAsm = new EstRowDataAGrp(_estimateContext, Schema);
                refAsm.GroupPhaseCode = assembly.Name;
                var v = new RVar();
                v.SetString(assembly.Name);
                refAsm.SetFieldValue(fldAsm, v);
                v = new RVar();
                v.SetString(assembly.Description);
                refAsm.SetFieldValue(fldDesc, v);

                // Links each row to its successor. For names A100, GRP1 (group) and GRP2 (group)
                // the rows become placeholder→GRP1, GRP1→GRP2, and GRP2 with no next code, which
                // marks it as the last group.
                var last = _data.LastOrDefault();
                if (last != null)
                    ((EstRowDataAGrp)last).NextGroupPhaseCode = assembly.Name;
                _data.Add(refAsm);
            }
        }

        public override EstRowDataCollection Fetch()
        {
            return Data;
        }
    }
}
