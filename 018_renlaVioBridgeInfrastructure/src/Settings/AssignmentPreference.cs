/*
 * Holds the user's assignment settings as a data contract, together with a list of column widths
 * for the item detail view. Defaults come from two places. The constructor sets them for new
 * instances. The OnDeserializing hook sets them for loaded instances, because the data contract
 * serializer does not run the constructor, and values present in the stored data then overwrite
 * those defaults. Column widths go through GetItemColumnWidthPref and SaveItemColumnWidth, which
 * both create the list when it is null.
 */
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using System.Linq;
using System.Collections.Generic;
using renlaVio.Bridge.Common;

namespace renlaVio.Bridge.Infrastructure.Settings
{
    [DataContract()]
    public class AssignmentPreference
    {
        private bool _addTkoAsNewAssignmentsForResourcrenlaVioView;
        private bool _addResourceAsNewAssignmentsForTakeoffResourceView;
        private bool? _generateAllAssignmentsInFullAuto;
        private bool? _generateSingleAssignmentOnlyInFullAuto;
        private bool _limitPassCountForItemTakeoff;

        public AssignmentPreference()
        {
            AddTkoAsNewAssignmentsForResourcrenlaVioView = true;
            AddResourceAsNewAssignmentsForTakeoffResourceView = true;
            ResourceTypeInManualMode = ResourceType.Labor; //default value when user doesnot touch the setting
            ItemDetailColumnPrefCollection = new List<ItemDetailColumnPreference>();
            // In a new instance GenerateSingleAssignmentOnlyInFullAuto still reads false and
            // GenerateAllAssignmentsInFullAuto reads true, because their getters return fixed
            // values regardless of these assignments.
            GenerateSingleAssignmentOnlyInFullAuto = true;
            GenerateAllAssignmentsInFullAuto = false;
            //ItemDetailColumnPrefCollection will be initialized at the time of deserialization
        }

        #region --Public Properties--

        [DataMember()]
        public bool AddTkoAsNewAssignmentsForResourcrenlaVioView
        {
            // The getter returns true whatever was assigned, so callers and serialized output see
            // true. The assigned value only reaches the backing field.
            get { return true; }
            set { _addTkoAsNewAssignmentsForResourcrenlaVioView = value; }
        }
        [DataMember()]
        public bool AddResourceAsNewAssignmentsForTakeoffResourceView
        {
            get { return true; }
            set { _addResourceAsNewAssignmentsForTakeoffResourceView = value; }
        }
        [DataMember()]
        public bool? GenerateAllAssignmentsInFullAuto
        {
            get { return true; }
            set { _generateAllAssignmentsInFullAuto = value; }
        }
        [DataMember()]
        public bool? GenerateSingleAssignmentOnlyInFullAuto
        {
            get { return false; }
            set { _generateSingleAssignmentOnlyInFullAuto = value; }
        }
        [DataMember()]
        public ResourceType ResourceTypeInManualMode { get; set; }
        [DataMember()]
        public List<ItemDetailColumnPreference> ItemDetailColumnPrefCollection { get; set; }
        [DataMember()]
        public bool HideCustomMode { get; set; }
        /// <summary>
        /// A new instance leaves this false, but a deserialized one whose data lacks this member
        /// gets true from OnDeserializingMethod.
        /// </summary>
        [DataMember()]
        public bool DefaultOnetimeItemToFulAutoMode { get; set; }


        [DataMember()]
        public bool ApplyUserIdFilter { get; set; }

        [DataMember()]
        public bool AutoAssignSecondaryMeasurements { get; set; }

        [DataMember()]
        public bool LinkSecondaryMeasurementUsingDesc { get; set; }

        [DataMember()]
        public bool LinkSecondaryMeasurementUsingWbsCode { get; set; }

        [DataMember()]
        public string WbsCodeForSecondaryMeasurementLink { get; set; }

        [DataMember()]
        public bool CreateMultiplePassObjectsForItemTakeoff { get; set; }
        [DataMember()]
        public bool CreateMultiplePassObjectsForAssemblyTakeoff { get; set; }
        [DataMember()]
        public bool MergeMeasurementsByProjectInItemTakeoff { get; set; }
        [DataMember()]
        public bool LimitPassCountForItemTakeoff 
        { 
            get { return false; } //Deprecated from version 2.12
            set { _limitPassCountForItemTakeoff = value; } 
        }

        [DataMember()]
        public bool LimitPassCountForAssemblyTakeoff { get; set; }
        [DataMember()]
        public bool MergeMeasurementsByProjectInAssemblyTakeoff { get; set; }
        [DataMember()]
        public int MaxPassForItemTakeoff_V2 { get; set; }
        [DataMember()]
        public int MaxPassForAssemblyTakeoff_V2 { get; set; }

        
        #endregion --Public Properties--


        #region --Public Methods--
        /// <summary>
        /// Returns the width stored on the first entry whose ColumnName equals columnName, or null
        /// when none matches. For example, after SaveItemColumnWidth("Qty", 80) and then
        /// SaveItemColumnWidth("Qty", 120), it returns 120 for "Qty" and null for any other name.
        /// </summary>
        public double? GetItemColumnWidthPref(string columnName)
        {
            // The list is null when it was assigned null or loaded as null, so it is created here
            // before searching.
            if (ItemDetailColumnPrefCollection == null)
                ItemDetailColumnPrefCollection = new List<ItemDetailColumnPreference>();

            if (ItemDetailColumnPrefCollection.Any(item => item.ColumnName == columnName))
                return ItemDetailColumnPrefCollection.First(item => item.ColumnName == columnName).ColumnWidth;

            return null;
        }

        /// <summary>
        /// Changes the width of the first matching entry in place, or appends a new entry when none
        /// matches, so saving the same name twice does not add a second entry.
        /// </summary>
        public void SaveItemColumnWidth(string columnName, double width)
        {
            if (ItemDetailColumnPrefCollection == null)
                ItemDetailColumnPrefCollection = new List<ItemDetailColumnPreference>();

            if (ItemDetailColumnPrefCollection.Any(item => item.ColumnName == columnName))
                ItemDetailColumnPrefCollection.First(item => item.ColumnName == columnName).ColumnWidth = width;
            else
            {
                var pref = new ItemDetailColumnPreference() { ColumnName = columnName, ColumnWidth = width };
                ItemDetailColumnPrefCollection.Add(pref);
            }

        }
        #endregion

        /// <summary>
        /// Runs before members are read from the stream, in place of the constructor. Each member
        /// set here keeps this default when it is absent from the stored data and is overwritten
        /// when it is present.
        /// </summary>
        [OnDeserializing]
        internal void OnDeserializingMethod(StreamingContext context)// - this method is called during object deserialization.
        {
            //Initialize the value of below properties inside this method
            ItemDetailColumnPrefCollection = new List<ItemDetailColumnPreference>();
            ResourceTypeInManualMode = ResourceType.Labor; //default value when user doesnot touch the setting
            GenerateSingleAssignmentOnlyInFullAuto = true;
            GenerateAllAssignmentsInFullAuto = false;
            HideCustomMode = false;
            DefaultOnetimeItemToFulAutoMode = true;
            ApplyUserIdFilter = false;
            AutoAssignSecondaryMeasurements = false;
            LinkSecondaryMeasurementUsingDesc = true;
            LinkSecondaryMeasurementUsingWbsCode = false;
        }
    }
}
