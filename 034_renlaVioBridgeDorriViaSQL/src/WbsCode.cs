/*
 * A named code that holds its list of WbsValue entries; the list starts empty so callers can add
 * to it directly.
 */
using System.Collections.Generic;

namespace renlaVio.Bridge.DorriVia.SQL
{
    public class WbsCode
    {
        public WbsCode()
        {
            WbsValueCollection = new List<WbsValue>();
        }

        public string Name { get; set; }
        public List<WbsValue> WbsValueCollection { get; set; }
    }
}
