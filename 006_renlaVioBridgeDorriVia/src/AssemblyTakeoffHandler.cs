/*
 * Runs one assembly takeoff session against a COM takeoff object: it picks an assembly, keeps a
 * list of assignment passes with their variable values, and saves the session as a context string
 * that can be loaded again for editing. AddResource and OnNewResourceRequested load the assembly
 * and fill the first pass. SetResourceVariableValue and DeletePass write values straight to the
 * live pass. For a pass already submitted, they undo and replay the passes through
 * ReSubmitAssemblyPassCollection. After LoadAssignment turns on edit mode, a pass is never changed
 * in place. Instead a pass with negated quantity is added, then a replacement pass, and
 * _modifiedPassInfoCollection maps the original pass to its replacement. Takeoff commits the
 * takeoff, streams pass ids, deleted indices, item overrides and the original pass count into the
 * returned context, and then calls Clear.
 */
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.DorriVia.Resources;
using renlaVio.Bridge.DorriVia.SQL;
using renlaVio.Bridge.DorriVia.ViewModels;
using renlaVio.Domain;
using CommonServiceLocator;
using Interop.PEDataObj;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Waf.Applications.Services;

namespace renlaVio.Bridge.DorriVia
{
   /// <summary>
   /// The last entry of _passCollection is the pass still being entered in the takeoff. Outside
   /// edit mode, the earlier entries have already been submitted with AddPass, which is why replays
   /// undo and re-add only Count - 1 passes.
   /// </summary>
   public class AssemblyTakeoffHandler : TakeoffHandler
   {
      #region Private Fields

      /// <summary>
      /// Number of passes the takeoff already held when LoadAssignment ran.
      /// ReSubmitAssemblyPassCollection undoes and replays only the passes from this offset on, so
      /// loaded passes stay in place. Zero outside edit mode.
      /// </summary>
      private int _passCountBeforeEdit;
      /// <summary>
      /// Set once an assembly has been registered. AddOneTimeItem refuses work while it is false,
      /// and Clear only resets the notes and resource id when it is true.
      /// </summary>
      private bool _resourceAdded;
      /// <summary>
      /// Assembly code written into the saved context by Takeoff and restored by LoadAssignment.
      /// </summary>
      private string _assemblyResourceId;
      /// <summary>
      /// Local mirror of the passes. Each entry holds a snapshot of variable values, a quantity and
      /// a removal flag, so the passes can be replayed after an undo.
      /// </summary>
      private readonly Collection<AssignmentPass> _passCollection;

      /// <summary>
      /// True after a successful LoadAssignment. It switches edits and deletes to the scheme of a
      /// negating pass followed by a replacement pass.
      /// </summary>
      private bool _isEditMode;
      /// <summary>
      /// One entry per original pass that has been revised. ActualPassSequenceId and
      /// ActualPassIndex identify the original pass, and NewPassIndex is the position of its
      /// replacement in _passCollection.
      /// </summary>
      private readonly Collection<PassRevisionInfo> _modifiedPassInfoCollection;
      /// <summary>
      /// Last pass sequence id handed out. AddPass pre-increments it, so ids start at 2 after
      /// Initialize seeds the first pass with 1.
      /// </summary>
      private int _passId;
      /// <summary>
      /// Pass count saved by an earlier Takeoff. In edit mode, DeletePass treats the assignment as
      /// emptied once this many passes have been deleted.
      /// </summary>
      private int _originalPassCount;
      /// <summary>
      /// Positions in _passCollection of passes deleted in edit mode. The list is saved into the
      /// context and reused by LoadAssignment to renumber sequence ids.
      /// </summary>
      List<int> _deletedPassIdCollection;
      /// <summary>
      /// Item quantities changed by hand, recorded by ChangrenlaVioQuantity. They are written back
      /// after every replay, because a replay regenerates item quantities.
      /// </summary>
      List<ItemInfo> _overridenItemCollection;
      /// <summary>
      /// While true, ChangrenlaVioQuantity ignores calls, so the zero quantities DeletePass writes
      /// are not stored as overrides.
      /// </summary>
      private bool _resetQuantityOnDeletingPass;

      #endregion

      #region Constructor

      public AssemblyTakeoffHandler(SageEstimateContext context)
         : base(context)
      {
         _passCountBeforeEdit = 0;
         _passCollection = new Collection<AssignmentPass>();
         _modifiedPassInfoCollection = new Collection<PassRevisionInfo>();
         _deletedPassIdCollection = new List<int>();
         _overridenItemCollection = new List<ItemInfo>();
         // Runs after the collections exist, because Initialize clears them and seeds the first
         // pass into _passCollection.
         Initialize();
      }

      #endregion

      #region"--Public Method--"

      /// <summary>
      /// Looks up the assembly by code and builds a mapping whose display text is the trimmed code
      /// followed by the description. For example, "A10  " with "Wall" gives "A10 Wall". Throws
      /// when no assembly matches. Otherwise the mapping is registered for passIndex through
      /// OnNewResourceRequested, and its result is ignored.
      /// </summary>
      public override EstMapping AddResource(string resourceId, int passIndex)
      {
         // The iterator buffer serves as the search key: Code is set on it, EQ positions the
         // iterator, and Current reports whether the lookup matched.
         IPEIterator iterator = Context.Database.DBAssemblies.NewIterator(1);
         var pEAssembly = (IPEAssembly)iterator.Buffer;

         pEAssembly.Code = resourceId;
         iterator.EQ(null);
         if (eITERATOR_CONDITION.CONDITION_MET == iterator.Current())
         {
            var newResource = new EstMappingPEComAsm(Context,
                                                     pEAssembly.Code,
                                                     String.Format("{0} {1}", pEAssembly.Code.Trim(), pEAssembly.Description));
            OnNewResourceRequested(passIndex, newResource);
            return newResource;
         }
         throw new Exception(String.Format("Assembly {0} not found", resourceId));
      }

      /// <summary>
      /// Marks the session as having an assembly, remembers its code and copies the assembly notes
      /// into the context when the lookup matches. It then registers the mapping. Only when
      /// Register succeeds is the pass at currentPassIndex filled from the takeoff, so that index
      /// must already exist in _passCollection.
      /// </summary>
      public override bool OnNewResourceRequested(int currentPassIndex, SageEstMapping newResource)
      {
         // A newly chosen assembly starts a fresh session, so no loaded passes are protected from
         // replay.
         _passCountBeforeEdit = 0;
         _resourceAdded = true;

         IPEIterator iterator = Context.Database.DBAssemblies.NewIterator(1);
         var pEAssembly = (IPEAssembly)iterator.Buffer;

         pEAssembly.Code = newResource.EstResId;
         _assemblyResourceId = newResource.EstResId;

         iterator.EQ(null);
         if (eITERATOR_CONDITION.CONDITION_MET == iterator.Current())
         {
            Context.Notes = pEAssembly.Notes;
         }

         bool result = newResource.Register();
         if (result)
         {
            // GetVariables reads Context.AssemblyTakeoff, so it only runs after Register has
            // succeeded.
            _passCollection[currentPassIndex].ResourceVariableCollection = GetVariables();
         }
         return result;
      }

      /// <summary>
      /// Takes a snapshot of the takeoff's current values. Quantity always comes first, then the
      /// variable values ordered by DisplayOrder. Values with a DisplayOrder below 1 are left out.
      /// If two values share a DisplayOrder, the later one overwrites the earlier slot. When the
      /// takeoff has no variable values, only Quantity is returned.
      /// </summary>
      private ICollection<EstResVariable> GetVariables()
      {
         IPEArray variableArray = null;
         if (Context.AssemblyTakeoff.VariableValues.Count > 0)
         {
            variableArray = Context.AssemblyTakeoff.VariableValues;
         }

         // Quantity is not among the takeoff's variable values, so it is built by hand from the
         // takeoff quantity with a fixed "N3" format and "each" unit.
         var quantityVar = new EstResVariable { Just = Justify.Right, Type = renlaVio.Domain.RVar.VarType.Double, DisplayFormatString = "N3", Name = "Quantity", RestrictCaching = true, Uom = "each", DefaultValueExists = true };
         quantityVar.Value.SetDouble(Context.AssemblyTakeoff.Quantity);
         quantityVar.DefaultValueExists = true;
         quantityVar.AffectsDisplayOrder = false;
         var variableCollection = new Collection<EstResVariable>
         {
            quantityVar
         };
         if (variableArray != null)
         {
            int variableCount = variableArray.Count;
            int variableIndex;

            // Slots are indexed by DisplayOrder - 1. A DisplayOrder larger than the length
            // GetVariableCount returns would throw on assignment. For example, orders 3, 1 and 2
            // fill slots 2, 0 and 1.
            var indexedList = new IPEVariableValue[GetVariableCount(variableArray)];

            for (variableIndex = 0; variableIndex < variableCount; variableIndex++)
            {
               // The COM array is 1-based, hence the + 1.
               var item = (IPEVariableValue)variableArray[variableIndex + 1];

               int index = item.DisplayOrder - 1;
               if (index >= 0)
               {
                  indexedList[index] = item;
               }
            }
            // Any on an array is true whenever it has a length, even if every slot is null. The
            // Where below drops empty slots.
            if (indexedList.Any())
               indexedList.Where(item => item != null)
                          .OrderBy(item => item.DisplayOrder)
                          .ToList()
                          .ForEach(item =>
                                      {
                                         var estResVariable = new EstResVariable
                                         {
                                            ItemIdx = item.DisplayOrder,
                                            Just = Justify.Right,
                                            AffectsDisplayOrder = item.AffectsDisplayOrder
                                         };
                                         InitializeVariable(estResVariable, item.VariableDefinition);
                                         estResVariable.Value.SetDouble(0);
                                         estResVariable.Value.SetDouble(item.Value);
                                         variableCollection.Add(estResVariable);
                                      });
         }
         return variableCollection;
      }

      [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We have to catch this exception from Sage.")]
      public override ICollection<EstResVariable> GetResourceVariableCollection(string resourceId)
      {
         try
         {
            IPEIterator iterator = Context.Database.DBAssemblies.NewIterator(1);
            var pEAssembly = (IPEAssembly)iterator.Buffer;

            pEAssembly.Code = resourceId;
            iterator.EQ(null);
            if (eITERATOR_CONDITION.CONDITION_MET == iterator.Current())
            {
               IPEArray variableDefinitionCollection = pEAssembly.VariableDefinitions;
               int count = variableDefinitionCollection.Count;
               var variableCollection = new Collection<EstResVariable>();
               for (int i = 0; i < count; i++)
               {
                  // The definitions array is 1-based like the other COM arrays here.
                  var pEVariableDefinition = (IPEVariableDefinition)variableDefinitionCollection[i + 1];
                  var varEst = new EstResVariable { Just = Justify.Right };
                  InitializeVariable(varEst, pEVariableDefinition);
                  if (_isEditMode && _passCollection != null && _passCollection.Any())
                  {
                     EstResVariable variable = _passCollection.SelectMany(pass => pass.ResourceVariableCollection).FirstOrDefault(item => item.Name == varEst.Name);
                     if (variable != null)
                     {
                        varEst.AffectsDisplayOrder = variable.AffectsDisplayOrder;
                     }
                  }
                  variableCollection.Add(varEst);
               }
               // Unlike GetVariables, this Quantity takes AffectsDisplayOrder from the item
               // takeoff, cast to its extended interface.
               var quantityVar = new EstResVariable { Just = Justify.Right, Type = renlaVio.Domain.RVar.VarType.Double, DisplayFormatString = "N3", Name = "Quantity", RestrictCaching = true, Uom = "each", AffectsDisplayOrder = ((IPEItemTakeoffEx)Context.ItemTakeoff).QuantityAffectsDisplayOrder };
               variableCollection.Add(quantityVar);
               return variableCollection;
            }
         }
         catch (COMException ex)
         {
            Context.Logger.LogError(ex);
            // Callers have to tell this null apart from the empty collection returned for an
            // unknown code.
            if (ex.ErrorCode == -2147219438)
            {
               return null;
            }
            throw;
         }

         return new Collection<EstResVariable>();
      }

      /// <summary>
      /// Outside edit mode, passIndex is a direct position. In edit mode, GetPassId sends a revised
      /// pass to its replacement. For example, if original index 1 was replaced at index 5, the
      /// variables of _passCollection[5] are returned.
      /// </summary>
      public override ICollection<EstResVariable> GetResourceVariableCollection(int passIndex)
      {
         if (!_isEditMode)
         {
            return _passCollection[passIndex].ResourceVariableCollection;
         }

         return _passCollection[Convert.ToInt32(GetPassId(passIndex))].ResourceVariableCollection;
      }

      /// <summary>
      /// Applies a batch of values to one pass. If any value is empty or not a number in the
      /// current culture, the whole batch is rejected before the takeoff is touched. In edit mode,
      /// the pass is first redirected to a replacement pass. Then the values go either through a
      /// full replay or straight into the live pass. The result holds one entry per variable
      /// written, and Sucess is false if any of them failed.
      /// </summary>
      public override PassVariableUpdateResult SetResourceVariableValue(ModifiedVariableInputCollection modifiedVariables, int passIndex)
      {
         double doubleValue;
         PassVariableUpdateResult result = new PassVariableUpdateResult();
         result.Sucess = true;
         String error = String.Empty;
         List<ModifiedVariableInput> invalidVariables = modifiedVariables.Where(a => string.IsNullOrEmpty(a.NewValue) || !double.TryParse(a.NewValue, out doubleValue)).ToList();
         if (invalidVariables.Any())
         {
            result.Sucess = false;
            foreach (var invalidVariable in invalidVariables)
            {
               result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(invalidVariable.VariableName, false) { Error = Properties.Messages.E010 });
            }
            result.Error = "The value is not compatible with the expected value type (text vs. numeric, etc.)";
            return result;
         }

         // Pass sequence ids are 1-based, so index 1 matches sequence id 2 in
         // _modifiedPassInfoCollection.
         int currentPassSequenceId = passIndex + 1;
         string variableAssignmentError = string.Empty;
         if (_isEditMode)
         {
            // First edit of this original pass. A pass with the negated quantity cancels the
            // original, then a copy at the original quantity becomes the replacement that takes
            // the new values. For example, with three loaded passes and quantity 10, passes with
            // -10 and 10 are added, and the replacement sits at index 4.
            if (_modifiedPassInfoCollection.All(pass => pass.ActualPassSequenceId != currentPassSequenceId))
            {
               IPEAssemblyTakeoffEx assembly = Context.AssemblyTakeoff;
               // LoadVariablePassValues takes the 1-based pass number, so it loads this pass's
               // values into the takeoff before the negating pass copies them.
               assembly.LoadVariablePassValues(passIndex + 1);
               assembly.Quantity = assembly.Quantity * (-1);
               if (!AddPass(out error))
               {
                  result.Sucess = false;
                  result.Error = error;
                  return result;
               }
               // AddPass snapshots variables but not quantity, so the negated quantity is stored
               // on the new entry for later replays.
               _passCollection.Last().Quantity = assembly.Quantity;

               assembly = Context.AssemblyTakeoff;

               // Reloading restores the original quantity the negation overwrote, so the
               // replacement pass keeps it.
               assembly.LoadVariablePassValues(passIndex + 1);

               assembly.Quantity = assembly.Quantity;
               if (!AddPass(out error))
               {
                  result.Sucess = false;
                  result.Error = error;
                  return result;
               }
               _passCollection.Last().Quantity = assembly.Quantity;

               _modifiedPassInfoCollection.Add(new PassRevisionInfo { ActualPassIndex = passIndex, NewPassIndex = _passCollection.Count - 1, IsNew = true, ActualPassSequenceId = currentPassSequenceId });
               passIndex = _passCollection.Count - 1;
            }
            else
            {
               // A revision loaded from a saved context (IsNew false) points at a pass from an
               // earlier session. It gets its own negate-and-replace pair built from that pass,
               // and the revision is then moved to the new replacement.
               PassRevisionInfo pass = _modifiedPassInfoCollection.First(item => item.ActualPassSequenceId == currentPassSequenceId);
               if (!pass.IsNew)
               {
                  IPEAssemblyTakeoffEx assembly = Context.AssemblyTakeoff;

                  assembly.LoadVariablePassValues(pass.NewPassIndex + 1);

                  assembly.Quantity = assembly.Quantity * (-1);
                  if (!AddPass(out error))
                  {
                     result.Sucess = false;
                     result.Error = error;
                     return result;
                  }
                  _passCollection.Last().Quantity = assembly.Quantity;

                  assembly = Context.AssemblyTakeoff;

                  assembly.LoadVariablePassValues(pass.NewPassIndex + 1);

                  assembly.Quantity = assembly.Quantity;
                  if (!AddPass(out error))
                  {
                     result.Sucess = false;
                     result.Error = error;
                     return result;
                  }
                  _passCollection.Last().Quantity = assembly.Quantity;

                  pass.IsNew = true;
                  pass.NewPassIndex = _passCollection.Count - 1;
                  passIndex = _passCollection.Count - 1;
               }
               else
               {
                  // A replacement created in this session is edited directly.
                  passIndex = pass.NewPassIndex;
               }
            }
         }

         // This is true in edit mode or when the pass is not the last one. In both cases the pass
         // has already been submitted, so the takeoff is undone and replayed with the new values
         // applied at that pass.
         if ((passIndex != _passCollection.Count - 1 && !_isEditMode) || _isEditMode)
         {
            EstResVariable currentVariable = null;
            try
            {
               ReSubmitAssemblyPassCollection((index, pass) =>
                                              {
                                                 bool shouldUpdate = false;
                                                 if (!_isEditMode)
                                                 {
                                                    shouldUpdate = passIndex == index;
                                                 }
                                                 else
                                                 {
                                                    // First needs a revision whose NewPassIndex equals
                                                    // passIndex. Every edit-mode path above sets
                                                    // passIndex to such an entry, so the test works out
                                                    // to passIndex == index.
                                                    shouldUpdate = _modifiedPassInfoCollection.First(item => item.NewPassIndex == passIndex).NewPassIndex == index;
                                                 }
                                                 if (shouldUpdate)
                                                 {
                                                    foreach (ModifiedVariableInput modifiedVariable in modifiedVariables)
                                                    {
                                                       currentVariable = pass.ResourceVariableCollection.FirstOrDefault(resourceVariable => string.Equals(modifiedVariable.VariableName, resourceVariable.Name));
                                                       if (currentVariable != null)
                                                       {
                                                          if (UpdateResourceVariableValue(currentVariable.Name, modifiedVariable.NewValue, index, out variableAssignmentError))
                                                          {
                                                             currentVariable.Value.SetDouble(Double.Parse(modifiedVariable.NewValue));
                                                             // The snapshot is rebuilt from the takeoff after a
                                                             // write so that display order and any recomputed
                                                             // values follow it.
                                                             pass.ResourceVariableCollection = GetVariables();
                                                             result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(modifiedVariable.VariableName, true));
                                                          }
                                                          else
                                                          {
                                                             result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(modifiedVariable.VariableName, false) { Error = variableAssignmentError });
                                                             result.Sucess = false;
                                                          }
                                                       }
                                                    }
                                                 }
                                              });
            }
            catch (COMException ex)
            {
               // The replay stops at the failing pass, leaving the takeoff only partly rebuilt.
               // The handler is flagged as faulted until Clear, Initialize or Close resets it.
               FaultedState = true;
               Context.Logger.LogError(ex);
               result.Error = ex.Message;
               result.Sucess = false;
               if (currentVariable != null)
               {
                  result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(currentVariable.Name, false) { Error = error });
               }
               return result;
            }
            error = variableAssignmentError;
            return result;
         }
         // Direct path for the live last pass outside edit mode. Values go straight to the takeoff
         // and are mirrored into the snapshot. The snapshot is only rebuilt when the variable
         // changes display order.
         foreach (ModifiedVariableInput modifiedVariable in modifiedVariables)
         {
            if (UpdateResourceVariableValue(modifiedVariable.VariableName, modifiedVariable.NewValue, passIndex, out error))
            {
               AssignmentPass newPass = _passCollection[passIndex];
               EstResVariable variable = newPass.ResourceVariableCollection.FirstOrDefault(resourceVariable => string.Equals(modifiedVariable.VariableName, resourceVariable.Name));
               if (variable != null)
               {
                  variable.Value.SetDouble(Double.Parse(modifiedVariable.NewValue));
                  if (variable.AffectsDisplayOrder)
                  {
                     newPass.ResourceVariableCollection = GetVariables();
                  }
               }
               result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(modifiedVariable.VariableName, true));
            }
            else
            {
               result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(modifiedVariable.VariableName, false) { Error = error });
               result.Sucess = false;
            }
         }
         return result;
      }

      /// <summary>
      /// Single-variable form of the batch method above. It uses the same validation, the same
      /// edit-mode redirection and the same choice between replay and direct write, and returns one
      /// result. On the replay path, a failed write sets isSuccess to false, and the error reported
      /// is the last message from UpdateResourceVariableValue.
      /// </summary>
      public override UpdateVariableResult SetResourceVariableValue(ModifiedVariableInput modifiedVariable, int passIndex, bool evaluateVariables)
      {
         var isSuccess = true;
         double doubleValue;
         string error = string.Empty;
         if (string.IsNullOrEmpty(modifiedVariable.NewValue) || !double.TryParse(modifiedVariable.NewValue, out doubleValue))
         {
            error = Properties.Messages.E010;
            return new UpdateVariableResult(modifiedVariable.VariableName, false) { Error = error };
         }

         int currentPassSequenceId = passIndex + 1;
         string variableAssignmentError = string.Empty;
         if (_isEditMode)
         {
            if (_modifiedPassInfoCollection.All(pass => pass.ActualPassSequenceId != currentPassSequenceId))
            {
               IPEAssemblyTakeoffEx assembly = Context.AssemblyTakeoff;

               assembly.LoadVariablePassValues(passIndex + 1);

               assembly.Quantity = assembly.Quantity * (-1);
               if (!AddPass(out error))
               {
                  return new UpdateVariableResult(modifiedVariable.VariableName, false) { Error = error };
               }
               _passCollection.Last().Quantity = assembly.Quantity;

               assembly = Context.AssemblyTakeoff;

               assembly.LoadVariablePassValues(passIndex + 1);

               assembly.Quantity = assembly.Quantity;
               if (!AddPass(out error))
               {
                  return new UpdateVariableResult(modifiedVariable.VariableName, false) { Error = error };
               }
               _passCollection.Last().Quantity = assembly.Quantity;

               _modifiedPassInfoCollection.Add(new PassRevisionInfo { ActualPassIndex = passIndex, NewPassIndex = _passCollection.Count - 1, IsNew = true, ActualPassSequenceId = currentPassSequenceId });
               passIndex = _passCollection.Count - 1;
            }
            else
            {
               PassRevisionInfo pass = _modifiedPassInfoCollection.First(item => item.ActualPassSequenceId == currentPassSequenceId);
               if (!pass.IsNew)
               {
                  IPEAssemblyTakeoffEx assembly = Context.AssemblyTakeoff;

                  assembly.LoadVariablePassValues(pass.NewPassIndex + 1);

                  assembly.Quantity = assembly.Quantity * (-1);
                  if (!AddPass(out error))
                  {
                     return new UpdateVariableResult(modifiedVariable.VariableName, false) { Error = error };
                  }
                  _passCollection.Last().Quantity = assembly.Quantity;

                  assembly = Context.AssemblyTakeoff;

                  assembly.LoadVariablePassValues(pass.NewPassIndex + 1);

                  assembly.Quantity = assembly.Quantity;
                  if (!AddPass(out error))
                  {
                     return new UpdateVariableResult(modifiedVariable.VariableName, false) { Error = error };
                  }
                  _passCollection.Last().Quantity = assembly.Quantity;

                  pass.IsNew = true;
                  pass.NewPassIndex = _passCollection.Count - 1;
                  passIndex = _passCollection.Count - 1;
               }
               else
               {
                  passIndex = pass.NewPassIndex;
               }
            }
         }

         if ((passIndex != _passCollection.Count - 1 && !_isEditMode) || _isEditMode)
         {
            try
            {
               ReSubmitAssemblyPassCollection((index, pass) =>
               {
                  bool shouldUpdate = false;
                  if (!_isEditMode)
                  {
                     shouldUpdate = passIndex == index;
                  }
                  else
                  {
                     // As in the batch form, a revision with this NewPassIndex must exist, and the
                     // test works out to passIndex == index.
                     shouldUpdate = _modifiedPassInfoCollection.First(item => item.NewPassIndex == passIndex).NewPassIndex == index;
                  }
                  if (shouldUpdate)
                  {
                     EstResVariable variable = pass.ResourceVariableCollection.FirstOrDefault(resourceVariable => string.Equals(modifiedVariable.VariableName, resourceVariable.Name));
                     if (variable != null)
                     {
                        if (UpdateResourceVariableValue(variable.Name, modifiedVariable.NewValue, index, out variableAssignmentError))
                        {
                           variable.Value.SetDouble(Double.Parse(modifiedVariable.NewValue));
                           pass.ResourceVariableCollection = GetVariables();
                        }
                        else
                        {
                           isSuccess = false;
                        }
                     }
                  }
               });
            }
            catch (COMException ex)
            {
               // The replay stops at the failing pass, and the faulted flag stays set until the
               // state is reset.
               FaultedState = true;
               Context.Logger.LogError(ex);
               error = ex.Message;
               return new UpdateVariableResult(modifiedVariable.VariableName, false) { Error = error };

            }
            error = variableAssignmentError;
            return new UpdateVariableResult(modifiedVariable.VariableName, isSuccess) { Error = error };
         }
         // Live last pass outside edit mode: written straight to the takeoff, with the snapshot
         // rebuilt only when display order can change.
         isSuccess = UpdateResourceVariableValue(modifiedVariable.VariableName, modifiedVariable.NewValue, passIndex, out error);
         if (isSuccess)
         {
            AssignmentPass newPass = _passCollection[passIndex];
            EstResVariable variable = newPass.ResourceVariableCollection.FirstOrDefault(resourceVariable => string.Equals(modifiedVariable.VariableName, resourceVariable.Name));

            if (variable != null)
            {
               variable.Value.SetDouble(Double.Parse(modifiedVariable.NewValue));

               if (variable.AffectsDisplayOrder)
               {
                  newPass.ResourceVariableCollection = GetVariables();
               }
            }
         }
         return new UpdateVariableResult(modifiedVariable.VariableName, isSuccess) { Error = error };
      }

      /// <summary>
      /// Writes one value into the takeoff's current pass. Quantity, matched case-insensitively,
      /// sets both the takeoff quantity and the pass's stored quantity. Any other name is matched
      /// exactly against the variable definitions and checked with IsAssignOK before it is
      /// assigned. A name that matches nothing returns true and changes nothing. Any exception
      /// becomes false with its message.
      /// </summary>
      private bool UpdateResourceVariableValue(string variableName, string value, int passIndex, out string error)
      {
         bool isSuccess = true;
         error = string.Empty;
         double doubleValue;
         // double.TryParse here uses the current culture. That is why values are written back with
         // CurrentCulture during replays.
         if (string.IsNullOrEmpty(value) || !double.TryParse(value, out doubleValue))
         {
            error = Properties.Messages.E010;
            return false;
         }
         try
         {
            // Quantity has no entry in VariableValues. passIndex is used only to keep that pass's
            // stored quantity in step for replays.
            if (string.Equals(variableName, "Quantity", StringComparison.CurrentCultureIgnoreCase))
            {
               error = string.Empty;
               _passCollection[passIndex].Quantity = doubleValue;
               Context.AssemblyTakeoff.Quantity = doubleValue;
            }
            var variableValues = Context.AssemblyTakeoff.VariableValues;
            int variableCount = variableValues.Count;
            for (var var = 1; var <= variableCount; var++)
            {
               var variableValue = (IPEVariableValue)variableValues[var];

               if (variableValue.VariableDefinition.Name == variableName)
               {
                  // IsAssignOK reports a rejected value through error. A non-blank message marks
                  // failure and the scan goes on to any later entry with the same name.
                  variableValue.IsAssignOK(doubleValue, variableValue.VariableDefinition, out error);
                  if (string.IsNullOrWhiteSpace(error))
                  {
                     variableValue.Value = doubleValue;
                     break;
                  }
                  isSuccess = false;
               }
            }
            return isSuccess;
         }
         catch (Exception ex)
         {
            error = ex.Message;
            return false;
         }
      }

      /// <summary>
      /// Adds a one-time item to the assembly takeoff through a modal dialog. It needs a registered
      /// assembly, and otherwise returns null with W005, its literal \n sequences turned into real
      /// line breaks. The dialog is prefilled from the selected row, or else from the phase
      /// argument. The returned resource is non-null only if the callback has run with a true
      /// dialog result by the time ShowDialog returns.
      /// </summary>
      public override ItemResource AddOneTimeItem(EstRowData selectedResource, string phase, string description, int passIndex, out string error)
      {
         ItemResource resource = null;
         error = string.Empty;
         if (!_resourceAdded)
         {
            error = string.Format(Properties.Messages.W005.Replace(@"\n", Environment.NewLine));
            return null;
         }
         IModalDialogService service = ServiceLocator.Current.GetInstance<IModalDialogService>();
         var viewModel = ServiceLocator.Current.GetInstance<OneTimeItemViewModel>();
         var view = viewModel.View as IOneTimeItemView;
         viewModel.Load(Context);
         if (selectedResource != null)
         {
            // An item row gives both phase and a "phase item description" text. A phase row gives
            // only the phase.
            if (selectedResource is EstRowDataPEComItem)
            {
               var item = selectedResource as EstRowDataPEComItem;
               viewModel.OneTimeItem.Phase = item.Phase.Trim();
               viewModel.OneTimeItem.Description = String.Format("{0} {1} {2}", item.Phase.Trim(), item.Item.Trim(), item.Desc);
            }
            else if (selectedResource is EstRowDataPEComIPhase)
            {
               var phaseObj = selectedResource as EstRowDataPEComIPhase;
               viewModel.OneTimeItem.Phase = phaseObj.Phase.Trim();
            }
         }
         else if (!string.IsNullOrWhiteSpace(phase))
         {
            viewModel.OneTimeItem.Phase = phase.Trim();
         }

         service.ShowDialog(view, viewModel, (data) =>
         {
            if (view.DialogResult.HasValue && view.DialogResult.Value)
            {
               Context.AssemblyTakeoff.AddOneTime(viewModel.OneTimeItem.Phase, viewModel.Categories, viewModel.OneTimeItem.Description, viewModel.OneTimeItem.Quantity, viewModel.OneTimeItem.Unit, string.Empty);
               resource = new ItemResource { IsOnetimeItem = true };
            }
         });
         return resource;
      }

      [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We have to catch this exception from Sage.")]
      public override bool AddPass(out string error)
      {
         try
         {
            error = string.Empty;
            var pass = new AssignmentPass { ResourceVariableCollection = GetVariables() };
            Context.AssemblyTakeoff.AddPass();
            pass.PassSequenceId = ++_passId;
            _passCollection.Add(pass);
            return true;
         }
         catch (COMException ex)
         {
            // The takeoff rejects assemblies with select-at-takeoff items that have no default.
            // That exact message gets a longer explanation.
            if (!string.IsNullOrWhiteSpace(ex.Message) && string.Equals(ex.Message, "Assembly error: Select at takeoff line cannot be processed", StringComparison.InvariantCultureIgnoreCase))
            {
               error = @"This assembly contains one or more SELECT AT TAKEOFF items. There was no DEFAULT item specified in Estimating, so Bridge cannot process this assembly." + Environment.NewLine + Environment.NewLine + "Either specify a default Select At Takeoff item in Estimating, or add this takeoff to Estimating manually.";
            }
            else if (ex.ErrorCode == -2147219465)
            {
               error = "Input is too large";
            }
            else if (ex.ErrorCode == -2147219163)
            {
               error = Properties.Messages.E012;
            }
            else
            {
               // Only errors without a mapped text are logged.
               Context.Logger.LogError(ex);
               error = ex.Message;
            }
            return false;
         }
      }

      /// <summary>
      /// Refreshes the status line once the item list has loaded.
      /// </summary>
      public override void OnGetItemsCompleted()
      {
         base.OnGetItemsCompleted();

         NotifyTotals();
      }

      /// <summary>
      /// Shows the total quantity, the cost and the unit cost on the status line, with currency
      /// always in en-US format. Unit cost is shown only when both quantity and total exceed 0.01
      /// in size, and 0 otherwise. For example, a total of 250 over 10 EA shows "$25.00 / EA".
      /// </summary>
      private void NotifyTotals()
      {
         if (Context.AssemblyTakeoff == null)
         {
            return;
         }
         double totalAmount = Context.AssemblyTakeoff.TotalAmount;
         double value = 0;

         if (Math.Abs(Context.AssemblyTakeoff.TotalAssemblyQuantity) > 0.01 && Math.Abs(totalAmount) > 0.01)
         {
            value = totalAmount / Context.AssemblyTakeoff.TotalAssemblyQuantity;
         }
         StatusMessage =
            String.Format("Quantity: {0} {1}             Cost: {2}             {3} / {1}",
               String.Format("{0:0.00}", Context.AssemblyTakeoff.TotalAssemblyQuantity),
               Context.AssemblyTakeoff.AssemblyUnit, totalAmount.ToString("C", new CultureInfo("en-US")),
               value.ToString("C", new CultureInfo("en-US")));
      }

      [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We have to catch this exception from Sage.")]
      public override Boolean DeletePass(int passSequenceId)
      {
         AssignmentPass currentPass = _passCollection.FirstOrDefault(rec => rec.PassSequenceId == passSequenceId);
         if (currentPass == null)
         {
            return false;
         }
         int polatedPassIndex = _passCollection.IndexOf(currentPass);
         if (_isEditMode)
         {
            IPEAssemblyTakeoffEx assembly = Context.AssemblyTakeoff;

            // The sequence id is used as the 1-based pass number to load. A revised pass is loaded
            // from its replacement instead. For example, sequence 3 replaced at index 6 loads pass
            // 7.
            int passIndex = passSequenceId;
            if (_modifiedPassInfoCollection != null && _modifiedPassInfoCollection.Any())
            {
               PassRevisionInfo modifiedPass = _modifiedPassInfoCollection.FirstOrDefault(pass => pass.ActualPassSequenceId == currentPass.PassSequenceId);
               if (modifiedPass != null)
               {
                  passIndex = modifiedPass.NewPassIndex + 1;
               }
            }
            assembly.LoadVariablePassValues(passIndex);
            assembly.Quantity = assembly.Quantity * (-1);
            string error;
            // The negating pass's error is not checked, so deletion goes on even if it failed.
            AddPass(out error);
            _deletedPassIdCollection.Add(polatedPassIndex);
         }

         // The pass is flagged before the replay so that the replay leaves it out of the takeoff.
         _passCollection[polatedPassIndex].IsRemoved = true;

         ReSubmitAssemblyPassCollection();

         bool isOnlyPass;
         if (!_isEditMode)
         {
            _passCollection.RemoveAt(polatedPassIndex);
            isOnlyPass = _passCollection.Count == 1;
         }
         else
         {
            // In edit mode, deleted passes stay in the list, so emptiness is judged against the
            // saved pass count.
            isOnlyPass = _originalPassCount == _deletedPassIdCollection.Count;
         }
         if (isOnlyPass)
         {
            // itemIndex counts every line, 1-based, while only Item lines are zeroed.
            ICollection<EstMapItem> items = Context.GetItems();
            int itemIndex = 1;
            // This flag stops ChangrenlaVioQuantity from recording the zero quantities below as
            // user overrides while they are being reset.
            _resetQuantityOnDeletingPass = true;
            foreach (var item in items)
            {
               if (item.LineType == LineType.Item)
               {
                  string error;
                  Context.SetItemVariableValue(itemIndex, "Quantity", "0", out error);
               }
               itemIndex++;
            }
            _resetQuantityOnDeletingPass = false;
         }

         return true;
      }

      /// <summary>
      /// Undoes the passes added in this session and adds them again in order, applying the
      /// optional callback to each pass before it is committed. Outside edit mode, Count - 1 passes
      /// are undone, keeping the live last pass. In edit mode, the passes from _passCountBeforeEdit
      /// on are undone, leaving loaded passes untouched. Removed passes are not written back, so
      /// the undo drops them. Item overrides are written again at the end.
      /// </summary>
      private void ReSubmitAssemblyPassCollection(Action<int, AssignmentPass> onPassSubmiting = null)
      {
         var assembly = Context.AssemblyTakeoff;
         for (int undoneCount = 0, passCount = _isEditMode == false ? (_passCollection.Count - 1) : (_passCollection.Count - _passCountBeforeEdit); undoneCount < passCount; undoneCount++)
         {
            assembly.UndoPass();
         }
         for (int index = 0; index < (_isEditMode == false ? _passCollection.Count - 1 : _passCollection.Count - _passCountBeforeEdit); index++)
         {
            // index runs from zero, and the offset moves it past the loaded passes in edit mode.
            // The callback and UpdateResourceVariableValue get the absolute position.
            AssignmentPass pass = _passCollection[index + _passCountBeforeEdit];
            if (!pass.IsRemoved)
            {
               foreach (var variable in pass.ResourceVariableCollection)
               {
                  string error;
                  // Values are written back with the current culture so that
                  // UpdateResourceVariableValue's double.TryParse can read them back.
                  UpdateResourceVariableValue(variable.Name, variable.Value.GetDouble().ToString("R", CultureInfo.CurrentCulture), index + _passCountBeforeEdit, out error);
               }
               if (onPassSubmiting != null)
               {
                  onPassSubmiting(index + _passCountBeforeEdit, pass);
               }
               if (index < _passCollection.Count - 1)
               {
                  // Quantity is set after the callback, so a Quantity edit made in the callback
                  // has already updated pass.Quantity.
                  Context.AssemblyTakeoff.Quantity = pass.Quantity;
                  Context.AssemblyTakeoff.AddPass();
               }
            }
         }
         // A replay regenerates item quantities, so hand overrides are matched by the phase and
         // item id built by Helper.CreateItemId and set again.
         if (_overridenItemCollection != null && _overridenItemCollection.Any())
         {
            List<EstMapItem> items = Context.GetItems().ToList();
            var itemIndex = 1;
            foreach (EstMapItem item in items)
            {
               foreach (var overridenItem in _overridenItemCollection)
               {
                  if (string.Equals(Helper.CreateItemId(overridenItem.PhaseCode, overridenItem.ItemCode), item.EstItemId))
                  {
                     string error;
                     // The override is written with the current culture for the same round trip
                     // through parsing.
                     Context.SetItemVariableValue(itemIndex, "Quantity", overridenItem.Quantity.ToString("R", CultureInfo.CurrentCulture), out error);
                  }
               }
               itemIndex++;
            }
         }
      }

      /// <summary>
      /// Restores a session from a context string produced by Takeoff, loading the saved record
      /// into the takeoff. It rebuilds one pass per existing takeoff pass, renumbers sequence ids
      /// around deleted passes and rebuilds revision entries. Returns false with a readable message
      /// on any failure, after clearing state.
      /// </summary>
      public override Boolean LoadAssignment(string context, out string error)
      {
         error = String.Empty;
         try
         {
            var assemblyContext = new SageAssignmentContext();
            var reader = new RStringReader(ref context);
            assemblyContext.StreamIn(reader);
            int id;
            if (String.IsNullOrEmpty(assemblyContext.RecordId) || !int.TryParse(assemblyContext.RecordId, out id))
            {
               // A missing or non-numeric record id is reported through the catch below as a
               // failed load.
               throw new ArgumentException("recordId");
            }
            // Clear runs first because it resets edit state. The fields below then switch edit
            // mode on again from the saved context.
            Clear();
            _assemblyResourceId = assemblyContext.AssemblyResourceId;
            _isEditMode = true;
            _overridenItemCollection = assemblyContext.OverridenItemCollection;
            _deletedPassIdCollection = assemblyContext.DeletedPassIdCollection;
            _originalPassCount = assemblyContext.OriginalPassCount;
            Context.AssemblyTakeoff.LoadAssemblyByRecNum(id);
            Context.Notes = Context.AssemblyTakeoff.Notes;
            IPEAssemblyTakeoffEx assembly = Context.AssemblyTakeoff;

            int passCount = assembly.PassCount;
            // This drops the placeholder pass that Initialize seeded during Clear. The list is
            // rebuilt from the takeoff instead.
            _passCollection.Clear();
            _passCountBeforeEdit = passCount;
            _passId = 0;
            for (int iCount = 1; iCount <= passCount; iCount++)
            {
               assembly.LoadVariablePassValues(iCount);
               var pass = new AssignmentPass
               {
                  ResourceVariableCollection = GetVariables()
               };

               // Deleted entries are 0-based positions compared against 1-based iCount, and passes
               // past the original count are not renumbered. For example, with deletions [1] and
               // an original count of 3, iCount 3 gets id 2 and iCount 4 gets id 4.
               int removedBeforeCount = _deletedPassIdCollection.Count(a => a < iCount);
               if (iCount > _originalPassCount)
               {
                  removedBeforeCount = 0;
               }

               _passId = pass.PassSequenceId = iCount - removedBeforeCount;
               int existingPassId = 0;
               _passCollection.Add(pass);
               // A saved pass id that differs from its position, or that follows a deletion, marks
               // a pass revised in an earlier session. It is recorded with IsNew false so the next
               // edit builds a fresh negate-and-replace pair.
               if (assemblyContext.PassIdCollection.Count > iCount - 1 && !_deletedPassIdCollection.Contains(iCount - 1))
               {
                  existingPassId = Convert.ToInt16(assemblyContext.PassIdCollection[iCount - 1]);
                  if (existingPassId != iCount - 1 || removedBeforeCount != 0)
                  {
                     _modifiedPassInfoCollection.Add(new PassRevisionInfo { ActualPassIndex = iCount - 1, NewPassIndex = existingPassId, IsNew = false, ActualPassSequenceId = _passId });
                  }
               }
            }

            // Override quantities are refreshed from the quantities the reloaded takeoff generated
            // for matching items.
            if (_overridenItemCollection != null && _overridenItemCollection.Any())
            {
               ICollection<EstMapItem> items = Context.GetItems();
               foreach (var item in _overridenItemCollection)
               {
                  var key = Helper.CreateItemId(item.PhaseCode, item.ItemCode);
                  var existItem = items.FirstOrDefault(a => string.Equals(key, a.EstItemId));
                  if (existItem != null)
                  {
                     item.Quantity = existItem.QuantityGenerated;
                  }
               }
            }
            return true;
         }
         catch (Exception ex)
         {
            // Three specific messages from the takeoff are turned into explanations that the
            // assembly or item was deleted at the source.
            Clear();
            error = ex.Message;
            if (error == "Assembly not found.")
            {
               error = "Error occurred when loading the assignment." + Environment.NewLine +
                       "The assembly is deleted in the source ESTIMATE.";
            }
            else if (error == "At the end of the collection." || error == "Collection iterator is invalid.")
            {
               error = "Error occurred when loading the assignment." + Environment.NewLine +
                       "The item is deleted in the source ESTIMATE.";
            }
            return false;
         }
      }

      /// <summary>
      /// Ends the session. It resets edit state, deleted and revised pass lists, overrides and the
      /// faulted flag, then reseeds the single live pass. The resource id and takeoff notes are
      /// cleared only when an assembly had been added.
      /// </summary>
      public override void Clear()
      {
         FaultedState = false;
         _originalPassCount = 0;
         _deletedPassIdCollection.Clear();

         _isEditMode = false;
         _modifiedPassInfoCollection.Clear();
         _overridenItemCollection.Clear();
         _passCountBeforeEdit = 0;

         Initialize();
         _passCountBeforeEdit = 0;

         if (_resourceAdded)
         {
            _resourceAdded = false;
            _assemblyResourceId = string.Empty;
            Context.AssemblyTakeoff.Notes = string.Empty;
         }
      }

      /// <summary>
      /// Seeds the pass list with one pass, sequence id 1, as the live pass. It also turns off edit
      /// mode and clears overrides.
      /// </summary>
      private void Initialize()
      {
         _isEditMode = false;
         FaultedState = false;
         _passCollection.Clear();
         _passId = 1;
         _overridenItemCollection.Clear();
         _passCollection.Add(new AssignmentPass { PassSequenceId = _passId });
      }

      /// <summary>
      /// Unlike Clear, this keeps the pass list, the selected assembly and the revision list, and
      /// only resets edit flags, deletions, overrides and the faulted flag.
      /// </summary>
      public override void Close()
      {
         _isEditMode = false;
         _originalPassCount = 0;
         _deletedPassIdCollection.Clear();
         _overridenItemCollection.Clear();
         FaultedState = false;
      }

      /// <summary>
      /// Gives the replacement index for an original pass index that was revised, and the index
      /// itself otherwise, both as invariant-culture text. For example, index 1 replaced at 5 gives
      /// "5", and index 2 unrevised gives "2".
      /// </summary>
      private string GetPassId(int passIndex)
      {
         PassRevisionInfo pass = _modifiedPassInfoCollection.FirstOrDefault(item => item.ActualPassIndex == passIndex);
         if (pass != null)
         {
            return pass.NewPassIndex.ToString(CultureInfo.InvariantCulture);
         }
         return passIndex.ToString(CultureInfo.InvariantCulture);
      }

      [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We have to catch this exception from Sage.")]
      public override AssignmentResult Takeoff()
      {
         var result = new AssignmentResult();
         var assemblyContext = new SageAssignmentContext();
         // Outside edit mode, removed passes are skipped. In edit mode, every position is written
         // so that the positions stay aligned with the takeoff's passes on reload.
         if (!_isEditMode)
         {
            for (int index = 0; index < _passCollection.Count; index++)
            {
               if (!_passCollection[index].IsRemoved)
               {
                  assemblyContext.PassIdCollection.Add(GetPassId(index));
               }
            }
         }
         else
         {
            for (int index = 0; index < _passCollection.Count; index++)
            {
               assemblyContext.PassIdCollection.Add(GetPassId(index));
            }
         }

         foreach (var passId in _deletedPassIdCollection)
         {
            assemblyContext.DeletedPassIdCollection.Add(passId);
         }

         foreach (var item in _overridenItemCollection)
         {
            assemblyContext.OverridenItemCollection.Add(item);
         }

         if (!_isEditMode)
         {
            // Count - 1 leaves out the live last pass. For example, three entries save 2.
            assemblyContext.OriginalPassCount = _passCollection.Count - 1;
         }
         else
         {
            assemblyContext.OriginalPassCount = _originalPassCount;
         }

         var writer = new RStringWriter();
         try
         {
            // Notes are put on the takeoff only for the commit and cleared afterwards. The record
            // id TakeoffEx returns is what LoadAssignment needs later.
            Context.AssemblyTakeoff.Notes = Context.Notes;
            int recordId = Context.AssemblyTakeoff.TakeoffEx();
            Context.AssemblyTakeoff.Notes = string.Empty;
            assemblyContext.RecordId = recordId.ToString(CultureInfo.InvariantCulture);
            assemblyContext.AssemblyResourceId = _assemblyResourceId;
            _passCountBeforeEdit = 0;
            result.IsSuccess = true;
            assemblyContext.StreamOut(writer);
            result.Context = writer.GetText();
            Clear();
         }
         catch (Exception ex)
         {
            result.IsSuccess = false;
            result.Error = ex.Message;
         }
         return result;
      }

      /// <summary>
      /// Returns "code description" once an assembly is loaded or selected. Otherwise it returns an
      /// empty string with an error.
      /// </summary>
      public override string GetCurrentAssemblyFullName(out string error)
      {
         error = string.Empty;
         if (_isEditMode || (!_isEditMode && _resourceAdded))
         {
            return String.Format("{0} {1}", _assemblyResourceId, Context.AssemblyTakeoff.Description.Trim());
         }
         else if (!_resourceAdded)
         {
            error = "No assembly is selected.";
         }
         return string.Empty;
      }

      /// <summary>
      /// Same condition as GetCurrentAssemblyFullName, returning only the trimmed description.
      /// </summary>
      public override string GetCurrentAssemblyName(out string error)
      {
         error = string.Empty;
         if (_isEditMode || (!_isEditMode && _resourceAdded))
         {
            return Context.AssemblyTakeoff.Description.Trim();
         }
         else if (!_resourceAdded)
         {
            error = "No assembly is selected.";
         }
         return string.Empty;
      }

      /// <summary>
      /// Records a hand-set item quantity, updating an existing override for the same phase and
      /// item or adding one. These overrides are reapplied after replays and saved by Takeoff.
      /// </summary>
      public override void ChangrenlaVioQuantity(string phaseCode, string itemCode, double quantity)
      {
         if (_resetQuantityOnDeletingPass)
         {
            return;
         }
         var item = _overridenItemCollection.FirstOrDefault(a => a.ItemCode == itemCode && a.PhaseCode == phaseCode);
         if (item != null)
         {
            item.Quantity = quantity;
         }
         else
         {
            _overridenItemCollection.Add(new ItemInfo { ItemCode = itemCode, PhaseCode = phaseCode, Quantity = quantity });
         }
      }

      #endregion
   }
}
