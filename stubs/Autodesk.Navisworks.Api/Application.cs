// Stand-in for Autodesk.Navisworks.Api.Application (the viewer's application object): active document, main window and plug-in records.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Navisworks.Api.Plugins;

namespace Autodesk.Navisworks.Api
{
    public static class Application
    {
        // The viewer keeps one document for its whole life; opening a file loads into it.
        public static Document ActiveDocument { get; } = new Document();

        public static ApplicationGui Gui { get; } = new ApplicationGui();

        public static ApplicationPlugins Plugins { get; } = new ApplicationPlugins();
    }

    public class ApplicationGui
    {
        private Form mainWindow;

        public IWin32Window MainWindow => mainWindow ?? (mainWindow = new Form { Text = "Autodesk Navisworks", ShowInTaskbar = false });
    }

    public class ApplicationPlugins
    {
        private readonly List<PluginRecord> records = new List<PluginRecord>();

        // As the viewer does for each dll in its Plugins folder: one record per [Plugin] class, id "Name.DeveloperId".
        public void AddPluginAssembly(string fileName)
        {
            foreach (var type in Assembly.LoadFrom(fileName).GetExportedTypes().Where(t => !t.IsAbstract && typeof(Plugin).IsAssignableFrom(t)))
            {
                var attribute = type.GetCustomAttribute<PluginAttribute>();
                if (attribute == null)
                    continue;
                var record = typeof(DockPanePlugin).IsAssignableFrom(type) ? new DockPanePluginRecord() : new PluginRecord();
                record.Id = attribute.Name + "." + attribute.DeveloperId;
                record.PluginType = type;
                records.Add(record);
            }
        }

        public PluginRecord FindPlugin(string pluginId)
        {
            return records.FirstOrDefault(x => x.Id == pluginId);
        }
    }
}
