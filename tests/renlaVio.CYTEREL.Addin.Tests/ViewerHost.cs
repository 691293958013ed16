/*
 * Hosts the add-in under test in a running viewer and gives tests a model file to open. Start runs
 * once, through the lazy Handler: it registers the add-in assembly, loads the plug-in, queries one
 * command's state, then writes the model file as an SQLite database. OpenModel touches Handler
 * first, so the plug-in is loaded and the file exists before the viewer opens it. Wall1 and Wall2
 * are shared with tests so they can match takeoff objects to the wall model items.
 */
using System;
using System.IO;
using Autodesk.Navisworks.Api;
using Autodesk.Navisworks.Api.Automation;
using Autodesk.Navisworks.Api.Plugins;
using Microsoft.Data.Sqlite;

namespace renlaVio.CYTEREL.Addin.Tests
{
    /// <summary>
    /// Starts the add-in as the viewer does: loads its plug-in classes, queries the ribbon state
    /// with the empty start-up document, then opens a model file that has takeoff set up.
    /// </summary>
    internal static class ViewerHost
    {
        /// <summary>
        /// New for each test run; written as 16-byte blobs into both NW_ModelItem and TK_Object, so
        /// each takeoff object points at its wall.
        /// </summary>
        public static readonly Guid Wall1 = Guid.NewGuid();
        public static readonly Guid Wall2 = Guid.NewGuid();
        /// <summary>
        /// A unique temporary path, so separate runs never share a model file.
        /// </summary>
        public static readonly string ModelFile = Path.Combine(Path.GetTempPath(), "renlaVio-addin-" + Guid.NewGuid().ToString("N") + ".nwd");
        /// <summary>
        /// Lazy makes Start run at most once, on the first read of Handler.
        /// </summary>
        private static readonly Lazy<CommandHandlerPlugin> handler = new Lazy<CommandHandlerPlugin>(Start);

        public static CommandHandlerPlugin Handler => handler.Value;

        public static CommandHandlerPlugin Start()
        {
            Application.Plugins.AddPluginAssembly(typeof(renlaVioCommandHandler).Assembly.Location);
            var record = Application.Plugins.FindPlugin("renlaVio.CYTERELAddin");
            record.LoadPlugin();
            var commands = (CommandHandlerPlugin)record.LoadedPlugin;
            // Runs before WriteModelFile and before any OpenFile, so the state query meets the
            // empty start-up document.
            commands.CanExecuteCommand("ID_ShowHidePanel");
            WriteModelFile();
            return commands;
        }

        /// <summary>Opens (or reopens, dropping unsaved changes) the model file in the viewer.</summary>
        public static void OpenModel()
        {
            // Reading Handler triggers Start if it has not run yet; without it OpenFile could
            // target a file that does not exist yet.
            _ = Handler;
            using (var viewer = NavisworksApplication.GetRunningInstance())
            {
                viewer.OpenFile(ModelFile);
            }
        }

        // Root > Layer > two walls; takeoff group "Walls" > item "Basic Wall" > one object per wall.
        private static void WriteModelFile()
        {
            // SQLite creates the file at this path when it is missing.
            using (var connection = new SqliteConnection("Data Source=" + ModelFile))
            {
                connection.Open();
                var cmd = connection.CreateCommand();
                // Links run by Parent ids: TK_Object 1 and 2 have Parent 1, which is TK_Item 1,
                // whose Parent 1 is TK_ItemGroup 1 'Walls'. Model items 3 and 4 sit under 2
                // 'Layer', which sits under 1 'File'.
                cmd.CommandText = @"
                    CREATE TABLE NW_ModelItem (Id integer, Parent integer, ClassDisplayName text, InstanceGuid guid);
                    INSERT INTO NW_ModelItem VALUES (1, 0, 'File', NULL), (2, 1, 'Layer', NULL), (3, 2, 'Wall', @wall1), (4, 2, 'Wall', @wall2);
                    CREATE TABLE TK_ItemGroup (ID integer, Parent integer, Name text, WBS text);
                    INSERT INTO TK_ItemGroup VALUES (1, 0, 'Walls', '1');
                    CREATE TABLE TK_Item (ID integer, Parent integer, Name text, WBS text);
                    INSERT INTO TK_Item VALUES (1, 1, 'Basic Wall', '1');
                    CREATE TABLE TK_Object (ID integer, Parent integer, Status integer, WBS text, ModelItemId guid,
                        Object_OriginalValue text, Length_Value real, Description1_Value text, Description2_Value text);
                    INSERT INTO TK_Object VALUES (1, 1, 0, '1', @wall1, 'Wall 200mm', 12.5, NULL, NULL), (2, 1, 0, '2', @wall2, 'Wall 300mm', 4.0, NULL, NULL);";
                // Bound as byte arrays, so each wall has the same 16-byte value in both tables.
                cmd.Parameters.AddWithValue("@wall1", Wall1.ToByteArray());
                cmd.Parameters.AddWithValue("@wall2", Wall2.ToByteArray());
                cmd.ExecuteNonQuery();
            }
        }
    }
}
