/*
 * Once Enable has hooked Closing, a close is cancelled unless _exitRequested is set.
 * OnCloseRequest is raised and the window is then hidden into a system tray icon. The icon and its
 * context menu are created on first use and reused. A left click, a double click, a balloon click
 * or the "Open" item restores the window. "Exit" sets the flag, shuts the application down and
 * kills processes with the named receiver name. A NotifyMessageView popup can be shown while the
 * window is hidden and is closed on restore.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using renlaVio.Bridge.Common.Properties;
using System.Windows.Forms;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure.Settings;

using Application = System.Windows.Application;
using Window = System.Windows.Window;

namespace renlaVio.Bridge.UILib
{
    public class MinimizeToTrayHelper
    {
        private readonly Window _window;
        private NotifyIcon _notifyIcon;
        private ContextMenu _trayMenu;
        private bool _balloonShown;
        /// <summary>
        /// Once true, HandleWindowClosing lets closes through. It is set only by the Exit item and
        /// OnExit, and is never reset.
        /// </summary>
        private bool _exitRequested;
        readonly IBridgeSettings _bridgeSettings;
        public MinimizeToTrayHelper(Window window)
        {
            _window = window;
            // Settings come from the service locator at construction, so it must already be
            // configured.
            _bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;
        }
        
        /// <summary>
        /// true hides the window to the tray, false restores it. Each call first makes sure the
        /// icon and menu exist.
        /// </summary>
        private void HandleSystemTrayVisibility(bool addToSystemTray)
        {
            if (_notifyIcon == null)
            {
                _notifyIcon = new NotifyIcon
                {
                    Icon = Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location),
                    BalloonTipTitle = String.Format(Resources.ApplicationMinimizeHelpText, _window.Title),

                };

                _notifyIcon.MouseClick += notifyIcon_MouseClick;
                _notifyIcon.MouseDoubleClick += notifyIcon_MouseDoubleClick;
                _notifyIcon.BalloonTipClicked += notifyIcon_BalloonTipClicked;

            }
            if (_trayMenu == null)
            {
                
                _trayMenu = new ContextMenu();

                _trayMenu.MenuItems.Add("Open", (sender, args) => HandleSystemTrayVisibility(false));
                _trayMenu.MenuItems.Add("Exit", (sender, args) =>
                {
                    // Setting the flag before Shutdown makes HandleWindowClosing skip the tray
                    // hiding and OnCloseRequest when shutdown closes the window.
                    _exitRequested = true;
                    Application.Current.Shutdown();

                    //Kill any remaining Bridge Receiver processes
                    Process[] receiverProcesses = Process.GetProcessesByName("raldaVoReceiver");
                    // Each matching process is killed and waited on until it exits.
                    foreach (Process p in receiverProcesses) {
                        p.Kill();
                        p.WaitForExit();
                    }

                });
                _notifyIcon.ContextMenu = _trayMenu;
            }

            var title = _window.Title;
            // Titles of 64 or more characters become their first 60 plus "...". For example, a
            // 70-character title yields 63 characters.
            if (title.Length >= 64)
            {
                title = title.Substring(0, 60) + "...";
            }
            _notifyIcon.Text = title;
            if (addToSystemTray)
            {
                // Hide, drop from the taskbar, minimize, then show the tray icon.
                _window.Hide();
                _window.ShowInTaskbar = false;
                _window.WindowState = WindowState.Minimized;
                _notifyIcon.Visible = true;
                // When the user setting is on, a new popup is created on every hide.
                if (_bridgeSettings.User.ShowWarningonClosingBridgewithRedCloseButton)
                {
                    _notifyMessageView = new NotifyMessageView();
                    _notifyMessageView.ShowInTaskbar = false;
                    _notifyMessageView.Show();
                }
                

            }
            else
            {
                // Restore reverses the hide steps and brings the window to the front before the
                // icon is removed.
                _window.Visibility = Visibility.Visible;
                _window.ShowInTaskbar = true;
                _window.WindowState = WindowState.Normal;
                _window.Activate();
                _notifyIcon.Visible = false;



                if (_notifyMessageView != null)
                {
                    _notifyMessageView.Close();
                    _notifyMessageView = null;
                }
            }

        }

        /// <summary>
        /// Handlers receive the args with Cancel already true. The hide to tray runs whatever they
        /// set.
        /// </summary>
        private void HandleWindowClosing(object sender, CancelEventArgs e)
        {
            if (!_exitRequested)
            {
                e.Cancel = true;
                if (OnCloseRequest != null) OnCloseRequest(this, e);
                HandleSystemTrayVisibility(true);
            }
        }

        #region Event Handlers

        private void notifyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            HandleSystemTrayVisibility(false);
        }

        private void notifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the left button restores. The right button is left to the assigned context
            // menu.
            if (e.Button == MouseButtons.Left)
            {
                HandleSystemTrayVisibility(false);
            }
        }

        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            HandleSystemTrayVisibility(false);
        }

        #endregion

        #region Public Methods

        public void Enable()
        {
            // Must be called for closes to be intercepted.
            _window.Closing += HandleWindowClosing;
        }
        private NotifyMessageView _notifyMessageView;
        /// <summary>
        /// Creates the icon with its click handlers if needed, but not the menu, and makes it
        /// invisible. A failure to extract the icon is ignored. The menu is added later by
        /// HandleSystemTrayVisibility, because _trayMenu is still null.
        /// </summary>
        public void HideNotificationIcon()
        {
            if (_notifyIcon == null)
            {
                _notifyIcon = new NotifyIcon();
                try
                {
                    _notifyIcon.Icon = Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location);
                }
                catch { }
                _notifyIcon.BalloonTipTitle = String.Format(Resources.ApplicationMinimizeHelpText, _window.Title);


                _notifyIcon.MouseClick += notifyIcon_MouseClick;
                _notifyIcon.MouseDoubleClick += notifyIcon_MouseDoubleClick;
                _notifyIcon.BalloonTipClicked += notifyIcon_BalloonTipClicked;
            }
            _notifyIcon.Visible = false;
        }

        public void OnExit()
        {
            // Marks exit as requested, so the next window close proceeds normally.
            _exitRequested = true;
        }

        /// <summary>
        /// Raised from HandleWindowClosing before the window is hidden.
        /// </summary>
        public event CancelEventHandler OnCloseRequest;

        #endregion
    }







}
