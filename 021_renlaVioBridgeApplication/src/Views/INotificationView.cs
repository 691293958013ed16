using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Dialog that shows the notes on what is new.
    /// </summary>
    public interface INotificationView : IModalView
    {
        /// <summary>
        /// Navigates to the specified url
        /// </summary>
        /// <param name="url"></param>
        void Navigate(string url);
    }
}
