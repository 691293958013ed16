/*
 * Record tying a bridge to its estimate project, takeoff project and system, catalog, creator and
 * deletion flag. Only IsSelected and NewBridgeName raise change notifications, through
 * RaisePropertyChanged with a property lambda. Every other property, BridgeName included, changes
 * silently.
 */
using System;

namespace renlaVio.Bridge.Core.Model
{
    public class LinkedBridgeProjectInfo : ModelBase
    {
        private bool _isSelected;
        private string _newBridgeName;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                this.RaisePropertyChanged(() => IsSelected);
            }
        }

        public BridgeSummary BridgeSummary { get; set; }

        public string EstProjectId { get; set; }

        public string BridgeId { get; set; }

        public string BridgeName { get; set; }

        /// <summary>
        /// Held apart from BridgeName, so editing it leaves BridgeName and BridgeSummary untouched.
        /// </summary>
        public string NewBridgeName
        {
            get => _newBridgeName;
            set
            {
                _newBridgeName = value;
                this.RaisePropertyChanged(() => NewBridgeName);
            }
        }

        public string TkoProjectId { get; set; }

        public string TkoSystemId { get; set; }

        public string AssignmentHistoryCatalogId { get; set; }

        public string CreatedBy { get; set; }

        public DateTime CreatedOn { get; set; }

        public bool IsDeleted { get; set; }
    }
}
