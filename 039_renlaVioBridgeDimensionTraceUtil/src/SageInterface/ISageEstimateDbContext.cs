/*
 * Defines access to a standard estimating database: listing, checking and loading databases by
 * name, closing the current one, and reading assembly and item groups, phases, resources and
 * totals. Loading runs asynchronously through LoadStandardDb, and callers can set IsDatabaseLoaded
 * as well as read it.
 */
using renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface
{
    public interface ISageEstimateDbContext
    {
        string CurrentStandardDatabase { get; }
        bool IsDatabaseLoaded { get; set; }
        EstResSchema ItemDetailSchema { get; }
        bool SageEssentialInstalled { get; }
        System.Version SageInstalledVersion { get; }
        IEnumerable<WbsCode> WbsCodeCollection { get; }

        void Close();
        bool DbExists(string standardDbName);
        List<string> GetAllResourceVariables();
        /// <summary>
        /// Returns the names and also reports through the out string, so a caller must handle error
        /// as well as the list.
        /// </summary>
        List<string> GetAllStandardDbNameCollection(out string error);
        EstRowDataCollection GetAssemblies(string group);
        
        /// <summary>
        /// Query for source.
        /// </summary>
        EstRowDataCollection GetAssemblyGroups();
        EstResourceAssembly GetAssemblyResource(string assemblyId);
        EstRowDataCollection GetItemGroupPhases();
        EstRowDataCollection GetItemPhases(string groupPhaseCode);
        EstResourceItem GetItemResource(string itemId);
        /// <summary>
        /// Takes two rows of the same EstRowData kind that the phase queries above return.
        /// </summary>
        EstRowDataCollection GetItems(EstRowData groupPhase, EstRowData phase);
        
        int GetTotalAssemblyCount();
        int GetTotalItemCount();
        
        bool HasSelectAtTakeoffItemsWithNoDefaults(string assemblyId);
        void Init();
        bool IsAssemblyTakeoffSupported();
        Task LoadStandardDb(string name);
    }
}
