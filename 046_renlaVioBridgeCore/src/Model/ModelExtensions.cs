/*
 * Extensions over the bridge assignment model. They find a variable by target name and rebuild an
 * assignment's combined takeoff object list from its passes. They also add the projects of takeoff
 * objects to a bridge, copy a takeoff reference id down to its variables, and raise the change
 * notifications for a pass's variable list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace renlaVio.Bridge.Core.Model
{
    public static class ModelExtensions
    {
        /// <summary>
        /// Linear scan comparing ToVariableName with ordinal, case-sensitive equality; returns the
        /// first matching index, or -1 when nothing matches.
        /// </summary>
        public static int GetIndexOf(this BridgeAssignmentPass pass, VariableAssignment variable)
        {
            for (int i = 0; i < pass.VariableAssignmentList.Count; i++)
            {
                if (pass.VariableAssignmentList[i].ToVariableName.Equals(variable.ToVariableName, StringComparison.Ordinal))
                {
                    return i;
                }
            }

            return -1;
        }

        public static void PopulatrenlaVioObjectCollection(this BridgeAssignment assignment)
        {
            // Always starts from a fresh collection, so objects no longer in any pass disappear.
            // Within each pass, primary objects are added before secondary ones. An object already
            // present by Equals is skipped, so the first occurrence keeps its place.
            assignment.TakeoffObjectCollection = new ObservableCollection<BridgeAssignmentTakeoffObject>();
            foreach (var assignmentPass in assignment.AssignmentPassCollection)
            {
                foreach (var tkoItem in assignmentPass.PrimaryTakeoffObjectCollection)
                {
                    if (assignment.TakeoffObjectCollection.FirstOrDefault(item => item.Equals(tkoItem)) == null)
                    {
                        assignment.TakeoffObjectCollection.Add(tkoItem);
                    }
                }

                foreach (var tkoItem in assignmentPass.SecondaryTakeoffObjectCollection)
                {
                    if (assignment.TakeoffObjectCollection.FirstOrDefault(item => item.Equals(tkoItem)) == null)
                    {
                        assignment.TakeoffObjectCollection.Add(tkoItem);
                    }
                }
            }
        }

        public static void RaiseVariableAssignmentListChangedEvent(this BridgeAssignmentPass pass)
        {
            // The list and its view are always announced; the description and notes variables are
            // announced only when set.
            pass.RaisePropertyChanged(() => pass.VariableAssignmentList);
            pass.RaisePropertyChanged(() => pass.VariableAssignmentListView);
            
            if (pass.DescriptionVariable != null)
            {
                pass.RaisePropertyChanged(() => pass.DescriptionVariable);
            }

            if (pass.NotesVariable != null)
            {
                pass.RaisePropertyChanged(() => pass.NotesVariable);
            }
        }

        public static void RegisterTakeoffProjectCollection(this Bridge bridge, Collection<BridgeAssignmentTakeoffObject> takeoffObjectCollection)
        {
            // Created on first use; existing entries are kept and only new projects are appended.
            if (bridge.TakeoffProjectCollection == null)
            {
                bridge.TakeoffProjectCollection = new Collection<BridgrenlaVioProject>();
            }

            foreach (var takeoffObject in takeoffObjectCollection)
            {
                // A deleted takeoff object contributes no project, but a project it shares with a
                // live object is still added through that object.
                if (!bridge.TakeoffProjectCollection.Contains(takeoffObject.TkoProject) && (!takeoffObject.IsDeleted))
                {    
                    bridge.TakeoffProjectCollection.Add(takeoffObject.TkoProject);
                } 
            }
        }

        public static void UpdateVariableTkoReference(this BridgeAssignmentTakeoffObject bridgeAssignmentTko)
        {
            foreach (var tkoVar in bridgeAssignmentTko.TakeoffVariableCollection)
            {
                // Overwrites each variable's TkoRefId with the owner's current value.
                tkoVar.TkoRefId = bridgeAssignmentTko.TkoRefId;
            }
        }
    }
}
