using System;

namespace renlaVio.Domain {
    /// <summary>
    /// Constants (ids) and text names used by all RPrefs instances.
    /// </summary>
    public class RKwd {
        public int Id;
        public string Name;

        //------------------------------------------
        /// Construct an RKwd instance with given {id} and {name}
        /// <param name="id">Internal id value for given RKwd name</param>
        /// <param name="name">Text name for given RKwd</param>
        public RKwd(int id, string name) {
            Id = id;
            Name = name;
        }
        //------------------------------------------
        /// <summary>
        /// Search for RKwd with Id matching id in array arr.
        /// </summary>
        /// <param name="arr">Search array</param>
        /// <param name="id">Target Id</param>
        /// <returns>Matching RKwd instance (or null)</returns>
        public static RKwd Find(RKwd[] arr, int id) {
            // The index is discarded; these overloads exist for callers that need only the match.
            int index = 0;
            return Find(arr, id, ref index);
        }
        /// <summary>
        /// Search for RKwd with Id matching id in array arr.
        /// </summary>
        /// <param name="arr">Search array</param>
        /// <param name="id">Target Id</param>
        /// <param name="index">Index of matching id, left unchanged if not found</param>
        /// <returns>Matching RKwd instance (or null)</returns>
        public static RKwd Find(RKwd[] arr, int id, ref int index) {
            int seq = 0;
            RKwd rkwd = null;
            // Finds the first match only, so duplicate Ids further on are never returned. A null
            // element in arr would throw here.
            foreach (RKwd rk in arr) {
                if (id == rk.Id) {
                    index = seq;
                    rkwd = rk;
                    break;
                }
                seq++;
            }
            return rkwd;
        }
        /// <summary>
        /// Search for RKwd with Name matching name in array arr.
        /// </summary>
        /// <param name="arr">Search array</param>
        /// <param name="name">Target Name</param>
        /// <returns>Matching RKwd instance (or null)</returns>
        public static RKwd Find(RKwd[] arr, string name) {
            int index = 0;
            return Find(arr, name, ref index);
        }
        /// <summary>
        /// Search for RKwd with Name matching name in array arr.
        /// </summary>
        /// <param name="arr">Search array</param>
        /// <param name="name">Target Name</param>
        /// <param name="index">Index of matching Name, left unchanged if not found</param>
        /// <returns>Matching RKwd instance (or null)</returns>
        public static RKwd Find(RKwd[] arr, string name, ref int index) {
            int seq = 0;
            RKwd rkwd = null;
            foreach (RKwd rk in arr) {
                // Uses ordinal, case-sensitive equality; a null name matches an element whose Name
                // is null.
                if (name == rk.Name) {
                    index = seq;
                    rkwd = rk;
                    break;
                }
                seq++;
            }
            return rkwd;
        }
        /// <summary>
        /// Search for RKwd with Name matching name in array arr.
        /// Match ignores differences in case - case insensitive.
        /// </summary>
        /// <param name="arr">Search array</param>
        /// <param name="name">Target Name</param>
        /// <returns>Matching RKwd instance (or null)</returns>
        public static RKwd FindNC(RKwd[] arr, string name) {
            int index = 0;
            return FindNC(arr, name, ref index);
        }
        /// <summary>
        /// Search for RKwd with Name matching name in array arr.
        /// Match ignores differences in case - case insensitive.
        /// </summary>
        /// <param name="arr">Search array</param>
        /// <param name="name">Target Name</param>
        /// <param name="index">Index of matching Name, left unchanged if not found</param>
        /// <returns>Matching RKwd instance (or null)</returns>
        public static RKwd FindNC(RKwd[] arr, string name, ref int index) {
            int seq = 0;
            RKwd rkwd = null;
            foreach (RKwd rk in arr) {
                // String.Compare with ignoreCase uses the current culture, so the match can vary
                // with the machine's locale.
                if (String.Compare(name, rk.Name, true) == 0) {
                    index = seq;
                    rkwd = rk;
                    break;
                }
                seq++;
            }
            return rkwd;
        }
    }
}
