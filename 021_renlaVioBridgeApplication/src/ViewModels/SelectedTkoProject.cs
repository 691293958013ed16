using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// A takeoff project row of a bridge dialog: the project and whether it is ticked.
    /// </summary>
    public class SelectedTkoProject
    {
        public SelectedTkoProject(BridgrenlaVioProject project)
        {
            Project = project;
        }

        public BridgrenlaVioProject Project { get; }

        public string TkoSystemName => Project.TkoSystemName;

        public string TkoProjectName => Project.TkoProjectName;

        public bool IsSelected { get; set; }
    }
}
