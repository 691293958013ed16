/*
 * Resolves noun names to RVar objects registered by name, wrapping each hit in an RFmlaTokNounVar.
 * With Upcase set, names are uppercased on both registration and lookup, which makes lookup
 * case-insensitive. Upcase has to be set before NounAdd, because keys keep the case they were
 * stored with.
 */
using System;
using System.Collections.Generic;

namespace renlaVio.Domain
{
    public class RFmlaFactoryRVar : RFmlaFactory
    {
        public RFmlaFactoryRVar(string startChar, string contChar) : base(startChar, contChar)
        {
        }

        private readonly Dictionary<string, RVar> VarDict = new Dictionary<string, RVar>();

        public bool Upcase { get; set; }

        /// <summary>
        /// Registering a name that already exists replaces its RVar instead of failing.
        /// </summary>
        public void NounAdd(string name, RVar rvar)
        {
            string nameNew = Upcase ? name.ToUpper() : name;

            if (VarDict.ContainsKey(nameNew))
            {
                VarDict.Remove(nameNew);
            }
            VarDict.Add(nameNew, rvar);
        }


        public override RFmlaTokNoun NounGet(string name, ref RFmla.Error error, ref string strErr)
        {
            string nameNew = Upcase ? name.ToUpper() : name;
            RFmlaTokNoun rflaNoun = null;
            RVar rvar;

            if (VarDict.TryGetValue(nameNew, out rvar))
            {
                rflaNoun = new RFmlaTokNounVar(nameNew, rvar);
            }
            else
            {
                error = RFmla.Error.BadNoun;
                strErr = "Noun \"" + nameNew + "\" not found";
            }

            return rflaNoun;
        }
    }
}
