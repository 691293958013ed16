/*
 * Keeps an in-memory list of PlaneDuplicate records in step with the Navisworks takeoff database,
 * reading them through SelectIdsPairs on the shared BaseDbContext. The constructor subscribes to
 * the Loaded, Changed and Unloading events of the active document's takeoff database. The list is
 * rebuilt on load and whenever rows are inserted into or deleted from the objects table, and it is
 * emptied on unload. Errors while rebuilding are shown in a message box rather than passed back to
 * Navisworks.
 */
namespace renlaVio.CYTEREL.Addin.Utils {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using Autodesk.Navisworks.Api;
    using Autodesk.Navisworks.Api.Data;
    using Autodesk.Navisworks.Api.Takeoff;

    using Database;
    using Models.Entities;
    using Shared.Utils;

    using Application = Autodesk.Navisworks.Api.Application;

    /// <summary>
    /// Provides logic for managing duplicates.
    /// </summary>
    public class DuplicateController {
        /// <summary>
        /// An instance of the <see cref="BaseDbContext"/> class.
        /// </summary>
        private readonly BaseDbContext m_BaseContext;

        public DuplicateController(BaseDbContext baseContext) {
            m_BaseContext = baseContext;
            // Starts empty so Duplicates is not null before the first Loaded event.
            this.Duplicates = new List<PlaneDuplicate>();
            Application.ActiveDocument.GetTakeoff().Database.Loaded += this.Database_Loaded;
            Application.ActiveDocument.GetTakeoff().Database.Changed += this.Database_Changed;
            Application.ActiveDocument.GetTakeoff().Database.Unloading += this.Database_Unloading;
        }

        /// <summary>
        /// A rebuild assigns a new list, so a reference taken earlier keeps the old contents, while
        /// Unloading empties the current list in place.
        /// </summary>
        public IList<PlaneDuplicate> Duplicates { get; private set; }

        /// <summary>
        /// Fires when takeoff db is loaded.
        /// </summary>
        private void Database_Loaded(object sender, EventArgs e) {
            try {
                // With no document, no model or no takeoff set-up, the query is skipped and the
                // previous list stays.
                if (ControlCommandHelper.IsTakeoffSetup) {
                    this.Duplicates = m_BaseContext.SelectIdsPairs(
                        BaseDbContext.Takeoff.Database,
                        BaseDbContext.Takeoff.Objects.DbTableName)
                        .ToList();
                }
            } catch (Exception exc) {
                // The exception is shown, not rethrown, so a failed query leaves the previous list
                // in place.
                MessageBox.Show(exc.Message, AppConstants.ErrorHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fires when takeoff db has been changed.
        /// </summary>
        private void Database_Changed(object sender, DatabaseChangedEventArgs e) {
            try {
                // The takeoff database must also be initialized before its objects table name is
                // read below.
                if (ControlCommandHelper.IsTakeoffSetup && Application.ActiveDocument.GetTakeoff().HasDatabaseInitialized) {
                    var insert = DatabaseChangeTypes.Insert;
                    var delete = DatabaseChangeTypes.Delete;
                    var tableName = Application.ActiveDocument.GetTakeoff().Objects.DbTableName;
                    // Only inserts or deletes in the objects table trigger a rebuild. Updates and
                    // changes to other tables leave the list as it is, and null Changes is treated
                    // as nothing changed.
                    if (e.Changes != null &&
                        e.Changes.Any(x => (x.ChangedType == insert || x.ChangedType == delete) &&
                                           x.TableName == tableName)) {
                        this.Duplicates = m_BaseContext.SelectIdsPairs(
                            BaseDbContext.Takeoff.Database,
                            BaseDbContext.Takeoff.Objects.DbTableName)
                            .ToList();
                    }
                }
            } catch (Exception exc) {
                MessageBox.Show(exc.Message, AppConstants.ErrorHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fires when takeoff db is unloading.
        /// </summary>
        private void Database_Unloading(object sender, EventArgs e) {
            // Clear works in place, so anyone holding this list, for example through
            // DatabaseProvider.Duplicates, sees it emptied.
            this.Duplicates.Clear();
        }
    }
}
