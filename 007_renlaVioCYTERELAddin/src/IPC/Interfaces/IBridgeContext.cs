/*
 * Operations on the jalnoro connection. They list and load projects, fetch takeoff objects one at
 * a time, from a drop, or as the unused set, track used and assignment counts, and save changes.
 */
using renlaVio.Shared.Models;
using System.Collections.Generic;

namespace renlaVio.CYTEREL.Addin.IPC.Interfaces
{
    /// <summary>
    /// Operations on the jalnoro connection and its projects.
    /// </summary>
    public interface IBridgeContext
    {
        void ClearAssignmentCount();
        void DrillDown();
        List<string> GetAllProjects();
        TakeoffObjectItem GetTakeoffObject();
        ICollection<TakeoffObjectItem> LoadFromDrop();
        ICollection<TakeoffObjectItem> GetAllUnusedTakeoffObjects();
        void UpdateUsedTakeOffObjectCount();
        bool IsAssignmentExisting();
        void LoadTkoProject();
        bool SaveChanges();
    }
}
