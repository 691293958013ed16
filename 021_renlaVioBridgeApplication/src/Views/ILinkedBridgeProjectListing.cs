/*
 * Modal listing of linked bridge projects. SetOwner takes a WPF Window, and the selected projects
 * come back as an enumerable.
 */
using renlaVio.Bridge.Core.Model;
using System.Collections.Generic;
using System.Waf.Applications;
using System.Windows;
namespace renlaVio.Bridge.Application.Views
{
    public interface ILinkedBridgeProjectListing : IModalView
    {
        void SetOwner(Window currentWindow);
        IEnumerable<LinkedBridgeProjectInfo> GetSelectedProjects();
    }
}
