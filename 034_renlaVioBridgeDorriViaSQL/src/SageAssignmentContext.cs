using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using renlaVio.Domain;

namespace  renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// Stores the information about an assignment's record id, assembly id and passes
    /// </summary>
    internal class SageAssignmentContext :IRStreamable
    {
        #region ENUMS
        /// <summary>
        /// Keywords
        /// </summary>
        public enum SageAssignmentContextProperty
        {
            /// <summary>
            /// Record Id
            /// </summary>
            RId,
            /// <summary>
            /// Assembly Id of single row level assignment
            /// </summary>
            AId,
            /// <summary>
            /// List of Ids of the passes assigned to element
            /// </summary>
            PsId,
            /// <summary>
            /// List of assigned items
            /// </summary>
            ItmPs,
            /// <summary>
            /// Single row level assignment info
            /// </summary>
            AsgtPs,
            /// <summary>
            /// List of select at takeoff items
            /// </summary>
            StI,
            /// <summary>
            /// List of deleted passes
            /// </summary>
            DPsId,
            /// <summary>
            /// Count of provided passes, which distinguishes original passes from copies
            /// </summary>
            OPC,
            /// <summary>
            /// List of items that has been overriden on takeoff
            /// </summary>
            OIQ
        }
        #endregion

        #region PRIVATE MEMBERS
        /// <summary>
        /// The singleton instance of the keyword array
        /// </summary>
        private static readonly renlaVio.Domain.RKwd[] KeywordArray = new renlaVio.Domain.RKwd[]
        {
             new renlaVio.Domain.RKwd((int)SageAssignmentContextProperty.RId,SageAssignmentContextProperty.RId.ToString()),
             new renlaVio.Domain.RKwd((int)SageAssignmentContextProperty.AId,SageAssignmentContextProperty.AId.ToString()),
             new renlaVio.Domain.RKwd((int)SageAssignmentContextProperty.PsId,SageAssignmentContextProperty.PsId.ToString()),
             new renlaVio.Domain.RKwd((int)SageAssignmentContextProperty.ItmPs,SageAssignmentContextProperty.ItmPs.ToString()),
             new renlaVio.Domain.RKwd((int)SageAssignmentContextProperty.AsgtPs,SageAssignmentContextProperty.AsgtPs.ToString()),
             new renlaVio.Domain.RKwd((int)SageAssignmentContextProperty.StI,SageAssignmentContextProperty.StI.ToString()),
             new renlaVio.Domain.RKwd((int)SageAssignmentContextProperty.DPsId,SageAssignmentContextProperty.DPsId.ToString()),
             new renlaVio.Domain.RKwd((int)SageAssignmentContextProperty.OPC,SageAssignmentContextProperty.OPC.ToString()),
             new renlaVio.Domain.RKwd((int)SageAssignmentContextProperty.OIQ,SageAssignmentContextProperty.OIQ.ToString())
        };

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SageAssignmentContext()
        {
            // Collections start empty so StreamIn can add to them and StreamOut can write them
            // without null checks.
            PassIdCollection = new List<string>();
            DeletedPassIdCollection = new List<int>();
            ItemPassInfoCollection = new Collection<ItemPassInfo>();
            AssignmentPassCollection = new Collection<AssignmentPass>();
            OverridenItemCollection = new List<ItemInfo>();
            SelectAtTakeoffItemCollection = new List<SelectAtTakeoffItem>();
        }
        #endregion
      

        #region PUBLIC PROPERTIES
        /// <summary>
        /// Get or set the RecordId
        /// </summary>
        public string RecordId
        {
            get;
            set;
        }
        /// <summary>
        /// Get or set AssemblyId
        /// </summary>
        public string AssemblyId
        {
            get;
            set;
        }
        /// <summary>
        /// Get or set the original pass count
        /// </summary>
        public int OriginalPassCount
        {
            get;
            set;
        }
        /// <summary>
        /// Get or set Pass info
        /// </summary>
        public Collection<ItemPassInfo> ItemPassInfoCollection
        {
            get;
            set;
        }

        /// <summary>
        /// Get or set assignment pass information
        /// </summary>
        public Collection<AssignmentPass> AssignmentPassCollection
        {
            get;
            set;
        }

        /// <summary>
        /// Get or Set the list of Pass Ids
        /// </summary>
        public List<string> PassIdCollection
        {
            get;
            set;
        }
        /// <summary>
        /// Get or set deleted passes info
        /// </summary>
        public List<int> DeletedPassIdCollection
        {
            get;
            set;
        }

        /// <summary>
        /// Overriden items collection to be applied on elements on input
        /// </summary>
        public List<ItemInfo> OverridenItemCollection
        {
            get;
            set;
        }

        /// <summary>
        ///  Get or set the SelectAtTakeoff Items
        /// </summary>
        public List<SelectAtTakeoffItem> SelectAtTakeoffItemCollection
        {
            get;
            internal set;
        }
        #endregion

        #region PUBLIC METHODS
        /// <summary>
        /// Read the stream and build the assignment context properties
        /// </summary>
        /// <param name="reader">Estimate object stream to be parsed</param>
        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
               // Each property is matched by keyword name; properties not in the array fall
               // through the switch and are skipped.
                switch (reader.GetPropertyId(KeywordArray))
                {
                    case (int)SageAssignmentContextProperty.RId:
                        this.RecordId = reader.ReadString();
                        break;                  
                    // Repeated PsId entries each add one pass id, so list order is the stream
                    // order.
                    case (int)SageAssignmentContextProperty.PsId:
                        PassIdCollection.Add(reader.ReadString());
                        break;
                    case (int)SageAssignmentContextProperty.DPsId:
                        DeletedPassIdCollection.Add(reader.ReadInteger());
                        break;
                    case (int)SageAssignmentContextProperty.AId:
                        AssemblyId = reader.ReadString();
                        break;
                    // OriginalPassCount counts the passes provided, which separates original
                    // passes from copies.
                    case (int)SageAssignmentContextProperty.OPC:
                        OriginalPassCount = reader.ReadInteger();
                        break;
                    // Nested objects read their own properties from the reader before the loop
                    // continues.
                    case (int)SageAssignmentContextProperty.ItmPs:
                        ItemPassInfo itemInfo = new ItemPassInfo();
                        itemInfo.StreamIn(reader);
                        ItemPassInfoCollection.Add(itemInfo);
                        break;
                    case (int)SageAssignmentContextProperty.AsgtPs:
                        AssignmentPass asgtPass = new AssignmentPass();
                        asgtPass.StreamIn(reader);
                        AssignmentPassCollection.Add(asgtPass);
                        break;
                    case (int)SageAssignmentContextProperty.StI:
                         renlaVio.Bridge.DorriVia.SQL.SelectAtTakeoffItem sInfo = new SelectAtTakeoffItem();
                         sInfo.StreamIn(reader);
                        SelectAtTakeoffItemCollection.Add(sInfo);
                        break;
                    case (int)SageAssignmentContextProperty.OIQ:
                        ItemInfo itmInfo = new ItemInfo();
                        itmInfo.StreamIn(reader);
                        OverridenItemCollection.Add(itmInfo);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the assignment context properties
        /// </summary>
        /// <param name="writer">Estimate object stream to be written on</param>
        public void StreamOut(RStrmOut writer)
        {         
            // Writing follows the keyword array order; list properties are written as one repeated
            // keyword per entry, and empty lists write nothing.
            foreach (RKwd kwd in KeywordArray)
            {
                string name = kwd.Name;
                int id = kwd.Id;
                switch (id)
                {
                    case (int)SageAssignmentContextProperty.RId:
                        // RecordId and AssemblyId are always written, even when null.
                        writer.WriteString(name, RecordId);
                        break;
                    case (int)SageAssignmentContextProperty.OPC:
                        writer.WriteInteger(name, OriginalPassCount);
                        break;
                    case (int)SageAssignmentContextProperty.PsId:
                        foreach (string passId in PassIdCollection)
                        {
                            writer.WriteString(name, passId);
                        }
                        break;
                    case (int)SageAssignmentContextProperty.DPsId:
                        foreach (int passId in DeletedPassIdCollection)
                        {
                            writer.WriteInteger(name, passId);
                        }
                        break;
                    case (int)SageAssignmentContextProperty.AId:
                        writer.WriteString(name, AssemblyId);
                        break;
                    case (int)SageAssignmentContextProperty.ItmPs:
                        foreach (var itemInfo in ItemPassInfoCollection)
                        {
                            // Each nested entry is wrapped in ObjectBegin and ObjectEnd so
                            // StreamIn can hand it to the matching type's StreamIn.
                            writer.ObjectBegin(name);
                            itemInfo.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                    case (int)SageAssignmentContextProperty.AsgtPs:
                        foreach (var asgtPass in AssignmentPassCollection)
                        {
                            writer.ObjectBegin(name);
                            asgtPass.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                    case (int)SageAssignmentContextProperty.OIQ:
                        foreach (var itemInfo in OverridenItemCollection)
                        {
                            writer.ObjectBegin(name);
                            itemInfo.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                    case (int)SageAssignmentContextProperty.StI:
                        foreach (renlaVio.Bridge.DorriVia.SQL.SelectAtTakeoffItem sInfo in SelectAtTakeoffItemCollection)
                        {
                            writer.ObjectBegin(name);
                            sInfo.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                }
            }
        }
        #endregion
    }
}
