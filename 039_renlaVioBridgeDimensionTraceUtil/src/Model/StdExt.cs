/*
 * Reads one record from a keyword-tagged stream into a plain data object. StreamIn loops over the
 * reader's entries and maps each keyword to an id through the static keyword map built from the
 * private enum. Scalar values go into the properties, and each Var entry is read by a new
 * StdExtVariable and appended to the list. Writing back is not supported.
 */
using System.Collections.Generic;
using renlaVio.Domain;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class StdExt : IRStreamable
    {
        private string _sequenceId;
        public StdExt()
        {
            // Created here so StreamIn can Add without a null check; repeated Var entries
            // accumulate in stream order.
            StdExtVariableCollection = new List<StdExtVariable>();
        }

        public string Base { get; set; }

        public string Desc { get; set; }

        public string ID { get; set; }

        public int HelpExt { get; set; }

        public string HelpLink { get; set; }

        public List<StdExtVariable> StdExtVariableCollection { get; set; }

        public string SequenceId { get { return _sequenceId; } set { _sequenceId = value; } }

        #region Implementation of IRStreamable

        public void StreamIn(RStrmIn reader)
        {
            // A repeated scalar keyword overwrites the earlier value, so the last one wins.
            while (reader.MoveNext())
            {
                // The switch has no default case, so an id that matches no case is simply not
                // stored.
                var index = reader.GetPropertyId(StdExtKeywordArray);
                switch (index)
                {
                    case (int)StdExtProperty.Base:
                        Base = reader.ReadString();
                        break;
                    case (int)StdExtProperty.Var:
                        var domainModel = new StdExtVariable();
                        // The child object is handed the same reader instance, so the child's
                        // reading happens in between iterations of this loop.
                        domainModel.StreamIn(reader);
                        StdExtVariableCollection.Add(domainModel);
                        break;
                    case (int)StdExtProperty.Desc:
                        Desc = reader.ReadString();
                        break;
                    case (int)StdExtProperty.ID:
                        ID = reader.ReadString();
                        break;
                    case (int)StdExtProperty.HelpExt:
                        HelpExt = reader.ReadInteger();
                        break;
                    case (int)StdExtProperty.HelpLink:
                        HelpLink = reader.ReadString();
                        break;

                }

            }
        }

        public void StreamOut(RStrmOut writer)
        {
            // Always throws, so this type can only be streamed in.
            throw new System.NotSupportedException();
        }

        #endregion


        /// <summary>
        /// Each member supplies both the keyword id and, through ToString, the keyword text: Var
        /// gives id 2 and text "Var". Renaming or reordering members changes what StreamIn matches.
        /// </summary>
        enum StdExtProperty
        {
            Base,
            Desc,
            Var,
            ID,
            HelpExt,
            HelpLink
        }

        private static RKwdMap StdExtKeywordArray = new RKwdMap(new RKwd[]
                                                          {
                        new RKwd ((int)StdExtProperty.Base, StdExtProperty.Base.ToString()),
                        new RKwd ((int)StdExtProperty.Desc, StdExtProperty.Desc.ToString()),
                        new RKwd ((int)StdExtProperty.Var, StdExtProperty.Var.ToString()),
                        new RKwd ((int)StdExtProperty.ID, StdExtProperty.ID.ToString()),
                        new RKwd ((int)StdExtProperty.HelpExt, StdExtProperty.HelpExt.ToString()),
                        new RKwd ((int)StdExtProperty.HelpLink, StdExtProperty.HelpLink.ToString())
                                                          });
    }
}
