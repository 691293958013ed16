/*
 * Wraps one stored bridge record. Most persisted fields sit in a BridgeState struct held in
 * _bridgeData, and the public properties read and write through it, raising change notifications
 * for the user-editable ones. BeginEdit copies the struct into _backupData and CancelEdit copies
 * it back, so only struct fields take part in rollback. StreamIn rebuilds the record from an
 * RStrmIn reader and accepts keywords from both the current and the old schema. It hands nested
 * estimate and takeoff project records to BridgeEstimate and BridgrenlaVioProject. StreamOut
 * writes them back in current schema order.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using renlaVio.Bridge.DataProvider;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.Validation;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Domain;
using CommonServiceLocator;
using FluentValidation.Results;
using renlaVio.Bridge.Core.Integration;

namespace renlaVio.Bridge.Core.Model
{
    /// <summary>
    /// Editable link between one estimate and its takeoff projects; most state lives in a
    /// BridgeState struct so an edit can be rolled back by copying it.
    /// </summary>
    public class Bridge : ModelBase, IDataErrorInfo, IEditableObject, IRStreamable , IIdentifierRStreamable
    {
        /// <summary>
        /// Live values of the struct-backed properties; CancelEdit replaces all of them in one
        /// assignment.
        /// </summary>
        BridgeState _bridgeData;
        /// <summary>
        /// Kept outside the struct, as are BridgeId, the catalog id, the catalog and
        /// ItemFieldSchemaCollection, so CancelEdit never rolls these back.
        /// </summary>
        private bool _isValidationEnabled;
        private string _bridgeId;
        /// <summary>
        /// Snapshot taken by BeginEdit. EndEdit resets it to a default struct, so a CancelEdit
        /// without a fresh BeginEdit restores all-default values: a null Estimate and collection, a
        /// zero id and null strings.
        /// </summary>
        private BridgeState _backupData;
        private string _assignmentHistoryCatalogId;
        private AssignmentHistoryCatalog _assignmentHistoryCatalog;
        
        public Bridge()
        {
            // Must be set before StreamIn, which passes it on to each streamed BridgeEstimate.
            DisableExternalInterfaceLoad = false;
            // The state is reset before the collection is assigned; in the reverse order the new
            // struct would overwrite the collection with null.
            _bridgeData = new BridgeState();
            TakeoffProjectCollection = new Collection<BridgrenlaVioProject>();
        }
        public BridgeEstimate Estimate
        {
            get { return _bridgeData.Estimate; }
            set { _bridgeData.Estimate = value; }
        }

        public Collection<BridgrenlaVioProject> TakeoffProjectCollection
        {
            get { return _bridgeData.TakeoffProjectCollection; }

            set { _bridgeData.TakeoffProjectCollection = value; }
        }

        public int LastAssignmentId
        {
            get { return _bridgeData.LastAssignmentId; }
            set { _bridgeData.LastAssignmentId = value; }
        }

        public string Id
        {
            get { return _bridgeData.Id; }
            set { _bridgeData.Id = value; }
        }

        public string BridgeId
        {
            get { return _bridgeId; }
            set { _bridgeId = value; }
        }

        public string AssignmentHistoryCatalogId
        {
            get => _assignmentHistoryCatalogId;
            set
            {
                _assignmentHistoryCatalogId = value;
                OnPropertyChanged(nameof(AssignmentHistoryCatalogId));
            }
        }

        public AssignmentHistoryCatalog AssignmentHistoryCatalog
        {
            get => _assignmentHistoryCatalog;
            set
            {
                _assignmentHistoryCatalog = value;
                OnPropertyChanged(nameof(AssignmentHistoryCatalog));
            }
        }

        public string Name
        {
            get { return _bridgeData.Name; }
            set
            {
                // Only Name skips the notification when the value is unchanged; the other
                // notifying setters raise it on every assignment, including those made during
                // StreamIn.
                if (_bridgeData.Name == value)
                    return;

                _bridgeData.Name = value;
                OnPropertyChanged("Name");
            }
        }

        public string BackupFolderPath
        {
            get { return _bridgeData.BackupFolderPath; }
            set
            {
                _bridgeData.BackupFolderPath = value;
                OnPropertyChanged("BackupFolderPath");
            }
        }

        public bool AutoBackupEnabled
        {
            get { return _bridgeData.AutoBackupEnabled; }
            set
            {
                _bridgeData.AutoBackupEnabled = value;
                OnPropertyChanged("AutoBackupEnabled");
            }
        }

        public ColumnInfoCollection ItemFieldSchemaCollection { get; set; }

        public System.DateTime? LastBackupProcessedOn
        {
            get { return _bridgeData.LastBackupProcessedOn; }
            set
            {
                _bridgeData.LastBackupProcessedOn = value;
                OnPropertyChanged("LastBackupProcessedOn");
            }
        }

        public string Notes
        {
            get { return _bridgeData.Notes; }
            set
            {
                _bridgeData.Notes = value;
                OnPropertyChanged("Notes");
            }
        }

        public string CreatedBy
        {
            get { return _bridgeData.CreatedBy; }
            set
            {
                _bridgeData.CreatedBy = value;
                OnPropertyChanged("CreatedBy");
            }
        }

        public System.DateTime CreatedOn
        {
            get { return _bridgeData.CreatedOn; }
            set
            {
                _bridgeData.CreatedOn = value;
                OnPropertyChanged("CreatedOn");
            }
        }

        public bool IsValidationEnabled
        {
            get { return _isValidationEnabled; }
            set
            {
                // Toggling validation re-raises change for Name, Notes and BackupFolderPath so
                // bound listeners re-read those properties, though none of their values changed.
                _isValidationEnabled = value;
                OnPropertyChanged("Name");
                OnPropertyChanged("Notes");
                OnPropertyChanged("BackupFolderPath");
            }
        }
        
        /// <summary>
        /// BridgeState is a struct, so this assignment copies its fields; the Estimate and
        /// collection references inside it are shared, so their own changes are not undone by
        /// CancelEdit.
        /// </summary>
        public void BeginEdit()
        {
            _backupData = _bridgeData;
        }

        public void CancelEdit()
        {
            // Restores every struct field at once, including the Estimate and
            // TakeoffProjectCollection references, to what they were at BeginEdit.
            _bridgeData = _backupData;
        }

        public void EndEdit()
        {
            _backupData = new BridgeState();
        }
        
        public override ValidationResult SelfValidate()
        {
            ValidationResult result = null;
            // With validation disabled the method returns null rather than an empty
            // ValidationResult, so callers see null, not a result with no errors.
            if (IsValidationEnabled)
            {
                result = Core.ValidationHelper.Validate<BridgeValidator, Bridge>(this);
            }

            return result;
        }

        public bool DisableExternalInterfaceLoad { get; set; }

        public void StreamIn(RStrmIn reader)
        {

            // Each MoveNext positions the reader on the next property. Its keyword is looked up
            // first in the current array and, on -1, in the old one, so records written under
            // either schema load.
            while (reader.MoveNext())
            {
                var proprtyId = reader.GetPropertyId(ModelSchema.BridgeKeywordArray);
                if (proprtyId == -1)
                {
                    proprtyId = reader.GetPropertyId(ModelSchema.BridgeKeywordArrayOld);
                }

                // Ids that match no case fall through with no action.
                switch (proprtyId)
                {
                    case (int)BridgeProperty.Id:
                        Id = reader.ReadString();
                        break;
                    case (int)BridgeProperty.BridgeId:
                        BridgeId = reader.ReadString();
                        break;
                    case (int)BridgeProperty.LastAssignmentId:
                        LastAssignmentId = reader.ReadInteger();
                        break;
                    case (int)BridgeProperty.Estimate:
                        // A fresh estimate is created for each estimate record. It gets this
                        // bridge's DisableExternalInterfaceLoad before its own StreamIn, because
                        // that flag decides whether it resolves an estimating engine.
                        Estimate = new BridgeEstimate();
                        Estimate.DisableExternalInterfaceLoad = DisableExternalInterfaceLoad;
                        Estimate.StreamIn(reader);
                        break;
                    case (int)BridgeProperty.TakeoffProjectCollection:
                        // Every TakeoffProjectCollection record adds one project, so a stream with
                        // three such objects yields three items. The collection is recreated only
                        // if it is null at that point.
                        if (TakeoffProjectCollection == null)
                        {
                            TakeoffProjectCollection = new Collection<BridgrenlaVioProject>();
                        }

                        var item = new BridgrenlaVioProject();
                        item.StreamIn(reader);
                        TakeoffProjectCollection.Add(item);
                        break;
                    case (int)BridgeProperty.Name:
                        Name = reader.ReadString();
                        break;
                    case (int)BridgeProperty.BackupFolderPath:
                        BackupFolderPath = reader.ReadString();
                        break;
                    case (int)BridgeProperty.AutoBackupEnabled:
                        AutoBackupEnabled = reader.ReadBoolean();
                        break;
                    case (int)BridgeProperty.LastBackupProcessedOn:
                        LastBackupProcessedOn = reader.ReadDateTime();
                        break;
                    case (int)BridgeProperty.Notes:
                        Notes = reader.ReadString();
                        break;
                    case (int)BridgeProperty.CreatedBy:
                        CreatedBy = reader.ReadString();
                        break;
                    case (int)BridgeProperty.CreatedOn:
                        // A missing date leaves CreatedOn at its current value, which on a fresh
                        // bridge is the default DateTime.
                        var createdOn = reader.ReadDateTime();
                        if (createdOn.HasValue)
                        {
                            CreatedOn = createdOn.Value;
                        }

                        break;
                    case (int)BridgeProperty.AssignmentHistoryCatalogId:
                        AssignmentHistoryCatalogId = reader.ReadString();
                        break;
                }
            }

            // A record with no catalog id, or an empty one, gets this fixed default identifier
            // after all properties are read.
            if (string.IsNullOrEmpty(AssignmentHistoryCatalogId))
            {
                AssignmentHistoryCatalogId = "f08a8e4f-eb82-48a5-a8e8-ffa6def3007a";
            }
        }

        public void StreamInRecordId(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                // Looks only in the current keyword array and reads only BridgeId; every other id
                // matches no case.
                int propertyId = reader.GetPropertyId(ModelSchema.BridgeKeywordArray);
                switch (propertyId)
                {
                    case (int)BridgeProperty.BridgeId:
                        BridgeId = reader.ReadString();
                        break;
                }
            }
        }

        public void StreamOut(RStrmOut writer)
        {
            // Output order follows ModelSchema.BridgeKeywordArray, not the order of the properties
            // here; a schema keyword with no case writes nothing.
            foreach (var kwd in ModelSchema.BridgeKeywordArray.RKwdCollection)
            {
                string propertyName = kwd.Name;
                switch (kwd.Id)
                {
                    case (int)BridgeProperty.Id:
                        writer.WriteString(propertyName, Id);
                        break;
                    case (int)BridgeProperty.BridgeId:
                        writer.WriteString(propertyName, BridgeId);
                        break;
                    case (int)BridgeProperty.LastAssignmentId:
                        writer.WriteInteger(propertyName, LastAssignmentId);
                        break;
                    case (int)BridgeProperty.Estimate:
                        // A bridge without an estimate writes no estimate record.
                        if (Estimate != null)
                        {
                            // Nested object names come from the enum name, while scalar values use
                            // the schema keyword name.
                            writer.ObjectBegin(BridgeProperty.Estimate.ToString());
                            Estimate.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;
                    case (int)BridgeProperty.TakeoffProjectCollection:
                        // A null collection writes nothing. Otherwise each project becomes its own
                        // nested object under the same name, matching StreamIn, which adds one
                        // project per such object.
                        if (TakeoffProjectCollection != null)
                        {
                            foreach (var tkoinfo in TakeoffProjectCollection)
                            {
                                writer.ObjectBegin(BridgeProperty.TakeoffProjectCollection.ToString());
                                tkoinfo.StreamOut(writer);
                                writer.ObjectEnd();
                            }
                        }
                        break;
                    case (int)BridgeProperty.Name:
                        writer.WriteString(propertyName, Name);
                        break;
                    case (int)BridgeProperty.BackupFolderPath:
                        writer.WriteString(propertyName, BackupFolderPath);
                        break;
                    case (int)BridgeProperty.AutoBackupEnabled:
                        writer.WriteBoolean(propertyName, AutoBackupEnabled);
                        break;
                    case (int)BridgeProperty.LastBackupProcessedOn:
                        writer.WriteDateTime(propertyName, LastBackupProcessedOn);
                        break;
                    case (int)BridgeProperty.Notes:
                        writer.WriteString(propertyName, Notes);
                        break;
                    case (int)BridgeProperty.CreatedBy:
                        writer.WriteString(propertyName, CreatedBy);
                        break;
                    case (int)BridgeProperty.CreatedOn:
                        writer.WriteDateTime(propertyName, CreatedOn);
                        break;
                    case (int)BridgeProperty.AssignmentHistoryCatalogId:
                        writer.WriteString(propertyName, AssignmentHistoryCatalogId);
                        break;
                }
            }
        }

        public void StreamOutRecordId(RStrmOut writer)
        {
            // Writes only BridgeId, keyed by the enum name rather than a schema keyword name; this
            // is the counterpart of StreamInRecordId.
            writer.WriteString(BridgeProperty.BridgeId.ToString(), BridgeId);
        }
    }

    /// <summary>
    /// A value type, so one assignment snapshots every field at once; that assignment is the whole
    /// rollback mechanism of Bridge.
    /// </summary>
    internal struct BridgeState
    {
        public BridgeEstimate Estimate { get; set; }

        public Collection<BridgrenlaVioProject> TakeoffProjectCollection { get; set; }

        public int LastAssignmentId { get; set; }

        public string Id { get; set; }

        public string BridgeId { get; set; }

        public string Name { get; set; }

        public string BackupFolderPath { get; set; }

        public bool AutoBackupEnabled { get; set; }

        public System.DateTime? LastBackupProcessedOn { get; set; }

        public string Notes { get; set; }

        public string CreatedBy { get; set; }

        public System.DateTime CreatedOn { get; set; }

        public bool IsValidationEnabled { get; set; }
    }
}
