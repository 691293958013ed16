/*
 * A level-1 group row whose children are the non-group assemblies with names between this group's
 * code and the next group's, rebuilt on every read of Data. Names are compared lower-cased and
 * ordinally, with both bounds exclusive, so the group assemblies themselves are never children.
 * Each child is an EstRowDataAsm carrying the group, name and description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Domain;
using DorriVia.Data;

namespace renlaVio.Bridge.DorriVia.SQL.Resources
{
    public class EstRowDataAGrp : EstRowData
    {
        private readonly SageEstimateContext _estimateContext;
        private readonly EstRowDataCollection _data = new EstRowDataCollection();

        internal EstRowDataAGrp(EstimateContext context, EstResSchema schema) : base(schema, false)
        {
            base.Level = 1;
            _estimateContext = context as SageEstimateContext;
        }

        /// <summary>
        /// The placeholder row has a null code, so its ResourceId is null.
        /// </summary>
        public override string ResourceId => GroupPhaseCode;

        public override EstRowDataCollection Data
        {
            get
            {
                RootLoad();
                return _data;
            }
        }

        public string GroupPhaseCode { get; set; }
        public string NextGroupPhaseCode { get; set; }

        private void RootLoad()
        {
            _data?.Clear();
            
            //only allow for the adding of non group assemblies
            List<StandardDBAssemblyEntity> assemblies = null;
            // There are three cases: the last group takes names above its code, the top
            // placeholder takes names below the next code, and any other group takes names
            // strictly between. For GRP1 with next GRP2, "grp1-10" is taken, while "grp2-5" falls
            // to GRP2.
            if (string.IsNullOrEmpty(NextGroupPhaseCode)) //then bottom most group 
            {
                string gp = GroupPhaseCode?.ToLower();
                // When there are no groups at all, the placeholder has neither code and falls into
                // this branch with a null bound. Any string compares greater than null, so every
                // non-group assembly is listed.
                assemblies = GetAllAssemblies().Where(assembly =>
                    !assembly.IsGroup && String.Compare(assembly.Name.ToLower(), gp, StringComparison.Ordinal) > 0).ToList();
            } 
            else if (string.IsNullOrEmpty(GroupPhaseCode)) //then top group
            {
                string ngp = NextGroupPhaseCode?.ToLower();
                assemblies = GetAllAssemblies().Where(assembly =>
                    !assembly.IsGroup &&
                    String.Compare(assembly.Name.ToLower(), ngp, StringComparison.Ordinal) < 0).ToList();
            }
            else
            {
                string gp = GroupPhaseCode?.ToLower(), ngp = NextGroupPhaseCode?.ToLower();
                assemblies = GetAllAssemblies().Where(assembly =>
                    !assembly.IsGroup && String.Compare(assembly.Name.ToLower(), gp, StringComparison.Ordinal) > 0 &&
                    String.Compare(assembly.Name.ToLower(), ngp, StringComparison.Ordinal) < 0).ToList();
            }

            EstResFieldSchema fldAsm = Schema["Assembly"], fldDesc = Schema["Description"];

            assemblies.ForEach(assemblyEntity =>
            {
                EstRowDataAsm row = new EstRowDataAsm(_estimateContext, Schema)
                {
                    Group = GroupPhaseCode,
                    Assembly = assemblyEntity.Name,
                    Desc = assemblyEntity.Description
                };
                RVar v = new RVar();
                v.SetString(assemblyEntity.Name);
                row.SetFieldValue(fldAsm, v);
                v = new RVar();
                v.SetString(assemblyEntity.Description);
                row.SetFieldValue(fldDesc, v);
                _data.Add(row);
            });
        }

        private StandardDBAssemblyEntityCollection GetAllAssemblies()
        {
            return _estimateContext.GetAllAssemblies();
        }

        public override EstRowDataCollection Fetch()
        {
            return Data;
        }
    }
}
