// Stand-in for Autodesk.Navisworks.Api.Plugins: plug-in attributes, base classes and records as the viewer host loads them.
using System;
using System.Windows.Forms;

namespace Autodesk.Navisworks.Api.Plugins
{
    [AttributeUsage(AttributeTargets.Class)]
    public class PluginAttribute : Attribute
    {
        public PluginAttribute(string name, string developerId)
        {
            Name = name;
            DeveloperId = developerId;
        }

        public string Name { get; }
        public string DeveloperId { get; }
        public string DisplayName { get; set; }
        public string ToolTip { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class StringsAttribute : Attribute
    {
        public StringsAttribute(string fileName) { FileName = fileName; }
        public string FileName { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RibbonLayoutAttribute : Attribute
    {
        public RibbonLayoutAttribute(string fileName) { FileName = fileName; }
        public string FileName { get; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RibbonTabAttribute : Attribute
    {
        public RibbonTabAttribute(string id) { Id = id; }
        public string Id { get; }
        public string DisplayName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class CommandAttribute : Attribute
    {
        public CommandAttribute(string id) { Id = id; }
        public string Id { get; }
        public string DisplayName { get; set; }
        public string ToolTip { get; set; }
        public bool LoadForCanExecute { get; set; }
        public bool CanToggle { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DockPanePluginAttribute : Attribute
    {
        public DockPanePluginAttribute(int preferredWidth, int preferredHeight)
        {
            PreferredWidth = preferredWidth;
            PreferredHeight = preferredHeight;
        }

        public int PreferredWidth { get; }
        public int PreferredHeight { get; }
    }

    public abstract class Plugin
    {
        // The host reads no .name strings file, so no localised string is found.
        public string TryGetString(string name)
        {
            return null;
        }
    }

    public class CommandState
    {
        public bool IsVisible { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsChecked { get; set; }
        public string OverrideDisplayName { get; set; }
    }

    public abstract class CommandHandlerPlugin : Plugin
    {
        public abstract int ExecuteCommand(string name, params string[] parameters);

        public virtual CommandState CanExecuteCommand(string name)
        {
            return new CommandState { IsVisible = true, IsEnabled = true };
        }

        public virtual bool TryShowCommandHelp(string name)
        {
            return false;
        }
    }

    public abstract class DockPanePlugin : Plugin
    {
        private Control pane;
        private bool visible;

        public abstract Control CreateControlPane();

        public virtual void DestroyControlPane(Control pane)
        {
            pane.Dispose();
        }

        // The host creates the pane the first time it is shown.
        public bool Visible
        {
            get { return visible; }
            set
            {
                if (value && pane == null)
                {
                    pane = CreateControlPane();
                }
                visible = value;
            }
        }
    }

    public class PluginRecord
    {
        internal string Id { get; set; }
        public bool IsEnabled { get; internal set; } = true;
        public Plugin LoadedPlugin { get; private set; }
        internal Type PluginType { get; set; }

        public void LoadPlugin()
        {
            if (LoadedPlugin == null)
            {
                LoadedPlugin = (Plugin)Activator.CreateInstance(PluginType);
            }
        }
    }

    public class DockPanePluginRecord : PluginRecord
    {
    }
}
