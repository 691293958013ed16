/*
 * Tree node tied to a takeoff object, holding tree position, check, expand and visibility state,
 * error and processing flags, and the object itself. Parent id, check state, level, display text,
 * system id, object type and takeoff object call OnPropertyChanged when set; the other properties
 * are plain. TkoKey combines the history type and the trimmed ids into one key. Clone gives a
 * shallow copy.
 */
using System;
using renlaVio.Bridge.Common;

namespace renlaVio.Bridge.Core.Model
{
    public class SecondaryTkoNodeDto : ModelBase, ICloneable
    {
        private bool _isChecked;
        private ReviewItemType _reviewItemType;
        private string _displayString;
        private int _parentId;
        private int _id;
        private BridgeAssignmentTakeoffObject _takeoffObject;
        private string _takeoffSystemId;
        private string _takeoffObjectType;
        private int _level;

        /// <summary>
        /// The dummy flag can be changed later through its setter. CanAddSecondaryMeasurements
        /// starts true for every node, dummy or not.
        /// </summary>
        public SecondaryTkoNodeDto(bool isDummy)
        {
            IsDummy = isDummy;
            CanAddSecondaryMeasurements = true;
        }
        public bool CanAddSecondaryMeasurements { get; set; }

        public bool IsUserIdNode { get; set; }

        public string UserId { get; set; }

        public bool IsProcessed { get; set; }

        public bool IsInErrorState { get; set; }

        /// <summary>
        /// Requires TakeoffSystemId, TakeoffObject and its project and object ids to be non-null,
        /// because Trim throws on null. Example: FullyAutomatic with " S1 ", "P2" and "T3" gives
        /// "FAS1P2T3"; any other history type gives the prefix "SA".
        /// </summary>
        public string TkoKey => string.Concat(new object[]
        {
            AssignmentHistoryType == Common.AssignmentHistoryType.FullyAutomatic ? "FA" : "SA",
            TakeoffSystemId.Trim(),
            TakeoffObject.TkoProjectId.Trim(),
            TakeoffObject.TkoId.Trim()
        });

        /// <summary>
        /// Separate from TakeoffObject.TkoId, which is what TkoKey reads, so setting this leaves
        /// the key unchanged.
        /// </summary>
        public string TkoId { get; set; }

        public int ParentId
        {
            get => _parentId;
            set
            {
                _parentId = value;
                OnPropertyChanged(nameof(ParentId));
            }
        }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
            }
        }

        public int Level
        {
            get => _level;
            set
            {
                _level = value;
                OnPropertyChanged(nameof(Level));
            }
        }

        public bool IsDummy { get; set; }

        public bool IsSelected { get; set; }

        public bool IsItem { get; set; }

        public bool WasExpanded { get; set; }

        public bool IsExpanded { get; set; }

        /// <summary>
        /// Because every value other than FullyAutomatic yields the same prefix, two nodes that
        /// differ only in a non-automatic history type produce the same TkoKey.
        /// </summary>
        public Common.AssignmentHistoryType AssignmentHistoryType { get; set; }

        public string DisplayString
        {
            get => _displayString;
            set
            {
                _displayString = value;
                OnPropertyChanged(nameof(DisplayString));
            }
        }

        public string TakeoffSystemId
        {
            get => _takeoffSystemId;
            set
            {
                _takeoffSystemId = value;
                OnPropertyChanged(nameof(TakeoffSystemId));
            }
        }

        public string TakeoffObjectType
        {
            get => _takeoffObjectType;
            set
            {
                _takeoffObjectType = value;
                OnPropertyChanged(nameof(TakeoffObjectType));
            }
        }

        public BridgeAssignmentTakeoffObject TakeoffObject
        {
            get => _takeoffObject;
            set
            {
                _takeoffObject = value;
                OnPropertyChanged(nameof(TakeoffObject));
            }
        }

        public bool IsVisible { get; set; }

        /// <summary>
        /// MemberwiseClone is shallow: the copy shares the same TakeoffObject instance, so edits to
        /// that object show through both nodes. Setting the copy's own properties does not affect
        /// the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
