/*
 * Gathers the options for a merge. These are the composite bridge's name, backup folder, notes and
 * catalog name, the backup and auto-backup switches, a backup project's name, path and notes, a
 * delete flag, and a list of BridgeBackupProjectInfo. Most properties store the value and call
 * OnPropertyChanged with their own name. SkipBackup, BackupProjectFileFullPath and the list are
 * plain auto-properties and raise nothing. The flags are independent values with no checks between
 * them.
 */
using System.Collections.Generic;

namespace renlaVio.Bridge.Core.Model
{
    public class MergeProjectData : ModelBase
    {
        private bool _backupProject;
        private string _compositeBridgeName;
        private string _compositeBridgeBackupFolderPath;
        private string _compositeBridgeNotes;
        private string _compositeBridgeAssignmentHistoryCatalogName;
        private bool _autoBackupEnabled;
        private string _backupProjectName;
        private bool _deleteBridge;
        private string _backupProjectNotes;
        private string _backupFolderPathDuringMerge;

        /// <summary>
        /// The list starts empty so callers can add entries at once; it is null only if a caller
        /// assigns null through the setter.
        /// </summary>
        public MergeProjectData()
        {
            BridgeBackupProjectInfoCollection = new List<BridgeBackupProjectInfo>();
        }

        /// <summary>
        /// Plain auto-property: setting it raises no notification, unlike BackupProject.
        /// </summary>
        public bool SkipBackup { get; set; }

        public bool BackupProject
        {
            get => _backupProject;
            set
            {
                _backupProject = value;
                OnPropertyChanged(nameof(BackupProject));
            }
        }

        public string CompositeBridgeName
        {
            get => _compositeBridgeName;
            set
            {
                _compositeBridgeName = value;
                OnPropertyChanged(nameof(CompositeBridgeName));
            }
        }

        public string CompositeBridgeBackupFolderPath
        {
            get => _compositeBridgeBackupFolderPath;
            set
            {
                _compositeBridgeBackupFolderPath = value;
                OnPropertyChanged(nameof(CompositeBridgeBackupFolderPath));
            }
        }

        public string CompositeBridgeNotes
        {
            get => _compositeBridgeNotes;
            set
            {
                _compositeBridgeNotes = value;
                OnPropertyChanged(nameof(CompositeBridgeNotes));
            }
        }

        public string CompositeBridgeAssignmentHistoryCatalogName
        {
            get => _compositeBridgeAssignmentHistoryCatalogName;
            set
            {
                _compositeBridgeAssignmentHistoryCatalogName = value;
                OnPropertyChanged(nameof(CompositeBridgeAssignmentHistoryCatalogName));
            }
        }

        public bool AutoBackupEnabled
        {
            get => _autoBackupEnabled;
            set
            {
                _autoBackupEnabled = value;
                OnPropertyChanged(nameof(AutoBackupEnabled));
            }
        }

        /// <summary>
        /// Separate from CompositeBridgeBackupFolderPath and BackupProjectFileFullPath; no code
        /// here derives one from another.
        /// </summary>
        public string BackupFolderPathDuringMerge
        {
            get => _backupFolderPathDuringMerge;
            set
            {
                _backupFolderPathDuringMerge = value;
                OnPropertyChanged(nameof(BackupFolderPathDuringMerge));
            }
        }

        /// <summary>
        /// Changes here raise no notification, while BackupProjectName does.
        /// </summary>
        public string BackupProjectFileFullPath { get; set; }

        public string BackupProjectName
        {
            get => _backupProjectName;
            set
            {
                _backupProjectName = value;
                OnPropertyChanged(nameof(BackupProjectName));
            }
        }

        public bool DeleteBridge
        {
            get => _deleteBridge;
            set
            {
                _deleteBridge = value;
                OnPropertyChanged(nameof(DeleteBridge));
            }
        }

        public string BackupProjectNotes
        {
            get => _backupProjectNotes;
            set
            {
                _backupProjectNotes = value;
                OnPropertyChanged(nameof(BackupProjectNotes));
            }
        }

        /// <summary>
        /// Neither swapping the whole list nor adding to it raises a notification.
        /// </summary>
        public List<BridgeBackupProjectInfo> BridgeBackupProjectInfoCollection { get; set; }
    }
}
