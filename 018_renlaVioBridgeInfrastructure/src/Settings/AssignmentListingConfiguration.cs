/*
 * Data-contract types for persisted settings: BarItemInfo describes a bar entry, and
 * AssignmentListingConfiguration describes a named listing setup with inclusion switches and a
 * display hierarchy. Each configuration setter stores its value and raises PropertyChanged so
 * bound views refresh. The data contract serializer writes only members marked DataMember, and
 * IExtensibleDataObject keeps members from newer data that this type does not know so they are
 * written back out.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using renlaVio.Bridge.Common;

namespace renlaVio.Bridge.Infrastructure.Settings
{
    /// <summary>
    ///     Summary description for BarItemInfo.
    /// </summary>
    [DataContract]
    public class BarItemInfo
    {
        /// <summary>
        /// Text and ImageUrl have no DataMember, so they are not saved under the data contract and
        /// come back null after a round trip.
        /// </summary>
        public String Text
        {
            get; set;
        }

        public String ImageUrl
        {
            get; set;
        }

        [DataMember]
        public String Id
        {
            get; set;
        }

        [DataMember]
        public Int32 Order
        {
            get; set;
        }
    }

    [DataContract]
    public class AssignmentListingConfiguration : INotifyPropertyChanged, IExtensibleDataObject
    {
        private ExtensionDataObject _serializationData;
        private string _name;
        private bool _includeItems;
        private bool _includeAssemblies;
        private ResourcrenlaVioDisplayHierarchy _displayHierarchy;
        private bool _includeFullAutomaticAssignments;
        private bool _includeSemiAutomaticAssignments;
        private bool _includeModifiedAutomaticAssignments;
        private bool _includeUnModifiedAutomaticAssignments;
        private bool _isChecked;
        private ResourcrenlaVioDisplayHierarchyConfig _displayHierarchyConfig;

        /// <summary>
        /// The data contract serializer does not run constructors, so this default applies only to
        /// instances created in code; a deserialized object whose data lacks DisplayHierarchy keeps
        /// the enum's zero value.
        /// </summary>
        public AssignmentListingConfiguration()
        {
            _displayHierarchy = ResourcrenlaVioDisplayHierarchy.ItemAsomblyLocation;
        }

        [DataMember]
        public string Name
        {
            get { return this._name; }
            // Every setter raises PropertyChanged, even when the new value equals the old one.
            set { this._name = value; this.OnPropertyChanged("Name"); }
        }

        [DataMember]
        public bool IncludeItems
        {
            get { return this._includeItems; }
            set { this._includeItems = value; this.OnPropertyChanged("IncludeItems"); }
        }

        [DataMember]
        public bool IncludeAssemblies
        {
            get { return this._includeAssemblies; }
            set { this._includeAssemblies = value; this.OnPropertyChanged("IncludeAssemblies"); }
        }

        [DataMember]
        public ResourcrenlaVioDisplayHierarchy DisplayHierarchy
        {
            get { return this._displayHierarchy; }
            set { this._displayHierarchy = value; this.OnPropertyChanged("DisplayHierarchy"); }
        }

        /// <summary>
        /// Not a DataMember, so the hierarchy config is never persisted and is null after
        /// deserialization.
        /// </summary>
        public ResourcrenlaVioDisplayHierarchyConfig DisplayHierarchyConfig
        {
            get { return this._displayHierarchyConfig; }
            set { this._displayHierarchyConfig = value; this.OnPropertyChanged("DisplayHierarchyConfig"); }
        }

        [DataMember]
        public bool IncludeFullAutomaticAssignments
        {
            get { return this._includeFullAutomaticAssignments; }
            set
            {
                this._includeFullAutomaticAssignments = value;
                this.OnPropertyChanged("IncludeFullAutomaticAssignments");
            }
        }

        [DataMember]
        public bool IncludeSemiAutomaticAssignments
        {
            get { return this._includeSemiAutomaticAssignments; }
            set { this._includeSemiAutomaticAssignments = value; this.OnPropertyChanged("IncludeSemiAutomaticAssignments"); }
        }

        [DataMember]
        public bool IncludeModifiedAutomaticAssignments
        {
            get { return this._includeModifiedAutomaticAssignments; }
            set { this._includeModifiedAutomaticAssignments = value; this.OnPropertyChanged("IncludeModifiedAutomaticAssignments"); }
        }

        [DataMember]
        public bool IncludeUnModifiedAutomaticAssignments
        {
            get { return this._includeUnModifiedAutomaticAssignments; }
            set { this._includeUnModifiedAutomaticAssignments = value; this.OnPropertyChanged("IncludeUnModifiedAutomaticAssignments"); }
        }

        [DataMember]
        public bool IsChecked
        {
            get { return this._isChecked; }
            set { this._isChecked = value; this.OnPropertyChanged("IsChecked"); }
        }

        /// <summary>
        /// The field target places NonSerialized on the event's backing delegate field, keeping
        /// subscribers out of serializers that honor that attribute.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Set to false by default - also for backwards compatibility
        /// </summary>
        [DataMember]
        public bool DisplayUserIdInReviewItemHierarchyUserId { get; set; }

        /// <summary>
        /// The serializer stores unknown members here on read and emits them again on write, so
        /// saving with this type does not drop data written by a newer one.
        /// </summary>
        ExtensionDataObject IExtensibleDataObject.ExtensionData
        {
            get { return this._serializationData; }
            set { this._serializationData = value; }
        }
    }
}
