/*
 * Counts how many merged review nodes a full-auto submission yields and prepares each node's
 * grouping state along the way. InitFullAutoSubmission walks each distinct resource and gathers
 * every input node that shares its EstResourceId. For each takeoff object type, it reads the first
 * assignment history record to learn which source variables matter. Each node's values for those
 * variables form its VariableGroupKey, optionally after refreshing the node's takeoff object.
 * Nodes are then grouped by that key, and possibly by drawing, and counted either per pass chunk
 * or per node as the user's AssignmentPreference dictates.
 */
using System.Collections.Generic;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Presentation.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Infrastructure;

namespace renlaVio.Bridge.Application.ViewModels
{
  public partial class ReviewItemListingViewModel : ViewModelBase<IReviewItemListingView>
  {
    public int InitFullAutoSubmission(IEnumerable<ReviewItemNodeDto> fullAutoNodeCollection, bool reloadTkoVariable, IProgressManager progressManager)
    {
      var mergedNodeCount = 0;
      var fullAutoResourceNodeCollection = fullAutoNodeCollection.Distinct(new ResourceNodeComparer());
      // Each preference flag falls back to false when AssignmentPreference is null. With no
      // preferences, every node is therefore counted on its own, and grouping also splits by
      // drawing description.
      var createItemMultiplePassObjects = _bridgeSettings.User.AssignmentPreference != null && _bridgeSettings.User.AssignmentPreference.CreateMultiplePassObjectsForItemTakeoff;
      var createAssemblyMultiplePassObjects = _bridgeSettings.User.AssignmentPreference != null && _bridgeSettings.User.AssignmentPreference.CreateMultiplePassObjectsForAssemblyTakeoff;
      var mergeMeasurementsForItem = _bridgeSettings.User.AssignmentPreference != null && _bridgeSettings.User.AssignmentPreference.MergeMeasurementsByProjectInItemTakeoff;
      var mergeMeasurementsForAssembly = _bridgeSettings.User.AssignmentPreference != null && _bridgeSettings.User.AssignmentPreference.MergeMeasurementsByProjectInAssemblyTakeoff;
      var assemblyPassCount = 0;
      var itemPassCount = 0;

      if (_bridgeSettings.User.AssignmentPreference != null)
      {
        assemblyPassCount = _bridgeSettings.User.AssignmentPreference.MaxPassForAssemblyTakeoff_V2;
        itemPassCount = _bridgeSettings.User.AssignmentPreference.MaxPassForItemTakeoff_V2;
      }

      // A pass limit applies only when the preference exists, its limit flag is set and the max
      // pass count is positive, so a zero or negative count means unlimited.
      var limitItemPassCount = _bridgeSettings.User.AssignmentPreference != null 
                               && itemPassCount > 0 
                               && _bridgeSettings.User.AssignmentPreference.LimitPassCountForItemTakeoff;
      var limitAssemblyPassCount = _bridgeSettings.User.AssignmentPreference != null 
                                   && assemblyPassCount > 0 
                                   && _bridgeSettings.User.AssignmentPreference.LimitPassCountForAssemblyTakeoff;

      // Only the first takeoff project in the collection is checked, and First throws if the
      // collection is empty. When its TkoSystemId differs from the literal compared here, both
      // merge-by-project flags are forced off, which later makes grouping split by drawing.
      var takeOffProjectCatalog = BridgeContext.Instance.Bridge.TakeoffProjectCollection.First();
      if (takeOffProjectCatalog.TkoSystemId != "renlaVio")
      {
        mergeMeasurementsForItem = false;
        mergeMeasurementsForAssembly = false;
      }

      foreach (var resource in fullAutoResourceNodeCollection)
      {
        var reviewItemCollection = new List<ReviewItemNodeDto>()
        {
          resource
        };
        var takeOffSystem = resource.TakeoffSystemId;
        var estSystemId = BridgeContext.Instance.Bridge.Estimate.EstSystemId;
        var sortHeaderValues = new List<string>();
        sortHeaderValues.Add(resource.TakeoffObjectType);
        var createPassObject = false;
        // -1 means no chunking. It becomes positive only when pass objects are created and the
        // matching limit is active.
        var limitPassCount = -1;
        var mergeMeasurementAcrossFile = false;

        if (resource.EstResourceType == ResourceType.Item)
        {
          createPassObject = createItemMultiplePassObjects;
          // This flag is the inverse of the merge-by-project preference: when merging by project
          // is off, groups are also split by drawing description.
          mergeMeasurementAcrossFile = !mergeMeasurementsForItem;

          if (createPassObject && limitItemPassCount)
          {
            limitPassCount = itemPassCount;
          }
        }
        else
        {
          createPassObject = createAssemblyMultiplePassObjects;
          mergeMeasurementAcrossFile = !mergeMeasurementsForAssembly;

          if (createPassObject && limitAssemblyPassCount)
          {
            limitPassCount = assemblyPassCount;
          }
        }

        // Replaces the single-element list with every input node whose EstResourceId matches this
        // resource, ignoring case under the current culture.
        reviewItemCollection = fullAutoNodeCollection.Where(
          reviewItemNode => string.Equals(reviewItemNode.EstResourceId, resource.EstResourceId, System.StringComparison.CurrentCultureIgnoreCase)).ToList();

        foreach (var takeoffType in reviewItemCollection.Select(item => item.TakeoffObjectType).Distinct().ToList())
        {
          // Only the first history record for this estimate system, the resource's takeoff system,
          // the object type and the resource is used. With no record, fromVariables stays empty
          // and every node gets an empty key.
          var assignmentHistory = this._bridgeDataService.GetAssignmentHistoryRecords(
            BridgeContext.Instance.Bridge.AssignmentHistoryCatalogId, 
            estSystemId, takeOffSystem, takeoffType, resource.EstResourceType, resource.EstResourceId).FirstOrDefault();

          // Ordered, duplicate-free list of source variable names: header drop names come first,
          // then each estimate item's assignments in turn. This order fixes the order of values in
          // the group key.
          var fromVariables = new List<string>();

          if (assignmentHistory != null)
          {
            foreach (var variableAssignment in assignmentHistory.ItemHeaderDropInfo)
            {
              if (!fromVariables.Contains(variableAssignment.FromVariableName))
              {
                fromVariables.Add(variableAssignment.FromVariableName);
              }
            }

            foreach (var assignmentEstItem in assignmentHistory.EstItemList)
            {
              foreach (var variableAssignment in assignmentEstItem.VariableAssignmentList)
              {
                if (!fromVariables.Contains(variableAssignment.FromVariableName))
                {
                  fromVariables.Add(variableAssignment.FromVariableName);
                }
              }
            }
          }

          // This is a lazy query, so Count() in the status message and the grouping below each
          // re-run the filter over reviewItemCollection.
          var tkoItemReviewNodeCollection = reviewItemCollection.Where(item => string.Equals(item.TakeoffObjectType, takeoffType));

          var index = 0;
          foreach (var reviewItemNode in tkoItemReviewNodeCollection)
          {
            // ReloadVariable starts true and is cleared only when a non-deleted takeoff object was
            // found to copy state from.
            reviewItemNode.ReloadVariable = true;

            index++;
            progressManager.ReportStatus($"Merging {(resource.EstResourceType == ResourceType.Assembly ? "Assemblies" : "Items")} – Optimizing Estimate Details {index} - {tkoItemReviewNodeCollection.Count()}");
            // The key is reset so that a repeated call does not append onto a previous key.
            reviewItemNode.VariableGroupKey = string.Empty;

            if (reloadTkoVariable)
            {
              if (reviewItemNode.TakeoffObject.TkoProject != null && reviewItemNode.TakeoffObject.TkoProject.TakeoffProjectContext != null)
              {
                BridgeAssignmentTakeoffObject newTakeoffObject = null;

                // Mock objects are not looked up again. The node's own object is used, so its
                // values are copied onto itself.
                if (reviewItemNode.TakeoffObject.IsMockData)
                {
                  newTakeoffObject = reviewItemNode.TakeoffObject;
                }
                else
                {
                  newTakeoffObject = reviewItemNode.TakeoffObject.TkoProject.TakeoffProjectContext.GetTakeoffObject(
                    reviewItemNode.TakeoffObject.TkoSystemId, reviewItemNode.TakeoffObject.TkoId);

                  if (newTakeoffObject == null || newTakeoffObject.IsDeleted)
                  {
                    reviewItemNode.ReloadVariable = true;
                  }
                }

                if (newTakeoffObject != null && !newTakeoffObject.IsDeleted)
                {
                  reviewItemNode.TakeoffObject.IsValid = newTakeoffObject.IsValid;
                  reviewItemNode.TakeoffObject.ErrorInfo = newTakeoffObject.ErrorInfo;
                  reviewItemNode.TakeoffObject.TakeoffVariableCollection = newTakeoffObject.TakeoffVariableCollection;
                  reviewItemNode.ReloadVariable = false;
                }
              }
              else
              {
                // Without a project context, the object is fetched through the takeoff engine
                // factory instead.
                var takeoffObject = this._takeoffEngineFactory.GetTakeoffObject(reviewItemNode.TakeoffObject.TkoSystemId, reviewItemNode.TakeoffObject.TkoId);
                if (takeoffObject == null || takeoffObject.IsDeleted)
                {
                  reviewItemNode.ReloadVariable = true;
                }
                else
                {
                  reviewItemNode.TakeoffObject.IsValid = takeoffObject.IsValid;
                  reviewItemNode.TakeoffObject.ErrorInfo = takeoffObject.ErrorInfo;
                  reviewItemNode.TakeoffObject.TakeoffVariableCollection = takeoffObject.TakeoffVariableCollection;
                  reviewItemNode.ReloadVariable = false;
                }
              }
            }


            if (fromVariables.Any())
            {
              foreach (var fromVariableName in fromVariables)
              {
                // Values are appended without a separator, and a null value adds nothing. For
                // variables A and B with values "10" and "X", the key becomes "10X".
                reviewItemNode.VariableGroupKey = reviewItemNode.VariableGroupKey + (reviewItemNode.TakeoffObject.GetVariableValue(fromVariableName) ?? string.Empty);
              }
            }
          }

          // dynamic lets the variable hold either grouping type. The grouping by TakeoffSystemId
          // here is always replaced by one of the two branches below.
          dynamic groupedItemList =
            tkoItemReviewNodeCollection.GroupBy(a => a.TakeoffSystemId).ToList();

          if (mergeMeasurementAcrossFile)
          {
            groupedItemList =
              tkoItemReviewNodeCollection.GroupBy(a => new { TkoFileName = a.TakeoffObject.DrawingDescription, VariableGroupKey = a.VariableGroupKey }).ToList();
          }
          else
          {
            groupedItemList =
              tkoItemReviewNodeCollection.GroupBy(a => a.VariableGroupKey).ToList();
          }

          foreach (var groupItem in groupedItemList)
          {
            var reviewItemList = new List<ReviewItemNodeDto>();
            foreach (var reviewItemNode in groupItem)
            {
              reviewItemList.Add(reviewItemNode);
            }

            var passedObjects = new List<List<ReviewItemNodeDto>>();

            // With a limit, ChunkBy splits the group using limitPassCount. Otherwise the whole
            // group forms a single pass.
            if (limitPassCount > 0)
            {
              passedObjects = reviewItemList.ChunkBy(limitPassCount);
            }
            else
            {
              passedObjects.Add(reviewItemList.ToList());
            }

            // With pass objects, each pass counts once; without them, each node counts once. For
            // example, a group of 5 nodes that ChunkBy splits into 3 lists adds 3 with pass
            // objects and 5 without.
            foreach (var passedObject in passedObjects)
            {
              if (createPassObject)
              {
                mergedNodeCount++;
              }

              foreach (var item in passedObject)
              {
                if (!createPassObject)
                {
                  mergedNodeCount++;
                }
              }
            }
          }
        }
      }

      // The total spans all resources and takeoff types, and an empty input returns 0.
      return mergedNodeCount;
    }
  }
}
