using System.Collections.Generic;
using System.Linq;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Domain;

namespace renlaVio.Bridge.DorriVia.SQL.Resources
{
    /// <summary>
    /// Top-level list of distinct first letters of item descriptions.
    /// </summary>
    public class EstResDataDescItem : EstResData
    {
        private readonly SageEstimateContext _estimateContext;
        private readonly EstRowDataCollection _data = new EstRowDataCollection();
        private bool _loaded;

        public EstResDataDescItem(EstimateContext context, EstResSchema schema) : base(schema)
        {
            _estimateContext = context as SageEstimateContext;
        }

        public EstRowDataCollection Data
        {
            get
            {
                if (!_loaded)
                {
                    RootLoad();
                    _loaded = true;
                }
                return _data;
            }
        }

        private void RootLoad()
        {
            // Empty, blank or missing descriptions are skipped; the rest are trimmed and their first
            // character is taken. Letters that differ only by case in the current culture are
            // merged into one, and the first one met is kept.
            List<string> descItems = _estimateContext.StandardDBItemCollection.Where(a => !string.IsNullOrWhiteSpace(a.Description)).Select(a => a.Description.Trim().Substring(0,1))
                .Distinct(System.StringComparer.CurrentCultureIgnoreCase).OrderBy(a => a).ToList();

            EstResFieldSchema fldDesc = Schema["Description"];

            // Each row holds only the letter, which is also shown as its description.
            descItems.ForEach(itemEntity =>
            {
                var row = new EstRowDataDescItem(_estimateContext, Schema)
                {
                    FirstLetter = itemEntity
                };
                var v = new RVar();
                v.SetString(itemEntity);
                row.SetFieldValue(fldDesc, v);
                _data.Add(row);
            });
        }

        public override EstRowDataCollection Fetch()
        {
            return Data;
        }
    }
}
