/*
 * Modal export dialog whose only member returns the selected linked bridge projects as an
 * enumerable.
 */
using renlaVio.Bridge.Core.Model;
using System.Collections.Generic;
using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    public interface IExportBridgeView : IModalView
    {
        IEnumerable<LinkedBridgeProjectInfo> GetSelectedProjects();
    }
}
