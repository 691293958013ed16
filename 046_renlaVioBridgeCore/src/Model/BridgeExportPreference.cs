/*
 * Holds the choices for one export: project name, file names and paths, whether the estimate and
 * the takeoff project are included, which systems they come from, their backup configurations and
 * notes. StreamIn and StreamOut move these values through a keyword stream, matching each entry to
 * a property id from ModelSchema.BridgeExportPreferenceKeywordArray. Each backup configuration is
 * a nested object parsed by an engine chosen by the matching system id. Reading one therefore
 * depends on its include flag and system id having been read earlier in the same stream. The path
 * properties and TempFolderPath are never written or read by the stream code.
 */
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DataProvider;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.TakeoffInterface;
using renlaVio.Domain;

namespace renlaVio.Bridge.Core.Model
{
    public class BridgeExportPreference : ModelBase, IRStreamable
    {
        public EstimateBackupConfig EstimateBackupConfig { get; set; }

        public TakeoffBackupConfig TakeoffBackupConfig { get; set; }

        public string TakeoffSystemId { get; set; }

        public string EstimateSystemId { get; set; }

        public string ProjectName { get; set; }

        public string EstimateFilePath { get; set; }

        public string EstimateFileName { get; set; }

        public string AssignmentHistoryCatalogFilePath { get; set; }

        public string AssignmentHistoryCatalogFileName { get; set; }

        public string BridgeFileName { get; set; }

        public string BridgeFilePath { get; set; }

        public string TkoFilePath { get; set; }

        public string TkoFileName { get; set; }

        public bool IncludeEstimate { get; set; }

        public bool IncludeTkoProject { get; set; }

        public string Notes { get; set; }

        public string TempFolderPath { get; set; }

        /// <summary>
        /// Reads entries until MoveNext returns false and dispatches on property id; ids with no
        /// case get no read call. Round trips work only because StreamOut writes in
        /// keyword-collection order, so that order must keep IncludeEstimate, IncludeTkoProject and
        /// both system ids ahead of the two backup configurations.
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            // Notifications stay off for the whole read and are turned back on only after the
            // loop; there is no try/finally, so an exception from the reader leaves them off.
            NotifyOnPropertyChange = false;
            while (reader.MoveNext())
            {
                switch (reader.GetPropertyId(ModelSchema.BridgeExportPreferenceKeywordArray))
                {
                    case (int)BridgeExportPreferenceProperty.IncludeEstimate:
                        IncludeEstimate = reader.ReadBoolean();
                        break;

                    case (int)BridgeExportPreferenceProperty.IncludeTkoProject:
                        IncludeTkoProject = reader.ReadBoolean();
                        break;

                    case (int)BridgeExportPreferenceProperty.TkoFileName:
                        TkoFileName = reader.ReadString();
                        break;

                    case (int)BridgeExportPreferenceProperty.ProjectName:
                        ProjectName = reader.ReadString();
                        break;

                    case (int)BridgeExportPreferenceProperty.BridgeFileName:
                        BridgeFileName = reader.ReadString();
                        break;

                    case (int)BridgeExportPreferenceProperty.EstimateFileName:
                        EstimateFileName = reader.ReadString();
                        break;

                    case (int)BridgeExportPreferenceProperty.AssignmentHistoryCatalogFileName:
                        AssignmentHistoryCatalogFileName = reader.ReadString();
                        break;

                    case (int)BridgeExportPreferenceProperty.EstimateSystemId:
                        EstimateSystemId = reader.ReadString();
                        break;

                    case (int)BridgeExportPreferenceProperty.TakeoffSystemId:
                        TakeoffSystemId = reader.ReadString();
                        break;

                    case (int)BridgeExportPreferenceProperty.EstimateBackupConfig:
                        // IncludeEstimate holds whatever was read before this entry, or the
                        // instance's current value if the flag has not appeared yet. When it is
                        // false, the nested object is consumed unread and EstimateBackupConfig
                        // keeps its prior value.
                        if (IncludeEstimate)
                        {
                            // The engine is looked up by EstimateSystemId as it stands at this
                            // point. For example, a stream that gives IncludeEstimate true and
                            // EstimateSystemId "S1" before this entry has the "S1" engine parse
                            // the nested object.
                            IEstimateContext estimatingEngine =
                                ServiceLocatorHelper.Instance.EstimatingEngineFactory.GetEstimatingEngine(
                                    EstimateSystemId);
                            EstimateBackupConfig = estimatingEngine.ReadBackupStream(reader);
                        }
                        else
                        {
                            // Skipping consumes the whole nested object, so the next MoveNext
                            // lands on the following property.
                            reader.SkipObject();
                        }

                        break;

                    case (int)BridgeExportPreferenceProperty.TakeoffBackupConfig:
                        // Same rule as the estimate case: IncludeTkoProject chooses between
                        // parsing and skipping, and TakeoffSystemId chooses the takeoff engine.
                        if (IncludeTkoProject)
                        {
                            ITakeoffProjectContext takeoffProjectContext =
                                ServiceLocatorHelper.Instance.TakeoffEngineFactory.GetTakeoffEngine(
                                    TakeoffSystemId);
                            TakeoffBackupConfig = takeoffProjectContext.ReadBackupStream(reader);
                        }
                        else
                        {
                            reader.SkipObject();
                        }

                        break;

                    case (int)BridgeExportPreferenceProperty.Notes:
                        Notes = reader.ReadString();
                        break;
                }
            }

            NotifyOnPropertyChange = true;
        }

        public void StreamOut(RStrmOut writer)
        {
            // Every keyword in the collection is visited once in its stored order, so the output
            // follows the schema's order, not the switch's.
            foreach (RKwd property in ModelSchema.BridgeExportPreferenceKeywordArray.RKwdCollection)
            {
                string propertyName = property.Name;
                switch (property.Id)
                {
                    case (int)BridgeExportPreferenceProperty.IncludeEstimate:
                        writer.WriteBoolean(propertyName, IncludeEstimate);
                        break;

                    case (int)BridgeExportPreferenceProperty.IncludeTkoProject:
                        writer.WriteBoolean(propertyName, IncludeTkoProject);
                        break;

                    case (int)BridgeExportPreferenceProperty.ProjectName:
                        writer.WriteString(propertyName, ProjectName);
                        break;

                    case (int)BridgeExportPreferenceProperty.TkoFileName:
                        writer.WriteString(propertyName, TkoFileName);
                        break;

                    case (int)BridgeExportPreferenceProperty.BridgeFileName:
                        writer.WriteString(propertyName, BridgeFileName);
                        break;

                    case (int)BridgeExportPreferenceProperty.EstimateFileName:
                        writer.WriteString(propertyName, EstimateFileName);
                        break;

                    case (int)BridgeExportPreferenceProperty.AssignmentHistoryCatalogFileName:
                        writer.WriteString(propertyName, AssignmentHistoryCatalogFileName);
                        break;

                    case (int)BridgeExportPreferenceProperty.EstimateSystemId:
                        writer.WriteString(propertyName, EstimateSystemId);
                        break;

                    case (int)BridgeExportPreferenceProperty.TakeoffSystemId:
                        writer.WriteString(propertyName, TakeoffSystemId);
                        break;

                    case (int)BridgeExportPreferenceProperty.EstimateBackupConfig:
                        // With IncludeEstimate false, the property is left out of the output
                        // entirely, which StreamIn tolerates. With it true, EstimateBackupConfig
                        // must be set, since its StreamOut is called on it.
                        if (IncludeEstimate)
                        {
                            // The nested object is labelled with the enum member's name rather
                            // than property.Name, unlike the scalar cases.
                            writer.ObjectBegin(BridgeExportPreferenceProperty.EstimateBackupConfig.ToString());
                            EstimateBackupConfig.StreamOut(writer);
                            writer.ObjectEnd();
                        }

                        break;

                    case (int)BridgeExportPreferenceProperty.TakeoffBackupConfig:
                        // Mirrors the estimate case: the property is omitted when
                        // IncludeTkoProject is false, and TakeoffBackupConfig must be set when it
                        // is true.
                        if (IncludeTkoProject)
                        {
                            writer.ObjectBegin(BridgeExportPreferenceProperty.TakeoffBackupConfig.ToString());
                            TakeoffBackupConfig.StreamOut(writer);
                            writer.ObjectEnd();
                        }

                        break;

                    case (int)BridgeExportPreferenceProperty.Notes:
                        writer.WriteString(propertyName, Notes);
                        break;
                }
            }
        }
    }
}
