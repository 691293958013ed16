/*
 * Converts takeoff objects from pluggable takeoff engines into BridgeAssignmentTakeoffObject
 * instances, validates them and writes usage counts back to the engines. An engine is chosen in
 * one of two ways: through the factory's GetTakeoffEngine by system id, or by creating each export
 * in TakeoffEngineCollection until one accepts a drop, paste or clipboard data object. The
 * unused-object queries, single lookups, grab responses, clipboard loads and drop loads all pass
 * engine objects through GetBridgeAssignmentTakeoffObject. That method copies fields, numbers the
 * variables, appends a hidden description variable and marks duplicate variable names invalid.
 * CheckForInvalidMeasurements folds license state and validity into one error code and message,
 * and UpdateTkoUsedCount pushes counts back per system and project.
 */
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.TakeoffInterface;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;

namespace renlaVio.Bridge.Core.Extensions
{
    public static class TakeoffEngineExtensions
    {
        /// <summary>
        /// Maps a system id to its display name by exact, case-sensitive match. Only "renlaVio" and
        /// "Naviswork" are known, so any other id, "AsTOCtx" included, yields an empty string, and
        /// an E083 message built from it shows no system name.
        /// </summary>
        public static string GetTkoSystemDescription(this ITakeoffEngineFactory tkoFactory, string tkoSystemId)
        {
            switch (tkoSystemId)
            {
                case "renlaVio":
                    return "renlaVio Dimension";
                case "Naviswork":
                    return "Navisworks";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The new TkoProject keeps the engine context, which lets LoadTakeoffObject query the same
        /// engine again later. Description and variable quantities are trimmed, but
        /// OriginalDescription and DrawingDescription are copied as they are.
        /// </summary>
        private static BridgeAssignmentTakeoffObject GetBridgeAssignmentTakeoffObject(this TakeoffObject input, ITakeoffProjectContext context, string tkoSystemId)
        {
            var output = new BridgeAssignmentTakeoffObject()
            {
                Description = input.Description?.Trim(),
                OriginalDescription = input.OriginalDescription,
                DrawingDescription = input.DrawingDescription,
                TkoId = input.Id,
                TkoTypeId = input.TypeId,
                TkoSystemId = tkoSystemId,
                TkoProjectId = input.ProjectId,
                IsValid = input.IsValid,
                ErrorInfo = input.ErrorInfo,
                DefaultQuantityVariableName = input.DefaultQuantityVariableName,
                DefaultQuantityValue = input.DefaultQuantityValue,
                DefaultUnit = input.DefaultUnit,
                CreatedBy = input.CreatedBy,
                TkoProject = new BridgrenlaVioProject(false) { TakeoffProjectContext = context, TkoProjectId = input.ProjectId, TkoProjectName = input.ProjectName, TkoSystemId = tkoSystemId },
                TakeoffVariableCollection = new ObservableCollection<TakeoffVariableDto>()
            };
            // When the engine supplies no variable collection, the output keeps an empty
            // collection and gets no hidden description row either.
            if (input.TakeoffVariableCollection != null)
            {
                // Indexes follow the engine's enumeration order, starting at 0.
                var i = 0;
                foreach (var tv in input.TakeoffVariableCollection)
                {
                    var item = new TakeoffVariableDto()
                    {
                        Index = i++,
                        QuantityDisplayString = tv.DisplayString?.Trim(),
                        Description = tv.Description,
                        Quantity = tv.Quantity?.Trim(),
                        UnitOfMeasurement = tv.UnitOfMeasurement,
                        VariableName = tv.Name
                    };

                    output.TakeoffVariableCollection.Add(item);
                }
                // The hidden description row takes the next index after the real variables. With
                // three variables the indexes are 0, 1 and 2 and this row gets 3. Its Quantity
                // carries the trimmed object description.
                var td = new TakeoffVariableDto
                {
                    Index = i++,
                    Description = Constants.TkoDescriptionVariableName,
                    Quantity = input.Description?.Trim(),
                    VariableName = Constants.TkoDescriptionVariableName,
                    Hidden = true
                };
                output.TakeoffVariableCollection.Add(td);
            }

            // The duplicate check runs only on objects the engine reported as valid, so an
            // existing engine ErrorInfo is never overwritten.
            if (output.IsValid && output.TakeoffVariableCollection != null)
            {
                // The group key is VariableName, so a real variable named like
                // Constants.TkoDescriptionVariableName collides with the hidden row. Example:
                // Length, Area and Length form a group "Length" of count 2. The object becomes
                // invalid with E2095 formatted from its description and "Length". Only the first
                // duplicate group is reported.
                var tvDuplicate = output.TakeoffVariableCollection.GroupBy(x => x.VariableName).Where(g => g.Count() > 1).FirstOrDefault();
                if (tvDuplicate != null)
                {
                    var tvDuplicateRow = tvDuplicate.FirstOrDefault();
                    if (tvDuplicateRow != null)
                    {
                        output.IsValid = false;
                        output.ErrorInfo = string.Format(Messages.E2095, output.Description, tvDuplicateRow.VariableName); 
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// The LINQ chain is lazy, so exports are created one at a time until an engine's IsDropOk
        /// accepts the data, and later engines are never instantiated. The result pairs the engine
        /// with its export metadata, or is null when no engine accepts.
        /// </summary>
        private static Tuple<ITakeoffProjectContext, ITakeoffEngineMetadata> GetTakeoffEngine(ITakeoffEngineFactory tkoFactory, IDataObject data)
        {
            return tkoFactory.TakeoffEngineCollection
                .Select(item => new { item, instance = item.CreateExport().Value })
                .Where(a => a.instance.IsDropOk(data))
                .Select(a => new Tuple<ITakeoffProjectContext, ITakeoffEngineMetadata>(a.instance, a.item.Metadata))
                .FirstOrDefault();
        }

        private static Tuple<ITakeoffProjectContext, ITakeoffEngineMetadata> GetTakeoffEngineFromClipboardObject(ITakeoffEngineFactory tkoFactory)
        {
            // WPF clipboard access needs an STA thread, so callers must run on one.
            var data = Clipboard.GetDataObject();
            
            return GetTakeoffEngine(tkoFactory, data);
        }

        /// <summary>
        /// Folds a batch into a single result: E083 for an unlicensed system, E001 for a lone
        /// invalid item, E002 when all of several are invalid, E003 for a mix. A fully valid batch,
        /// or an empty one, returns InvalidMeasurementExists false and no code.
        /// </summary>
        public static InvalidMeasurementsSearchResult CheckForInvalidMeasurements(this IEnumerable<BridgeAssignmentTakeoffObject> tkoCollection)
        {
            var output = new InvalidMeasurementsSearchResult()
            {
                InvalidMeasurementExists = false
            };

            // The input is materialized so the later Any, All and Count calls do not enumerate the
            // source again.
            tkoCollection = tkoCollection.ToList();
            if (!tkoCollection.Any())
            {
                return output;
            }

            var licenseManager = ServiceLocatorHelper.Instance.LicenseManager;
            // The license check uses only the first item's system id; other items' systems are not
            // checked.
            var tkoSystemId = tkoCollection.FirstOrDefault().TkoSystemId;
            // An unlicensed system returns right away, before any item's validity is looked at.
            if (!licenseManager.IsTakeoffInterfaceRegistered(tkoSystemId))
            {
                output.ErrorCode = "E083";
                var factory = ServiceLocatorHelper.Instance.TakeoffEngineFactory;
                output.ErrorInfo = string.Format(Messages.E083, factory.GetTkoSystemDescription(tkoSystemId));
                output.InvalidMeasurementExists = true;
                return output;
            }

            if (tkoCollection.All(item => item.IsValid))
            {
                return output;
            }

            // A lone invalid item passes its own ErrorInfo through with no heading or bullet.
            if (tkoCollection.Any(item => !item.IsValid) && tkoCollection.Count() == 1)
            {
                output.ErrorCode = "E001";
                output.ErrorInfo = tkoCollection.First().ErrorInfo;
                output.InvalidMeasurementExists = true;
            }
            else if (tkoCollection.All(item => !item.IsValid))
            {
                // Reached only with two or more items, all invalid.
                output.ErrorCode = "E002";
                var message = string.Empty;
                foreach (var takeoffObject in tkoCollection)
                {
                    // Blank errors are dropped, and so is any error already contained as a
                    // substring in the text built so far. Each error that remains becomes a bullet
                    // on its own line.
                    if (!string.IsNullOrWhiteSpace(takeoffObject.ErrorInfo) && !message.Contains(takeoffObject.ErrorInfo))
                    {
                        message = string.Format("{0}{1}{2} {3}", message, Environment.NewLine, "•", takeoffObject.ErrorInfo);
                    }
                }
                output.ErrorInfo = string.Format("{0}{1}{2}", Messages.W057, Environment.NewLine, message);
                output.InvalidMeasurementExists = true;
            }
            else if (tkoCollection.Any(item => !item.IsValid))
            {
                // Reached with at least two items, some valid and some not.
                output.ErrorCode = "E003";
                var message = string.Empty;
                foreach (var takeoffObject in tkoCollection)
                {
                    if (!string.IsNullOrWhiteSpace(takeoffObject.ErrorInfo) && !message.Contains(takeoffObject.ErrorInfo))
                    {
                        message = string.Format("{0}{1}{2} {3}", message, Environment.NewLine, "•", takeoffObject.ErrorInfo);
                    }
                }
                // The W058 heading gets the invalid and valid counts. Five items with two invalid
                // give arguments 2 and 3, followed by a line break and the bullet list, which
                // itself starts on a new line.
                output.ErrorInfo = string.Format("{0}{1}{1} {2}", 
                    string.Format(Messages.W058, tkoCollection.Count(item => !item.IsValid), tkoCollection.Count(item => item.IsValid)),
                    Environment.NewLine, message);
                output.InvalidMeasurementExists = true;
            }

            return output;
        }

        /// <summary>
        /// Builds a project wrapper for each project the engine reports. Each wrapper carries the
        /// engine context so later calls can reach the same engine.
        /// </summary>
        public static Collection<BridgrenlaVioProject> GetAllProjects(this ITakeoffEngineFactory factory, string tkoSystemId, string tkoSystemName)
        {
            var context = factory.GetTakeoffEngine(tkoSystemId);
            var projectCollection = new Collection<BridgrenlaVioProject>();
            foreach (var projectObject in context.GetAllProjects())
            {
                projectCollection.Add(new BridgrenlaVioProject(false) { TkoSystemId = tkoSystemId, TkoProjectName = projectObject.Name, TkoProjectId = projectObject.Id, TakeoffProjectContext = context, TkoSystemName = tkoSystemName });
            }

            return projectCollection;
        }

        /// <summary>
        /// Resolves the engine by id and asks it directly; no result is cached.
        /// </summary>
        public static bool CanReportTkoLoadProgress(this ITakeoffEngineFactory tkoFactory, string tkoSystemId)
        {
            return tkoFactory.GetTakeoffEngine(tkoSystemId).CanReportTkoLoadProgress();
        }

        /// <summary>
        /// The four GetAllUnusedTakeoffObjects overloads differ only in forwarding a user id and/or
        /// a progress callback to the engine. Each returns null when the engine returns null.
        /// Otherwise it returns an ObservableCollection that skips null entries and converts the
        /// rest.
        /// </summary>
        public static ICollection<BridgeAssignmentTakeoffObject> GetAllUnusedTakeoffObjects(this ITakeoffEngineFactory tkoFactory, ICollection<string> tkoTypeIdCollection, ICollection<string> tkoIdCollection,
            string tkoProjectId, string tkoSystemId, Action<int, int> reportProgres)
        {
            ICollection<BridgeAssignmentTakeoffObject> projectCollection = null;
            var context = tkoFactory.GetTakeoffEngine(tkoSystemId);
            var tkoCollection = context.GetAllUnusedTakeoffObjects(tkoTypeIdCollection, tkoIdCollection, tkoProjectId, reportProgres);
            if (tkoCollection != null)
            {
                projectCollection = new ObservableCollection<BridgeAssignmentTakeoffObject>();
                foreach (var tko in tkoCollection)
                {
                    if (tko != null)
                    {
                        projectCollection.Add(tko.GetBridgeAssignmentTakeoffObject(context, tkoSystemId));
                    }
                }
            }

            return projectCollection;
        }

        /// <summary>
        /// Same as the overload above, with a userId passed to the engine as well.
        /// </summary>
        public static ICollection<BridgeAssignmentTakeoffObject> GetAllUnusedTakeoffObjects(this ITakeoffEngineFactory tkoFactory, ICollection<string> tkoTypeIdCollection, ICollection<string> tkoIdCollection,
           string tkoProjectId, string tkoSystemId, string userId, Action<int, int> reportProgres)
        {
            ICollection<BridgeAssignmentTakeoffObject> projectCollection = null;
            var context = tkoFactory.GetTakeoffEngine(tkoSystemId);
            var tkoCollection = context.GetAllUnusedTakeoffObjects(tkoTypeIdCollection, tkoIdCollection, tkoProjectId, userId, reportProgres);
            if (tkoCollection != null)
            {
                projectCollection = new ObservableCollection<BridgeAssignmentTakeoffObject>();
                foreach (var tko in tkoCollection)
                {
                    if (tko != null)
                    {
                        projectCollection.Add(tko.GetBridgeAssignmentTakeoffObject(context, tkoSystemId));
                    }
                }
            }

            return projectCollection;
        }

        /// <summary>
        /// Same conversion without a progress callback or user id.
        /// </summary>
        public static ICollection<BridgeAssignmentTakeoffObject> GetAllUnusedTakeoffObjects(this ITakeoffEngineFactory tkoFactory, ICollection<string> tkoTypeIdCollection, ICollection<string> tkoIdCollection,
            string tkoProjectId, string tkoSystemId)
        {
            ICollection<BridgeAssignmentTakeoffObject> projectCollection = null;
            var context = tkoFactory.GetTakeoffEngine(tkoSystemId);
            var tkoCollection = context.GetAllUnusedTakeoffObjects(tkoTypeIdCollection, tkoIdCollection, tkoProjectId);
            if (tkoCollection != null)
            {
                projectCollection = new ObservableCollection<BridgeAssignmentTakeoffObject>();
                foreach (var tko in tkoCollection)
                {
                    if (tko != null)
                    {
                        projectCollection.Add(tko.GetBridgeAssignmentTakeoffObject(context, tkoSystemId));
                    }
                }
            }

            return projectCollection;
        }

        /// <summary>
        /// Same conversion with a user id but no progress callback.
        /// </summary>
        public static ICollection<BridgeAssignmentTakeoffObject> GetAllUnusedTakeoffObjects(this ITakeoffEngineFactory tkoFactory, ICollection<string> tkoTypeIdCollection, ICollection<string> tkoIdCollection,
           string tkoProjectId, string tkoSystemId, string userId)
        {
            ICollection<BridgeAssignmentTakeoffObject> projectCollection = null;
            var context = tkoFactory.GetTakeoffEngine(tkoSystemId);
            var tkoCollection = context.GetAllUnusedTakeoffObjects(tkoTypeIdCollection, tkoIdCollection, tkoProjectId, userId);
            if (tkoCollection != null)
            {
                projectCollection = new ObservableCollection<BridgeAssignmentTakeoffObject>();
                foreach (var tko in tkoCollection)
                {
                    if (tko != null)
                    {
                        projectCollection.Add(tko.GetBridgeAssignmentTakeoffObject(context, tkoSystemId));
                    }
                }
            }

            return projectCollection;
        }

        /// <summary>
        /// Returns null when the engine finds no object for the id. A found object goes through the
        /// same conversion, duplicate check included.
        /// </summary>
        public static BridgeAssignmentTakeoffObject GetTakeoffObject(this ITakeoffProjectContext takeoffEngine, string tkoSystemId, string tkoId)
        {
            var tko = takeoffEngine.GetTakeoffObject(tkoId);
            BridgeAssignmentTakeoffObject output = null;

            if (tko != null)
            {
                output = tko.GetBridgeAssignmentTakeoffObject(takeoffEngine, tkoSystemId);
            }

            return output;
        }

        /// <summary>
        /// Resolves the engine by system id, then delegates to the context overload above.
        /// </summary>
        public static BridgeAssignmentTakeoffObject GetTakeoffObject(this ITakeoffEngineFactory tkoFactory, string tkoSystemId, string tkoId)
        {
            var takeoffEngine = tkoFactory.GetTakeoffEngine(tkoSystemId);

            return takeoffEngine.GetTakeoffObject(tkoSystemId, tkoId);
        }

        /// <summary>
        /// Refreshes an object from the engine context captured when it was created. result stays
        /// false, and the object stays unchanged, when there is no project or context or the engine
        /// no longer finds the id.
        /// </summary>
        public static void LoadTakeoffObject(this BridgeAssignmentTakeoffObject takeoffObject, out bool result)
        {
            result = false;
            if (takeoffObject.TkoProject != null && takeoffObject.TkoProject.TakeoffProjectContext != null)
            {
                var updatedTakeoffObject = takeoffObject.TkoProject.TakeoffProjectContext.GetTakeoffObject(takeoffObject.TkoSystemId, takeoffObject.TkoId);
                if (updatedTakeoffObject == null)
                {
                    return;
                }

                // Identity fields such as TkoId, TkoSystemId and TkoProject are kept. Only
                // descriptive, validity and quantity data are copied over.
                takeoffObject.Description = updatedTakeoffObject.Description;
                takeoffObject.IsValid = updatedTakeoffObject.IsValid;
                takeoffObject.ErrorInfo = updatedTakeoffObject.ErrorInfo;
                takeoffObject.DefaultQuantityVariableName = updatedTakeoffObject.DefaultQuantityVariableName;
                takeoffObject.DefaultQuantityValue = updatedTakeoffObject.DefaultQuantityValue;
                takeoffObject.DefaultUnit = updatedTakeoffObject.DefaultUnit;
                takeoffObject.CreatedBy = updatedTakeoffObject.CreatedBy;
                // The variable collection is replaced by the fresh instance, hidden description
                // row included, rather than updated in place.
                takeoffObject.TakeoffVariableCollection = updatedTakeoffObject.TakeoffVariableCollection;
                takeoffObject.IsLoaded = true;
                result = true;
            }
        }

        public static void UpdateTkoUsedCount(this ITakeoffEngineFactory tkoFactory, IEnumerable<BridgeAssignmentTakeoffObject> tkoCollection, bool useAbsoluteValue = false)
        {
            // Objects are grouped by system and project so the engine for each group is looked up
            // once. A mixed input such as two Navisworks items and one renlaVio item gives two
            // groups.
            var tkoGroup = tkoCollection.GroupBy(tko => new { tko.TkoSystemId, tko.TkoProjectId }).Select(tkoObject => new
            {
                tkoObject.Key.TkoSystemId,
                tkoObject.Key.TkoProjectId,
                TkoObjects = tkoObject.ToList()
            });

            // Each group's engine is resolved once, before its objects are processed.
            foreach (var tko in tkoGroup)
            {
                var tkoContext = tkoFactory.GetTakeoffEngine(tko.TkoSystemId);
                foreach (var takeoffObject in tko.TkoObjects)
                {
                    if (useAbsoluteValue)
                    {
                        // For Naviswork objects in absolute mode, a -1 update always comes first
                        // and a +1 follows only when UsedCount is positive. A count of 3 sends -1
                        // then +1; a count of 0 sends only -1.
                        if (tko.TkoSystemId == "Naviswork")
                        {
                            tkoContext.UpdateUsedTakeOffObjectCount(takeoffObject.TkoId, -1, 0);
                            if (takeoffObject.UsedCount > 0)
                            {
                                tkoContext.UpdateUsedTakeOffObjectCount(takeoffObject.TkoId, 1, 0);
                            }
                        }
                        else if(tko.TkoSystemId == "AsTOCtx")
                        {
                            // For AsTOCtx objects a single update is sent: +1 when UsedCount is
                            // positive, -1 otherwise.
                            if (takeoffObject.UsedCount > 0)
                            {
                                tkoContext.UpdateUsedTakeOffObjectCount(takeoffObject.TkoId, 1, 0);
                            }
                            else
                            {
                                tkoContext.UpdateUsedTakeOffObjectCount(takeoffObject.TkoId, -1, 0);
                            }
                        }
                        else
                        {
                            // Every other system receives the actual UsedCount, with 1 as the
                            // third argument in place of the 0 used elsewhere.
                            tkoContext.UpdateUsedTakeOffObjectCount(takeoffObject.TkoId, takeoffObject.UsedCount, 1);
                        }
                    }
                    else
                    {
                        // Outside absolute mode, every object gets a +1 with a third argument of
                        // 0, whatever its UsedCount.
                        tkoContext.UpdateUsedTakeOffObjectCount(takeoffObject.TkoId, 1, 0);
                    }
                }
                // UpdateUsedComplete is called once per group, and only when some object in it has
                // a positive UsedCount. A group where every count is zero still gets its -1
                // updates but no completion call.
                if (tko.TkoObjects.Any(a => a.UsedCount > 0))
                {
                    tkoContext.UpdateUsedComplete();
                }
            }
        }

        /// <summary>
        /// A new export is created for each engine until one accepts the drop. Unlike IsPasteOk, no
        /// license check is made. error is empty on success and E004 when no engine accepts.
        /// </summary>
        public static bool IsDropOk(this ITakeoffEngineFactory tkoFactory, IDataObject data, out string error)
        {
            error = string.Empty;
            foreach (var item in tkoFactory.TakeoffEngineCollection)
            {
                if (item.CreateExport().Value.IsDropOk(data))
                {
                    return true;
                }
            }
            error = Messages.E004;

            return false;
        }

        /// <summary>
        /// The first engine that accepts the paste decides the result. If its application id is not
        /// licensed, the method fails with E083 naming ApplicationDisplayName, and later engines
        /// are not tried.
        /// </summary>
        public static bool IsPasteOk(this ITakeoffEngineFactory tkoFactory, IDataObject data, out string error)
        {
            error = string.Empty;
            foreach (var item in tkoFactory.TakeoffEngineCollection)
            {
                if (item.CreateExport().Value.IsPasteOk(data))
                {
                    if (!tkoFactory.IsTakeoffInterfaceRegistered(item.Metadata.ApplicationId))
                    {
                        error = string.Format(Messages.E083, item.Metadata.ApplicationDisplayName);
                        return false;
                    }
                    return true;
                }
            }
            error = Messages.E004;

            return false;
        }

        /// <summary>
        /// Delegates to the license manager from the service locator; the factory argument plays no
        /// part.
        /// </summary>
        public static bool IsTakeoffInterfaceRegistered(this ITakeoffEngineFactory tkoFactory, string tkoSystem)
        {
            return ServiceLocatorHelper.Instance.LicenseManager.IsTakeoffInterfaceRegistered(tkoSystem);
        }
        
        /// <summary>
        /// The engine is chosen by a case-insensitive match of ApplicationId against tkoSystemId,
        /// not by the message content. Null is returned when no engine matches, with error empty,
        /// or when the engine yields no response, with error set by the engine.
        /// </summary>
        public static BridgeAssignmentTakeoffObject ReadGrabTkoQuantityResponse(this ITakeoffEngineFactory tkoFactory, string tkoSystemId, WMCopyData data, int objectId, out string error)
        {
            error = string.Empty;
            var takeoffEngine = tkoFactory.TakeoffEngineCollection
                .Select(item => new { item, instance = item.CreateExport().Value })
                .Where(a => string.Equals(a.item.Metadata.ApplicationId, tkoSystemId, StringComparison.InvariantCultureIgnoreCase))
                .Select(a => a.instance)
                .FirstOrDefault();

            if (takeoffEngine == null)
            {
                return null;
            }

            // The raw window-message fields are unpacked from WMCopyData and passed to the engine
            // along with the caller's object id.
            var response = takeoffEngine.ReadGrabTkoQuantityResponse(data.Hwnd, data.Msg, data.WParam, data.LParam, objectId, out error);
            if (response == null)
            {
                return null;
            }

            return response.GetBridgeAssignmentTakeoffObject(takeoffEngine, tkoSystemId);
        }

        /// <summary>
        /// Any exception returns null rather than an empty collection. This includes the case where
        /// no engine accepts the clipboard data and the context is null.
        /// </summary>
        public static ICollection<BridgeAssignmentTakeoffObject> LoadFromClip(this ITakeoffEngineFactory tkoFactory)
        {
            try
            {
                ICollection<BridgeAssignmentTakeoffObject> tkoCollection = new Collection<BridgeAssignmentTakeoffObject>();
                var context = GetTakeoffEngineFromClipboardObject(tkoFactory);
                var takeoffCollection = context.Item1.LoadFromClip();

                foreach (var tko in takeoffCollection)
                {
                    // The system id stored on each object comes from the accepting engine's
                    // metadata ApplicationId.
                    tkoCollection.Add(tko.GetBridgeAssignmentTakeoffObject(context.Item1, context.Item2.ApplicationId));
                }

                return tkoCollection;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// There is no exception handling here. A null collection from the engine gives an empty
        /// collection.
        /// </summary>
        public static ICollection<BridgeAssignmentTakeoffObject> LoadFromDrop(this ITakeoffEngineFactory tkoFactory, IDataObject data)
        {
            ICollection<BridgeAssignmentTakeoffObject> tkoCollection = new Collection<BridgeAssignmentTakeoffObject>();
            var context = GetTakeoffEngine(tkoFactory, data);
            var takeoffCollection = context.Item1.LoadFromDrop(data);
            if (takeoffCollection == null)
            {
                return new Collection<BridgeAssignmentTakeoffObject>();
            }
            foreach (var tko in takeoffCollection)
            {
                // As with clipboard loads, the system id is the accepting engine's ApplicationId,
                // and each object holds that engine's context.
                tkoCollection.Add(tko.GetBridgeAssignmentTakeoffObject(context.Item1, context.Item2.ApplicationId));
            }

            return tkoCollection;
        }
    }
}
