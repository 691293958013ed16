/*
 * Stores where automatic exports are written and how their file names are formed, as a data
 * contract that keeps unknown members through IExtensibleDataObject. New instances point both
 * folders at the common documents folder, use "AutoExport" as the fixed part of the file name and
 * split files by day.
 */
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using System;

namespace renlaVio.Bridge.Infrastructure.Settings
{
    [DataContract()]
    public class BackupPreference : IExtensibleDataObject
    {
        public BackupPreference()
        {
            BackupFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            BackupFolderPathDuringMerge = BackupFolderPath;
            FixedPartOfFileName = "AutoExport";
            SeperateFilesByDay = true;
        }

        #region IExtensibleDataObject Members

        private ExtensionDataObject _serializationData;
        ExtensionDataObject IExtensibleDataObject.ExtensionData { get { return _serializationData; } set { _serializationData = value; } }

        #endregion

        #region --Public Properties--
        [DataMember()]
        public string BackupFolderPath { get; set; }
        [DataMember()]
        public string FixedPartOfFileName { get; set; }
        [DataMember()]
        public bool SeperateFilesByDay { get; set; }

        private string _backupFolderPathDuringMerge;
        [DataMember()]
        public string BackupFolderPathDuringMerge
        {
            // Falls back to the common documents folder when the stored value is null or empty and
            // keeps that path in the field, so loaded data without this member still yields a
            // folder. BackupFolderPath has no such fallback.
            get
            {
                if (string.IsNullOrEmpty(_backupFolderPathDuringMerge))
                    _backupFolderPathDuringMerge = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);

                return _backupFolderPathDuringMerge;
            }
            set
            {
                _backupFolderPathDuringMerge = value;
            }
        }
        
        
        #endregion 
    }
}
