/*
 * Modal copy-project dialog. It returns the selected linked projects and sets the Tko and Estimate
 * backup tiles from an application display name.
 */
using renlaVio.Bridge.Core.Model;
using System.Collections.Generic;
using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    public interface ICopyProjectView : IModalView
    {
        IEnumerable<LinkedBridgeProjectInfo> GetSelectedProjects();

        void SetTkoProjectBackupTile(string applicationDisplayName);

        void SetEstimateProjectBackupTile(string applicationDisplayName);
    }
}
