/*
 * Defines two data-contract types used in settings serialization. RecentBridge holds a bridge's
 * id, name, notes and pinned flag, and reports each property change for data binding. UIPreference
 * stores window geometry, layout sizes and column widths. It also keeps any serialized members it
 * does not recognise, so they survive a read-write cycle.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace renlaVio.Bridge.Infrastructure.Settings
{
    /// <summary>
    /// Only members marked [DataMember] take part in data-contract serialization, so the backing
    /// fields and the event are excluded.
    /// </summary>
    [DataContract]
    public class RecentBridge : INotifyPropertyChanged
    {
        private string _bridgeId;
        private bool _isPinned;
        private string _bridgeName;
        private string _notes;
        
        /// <summary>
        /// Assigns the backing fields directly, so creating an instance raises no PropertyChanged
        /// events.
        /// </summary>
        public RecentBridge(string bridgeId, string bridgeName, string notes, bool isPinned)
        {
            _bridgeId = bridgeId;
            _bridgeName = bridgeName;
            _notes = notes;
            _isPinned = isPinned;
        }
        [DataMember]
        public string BridgeId
        {
            get { return _bridgeId; }
            // Raises PropertyChanged on every assignment, even when the new value equals the old
            // one.
            set { _bridgeId = value; OnPropertyChanged("BridgeId"); }
        }
        [DataMember]
        public string BridgeName
        {
            get { return _bridgeName; }
            set { _bridgeName = value; OnPropertyChanged("BridgeName"); }
        }
        [DataMember]
        public bool IsPinned
        {
            get { return _isPinned; }
            set { _isPinned = value; OnPropertyChanged("IsPinned"); }
        }
        [DataMember]
        public string Notes
        {
            get { return _notes; }
            set { _notes = value; OnPropertyChanged("Notes"); }
        }
        /// <summary>
        /// The attribute targets the event's compiler-generated backing field, which keeps
        /// subscribers out of field-based serialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Copies the delegate to a local first, so a subscriber removed between the null check
            // and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
    [DataContract]
    public class UIPreference:IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject _serializationData;

        /// <summary>
        /// DataContractSerializer does not run constructors when deserializing, so these defaults
        /// apply only to new instances. A member missing from stored data ends up as false or 0
        /// rather than these values, for example IsMaximized becomes false.
        /// </summary>
        public UIPreference()
        {
            Left = 0;
            Top = 0;
            Width = 0;
            Height = 0;
            IsMaximized = true;
            IsTopmost = false;
            SyncSelectedTakeoffObjectInSource = true;
            NavBarWidth = 0;
            AssignmentHistoryLayoutHeight = 0;
            EstimatingLayoutWidth = 0;
            PrimaryLayoutWidth = 0;
            SecondaryLayoutWidth = 0;
            EstResNameColumnWidth = 0;
            EstResQuantityColumnWidth = 0;
            EstResTkoQuantityColumnWidth = 0;
            EstResUnitColumnWidth = 0;
            EstResTkoNameColumnWidth = 0;
            TkoNameColumnWidth = 0;
            TkoQuantityColumnWidth = 0;
            TkoUnitColumnWidth = 0;
        }

        [DataMember]
        public double Left { get; set; }

        [DataMember]
        public double Top { get; set; }

        [DataMember]
        public double Width { get; set; }

        [DataMember]
        public double Height { get; set; }

        [DataMember]
        public bool IsTopmost { get; set; }

        [DataMember]
        public bool SyncSelectedTakeoffObjectInSource { get; set; }
        [DataMember]
        public bool IsMaximized { get; set; }
        [DataMember]
        public double NavBarWidth { get; set; }
        [DataMember]
        public double AssignmentHistoryLayoutHeight { get; set; }
        [DataMember]
        public double EstimatingLayoutWidth { get; set; }
        [DataMember]
        public double PrimaryLayoutWidth { get; set; }
        [DataMember]
        public double SecondaryLayoutWidth { get; set; }
        [DataMember]
        public double EstResNameColumnWidth { get; set; }
        [DataMember]
        public double EstResQuantityColumnWidth { get; set; }
        [DataMember]
        public double EstResTkoQuantityColumnWidth { get; set; }
        [DataMember]
        public double EstResUnitColumnWidth { get; set; }
        [DataMember]
        public double EstResTkoNameColumnWidth { get; set; }
        /// <summary>
        /// CurrentScreenName is the only member the constructor leaves unset, so it starts as null.
        /// </summary>
        [DataMember]
        public string CurrentScreenName {get; set;}
        [DataMember]
        public double TkoNameColumnWidth { get; set; }
        [DataMember]
        public double TkoQuantityColumnWidth { get; set; }
        [DataMember]
        public double TkoUnitColumnWidth { get; set; }
        #region IExtensibleDataObject Members

        /// <summary>
        /// Implemented explicitly, so this is reachable only through IExtensibleDataObject. The
        /// serializer stores unrecognised members here and writes them back on save.
        /// </summary>
        System.Runtime.Serialization.ExtensionDataObject IExtensibleDataObject.ExtensionData
        {
            get
            {
                return _serializationData;
            }
            set
            {
                _serializationData = value;
            }
        }

        #endregion
    }
}
