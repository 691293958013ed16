/*
 * Plain data holders for restoring an estimate and exporting a project. One holds the new estimate
 * id with the new bridge ids, and another holds an exported project's name, notes and backup info
 * for each bridge. Constructors create the lists empty. TakeoffProjectCollection on
 * BridgeBackupProjectInfo is never created here and stays null until it is set.
 */
using System.Collections.Generic;

namespace renlaVio.Bridge.Core.Model
{
    public class EstimateRestoreTempData
    {
        public EstimateRestoreTempData()
        {
            NewBridgeIdCollection = new List<string>();
        }

        public string NewEstimateId { get; set; }

        public List<string> NewBridgeIdCollection { get; set; }
    }

    public class ExportProjectData
    {
        public ExportProjectData()
        {
            BridgeBackupProjectInfoCollection = new List<BridgeBackupProjectInfo>();
        }

        public string ProjectName { get; set; }
        public string Notes { get; set; }

        public List<BridgeBackupProjectInfo> BridgeBackupProjectInfoCollection { get; set; }
    }

    public class BridgeBackupProjectInfo
    {
        public string Id { get; set; }
        public string BridgeId { get; set; }
        public string Name { get; set; }
        public string EstSystemId { get; set; }
        public string EstProjectId { get; set; }

        public System.Collections.ObjectModel.Collection<BridgrenlaVioProject> TakeoffProjectCollection { get; set; }
    }
}
