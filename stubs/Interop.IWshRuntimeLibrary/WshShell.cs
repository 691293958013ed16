// Stand-in for IWshRuntimeLibrary (Windows Script Host, wshom.ocx): WshShellClass.CreateShortcut and the shortcut it returns.
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public class WshShellClass
    {
        public WshShortcut CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    /// <summary>
    /// A shortcut file; Save writes its settings as name=value lines, not the binary .lnk layout.
    /// </summary>
    public class WshShortcut
    {
        public WshShortcut(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; private set; }
        public string TargetPath { get; set; }
        public string Description { get; set; }
        public string Arguments { get; set; }
        public string WorkingDirectory { get; set; }
        public string IconLocation { get; set; }

        public void Save()
        {
            var text = new StringBuilder()
                .AppendLine("TargetPath=" + TargetPath)
                .AppendLine("Arguments=" + Arguments)
                .AppendLine("WorkingDirectory=" + WorkingDirectory)
                .AppendLine("IconLocation=" + IconLocation)
                .AppendLine("Description=" + Description);
            File.WriteAllText(FullName, text.ToString());
        }
    }
}
