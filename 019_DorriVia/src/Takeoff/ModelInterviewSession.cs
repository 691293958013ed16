/*
 * Wraps one model's interview. The constructor loads an estimate model, or copies a standard DB
 * model into an estimate model. It then makes every item and assembly line carry variables and
 * passes that match its current takeoff variables, builds interview lines, loads the model into a
 * proxy and validates the answers. Callers edit line, field and variable answers on the interview
 * objects. EvaluateFormulas pushes those edits to the proxy, lets it evaluate, and pulls every
 * result back into both interview objects and entities, so the entity copy holds the value last
 * synchronised with the proxy. Writing saves the model and rebuilds the proxy, and Dispose
 * releases the cache and the proxy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorriVia.Data;

namespace DorriVia.Takeoff
{
    /// <summary>
    ///     An interview session for a model.
    /// </summary>
    public sealed class ModelInterviewSession : IDisposable
    {
        /// <summary>
        /// Name given to the quantity variable that SyncLineVariablesWithSession adds when a line
        /// has none. Afterwards the quantity variable is found by its IsQuantity flag, not by this
        /// name.
        /// </summary>
        private const string QuantityName = "QUANTITY";

        /// <summary>
        /// Session cache shared by every takeoff session created here and passed to ModelGenerator.
        /// It also supplies both connection infos. Dispose sets it to null.
        /// </summary>
        private TakeoffSessionCache cache;

        /// <summary>
        /// Built when the session is constructed, before the constructor body runs.
        /// UnloadModelInterviewProxy sets it to null and LoadModelInterviewProxy builds a fresh
        /// one, which is how the write methods rebuild it.
        /// </summary>
        private IModelInterviewProxy Proxy { get; set; } = DBService.BuildModelInterviewProxy();

        /// <summary>
        /// Order matters here. The model's lines must be complete, either read or copied, before
        /// SetupLines syncs variables. SetupLines must build Lines before proxy results are pulled
        /// into them. Validation runs last so it sees the evaluated answers.
        /// </summary>
        internal ModelInterviewSession(ModelEntity model, EstimateConnectionInfo estimateConnectionInfo, StandardDBConnectionInfo standardDBConnectionInfo)
        {
            cache = new TakeoffSessionCache(estimateConnectionInfo, standardDBConnectionInfo);

            // Make sure the current model has all the required items and questions.
            if (model is EstimateModelEntity estimateModel)
            {
                // The factory is disposed right after the related entities are read; only what the
                // read puts on the model is kept.
                using (IServiceStrategyFactory serviceFactory = estimateConnectionInfo.CreateServiceStrategyFactory())
                {
                    var readOptions = new EntityReadOptions { ReadWithAll = true };
                    var readCaches = new EntityReadCacheSet(estimateConnectionInfo, readOptions);
                    IModelServiceStrategy modelServiceStrategy = serviceFactory.CreateModelServiceStrategy(
                        estimateConnectionInfo, readOptions, readCaches);

                    // Fills in the model's related entities in place. model and estimateModel are
                    // the same object, so Model sees them.
                    modelServiceStrategy.ReadRelatedModelEntities(model);
                }

                Model = estimateModel;
            }
            else
            {
                // Any model that is not an EstimateModelEntity is cast here, so a model of a third
                // type throws InvalidCastException.
                var standardDBModel = (StandardDBModelEntity)model;
                // Model is the estimate-side object returned by the copy. The standard DB model is
                // still used below to fill the cache.
                Model = standardDBModel.CopyToEstimateModelEntity(standardDBConnectionInfo);

                // Must run before ReadGroupModelToInsert, which numbers the group from
                // Model.Number.
                ModelTakeoffService.SetEstimateModelNumberIfNeeded(Model, estimateConnectionInfo);
                // Only computed on this path; for an estimate model GroupModelToInsert stays null.
                GroupModelToInsert = ReadGroupModelToInsert();

                // Adds to the cache the standard DB items already loaded on the source model's
                // lines.
                AddStandardDBItemsToCache(standardDBModel, cache);
            }

            SetupLines();

            // Every proxy call below uses the line's DisplaySequence as the line id.
            Proxy.LoadModel(Model, estimateConnectionInfo, standardDBConnectionInfo);
            // Pulls the proxy's evaluated answers into the interview lines that SetupLines built.
            UpdateModelInterviewFromProxy();

            AnswerValidator = new ModelAnswerValidator(Model, estimateConnectionInfo, standardDBConnectionInfo);
            ModelAnswerErrors errors = AnswerValidator.ValidateAnswers();
            // The validator's result overrides the status the proxy set just before. Any error
            // gives Interview.
            Model.Status = errors.ErrorCount == 0 ? ModelStatus.Complete : ModelStatus.Interview;
        }

        /// <summary>
        ///     The model involved, may not be written to the database yet.
        /// </summary>
        public EstimateModelEntity Model { get; }

        /// <summary>
        ///     The ModelAnswerValidator owned by the ModelInterviewSession.
        /// </summary>
        public ModelAnswerValidator AnswerValidator { get; }

        /// <summary>
        /// Group model from ReadGroupModelToInsert, written together with Model. It is null for
        /// estimate models and whenever no new group is needed.
        /// </summary>
        internal EstimateModelEntity GroupModelToInsert { get; }

        internal EstimateConnectionInfo EstimateConnectionInfo => cache.EstimateConnectionInfo;

        internal StandardDBConnectionInfo StandardDBConnectionInfo => cache.StandardDBConnectionInfo;

        /// <summary>
        /// Takeoff variables evaluated for each item or assembly line, keyed by DisplaySequence. A
        /// later line with the same sequence overwrites an earlier entry.
        /// </summary>
        internal Dictionary<int, TakeoffVariableCollection> TakeoffVariableCollectionDictionary { get; } = new Dictionary<int, TakeoffVariableCollection>();
        
        /// <summary>
        ///     Gets the collection of model interview lines.
        /// </summary>
        public ModelInterviewLineCollection Lines { get; } = new ModelInterviewLineCollection { IsReadOnlyInternal = true };

        /// <summary>
        /// Lets Dispose run its body once and makes VerifyNotDisposed reject later public calls.
        /// </summary>
        private bool IsDisposed { get; set; }

        /// <summary>
        ///     Releases all resources used by this instance.
        /// </summary>
        public void Dispose()
        {
            // A second Dispose call returns here, so the cache and proxy are released only once.
            if (IsDisposed)
            {
                return;
            }

            // Dispose the session cache.
            cache?.Dispose();
            cache = null;

            // Disposes the proxy and sets Proxy to null.
            UnloadModelInterviewProxy();
                
            IsDisposed = true;
        }

        /// <summary>
        ///     Writes the specified interview to the database.
        /// </summary>
        public void WriteInterview()
        {
            // Throws ObjectDisposedException once Dispose has run.
            VerifyNotDisposed();

            // Only fills a missing link; a link already on the model is kept.
            if (Model.StandardDBLinkInternal == null)
            {
                Model.StandardDBLinkInternal = cache.StandardDBLink;
            }

            ModelTakeoffService.SetReferenceIfNeeded(Model);

            var service = new EstimateService(EstimateConnectionInfo);
            // GroupModelToInsert is listed first. It is null for estimate models and when no new
            // group is needed.
            service.WriteEntities(new[] { GroupModelToInsert, Model });

            // After write, unload and re-load with potentially updated ids in takeoff passes.
            UnloadModelInterviewProxy();
            // The proxy was disposed just above, so LoadModelInterviewProxy builds a new one and
            // loads the written Model into it.
            LoadModelInterviewProxy();
        }

        /// <summary>
        ///     Writes the specified interview to the database, and generates the parts list.
        /// </summary>
        public void WriteInterviewAndGenerate(GenerateModelParameters parameters)
        {
            VerifyNotDisposed();

            // Writing and generation go through ModelGenerator with the shared cache. The proxy is
            // then rebuilt exactly as in WriteInterview.
            ModelGenerator.WriteInterviewAndGenerate(GroupModelToInsert, Model, parameters, cache);

            // After write, unload and re-load with potentially updated ids in takeoff passes.
            UnloadModelInterviewProxy();
            LoadModelInterviewProxy();
        }

        /// <summary>
        ///     Evaluates the formulas.
        /// </summary>
        public void EvaluateFormulas()
        {
            VerifyNotDisposed();

            // Call the model interview proxy to evaluate the answers.
            UpdateModelProxyFromInterview();

            // Evaluates in the proxy and copies every result back. Entities now equal the
            // interview values, so the next push sends only later edits.
            UpdateModelInterviewFromProxy();

            ModelAnswerErrors errors = AnswerValidator.ValidateAnswers();
            // Same status rule as the constructor: zero errors gives Complete, anything else gives
            // Interview, replacing the status the proxy just set.
            Model.Status = errors.ErrorCount == 0 ? ModelStatus.Complete : ModelStatus.Interview;
        }

        /// <summary>
        /// Adds a takeoff pass to an item or assembly line by copying the line's last pass; the
        /// proxy is told first, keyed by DisplaySequence. The new entity gets its ParentEntity but
        /// is not added to the line entity's TakeoffPasses here. The fixup loops in the next push
        /// or pull append it.
        /// </summary>
        internal ModelInterviewTakeoffPass AddTakeoffPass(ModelInterviewLine line)
        {
            Proxy.AddTakeoffPass(line.Entity.DisplaySequence);

            if (line.Entity.LineKind != ModelLineKind.Assembly && line.Entity.LineKind != ModelLineKind.Item)
            {
                throw new InvalidOperationException("Invalid line.");
            }

            int oldTakeoffPassesCount = line.Entity.TakeoffPasses.Count;

            // Number is one past the highest existing number, not the count. Passes 1, 2 and 4
            // give 5, and an empty list gives the default 0 + 1 = 1.
            var takeoffPassEntity = new ModelTakeoffPassEntity()
            {
                ParentEntity = line.Entity,
                Number = line.Entity.TakeoffPasses.Select(e => e.Number).DefaultIfEmpty().Max() + 1,
                Changed = true,
                Note = line.Entity.Note
            };

            // Requires the line to already have a pass. The copy source is the last pass by list
            // position, which need not carry the highest number.
            ModelTakeoffPassEntity lastPass = line.Entity.TakeoffPasses[oldTakeoffPassesCount - 1];

            // Copy field values.
            foreach (ModelFieldValueEntity fieldValue in lastPass.FieldValues)
            {
                // Each field value is copied into a new entity, so the new pass holds its own
                // value objects.
                takeoffPassEntity.FieldValues.AddIgnoreReadOnly(new ModelFieldValueEntity
                {
                    FieldKind = fieldValue.FieldKind,
                    Answer = fieldValue.Answer,
                    IsAnswerManual = fieldValue.IsAnswerManual
                });
            }

            // Copy the last pass's quantity values.
            int lastPassIndex = lastPass.VariablePasses.Count - 1;
            // Only the old pass's last variable pass is copied. The new takeoff pass starts with a
            // single variable pass numbered 1 that holds those values.
            var oldVariablePass = lastPass.VariablePasses[lastPassIndex];

            var variablePassEntity = new ModelVariablePassEntity { Number = 1 };
            takeoffPassEntity.VariablePasses.AddIgnoreReadOnly(variablePassEntity);

            foreach (ModelVariableValueEntity variableValue in oldVariablePass.VariableValues)
            {
                variablePassEntity.VariableValues.AddIgnoreReadOnly(new ModelVariableValueEntity
                {
                    Variable = variableValue.Variable,
                    VariableIsQuantity = variableValue.VariableIsQuantity,
                    ShowVariable = variableValue.ShowVariable,
                    Answer = variableValue.Answer,
                    IsAnswerManual = variableValue.IsAnswerManual
                });
            }

            // The interview pass goes only into the line's interview list. The update methods'
            // fixups later append its entity to the line entity.
            var takeoffPass = new ModelInterviewTakeoffPass(this, takeoffPassEntity);
            line.TakeoffPasses.AddIgnoreReadOnly(takeoffPass);

            return takeoffPass;
        }

        /// <summary>
        /// Adds a variable pass to a takeoff pass by copying its last variable pass, after telling
        /// the proxy the line's DisplaySequence and the takeoff pass number.
        /// </summary>
        internal ModelInterviewVariablePass AddVariablePass(ModelInterviewTakeoffPass takeoffPass)
        {
            Proxy.AddVariablePass(takeoffPass.Entity.ParentEntity.DisplaySequence, takeoffPass.Entity.Number);
            
            // Numbered one past the highest existing variable pass number: passes 1 and 2 give 3.
            var variablePass = new ModelVariablePassEntity
            {
                ParentEntity = takeoffPass.Entity,
                Number = takeoffPass.VariablePasses.Select(e => e.Entity.Number).DefaultIfEmpty().Max() + 1
            };

            // Requires the takeoff pass to have at least one variable pass.
            ModelInterviewVariablePass lastPass = takeoffPass.VariablePasses[takeoffPass.VariablePasses.Count - 1];
            foreach (ModelVariableValueEntity variableValue in lastPass.Entity.VariableValues)
            {
                variablePass.VariableValues.AddIgnoreReadOnly(new ModelVariableValueEntity
                {
                    Variable = variableValue.Variable,
                    VariableIsQuantity = variableValue.VariableIsQuantity,
                    ShowVariable = variableValue.ShowVariable,
                    Answer = variableValue.Answer,
                    IsAnswerManual = variableValue.IsAnswerManual
                });
            }

            // The entity values copied above are the ones last synchronised with the proxy. The
            // loop below overwrites them on the interview side with the last pass's current
            // interview answers, so edits not yet pushed are carried over too.
            var newPassToVariablePass = new ModelInterviewVariablePass(variablePass);

            int count = newPassToVariablePass.VariableValues.Count;
            // Values are paired by position, so both passes must list their values in the same
            // order. count comes from the new pass, which has one value for each value of the last
            // pass's entity.
            for (int varValueIndex = 0; varValueIndex < count; varValueIndex++)
            {
                ModelInterviewVariableValue vvalToEdit = newPassToVariablePass.VariableValues[varValueIndex];
                ModelInterviewVariableValue vval = lastPass.VariableValues[varValueIndex];

                vvalToEdit.Answer = vval.Answer;
                vvalToEdit.IsAnswerManual = vval.IsAnswerManual;
            }

            // As with takeoff passes, the new entity reaches the takeoff pass entity only through
            // the fixup loops in the update methods.
            takeoffPass.VariablePasses.AddIgnoreReadOnly(newPassToVariablePass);
            return newPassToVariablePass;
        }

        /// <summary>
        /// Collects only entities that are already loaded. Anything still pending a read is
        /// skipped, so nothing is read from the database here.
        /// </summary>
        private static void AddStandardDBItemsToCache(StandardDBModelEntity standardDBModel, TakeoffSessionCache cache)
        {
            foreach (ModelLineEntity modelLine in standardDBModel.Lines)
            {
                // A line with a loaded item is handled as an item line; only otherwise are its
                // assembly's details searched.
                if (!modelLine.IsItemEntityReadPending && modelLine.ItemEntity != null)
                {
                    cache.AddStandardDBItem(modelLine.ItemEntity);
                }
                else if (!modelLine.IsAssemblyReadPending && modelLine.Assembly is { IsDetailsReadPending: false })
                {
                    foreach (AssemblyDetailEntity detail in modelLine.Assembly.Details)
                    {
                        // Each assembly detail can contribute both its own standard DB item and,
                        // for item table details, every loaded item of the table.
                        if (!detail.IsItemEntityReadPendingInternal)
                        {
                            if (detail.ItemEntityInternal is StandardDBItemEntity standardDBItem)
                            {
                                cache.AddStandardDBItem(standardDBItem);
                            }
                        }

                        if (detail is StandardDBAssemblyItemTableDetailEntity itemTableDetail &&
                            !itemTableDetail.IsItemTableReadPending && itemTableDetail.ItemTable is { IsDetailsReadPending: false })
                        {
                            foreach (ItemTableDetailEntity itemTableItemDetail in itemTableDetail.ItemTable.Details)
                            {
                                if (!itemTableItemDetail.IsItemEntityReadPending && itemTableItemDetail.ItemEntity != null)
                                {
                                    cache.AddStandardDBItem(itemTableItemDetail.ItemEntity);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Brings a line entity in step with freshly evaluated takeoff variables. It ensures the
        /// quantity variable, drops variables no longer evaluated, adds new ones, then gives every
        /// takeoff and variable pass one value per variable. Example: takeoff variables LENGTH and
        /// WIDTH, line variables QUANTITY, LENGTH and DEPTH. DEPTH is removed, LENGTH gets
        /// EditSequence 0, WIDTH is added with EditSequence 1, and QUANTITY stays.
        /// </summary>
        private static void SyncLineVariablesWithSession(ModelLineEntity line, TakeoffVariableCollection takeoffVariables)
        {
            // The quantity variable is identified by its flag, not by name, and is exempt from
            // every removal below.
            ModelVariableEntity quantityEntity = line.Variables.FirstOrDefault(v => v.IsQuantity);
            if (quantityEntity == null)
            {
                line.Variables.AddIgnoreReadOnly(new ModelVariableEntity
                {
                    ParentEntity = line,
                    Name = QuantityName,
                    IsQuantity = true,
                    EditSequence = 0,
                    ShowVariable = true
                });

                // Re-read after the add so quantityEntity refers to the variable now in the
                // collection.
                quantityEntity = line.Variables.FirstOrDefault(v => v.IsQuantity);
            }
                
            // ToDictionary throws ArgumentException if two takeoff variables share a name.
            Dictionary<string, TakeoffVariable> newVarMap = takeoffVariables.ToDictionary(t => t.Name);
            
            // Remove any removed variables.
            for (int i = line.Variables.Count - 1; i >= 0; i--)
            {
                // Walking backwards keeps the indexes of not-yet-visited variables valid after
                // RemoveAtIgnoreReadOnly.
                ModelVariableEntity modelVariable = line.Variables[i];
                if (!modelVariable.IsQuantity && !newVarMap.ContainsKey(modelVariable.Name))
                {
                    line.Variables.RemoveAtIgnoreReadOnly(i);
                }
            }

            // Update the line with the newly evaluated variables from the take off session.
            foreach (TakeoffVariable takeoffVariable in takeoffVariables)
            {
                // EditSequence is the variable's position in the takeoff collection, so the line
                // follows the evaluated order. A quantity variable not named among the takeoff
                // variables keeps its existing sequence.
                int editSequence = takeoffVariables.IndexOf(takeoffVariable);

                // A variable matched by name keeps its other settings, such as ShowVariable.
                ModelVariableEntity existingVariable = line.Variables.FirstOrDefault(v => v.Name == takeoffVariable.Name);
                if (existingVariable != null)
                {
                    // Exists - sync edit sequence.
                    existingVariable.EditSequence = editSequence;
                }
                else
                {
                    // Doesn't exist - add.
                    line.Variables.AddIgnoreReadOnly(new ModelVariableEntity
                    {
                        ParentEntity = line,
                        Name = takeoffVariable.Name,
                        IsQuantity = false,
                        EditSequence = editSequence,
                    });
                }
            }

            // If no existing takeoff passes exist, add pass 1 with a default quantity value of blank.
            if (line.TakeoffPasses.Count == 0)
            {
                // The new pass takes the line's note and gets one empty field value for each
                // ModelFieldKind value.
                var takeoffPass = new ModelTakeoffPassEntity
                {
                    Number = 1,
                    Changed = true,
                    Note = line.Note
                };
                line.TakeoffPasses.AddIgnoreReadOnly(takeoffPass);

                // Add field values for the takeoff pass.
                foreach (ModelFieldKind fieldKind in Enum.GetValues(typeof(ModelFieldKind)))
                {
                    takeoffPass.FieldValues.AddIgnoreReadOnly(new ModelFieldValueEntity
                    {
                        FieldKind = fieldKind,
                        // No answer by default.
                    });
                }
            }

            // Update all take off passes to include variable passes and take off variables with default answers.
            foreach (ModelTakeoffPassEntity takeoffPass in line.TakeoffPasses.OrderBy(tp => tp.Number))
            {
                // After this, every pass has at least one variable pass; passes that already have
                // some are left alone.
                if (takeoffPass.VariablePasses.Count == 0)
                {
                    // If no existing variable passes set, add the default pass with default values for takeoff variables.
                    takeoffPass.VariablePasses.AddIgnoreReadOnly(new ModelVariablePassEntity
                    {
                        Number = 1,
                        // No default answer - default answer will be given later based on the current value.
                    });
                }

                // Each variable pass then gets a quantity value if it lacks one, loses values for
                // variables no longer evaluated, and gains values for new ones.
                foreach (ModelVariablePassEntity variablePass in takeoffPass.VariablePasses.OrderBy(vp => vp.Number))
                {
                    // Quantity.
                    if (variablePass.VariableValues.FirstOrDefault(v => v.VariableIsQuantity) == null)
                    {
                        // The quantity value's ShowVariable follows the line's quantity variable,
                        // falling back to true when that is null.
                        variablePass.VariableValues.AddIgnoreReadOnly(new ModelVariableValueEntity
                        {
                            Variable = line.Variables.FirstOrDefault(v => v.IsQuantity),
                            VariableIsQuantity = true,
                            ShowVariable = quantityEntity?.ShowVariable ?? true,
                            // No default answer - default answer will be given later based on the current value.
                        });
                    }

                    // Remove old variables from the line.
                    for (int i = variablePass.VariableValues.Count - 1; i >= 0; i--)
                    {
                        ModelVariableValueEntity variableValue = variablePass.VariableValues[i];

                        // Values are matched to variables by VariableName. The quantity value
                        // survives through its flag even though its name is not in newVarMap.
                        string variableName = variablePass.VariableValues[i].VariableName;
                        if (!newVarMap.ContainsKey(variableName) && !variableValue.VariableIsQuantity)
                        {
                            variablePass.VariableValues.RemoveAtIgnoreReadOnly(i);
                        }
                    }

                    // Update all the other new variables.
                    foreach (TakeoffVariable takeoffVariable in takeoffVariables)
                    {
                        string variableName = takeoffVariable.Name;

                        if (variablePass.VariableValues.FirstOrDefault(v => v.VariableName == variableName) == null)
                        {
                            // A new value shows by default; a line variable with the same name
                            // supplies its ShowVariable instead.
                            bool showVariable = true;
                            ModelVariableEntity existingModelVariable = line.Variables.FirstOrDefault(v => v.Name == variableName);
                            if (existingModelVariable != null)
                            {
                                showVariable = existingModelVariable.ShowVariable;
                            }

                            VariableEntity variableEntity = takeoffVariable.Variable;

                            string answer = string.Empty;
                            if (variableEntity.UseDefault)
                            {
                                // Variables marked UseDefault start from their numeric default
                                // with at most three decimals: 2.5 gives "2.5", 1.23456 gives
                                // "1.235" and 0 gives an empty string. Other variables start
                                // empty.
                                answer = takeoffVariable.Variable.DefaultValue.ToString("#.###");
                            }

                            variablePass.VariableValues.AddIgnoreReadOnly(new ModelVariableValueEntity
                            {
                                Variable = line.Variables.FirstOrDefault(v => v.Name == variableName),
                                VariableIsQuantity = false,
                                ShowVariable = showVariable,
                                Answer = answer,
                            });
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Variables must be synced before the interview lines wrap the entities. Lines are listed
        /// by DisplaySequence, the id the proxy uses.
        /// </summary>
        private void SetupLines()
        {
            EnsureLinesContainCorrectVariables();

            // Create the ModelInterviewLines to assign to the ModelInterviewSession.
            Lines.AddRangeIgnoreReadOnly(Model.Lines.OrderBy(l => l.DisplaySequence).Select(l => new ModelInterviewLine(this, l)));
        }

        /// <summary>
        /// Re-evaluates every item and assembly line against the current standard DB and syncs its
        /// variables and passes. A line whose item or assembly is missing, or whose assembly is a
        /// group, stops the whole setup with InvalidOperationException.
        /// </summary>
        private void EnsureLinesContainCorrectVariables()
        {
            // Restored in the finally block, so the cache gets its attached session back even when
            // a lookup throws.
            TakeoffSessionBase savedAttachedSession = cache.AttachedTakeoffSession;
            try
            {
                // Temporarily set the attached session to null in the cache so that evaluations do not use other takeoff sessions.
                cache.AttachedTakeoffSession = null;

                var standardDBItemService = new StandardDBService(StandardDBConnectionInfo);
                // The full standard DB item and assembly lists are read once and then searched for
                // each line.
                StandardDBItemEntityCollection standardDBItemCollection = standardDBItemService.ReadEntities().Items;

                var standardDBAssemblyService = new StandardDBAssemblyService(StandardDBConnectionInfo);
                StandardDBAssemblyEntityCollection standardDBAssemblyCollection = standardDBAssemblyService.ReadAssemblies();

                // All item lines are processed before any assembly line, each group in
                // DisplaySequence order.
                var modelLinesBySeq = Model.Lines.OrderBy(l => l.DisplaySequence).ToList();
                
                // Model Items: Update variables and answers.
                foreach (ModelLineEntity line in modelLinesBySeq.Where(l => l.LineKind == ModelLineKind.Item))
                {
                    // Matched on both phase code and item code; the first match wins.
                    StandardDBItemEntity item = standardDBItemCollection.FirstOrDefault(i => i.PhaseCode == line.PhaseCode && i.ItemCode == line.ItemCode);
                    if (item == null)
                    {
                        throw new InvalidOperationException("Item not found: " + line.PhaseCode.Trim() + " " + line.ItemCode.TrimEnd());
                    }

                    // Always take the newest note from the item.
                    line.Note = item.Note;
                
                    // Each line gets its own takeoff session on the shared cache, disposed after
                    // its variables are synced.
                    using (var session = new ItemTakeoffSession(cache))
                    {
                        session.AddItem(item);
                        session.EvaluateVariables();

                        SyncLineVariablesWithSession(line, session.TakeoffVariables);
                        TakeoffVariableCollectionDictionary[line.DisplaySequence] = session.TakeoffVariables;
                    }
                }

                // Model Assemblies: Update variables and answers.
                foreach (ModelLineEntity line in modelLinesBySeq.Where(l => l.LineKind == ModelLineKind.Assembly))
                {
                    StandardDBAssemblyEntity assembly = standardDBAssemblyCollection.FirstOrDefault(a => a.Name == line.AssemblyName);
                    if (assembly == null)
                    {
                        throw new InvalidOperationException("Assembly not found: " + line.AssemblyName);
                    }

                    if (assembly.IsGroup)
                    {
                        throw new InvalidOperationException("Group assembly not allowed: " + line.AssemblyName);
                    }

                    // Always take the newest note from the assembly.
                    line.Note = assembly.Note;
                
                    using (var session = new AssemblyTakeoffSession(assembly, cache))
                    {
                        session.EvaluateVariables();

                        SyncLineVariablesWithSession(line, session.TakeoffVariables);
                        TakeoffVariableCollectionDictionary[line.DisplaySequence] = session.TakeoffVariables;
                    }
                }
            }
            finally
            {
                cache.AttachedTakeoffSession = savedAttachedSession;
            }
        }

        /// <summary>
        /// Evaluates the model in the proxy and copies every result into the interview objects, and
        /// into the entities where they differ. Returns at once if Model is null.
        /// </summary>
        private void UpdateModelInterviewFromProxy()
        {
            if (Model == null)
                return;

            Proxy.EvaluateModel();

            // Status is compared by its int value. The constructor and EvaluateFormulas replace it
            // right afterwards with the validator's result.
            if ((int)Model.Status != Proxy.Status)
                Model.Status = (ModelStatus)Proxy.Status;

            foreach (ModelInterviewLine line in Lines)
            {
                ModelLineEntity entity = line.Entity;
                int id = entity.DisplaySequence;

                // Show/Hide
                bool showLine = Proxy.GetShowLine(id);
                line.ShowLine = showLine;
                // The interview line always gets the proxy value, while the entity is assigned
                // only on change.
                if (entity.UseLine != showLine)
                {
                    entity.UseLine = showLine;
                }

                // Question 
                if (ModelLineEntity.IsQuestionLineKind(entity.LineKind))
                {
                    string questionAnswer = Proxy.GetQuestionAnswer(id);
                    bool isAnswerManual = Proxy.GetQuestionHasManualAnswer(id);
                    string listItemAnswer = Proxy.GetListItemQuestionAnswer(id);
                    line.Answer = questionAnswer;
                    line.IsAnswerManual = isAnswerManual;
                    // Entity fields are assigned only when one of the three differs. The list item
                    // answer is kept on the entity only, not on the interview line.
                    if (entity.QuestionAnswer != questionAnswer ||
                        entity.IsQuestionAnswerManual != isAnswerManual ||
                        entity.ListItemAnswer != listItemAnswer)
                    {
                        entity.QuestionAnswer = questionAnswer;
                        entity.IsQuestionAnswerManual = isAnswerManual;
                        entity.ListItemAnswer = listItemAnswer;
                    }
                }
                else if (entity.LineKind == ModelLineKind.Assembly ||
                         entity.LineKind == ModelLineKind.Item)
                {
                    // Fixup takeoff passes.
                    for (int takeoffPassIndex = entity.TakeoffPasses.Count; takeoffPassIndex < line.TakeoffPasses.Count; takeoffPassIndex++)
                    {
                        entity.TakeoffPasses.AddIgnoreReadOnly(line.TakeoffPasses[takeoffPassIndex].Entity);
                    }

                    foreach (ModelInterviewTakeoffPass pass in line.TakeoffPasses)
                    {
                        ModelTakeoffPassEntity passEntity = pass.Entity;

                        // Fixup variable passes.
                        for (int variablePassIndex = passEntity.VariablePasses.Count; variablePassIndex < pass.VariablePasses.Count; variablePassIndex++)
                        {
                            // Same fixup for variable passes added through AddVariablePass.
                            passEntity.VariablePasses.AddIgnoreReadOnly(pass.VariablePasses[variablePassIndex].Entity);
                        }

                        int passNum = passEntity.Number;

                        if (entity.LineKind == ModelLineKind.Assembly)
                        {
                            // Each pass entity gets the assembly or item id the proxy reports for
                            // that line and pass number.
                            passEntity.AssemblyId = Proxy.GetTakeoffPassAssemblyId(id, passNum);
                        }
                        else if (entity.LineKind == ModelLineKind.Item)
                        {
                            passEntity.ItemId = Proxy.GetTakeoffPassItemId(id, passNum);
                        }

                        // Fixup field values.
                        foreach (ModelInterviewFieldValue value in pass.FieldValues)
                        {
                            ModelFieldValueEntity valueEntity = value.Entity;

                            // The proxy takes the field kind as the enum's integer value.
                            int fieldKind = Convert.ToInt32(valueEntity.FieldKind);

                            string answer = Proxy.GetFieldAnswer(id, passNum, fieldKind);
                            bool isAnswerManual = Proxy.GetFieldHasManualAnswer(id, passNum, fieldKind);

                            value.Answer = answer;
                            value.IsAnswerManual = isAnswerManual;
                            if (valueEntity.Answer != answer ||
                                valueEntity.IsAnswerManual != isAnswerManual)
                            {
                                // Changed is set on the pass only when a value differs; an
                                // unchanged pass keeps whatever flag it had.
                                passEntity.Changed = true;

                                valueEntity.Answer = answer;
                                valueEntity.IsAnswerManual = isAnswerManual;
                            }
                        }

                        // Fixup variable values.
                        foreach (ModelInterviewVariablePass variablePass in pass.VariablePasses)
                        {
                            int varPassNum = variablePass.Entity.Number;

                            foreach (ModelInterviewVariableValue value in variablePass.VariableValues)
                            {
                                ModelVariableValueEntity valueEntity = value.Entity;

                                string varName = valueEntity.VariableName;

                                string answer = Proxy.GetVariableAnswer(id, passNum, varPassNum, varName);
                                bool isAnswerManual = Proxy.GetVariableHasAnswer(id, passNum, varPassNum, varName);

                                value.Answer = answer;
                                value.IsAnswerManual = isAnswerManual;
                                if (valueEntity.Answer != answer ||
                                    valueEntity.IsAnswerManual != isAnswerManual)
                                {
                                    // A changed variable value also marks its takeoff pass as
                                    // changed.
                                    passEntity.Changed = true;

                                    valueEntity.Answer = answer;
                                    valueEntity.IsAnswerManual = isAnswerManual;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes only the values the caller edited. A value goes to the proxy when its interview
        /// copy differs from its entity copy, which holds the value last synchronised. Entities are
        /// not updated here; UpdateModelInterviewFromProxy does that after evaluation.
        /// </summary>
        private void UpdateModelProxyFromInterview()
        {
            if (Model == null)
                return;

            foreach (ModelInterviewLine line in Lines)
            {
                ModelLineEntity entity = line.Entity;
                int id = entity.DisplaySequence;

                // Question 
                if (ModelLineEntity.IsQuestionLineKind(entity.LineKind))
                {
                    if (entity.QuestionAnswer != line.Answer ||
                        entity.IsQuestionAnswerManual != line.IsAnswerManual)
                    {
                        // The answer and the manual flag are sent together, even if only one of
                        // them changed.
                        Proxy.SetQuestionAnswer(id, line.Answer);
                        Proxy.SetQuestionHasManualAnswer(id, line.IsAnswerManual);
                    }
                }
                else if (entity.LineKind == ModelLineKind.Assembly ||
                         entity.LineKind == ModelLineKind.Item)
                {
                    // Fixup takeoff passes.
                    for (int takeoffPassIndex = entity.TakeoffPasses.Count; takeoffPassIndex < line.TakeoffPasses.Count; takeoffPassIndex++)
                    {
                        // Same pass fixups as when pulling, so entity collections include passes
                        // added since the last update.
                        entity.TakeoffPasses.AddIgnoreReadOnly(line.TakeoffPasses[takeoffPassIndex].Entity);
                    }

                    foreach (ModelInterviewTakeoffPass pass in line.TakeoffPasses)
                    {
                        ModelTakeoffPassEntity passEntity = pass.Entity;

                        // Fixup variable passes.
                        for (int variablePassIndex = passEntity.VariablePasses.Count; variablePassIndex < pass.VariablePasses.Count; variablePassIndex++)
                        {
                            passEntity.VariablePasses.AddIgnoreReadOnly(pass.VariablePasses[variablePassIndex].Entity);
                        }

                        int passNum = pass.Entity.Number;

                        // Field Values
                        foreach (ModelInterviewFieldValue value in pass.FieldValues)
                        {
                            ModelFieldValueEntity valueEntity = value.Entity;

                            int fieldKind = Convert.ToInt32(valueEntity.FieldKind);

                            if (valueEntity.Answer != value.Answer ||
                                valueEntity.IsAnswerManual != value.IsAnswerManual)
                            {
                                // Ids here are the line's DisplaySequence, the pass numbers and
                                // the field kind's integer value, matching the getters used when
                                // pulling.
                                Proxy.SetFieldAnswer(id, passNum, fieldKind, value.Answer);
                                Proxy.SetFieldHasManualAnswer(id, passNum, fieldKind, value.IsAnswerManual);
                            }
                        }

                        // Variable Values
                        foreach (ModelInterviewVariablePass variablePass in pass.VariablePasses)
                        {
                            int varPassNum = variablePass.Entity.Number;

                            foreach (ModelInterviewVariableValue value in variablePass.VariableValues)
                            {
                                ModelVariableValueEntity valueEntity = value.Entity;

                                string varName = valueEntity.VariableName;

                                if (valueEntity.Answer != value.Answer ||
                                    valueEntity.IsAnswerManual != value.IsAnswerManual)
                                {
                                    Proxy.SetVariableAnswer(id, passNum, varPassNum, varName, value.Answer);
                                    Proxy.SetVariableHasAnswer(id, passNum, varPassNum, varName, value.IsAnswerManual);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds and loads a new proxy only when none exists. Both write methods call it right
        /// after unloading.
        /// </summary>
        private void LoadModelInterviewProxy()
        {
            // This function should never be called when the proxy is not null.
            if (Proxy != null) return;

            // Create and load the proxy.
            Proxy = DBService.BuildModelInterviewProxy();
            Proxy.LoadModel(Model, EstimateConnectionInfo, StandardDBConnectionInfo);
        }

        private void UnloadModelInterviewProxy()
        {
            // Returns when no proxy exists, so unloading twice does nothing.
            if (Proxy == null) return;

            Proxy?.Dispose();
            Proxy = null;
        }

        private void VerifyNotDisposed()
        {
            if (IsDisposed)
            {
                // The exception is named after the runtime type.
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Returns a new group model for the copied model. It returns null when no group applies or
        /// when the estimate already has a model with the group's name.
        /// </summary>
        private EstimateModelEntity ReadGroupModelToInsert()
        {
            // Load group models.
            var standardDBModelService = new StandardDBService(StandardDBConnectionInfo);
            StandardDBModelEntityCollection modelCollection = standardDBModelService.ReadModels();

            // Ordered by ordinal name comparison; Add throws ArgumentException if two group models
            // share a name.
            var groups = new SortedDictionary<string, StandardDBModelEntity>(StringComparer.Ordinal);
            foreach (StandardDBModelEntity model in modelCollection)
            {
                if (model.IsGroup)
                {
                    groups.Add(model.Name, model);
                }
            }

            // A null result means no group model is created.
            StandardDBModelEntity group = DorriVia.Algorithms.EntityHelper.ComputeGroupEntity(Model.Name, groups);
            if (group == null)
            {
                return null;
            }

            // Make sure the existing model group doesn't already exist.
            var service = new EstimateService(EstimateConnectionInfo);
            // An existing estimate model with the group's name means the group is not inserted
            // again.
            if (service.ReadModels(group.Name).Count > 0)
            {
                return null;
            }

            // Numbered right after the model: a model numbered 12 gives a group numbered 13.
            return new EstimateModelEntity
            {
                Name = group.Name,
                IsGroup = true,
                Number = Model.Number + 1
            };
        }
    }
}
