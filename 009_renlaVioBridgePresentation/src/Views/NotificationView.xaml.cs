namespace renlaVio.Bridge.Presentation.Views
{
    #region Usings
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Navigation;

    using DevExpress.Xpf.Core;

    using renlaVio.Bridge.Application.ViewModels;
    using renlaVio.Bridge.Application.Views;
    #endregion

    /// <summary>
    /// Interaction logic for NotificationView.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(INotificationView))]
    public partial class NotificationView : DXWindow, INotificationView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationView"/> class.
        /// </summary>
        public NotificationView()
        {
            InitializeComponent();

            // The main window becomes the owner only when visible; WPF rejects an owner that has
            // not been shown yet.
            if (System.Windows.Application.Current.MainWindow.IsVisible)
            {
                this.Owner = System.Windows.Application.Current.MainWindow;
            }

            this.Loaded += (sender,args) =>
                               {
                                   WebBrowser.Navigated += this.WebBrowser_Navigated;
                                   ((NotificationViewModel)this.DataContext).OnLoaded();
                               };
            this.Closing += (sender, args) =>
                                {
                                    // Activating the owner on close gives focus back to it rather
                                    // than to some other application.
                                    if (this.Owner != null)
                                    {
                                        this.Owner.Activate();
                                    }
                                };
        }

        /// <summary>
        /// Handles the Navigating event of the WebBrowser control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.Windows.Navigation.NavigatingCancelEventArgs"/> instance containing the event data.
        /// </param>
        private void WebBrowser_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            if (e.Uri.OriginalString.Contains("exit://"))
            {
                e.Cancel = true;
                string target = e.Uri.OriginalString.Replace("exit", "http");
                if (IsWebLink(target))
                {
                    Process.Start(target);
                }

                // Environment.Exit ends the process at once, so no Closing handler of this or any
                // other window runs.
                System.Environment.Exit(0);
            }
            else if (e.Uri.OriginalString.Contains("http://www.vendor.example/news"))
            {
                ((NotificationViewModel)this.DataContext).UpdateNewsLetterDisplayedDate();
            }
            else
            {
                // Any link that is neither an exit request nor the vendor news page is kept out of
                // the embedded browser and handed to the shell, but only if it is an absolute http
                // or https link.
                e.Cancel = true;
                if (IsWebLink(e.Uri.OriginalString))
                {
                    Process.Start(e.Uri.OriginalString);
                }
            }
        }

        /// <summary>
        /// Determines whether the given url is an absolute http or https link.
        /// </summary>
        /// <param name="url">
        /// The url.
        /// </param>
        /// <returns>
        /// True if the url can be opened in the browser.
        /// </returns>
        private static bool IsWebLink(string url)
        {
            Uri uri;
            // Without this check Process.Start would launch whatever the link names, such as a
            // file path or another registered protocol.
            return Uri.TryCreate(url, UriKind.Absolute, out uri)
                   && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// The navigate.
        /// </summary>
        /// <param name="url">
        /// The url.
        /// </param>
        public void Navigate(string url)
        {
            // new Uri throws UriFormatException for a relative or malformed url, and
            // ArgumentNullException for null.
            this.WebBrowser.Navigate(new Uri(url));
        }

        /// <summary>
        /// Handles the Navigated event of the WebBrowser control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.Windows.Navigation.NavigationEventArgs"/> instance containing the event data.
        /// </param>
        private void WebBrowser_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            try
            {
                // WebBrowser keeps its underlying ActiveX browser in a non-public field; it is
                // read by reflection so script error dialogs can be switched off through its
                // Silent property. If the field is absent or still null, the method returns before
                // reaching the handler wiring at the end.
                FieldInfo webBrowserField = typeof(WebBrowser).GetField("_axIWebBrowser2", BindingFlags.Instance | BindingFlags.NonPublic);
                if (webBrowserField == null)
                {
                    return;
                }

                object objWebbrowser = webBrowserField.GetValue(sender);
                if (objWebbrowser == null)
                {
                    return;
                }

                // Any failure while setting Silent is swallowed, so a changed browser internals
                // layout only brings the script error dialogs back.
                objWebbrowser.GetType().InvokeMember("Silent", BindingFlags.SetProperty, null, objWebbrowser, new object[] { true });
            }
            catch
            {
            }

            // Navigated fires for every page, so the handler is removed before being added to keep
            // exactly one subscription. It is attached only after the first navigation completes,
            // so that first page is never filtered.
            this.WebBrowser.Navigating -= this.WebBrowser_Navigating;
            this.WebBrowser.Navigating += this.WebBrowser_Navigating;
        }

        /// <summary>
        /// The show dialog ex.
        /// </summary>
        public void ShowDialogEx()
        {
            this.ShowDialog();
        }

        /// <summary>
        /// Handles the Click event of the btnClose control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.
        /// </param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
