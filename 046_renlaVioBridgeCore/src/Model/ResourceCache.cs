/*
 * Holds a resource id with a string-to-string map of its variables, created empty so callers can
 * add to it at once.
 */
using System.Collections.Generic;

namespace renlaVio.Bridge.Core.Model
{
    public class ResourceCache
    {
        public ResourceCache()
        {
            ResourceVariableCollection = new Dictionary<string, string>();
        }

        public string ResourceId { get; set; }
        
        public Dictionary<string, string> ResourceVariableCollection { get; set; }
    }
}
