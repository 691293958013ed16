/*
 * Builds the top-level rows of three resource lists from the estimate's PEDataObj database: group
 * phases for the item tree, assemblies, and the first letters of item descriptions. Each Fetch
 * opens a fresh iterator, walks it from First while the condition is eIC_OK, and fills a new
 * collection, so every call reads the database again. ReadItems is shared with the first-letter
 * rows, which filter its output by letter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interop.PEDataObj;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Domain;

namespace renlaVio.Bridge.DorriVia.Resources
{
    /// <summary>
    /// Root of the PECom item tree: the group phases of the estimate's database.
    /// </summary>
    public class EstResDataPEComItem : EstResData
    {
        private readonly SageEstimateContext _estimateContext;

        internal EstResDataPEComItem(SageEstimateContext context, EstResSchema schema) : base(schema)
        {
            _estimateContext = context;
        }

        public override EstRowDataCollection Fetch()
        {
            var data = new EstRowDataCollection();
            EstResFieldSchema fldPhase = Schema["Phase"], fldDesc = Schema["Description"];
            var iterator = _estimateContext.Database.DBGroupPhases.NewIterator(1);
            var status = iterator.First();
            while (status == eITERATOR_CONDITION.eIC_OK)
            {
                var group = (IPEGroupPhase)iterator.Buffer;
                // The group code is kept on the row as well as in its Phase column, because the
                // group row finds its children by Group.
                var row = new EstRowDataPEComIGrp(_estimateContext, Schema) { Group = group.Code };
                var v = new RVar();
                v.SetString(group.Code);
                row.SetFieldValue(fldPhase, v);
                v = new RVar();
                v.SetString(group.Description);
                row.SetFieldValue(fldDesc, v);
                data.Add(row);
                // Next stops returning eIC_OK at the end of the table, which ends the loop; an
                // empty table gives an empty collection.
                status = iterator.Next();
            }
            return data;
        }
    }

    /// <summary>
    /// Root of the PECom assembly list: every assembly of the estimate's database.
    /// </summary>
    public class EstResDataPEComAsm : EstResData
    {
        private readonly SageEstimateContext _estimateContext;

        internal EstResDataPEComAsm(SageEstimateContext context, EstResSchema schema) : base(schema)
        {
            _estimateContext = context;
        }

        public override EstRowDataCollection Fetch()
        {
            var data = new EstRowDataCollection();
            EstResFieldSchema fldAsm = Schema["Assembly"], fldDesc = Schema["Description"];
            var iterator = _estimateContext.Database.DBAssemblies.NewIterator(1);
            var status = iterator.First();
            while (status == eITERATOR_CONDITION.eIC_OK)
            {
                var assembly = (IPEAssembly)iterator.Buffer;
                // GroupAssembly is cast to IPEGroupAssembly to read its code. Assembly and Desc
                // feed the row's ResourceId and the mapping description built in AddResource.
                var row = new EstRowDataPEComAsm(_estimateContext, Schema)
                {
                    Group = ((IPEGroupAssembly)assembly.GroupAssembly).Code,
                    Assembly = assembly.Code,
                    Desc = assembly.Description
                };
                var v = new RVar();
                v.SetString(assembly.Code);
                row.SetFieldValue(fldAsm, v);
                v = new RVar();
                v.SetString(assembly.Description);
                row.SetFieldValue(fldDesc, v);
                data.Add(row);
                status = iterator.Next();
            }
            return data;
        }
    }

    /// <summary>
    /// Root of the by-description item list: one row per distinct first letter of the trimmed
    /// item descriptions, ignoring case, in order.
    /// </summary>
    public class EstResDataDescItem : EstResData
    {
        private readonly SageEstimateContext _estimateContext;

        internal EstResDataDescItem(SageEstimateContext context, EstResSchema schema) : base(schema)
        {
            _estimateContext = context;
        }

        public override EstRowDataCollection Fetch()
        {
            var data = new EstRowDataCollection();
            var fldDesc = Schema["Description"];
            // Descriptions are trimmed and empty ones dropped before the first character is taken.
            // Distinct compares with the current culture, ignoring case, and keeps the first
            // spelling it meets; OrderBy then sorts with the default comparer. Example: " brick",
            // "Block" and "" give a single row "b".
            foreach (var letter in ReadItems(_estimateContext, Schema).Select(a => a.Desc.Trim()).Where(a => a.Length > 0).Select(a => a.Substring(0, 1))
                         .Distinct(StringComparer.CurrentCultureIgnoreCase).OrderBy(a => a))
            {
                // FirstLetter becomes the row's ResourceId and the prefix its Data filters by.
                var row = new EstRowDataDescItem(_estimateContext, Schema) { FirstLetter = letter };
                var v = new RVar();
                v.SetString(letter);
                row.SetFieldValue(fldDesc, v);
                data.Add(row);
            }
            return data;
        }

        /// <summary>
        /// Every item of the estimate's database as a row carrying its description.
        /// </summary>
        internal static List<EstRowDataPEComItem> ReadItems(SageEstimateContext context, EstResSchema schema)
        {
            var rows = new List<EstRowDataPEComItem>();
            var fldDesc = schema["Description"];
            var iterator = context.Database.DBItems.NewIterator(1);
            var status = iterator.First();
            while (status == eITERATOR_CONDITION.eIC_OK)
            {
                var item = (IPEItem)iterator.Buffer;
                // Group, Phase and Item are kept on each row so its ResourceId can form the item
                // id; only the Description column is filled.
                var row = new EstRowDataPEComItem(context, schema) { Group = item.GroupPhaseCode, Phase = item.PhaseCode, Item = item.Code, Desc = item.Description };
                var v = new RVar();
                v.SetString(item.Description);
                row.SetFieldValue(fldDesc, v);
                rows.Add(row);
                status = iterator.Next();
            }
            return rows;
        }
    }
}
