/*
 * Takeoff-side operations in Navisworks. They cover the bridge and active state, a save-file
 * dialog, hiding assigned or given model items, turning selections into ObjectEntityView lists,
 * and saving and describing objects. They also include version checks and duplicate detection with
 * WBS.
 */
using Autodesk.Navisworks.Api;
using Autodesk.Navisworks.Api.Takeoff;
using renlaVio.CYTEREL.Addin.Models.Entities;
using renlaVio.CYTEREL.Models;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace renlaVio.CYTEREL.Addin.IPC.Interfaces
{
    public interface ITakeoffContext
    {
        bool IsActive();
        bool WasBridgeOpened();
        SaveFileDialog CreateSaveNavisworksDialog(string currentFileName);

        bool IsAssignedHideOn();
        void HideAssigned();
        void HideModelItem(ModelItem modelItem, bool isHidden);
        void HideModelItems(IEnumerable<ModelItem> modelItems, bool isHidden);

        /// <summary>
        /// One overload takes a Takeoff selection and the other a model item collection, and both
        /// yield entity views.
        /// </summary>
        IList<ObjectEntityView> GetSelectedViewModelsObject(TakeoffSelection selection);

        IList<ObjectEntityView> GetSelectedViewModelsObject(ModelItemCollection selection);


        void SaveChanges(ObjectEntityView objectView);


        void UpdateObjectVariablesDescription(IEnumerable<Guid> objectGuids, string variableName, string value);

        bool NotSetVersionOrMatch();

        void ClearVersionInfoCache();

        IList<PlaneDuplicate> GetDuplicatesWithWbs();

        bool NotDuplicatedObjects { get; }
    }
}
