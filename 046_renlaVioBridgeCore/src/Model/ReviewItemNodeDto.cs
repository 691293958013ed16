/*
 * A review tree node linking a takeoff object to an estimating resource. ReviewItemType marks it
 * either as a stored assignment or as an automatic proposal from history. Most fields raise change
 * notifications through ModelBase. Key, TkoKey, ResourceKey and AssignmentKey are computed on each
 * read by joining trimmed ids with no separators, after a two-letter prefix that tells automatic
 * nodes from stored ones. They read TakeoffObject and the id strings, so those must be set before
 * a key is read. Clone gives a shallow copy, and three comparer classes decide equality between
 * nodes.
 */
using System;
using System.Collections.Generic;
using renlaVio.Bridge.Common;

namespace renlaVio.Bridge.Core.Model
{
    public class ReviewItemNodeDto : ModelBase, ICloneable
    {
        private bool _isChecked;
        private ReviewItemType _reviewItemType;
        private string _displayString;
        private int _parentId;
        private int _id;
        private string _estResourceDesc;
        private BridgeAssignmentTakeoffObject _takeoffObject;
        private string _takeoffSystemId;
        private string _estSystemId;
        private string _takeoffObjectType;
        private string _estResourceId;
        private ResourceType _estResourceType;
        private int _level;
        private bool _isMappedMeasurementRemoved;
        private string _errorInfo;
        private bool _hasSecondaryTko;

        /// <summary>
        /// Id starts at -1 until a caller assigns one, and the secondary takeoff list starts empty
        /// rather than null.
        /// </summary>
        public ReviewItemNodeDto(bool isDummy)
        {
            IsDummy = isDummy;
            Id = -1;
            SecondaryTakeoffObjectCollection = new List<BridgeAssignmentTakeoffObject>();
        }
        
        public bool StandaloneAssignment { get; set; }
        
        public string VariableGroupKey { get; set; }

        public bool ReloadVariable { get; set; }
        
        public bool IsUserIdNode { get; set; }

        /// <summary>A node of a stored (manual) assignment rather than a proposal from history.</summary>
        public bool IsManual => ReviewItemType == ReviewItemType.UnModifiedAssignment || ReviewItemType == ReviewItemType.ModifiedAssignment;
        
        public string UserId { get; set; }

        public bool IsProcessed { get; set; }
        
        public bool IsInErrorState { get; set; }
        
        public string Key
        {
            get
            {
                // Automatic nodes use the prefix FA when AssignmentHistoryType is FullyAutomatic
                // and SA otherwise. The prefix is followed by TakeoffSystemId, project id, takeoff
                // id, EstSystemId, the EstResourceType name and EstResourceId. For example, ids T,
                // P, K, E and R on a fully automatic node whose type prints as X give 'FATPKEXR'.
                if (ReviewItemType == ReviewItemType.FullAutomaticAssignment || ReviewItemType == ReviewItemType.SemiAutomaticAssignment)
                {
                    return string.Format("{0}{1}{2}{3}{4}{5}{6}", AssignmentHistoryType == Common.AssignmentHistoryType.FullyAutomatic ? "FA" : "SA", TakeoffSystemId.Trim(), TakeoffObject.TkoProjectId.Trim(), TakeoffObject.TkoId.Trim(), EstSystemId.Trim(), EstResourceType, EstResourceId.Trim());
                }

                // Stored nodes use CH for ModifiedAssignment and UC otherwise. Then come
                // AssignmentId, the one-based pass number, the takeoff's system, project and
                // object ids, EstSystemId, EstResourceId and, last, the resource type. PassIndex 0
                // prints as 1; a null PassIndex makes PassIndex + 1 null, which string.Format
                // prints as nothing. TkoSystemId is used here as stored, without Trim.
                return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}", (ReviewItemType == ReviewItemType.ModifiedAssignment) ? "CH" : "UC", AssignmentId, (PassIndex + 1), TakeoffObject.TkoSystemId, TakeoffObject.TkoProjectId.Trim(), TakeoffObject.TkoId.Trim(), EstSystemId.Trim(), EstResourceId.Trim(), EstResourceType);
            }
        }

        public string TkoKey
        {
            get
            {
                // Same prefixes as Key, followed only by its takeoff side, so every resource
                // linked to one takeoff object shares this value (within one pass for stored
                // nodes).
                if (ReviewItemType == ReviewItemType.FullAutomaticAssignment || ReviewItemType == ReviewItemType.SemiAutomaticAssignment)
                {
                    return string.Format("{0}{1}{2}{3}", AssignmentHistoryType == Common.AssignmentHistoryType.FullyAutomatic ? "FA" : "SA", TakeoffSystemId.Trim(), TakeoffObject.TkoProjectId.Trim(), TakeoffObject.TkoId.Trim());
                }

                return string.Format("{0}{1}{2}{3}{4}{5}", (ReviewItemType == ReviewItemType.ModifiedAssignment) ? "CH" : "UC", AssignmentId, (PassIndex + 1), TakeoffObject.TkoSystemId, TakeoffObject.TkoProjectId.Trim(), TakeoffObject.TkoId.Trim());
            }
        }

        public string ResourceKey
        {
            get
            {
                // For automatic nodes this keeps only the estimating side: prefix, EstSystemId,
                // EstResourceType and EstResourceId.
                if (ReviewItemType == ReviewItemType.FullAutomaticAssignment || ReviewItemType == ReviewItemType.SemiAutomaticAssignment)
                {
                    return string.Format("{0}{1}{2}{3}", AssignmentHistoryType == Common.AssignmentHistoryType.FullyAutomatic ? "FA" : "SA", EstSystemId.Trim(), EstResourceType, EstResourceId.Trim());
                }

                return string.Format("{0}{1}{2}{3}{4}{5}", (ReviewItemType == ReviewItemType.ModifiedAssignment) ? "CH" : "UC", AssignmentId, (PassIndex + 1), TakeoffObject.TkoSystemId, TakeoffObject.TkoProjectId.Trim(), TakeoffObject.TkoId.Trim());
            }
        }

        public string AssignmentKey
        {
            get
            {
                // Automatic nodes have no assignment key and get an empty string. Stored nodes get
                // Key's fields without the pass number, so all passes of one assignment linking
                // the same takeoff object and resource share it.
                if (ReviewItemType == ReviewItemType.FullAutomaticAssignment || ReviewItemType == ReviewItemType.SemiAutomaticAssignment)
                {
                    return string.Empty;
                }

                return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}", (ReviewItemType == ReviewItemType.ModifiedAssignment) ? "CH" : "UC", AssignmentId, TakeoffObject.TkoSystemId, TakeoffObject.TkoProjectId.Trim(), TakeoffObject.TkoId.Trim(), EstSystemId.Trim(), EstResourceId.Trim(), EstResourceType);
            }
        }

        /// <summary>
        /// Unlike most fields here, setting Id raises no change notification.
        /// </summary>
        public int Id
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
            }
        }

        public int ParentId
        {
            get
            {
                return _parentId;
            }

            set
            {
                _parentId = value;
                OnPropertyChanged("ParentId");
            }
        }

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }

            set
            {
                _isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }
        
        public int Level
        {
            get
            {
                return _level;
            }

            set
            {
                _level = value;
                OnPropertyChanged("Level");
            }
        }

        public bool IsDummy { get; set; }
        
        public bool IsSelected { get; set; }

        public bool IsItem { get; set; }

        public bool WasExpanded { get; set; }
        
        public bool IsExpanded { get; set; }
        
        public AssignmentHistorySummary AssignmentHistorySummary { get; set; }

        public Common.AssignmentHistoryType AssignmentHistoryType { get; set; }

        public string DisplayString
        {
            get
            {
                return _displayString;
            }

            set
            {
                _displayString = value;
                OnPropertyChanged("DisplayString");
            }
        }

        public string TakeoffSystemId
        {
            get
            {
                return _takeoffSystemId;
            }

            set
            {
                _takeoffSystemId = value;
                OnPropertyChanged("TakeoffSystemId");
            }
        }

        public string EstSystemId
        {
            get
            {
                return _estSystemId;
            }

            set
            {
                _estSystemId = value;
                OnPropertyChanged("EstSystemId");
            }
        }

        public string TakeoffObjectType
        {
            get
            {
                return _takeoffObjectType;
            }

            set
            {
                _takeoffObjectType = value;
                OnPropertyChanged("TakeoffObjectType");
            }
        }

        /// <summary>
        /// Both resource comparers match this ignoring case and hash only this field, so nodes with
        /// equal ids fall into the same hash bucket.
        /// </summary>
        public string EstResourceId
        {
            get
            {
                return _estResourceId;
            }

            set
            {
                _estResourceId = value;
                OnPropertyChanged("EstResourceId");
            }
        }

        /// <summary>
        /// Both resource comparers match this case-sensitively; ResourceNodeComparer trims it
        /// first.
        /// </summary>
        public string EstResourceDesc
        {
            get
            {
                return _estResourceDesc;
            }

            set
            {
                _estResourceDesc = value;
                OnPropertyChanged("EstResourceDesc");
            }
        }

        public ResourceType EstResourceType
        {
            get
            {
                return _estResourceType;
            }

            set
            {
                _estResourceType = value;
                OnPropertyChanged("EstResourceType");
            }
        }

        /// <summary>
        /// The keys (except AssignmentKey on automatic nodes) and TakeoffObjectNodeComparer.Equals
        /// read its ids, so it must be set before those are used.
        /// </summary>
        public BridgeAssignmentTakeoffObject TakeoffObject
        {
            get
            {
                return _takeoffObject;
            }

            set
            {
                _takeoffObject = value;
                OnPropertyChanged("TakeoffObject");
            }
        }

        /// <summary>
        /// Changing this switches the branch every key takes, so keys read before and after the
        /// change differ.
        /// </summary>
        public ReviewItemType ReviewItemType
        {
            get
            {
                return _reviewItemType;
            }

            set
            {
                _reviewItemType = value;
                OnPropertyChanged("ReviewItemType");
            }
        }

        /// <summary>
        /// Compared by ResourceNodeComparer and ResourceAndUserNodeComparer, so two nodes that
        /// differ only in this flag are different resource nodes.
        /// </summary>
        public bool IsMappedMeasurementRemoved
        {
            get
            {
                return _isMappedMeasurementRemoved;
            }

            set
            {
                _isMappedMeasurementRemoved = value;
                OnPropertyChanged("IsMappedMeasurementRemoved");
            }
        }

        public string ErrorInfo
        {
            get
            {
                return _errorInfo;
            }

            set
            {
                _errorInfo = value;
                OnPropertyChanged("ErrorInfo");
            }
        }

        public string AssignmentId { get; set; }
        
        /// <summary>
        /// Zero-based and nullable; the keys print it one-based.
        /// </summary>
        public int? PassIndex { get; set; }
        
        public int PassSequenceId { get; set; }
        
        public bool IsVisible { get; set; }
        
        /// <summary>
        /// Kept as its own field and not derived from SecondaryTakeoffObjectCollection or its
        /// count.
        /// </summary>
        public bool HasSecondaryTko 
        {
            get { return _hasSecondaryTko; }
            set 
            {
                _hasSecondaryTko = value;
                OnPropertyChanged("HasSecondaryTko");
            }
        }

        /// <summary>
        /// Settable, so the empty list from the constructor can be replaced or set to null later.
        /// </summary>
        public List<BridgeAssignmentTakeoffObject> SecondaryTakeoffObjectCollection { get; set; }

        /// <summary>
        /// Shallow copy. The clone shares TakeoffObject, AssignmentHistorySummary and the
        /// SecondaryTakeoffObjectCollection list. It also keeps the original's PropertyChanged
        /// subscribers, so the clone's changes notify them too.
        /// </summary>
        /// <summary>Same takeoff object node, as TakeoffObjectNodeComparer decides.</summary>
        public bool TkoEquals(ReviewItemNodeDto other) => new TakeoffObjectNodeComparer().Equals(this, other);

        /// <summary>Same resource node, as ResourceNodeComparer decides.</summary>
        public bool ResourceEquals(ReviewItemNodeDto other) => new ResourceNodeComparer().Equals(this, other);

        /// <summary>Same resource node of the same user, as ResourceAndUserNodeComparer decides.</summary>
        public bool ResourceAndUserEquals(ReviewItemNodeDto other) => new ResourceAndUserNodeComparer().Equals(this, other);

        /// <summary>
        /// Returns object, so callers cast back to ReviewItemNodeDto. Value fields such as
        /// IsChecked and Level are copied, so later changes to them on one copy do not show on the
        /// other.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
