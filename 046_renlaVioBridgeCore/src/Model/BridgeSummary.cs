/*
 * Builds a lightweight, read-only view of a stored bridge for listing. StreamIn reads the same
 * bridge records as Bridge but resolves no estimating engine and no takeoff project contexts. It
 * keeps only ids, names, backup settings and the estimate's system id. Display strings such as the
 * takeoff project names and systems are derived from TakeoffProjectCollection on each read.
 * StreamOut always throws, so a summary can be loaded but never written back.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using renlaVio.Bridge.DataProvider;
using renlaVio.Domain;

namespace renlaVio.Bridge.Core.Model
{
	public class BridgeSummary : IRStreamable
	{
		public BridgeSummary()
		{
			TakeoffProjectCollection = new Collection<BridgrenlaVioProject>();
			// Defaults to true so the estimate read in StreamIn does not reach the estimating
			// engine factory; a caller may clear it before StreamIn to change that.
			DisableExternalInterfaceLoad = true;
		}

		public bool DisableExternalInterfaceLoad { get; set; }
		public bool SkipBackupDuringMerge { get; set; }
		
		public string Id { get; set; }

		public string BridgeId { get; set; }

		public string Name { get; set; }

		public string Notes { get; set; }

		public bool AutoBackupEnabled { get; set; }

		public string BackupFolderPath { get; set; }

		public DateTime? LastBackupProcessedOn { get; set; }

		public string EstSystem
		{
			get
			{
                // Maps two known system ids, compared case-insensitively with invariant culture,
                // to display labels; any other id, including null, yields an empty string.
                if (string.Equals("SAGESQL", EstSystemId, StringComparison.InvariantCultureIgnoreCase))
                {
                    return "Sage";

                }

                if (string.Equals("PECom", EstSystemId, StringComparison.InvariantCultureIgnoreCase))
                {
                    return "Sage Pervasive";

                }

                return string.Empty;
			}
		}

        public string EstSystemId { get; set; }

		public string EstimateProjectId { get; set; }


		public string EstimateName { get; set; }

        public bool IsMultipleEstSourceExists { get; set; }

		public string AssignmentHistoryCatalogId { get; set; }

		public string AssignmentHistoryCatalogName { get; set; }

		public Collection<BridgrenlaVioProject> TakeoffProjectCollection { get; set; }

        /// <summary>
        /// These three are recomputed on each access, so changes to the collection show at once.
        /// </summary>
        public string TakeoffProjectName => GetTakeoffProjectName();

        public string TkoSystem => GetTakeoffSystemName();

        public string TkoSystemId => GetTakeoffSystemId();

        public string CreatedBy { get; set; }

		public DateTime CreatedOn { get; set; }

		private string GetTakeoffProjectName()
		{
            if (TakeoffProjectCollection != null && TakeoffProjectCollection.Any())
            {
                // Joins every project name in collection order, keeping duplicates: projects named
                // A and B give "A,B", and an empty or null collection gives "".
                return string.Join(",", TakeoffProjectCollection.Select(a => a.TkoProjectName));
            }

            return string.Empty;
		}

        private string GetTakeoffSystemName()
        {
            if (TakeoffProjectCollection != null && TakeoffProjectCollection.Any())
            {
                // Distinct drops repeats, so three projects on systems X, X and Y give "X,Y".
                return string.Join(",", TakeoffProjectCollection.Select(a => a.TkoSystemName).Distinct());
            }

            return string.Empty;
        }

        private string GetTakeoffSystemId()
        {
            if (TakeoffProjectCollection != null && TakeoffProjectCollection.Any())
            {
                return string.Join(",", TakeoffProjectCollection.Select(a => a.TkoSystemId).Distinct());
            }

            return string.Empty;
        }

        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                // Keywords from the current schema are tried first, then the old schema on -1.
                var propertyId = reader.GetPropertyId(ModelSchema.BridgeKeywordArray);
                if (propertyId == -1)
                {
                    propertyId = reader.GetPropertyId(ModelSchema.BridgeKeywordArrayOld);
                }

                switch (propertyId)
                {
                    case (int)BridgeProperty.Id:
                        Id = reader.ReadString();
                        break;
                    case (int)BridgeProperty.BridgeId:
                        BridgeId = reader.ReadString();
                        break;
                    case (int)BridgeProperty.Name:
                        Name = reader.ReadString();
                        break;
                    case (int)BridgeProperty.AutoBackupEnabled:
                        AutoBackupEnabled = reader.ReadBoolean();
                        break;
                    case (int)BridgeProperty.BackupFolderPath:
                        BackupFolderPath = reader.ReadString();
                        break;
                    case (int)BridgeProperty.LastBackupProcessedOn:
                        LastBackupProcessedOn = reader.ReadDateTime();
                        break;
                    case (int)BridgeProperty.Notes:
                        Notes = reader.ReadString();
                        break;
                    // The estimate is read into a throwaway object only to keep its system id. Its
                    // context record is skipped because external loading is disabled, unless the
                    // flag was cleared.
                    case (int)BridgeProperty.Estimate:
                        var estimate = new BridgeEstimate();
                        estimate.DisableExternalInterfaceLoad = DisableExternalInterfaceLoad;
                        estimate.StreamIn(reader);
                        EstSystemId = estimate.EstSystemId;
                        break;
                    
                    case (int)BridgeProperty.AssignmentHistoryCatalogId:
                        AssignmentHistoryCatalogId = reader.ReadString();
                        break;
                    case (int)BridgeProperty.TakeoffProjectCollection:
                        if (TakeoffProjectCollection == null)
                        {
                            TakeoffProjectCollection = new Collection<BridgrenlaVioProject>();
                        }

                        // Projects load without their context: the system name is still looked up,
                        // but the context record is skipped.
                        var item = new BridgrenlaVioProject(skipLoadingProjectContext:true);
                        item.StreamIn(reader);
                        TakeoffProjectCollection.Add(item);
                        break;
                    case (int)BridgeProperty.CreatedBy:
                        CreatedBy = reader.ReadString();
                        break;
                    case (int)BridgeProperty.CreatedOn:
                        var createdOn = reader.ReadDateTime();
                        if(createdOn.HasValue)
                        {
                            CreatedOn = createdOn.Value;
                        }
                        break;
                    // Any other property, including ones Bridge reads such as LastAssignmentId,
                    // goes to SkipObject.
                    default:
                        reader.SkipObject();
                        break;
                }
            }

            // The same fixed default catalog id that Bridge uses when none was read.
            if (string.IsNullOrEmpty(AssignmentHistoryCatalogId))
            {
                AssignmentHistoryCatalogId = "f08a8e4f-eb82-48a5-a8e8-ffa6def3007a";
            }

        }

        public void StreamOut(RStrmOut writer)
        {
	        throw new NotSupportedException("A bridge summary cannot be written.");
        }
    }
}
