/*
 * Maps keyword names to integer ids and keeps the given sequence, which RKwdCollection returns as
 * it is.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace renlaVio.Domain
{
    public class RKwdMap
    {
        private readonly IEnumerable<RKwd>  _arrKwd;
        private readonly Dictionary<string, int> _mapCollection  = new Dictionary<string, int>();
        private readonly int _failId = -1;
        public RKwdMap(IEnumerable<RKwd> arrKwd)
        {
            _arrKwd = arrKwd;
            foreach (RKwd keyword in arrKwd)
            {
                // A keyword with a null Name sets the fallback id. If there are several, the last
                // one wins; if there are none, the fallback stays -1.
                if(keyword.Name == null)
                    _failId = keyword.Id;
                else
                    _mapCollection.Add(keyword.Name, keyword.Id);
            }
        }
        public IEnumerable<RKwd> RKwdCollection { get { return _arrKwd; } }

        /// <summary>
        /// Returns integer id corresponding to the string, or a special id if it's not found.
        /// </summary>
        public int GetId(string name)
        {
            int value;

            // A null name makes TryGetValue throw ArgumentNullException.
            if(!_mapCollection.TryGetValue(name, out value))
                value = _failId;

            return value;
        }
    }
}
