/*
 * The ribbon main window behind IShellView, exported once per container. The ShellViewModel set as
 * DataContext drives it through public methods that switch the assignment-mode ribbon groups,
 * check items and nav bar group, update the status bar and place the window. The view hands user
 * actions back to the view model, among them ribbon clicks, resource-type check boxes, tray close
 * requests and WM_COPYDATA messages. Quick access toolbar contents, ribbon minimized state and
 * toolbar position are kept in the bridge settings held in _bridgeSettings.
 * MaximizeOnSecondaryScreen must be called before the Loaded event, because ShellView_OnLoaded
 * reads the placement it records.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Ribbon.Customization;
using renlaVio.Bridge.Application;
using System.ComponentModel.Composition;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Infrastructure.Settings;
using renlaVio.Bridge.Presentation.Views;
using renlaVio.Bridge.UILib;
using Microsoft.VisualBasic;

namespace renlaVio.Bridge.Presentation
{
	/// <summary>
	/// Interaction logic for ShellView.xaml
	/// </summary>
	[PartCreationPolicy(CreationPolicy.Shared)]
	[Export(typeof(IShellView))]
	public partial class ShellView : DXRibbonWindow, IShellView
	{
		/// <summary>
		/// Created in the constructor. Close requests that arrive through it are forwarded to
		/// ShellViewModel.OnViewClosed, and OnExit and Reload tell it to update the tray icon.
		/// </summary>
		private readonly MinimizeToTrayHelper _trayHelper;
		/// <summary>
		/// Written only by assignmentHistoryLayout_SizeChanged. Once the history layout has been
		/// seen collapsed, a later size change that still finds it collapsed expands it again.
		/// </summary>
		private bool _isExpanded;
		/// <summary>
		/// Set together with the next field by MaximizeOnSecondaryScreen and read once, at the end
		/// of ShellView_OnLoaded.
		/// </summary>
		private bool _maximizeOnLoad;
		private string _maximizeOnScreenDeviceName;
		/// <summary>
		/// While true, PreviewMouseDown swallows every click, and the next left-button release
		/// opens help and leaves help mode.
		/// </summary>
		private bool _isHelpMode;
		/// <summary>
		/// Raised by SetResourceTypeInCustomMode while it writes the check boxes, so
		/// checkEditResource_EditValueChanged does not send those changes back to the view model.
		/// </summary>
		private bool _suppresResourceTypeInCustomModeCheckEvent;
		/// <summary>
		/// The first size change of the history layout restores the stored height instead of
		/// recording the current one.
		/// </summary>
		private bool _isInitialLoad = true;

		/// <summary>
		/// Constant for left Alt key
		/// </summary>
		private const int ALT = 0xA4; //0xA4 means LEFTALT
									  /// <summary>
									  /// Key press
									  /// </summary>
		private const int EXTENDEDKEY = 0x1;
		/// <summary>
		/// Key up
		/// </summary>
		private const int KEYUP = 0x2;
		/// <summary>
		/// Fetched in the constructor and fetched again from the service locator on every
		/// LoadQuickAccessToolBar call. SaveAndLoadDefaultQuickAccessToolbarItems writes through
		/// it.
		/// </summary>
		private IBridgeSettings _bridgeSettings;
		/// <summary>
		/// The ribbon minimized state and the toolbar position are copied from settings only on the
		/// first load that gets past the empty-collection check, so later toolbar reloads keep
		/// whatever the user changed since.
		/// </summary>
		private bool _ribbonInitialized;

		/// <summary>
		/// Win32 calls used only by ActivateWindow.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern IntPtr GetForegroundWindow();

		[DllImport("user32.dll")]
		private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, int dwExtraInfo);

		[DllImport("user32.dll")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);

		public ShellView()
		{
			InitializeComponent();
			bLeftStatusText.IsVisible = false;
			bProgressBar.IsVisible = false;

			// The helper is given this window, and its close event is wired below before Enable is
			// called.
			_trayHelper = new MinimizeToTrayHelper(this);
			Activated += ShellView_Activated;
			// The override applies to every DependencyObject in the application, so tooltips stay
			// open indefinitely. OverrideMetadata throws if it is repeated for the same type, so
			// this relies on the constructor running only once.
			ToolTipService.ShowDurationProperty.OverrideMetadata(typeof(DependencyObject), new FrameworkPropertyMetadata(Int32.MaxValue));
			// DataContext may not be a ShellViewModel yet, so the forwarding is skipped when the
			// cast fails.
			_trayHelper.OnCloseRequest += (sender, args) =>
			{
				var mainWindow = DataContext as ShellViewModel;
				if (mainWindow != null)
					mainWindow.OnViewClosed(sender, args);
			};
			_trayHelper.Enable();
			// Showing the ribbon and the main window waits until the view model is attached.
			DataContextChanged += ShellView_DataContextChanged;

			reviewAndAutoRibbonPageGroup.IsVisible = false;
			// Class handlers are global. Every BarItemLayoutPanel in the application gets the
			// tooltip settings from OnLayoutPanelLoaded, not only those in this window.
			EventManager.RegisterClassHandler(typeof(BarItemLayoutPanel), LoadedEvent, new RoutedEventHandler(OnLayoutPanelLoaded));
			// The final true makes the handler run even when Loaded was already marked handled.
			EventManager.RegisterClassHandler(typeof(TabsCustomizationControl), LoadedEvent, new RoutedEventHandler(RibbonTabsCustomizationControl_Loaded), true);
			// Marks the thread running the constructor as background, so it does not keep the
			// process alive once the foreground threads end.
			Thread.CurrentThread.IsBackground = true;
			_bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;
		}

		/// <summary>
		/// Setting this goes through SetEnabled, which adds the backstage open/close step on
		/// re-enable.
		/// </summary>
		public bool IsMainWindowEnabled
		{
			get { return IsEnabled; }
			set { SetEnabled(value); }
		}

		private void SetEnabled(bool value)
		{
			// The earlier state is captured so that the backstage open/close only runs on a
			// disabled-to-enabled transition.
			var currentState = IsEnabled;
			IsEnabled = value;
			if (!currentState && value)
			{
				// Workaround: force display of joined user id and password on login, since we are setting this in the 
				// viewmodel.  It does not seem necessary anywhere else.
				backstageViewControl.IsOpen = true;
				backstageViewControl.IsOpen = false;
			}
		}

		public bool IsMinimized
		{
			get { return WindowState == WindowState.Minimized; }
		}

		public bool IsMaximized
		{
			get { return WindowState == WindowState.Maximized; }
			// Setting false only restores a maximized window, so a minimized window stays
			// minimized.
			set
			{
				if (value)
				{
					WindowState = WindowState.Maximized;
				}
				else if (WindowState == WindowState.Maximized)
				{
					WindowState = WindowState.Normal;
				}
			}
		}

		/// <summary>
		/// Applied to the history layout by its first SizeChanged, and only when positive. After
		/// that, each size change writes the layout's actual height back here.
		/// </summary>
		public double AssignmentHistoryLayoutHeight { get; set; }

		public double NavBarWidth
		{
			get { return navBar.Width; }
			set { navBar.Width = value; }
		}
		/// <summary>
		/// Overriding on source initialized event of the window
		/// and added window process hook to receive the window messages
		/// </summary>
		/// <param name="e">Event Args</param>
		protected override void OnSourceInitialized(EventArgs e)
		{
			base.OnSourceInitialized(e);
			// An HwndSource exists only once the source is initialized, which is why the hook is
			// added here and not in the constructor.
			var source = PresentationSource.FromVisual(this) as HwndSource;
			if (source != null)
			{
				//To receive the win process messages
				source.AddHook(WndProc);
			}
		}

		private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			// Only WM_COPYDATA goes to the view model and is marked handled. Every other message
			// passes through with handled untouched.
			if (msg == 0x004A /*WM_COPYDATA*/)
			{
				(DataContext as ShellViewModel).ReadWMCopyData(hwnd, msg, wParam, lParam);
				handled = true;
			}
			return IntPtr.Zero;
		}

		/// <summary>
		/// Called with no argument, it leaves help mode, unchecks the help item and removes the
		/// cursor override.
		/// </summary>
		private void HandleCursorChange(bool isHelpMode = false)
		{
			_isHelpMode = isHelpMode;
			chkHelp.IsChecked = isHelpMode;
			Mouse.OverrideCursor = isHelpMode ? Cursors.Help : null;
		}

		public void ActivateAssignmentControls()
		{
		}

		/// <summary>
		/// GroupIndex 0 places the three mode check items in one group so only one can be checked.
		/// The audit and custom modes use -1 so that all three can be cleared at once.
		/// </summary>
		public void ActivateAssignmentReviewMode()
		{
			chkManualAssignment.GroupIndex = 0;
			chkAutomaticAssignment.GroupIndex = 0;
			chkReviewAssignment.GroupIndex = 0;
			navBar.Visibility = Visibility.Visible;
			// Nav bar group 1 goes with the review/automatic ribbon group, and group 0 with the
			// manual one.
			navBar.ActiveGroup = navBar.Groups[1];
			chkManualAssignment.IsChecked = false;
			chkAutomaticAssignment.IsChecked = false;
			chkReviewAssignment.IsChecked = true;
			manualRibbonPageGroup.IsVisible = false;
			reviewAndAutoRibbonPageGroup.IsVisible = true;
			// The cast requires the DataContext to be a ShellViewModel. Selection mode leaves the
			// review/automatic group visible but disabled, and every other mode enables it.
			if (((ShellViewModel)DataContext).AssignmentViewOperationMode == AssignmentViewOperationMode.Selection)
			{
				reviewAndAutoRibbonPageGroup.IsEnabled = false;
			}
			else
			{
				reviewAndAutoRibbonPageGroup.IsEnabled = true;
			}
		}

		public void ActivateAssignmentView()
		{
			pnlMainRegion.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// Same layout as review mode, but ungrouped and with none of the three mode items checked.
		/// </summary>
		public void ActivateAuditAssignmentMode()
		{
			chkManualAssignment.GroupIndex = -1;
			chkAutomaticAssignment.GroupIndex = -1;
			chkReviewAssignment.GroupIndex = -1;

			navBar.Visibility = Visibility.Visible;
			navBar.ActiveGroup = navBar.Groups[1];
			chkManualAssignment.IsChecked = false;
			chkAutomaticAssignment.IsChecked = false;
			chkReviewAssignment.IsChecked = false;
			manualRibbonPageGroup.IsVisible = false;
			reviewAndAutoRibbonPageGroup.IsVisible = true;
			if (((ShellViewModel)DataContext).AssignmentViewOperationMode == AssignmentViewOperationMode.Selection)
			{
				reviewAndAutoRibbonPageGroup.IsEnabled = false;
			}
			else
			{
				reviewAndAutoRibbonPageGroup.IsEnabled = true;
			}
		}

		public void ActivateAutomaticAssignmentMode()
		{
			chkManualAssignment.GroupIndex = 0;
			chkAutomaticAssignment.GroupIndex = 0;
			chkReviewAssignment.GroupIndex = 0;
			navBar.Visibility = Visibility.Visible;
			navBar.ActiveGroup = navBar.Groups[1];
			chkManualAssignment.IsChecked = false;
			chkAutomaticAssignment.IsChecked = true;
			chkReviewAssignment.IsChecked = false;
			manualRibbonPageGroup.IsVisible = false;
			reviewAndAutoRibbonPageGroup.IsVisible = true;
			if (((ShellViewModel)DataContext).AssignmentViewOperationMode == AssignmentViewOperationMode.Selection)
			{
				reviewAndAutoRibbonPageGroup.IsEnabled = false;
			}
			else
			{
				reviewAndAutoRibbonPageGroup.IsEnabled = true;
			}

		}

		/// <summary>
		/// Example: with a loaded project, root mode Audit and operation mode MaintainAssignments,
		/// the review/automatic group is shown but disabled. With root mode Automatic and no
		/// project, the group's visibility is left as it was and it is only disabled.
		/// </summary>
		public void ActivateCustomAssignmentMode(bool isProjectLoaded)
		{
			// Dereferenced below without a null check, so the DataContext must be a
			// ShellViewModel.
			var viewModel = DataContext as ShellViewModel;

			chkManualAssignment.GroupIndex = -1;
			chkAutomaticAssignment.GroupIndex = -1;
			chkReviewAssignment.GroupIndex = -1;
			chkManualAssignment.IsChecked = false;
			chkAutomaticAssignment.IsChecked = false;
			chkReviewAssignment.IsChecked = false;
			navBar.Visibility = Visibility.Visible;
			if (viewModel.RootAssignmentViewOperationMode == RootAssignmentViewOperationMode.Manual)
			{
				navBar.ActiveGroup = navBar.Groups[0];
				manualRibbonPageGroup.IsVisible = true;
				reviewAndAutoRibbonPageGroup.IsVisible = false;
			}
			else
			{
				navBar.ActiveGroup = navBar.Groups[1];
				manualRibbonPageGroup.IsVisible = false;
				if (isProjectLoaded)
				{
					reviewAndAutoRibbonPageGroup.IsVisible = true;
					if ((viewModel.AssignmentViewOperationMode == AssignmentViewOperationMode.MaintainAssignments
						|| viewModel.AssignmentViewOperationMode == AssignmentViewOperationMode.ReApplyPlanAssignment)
						&& viewModel.RootAssignmentViewOperationMode == RootAssignmentViewOperationMode.Audit)
					{
						reviewAndAutoRibbonPageGroup.IsEnabled = false;
						return;
					}
					reviewAndAutoRibbonPageGroup.IsEnabled = true;
				}
				else
					reviewAndAutoRibbonPageGroup.IsEnabled = false;
			}
		}

		public void ActivateManualAssignmentMode()
		{
			chkManualAssignment.GroupIndex = 0;
			chkAutomaticAssignment.GroupIndex = 0;
			chkReviewAssignment.GroupIndex = 0;
			navBar.Visibility = Visibility.Visible;
			navBar.ActiveGroup = navBar.Groups[0];
			chkManualAssignment.IsChecked = true;
			chkAutomaticAssignment.IsChecked = false;
			chkReviewAssignment.IsChecked = false;
			manualRibbonPageGroup.IsVisible = true;
			reviewAndAutoRibbonPageGroup.IsVisible = false;
		}

		/// <summary>
		/// Applies the same Selection rule as the mode methods without touching check items or the
		/// nav bar.
		/// </summary>
		public void ActivateResources()
		{
			if (((ShellViewModel)DataContext).AssignmentViewOperationMode == AssignmentViewOperationMode.Selection)
			{
				reviewAndAutoRibbonPageGroup.IsEnabled = false;
			}
			else
			{
				reviewAndAutoRibbonPageGroup.IsEnabled = true;
			}
		}

		public void CloseBackStageView()
		{
			backstageViewControl.IsOpen = false;
		}

		/// <summary>
		/// Leaves the nav bar and the visibility of the review/automatic group untouched and only
		/// disables that group.
		/// </summary>
		public void DeactivateAllAssignmentMode()
		{
			chkManualAssignment.IsChecked = false;
			chkAutomaticAssignment.IsChecked = false;
			chkReviewAssignment.IsChecked = false;
			manualRibbonPageGroup.IsVisible = false;
			reviewAndAutoRibbonPageGroup.IsEnabled = false;
		}

		public string GetCurrentScreenName()
		{
			var allScreens = System.Windows.Forms.Screen.AllScreens.ToList();
			// Example: on two 1920-pixel-wide screens with Left 1910 and Width 400, the rectangle
			// runs from x=1920 to 2310. It misses the first screen, whose bounds end at 1920, and
			// hits the second.
			var winGeometry = new System.Drawing.Rectangle((int)Left + 10, (int)Top, (int)Width - 10, (int)Height);
			// The first screen in AllScreens order that the shifted rectangle intersects wins. If
			// none intersects, the first screen's name is returned.
			foreach (var screen in allScreens)
			{
				if (screen.Bounds.IntersectsWith(winGeometry))
				{
					return screen.DeviceName;
				}
			}

			return System.Windows.Forms.Screen.AllScreens.ElementAt(0).DeviceName;
		}

		/// <summary>
		/// Uses equality, not flag tests, so a combined value or None leaves both items unchecked.
		/// </summary>
		public void HandleManualModeResourceTypeChange(ResourceType value)
		{
			chkAssemblies.IsChecked = false;
			chkItems.IsChecked = false;

			if (value == ResourceType.Item)
			{
				chkItems.IsChecked = true;
			}
			else if (value == ResourceType.Assembly)
			{
				chkAssemblies.IsChecked = true;
			}
		}

		public void HideAllWindows()
		{
			pnlMainRegion.Visibility = Visibility.Hidden;
			reviewAndAutoRibbonPageGroup.IsEnabled = false;
		}

		public void HideAssignmentControls()
		{
		}

		/// <summary>
		/// Only records the request. The window is moved and maximized when Loaded fires.
		/// </summary>
		public void MaximizeOnSecondaryScreen(string screenDeviceName)
		{
			_maximizeOnLoad = true;
			_maximizeOnScreenDeviceName = screenDeviceName;
		}

		public void OnExit()
		{
			// Every process named raldaVoReceiver is stopped and waited for before the tray icon is
			// removed on exit.
			foreach (var process in Process.GetProcessesByName(@"raldaVoReceiver"))
			{
				process.Kill();
				process.WaitForExit();
			}
			_trayHelper.OnExit();
		}

		/// <summary>
		/// state is false when the window was restored from minimized; only an already
		/// non-minimized window also gets the extra activation through ActivateWindow. Any failure
		/// during restore is ignored, and the tray icon is hidden either way.
		/// </summary>
		public void Reload()
		{
			try
			{
				// Reload, ActivateWindow and the rest of the restore steps are documented on the
				// method summary above.
				var state = true;
				if (WindowState == WindowState.Minimized)
				{
					WindowState = WindowState.Normal;
					state = false;
				}
				Visibility = Visibility.Visible;
				ShowInTaskbar = true;
				Activate();
				if (state)
				{
					ActivateWindow();
				}
			}
			catch
			{
			}
			_trayHelper.HideNotificationIcon();
			_trayHelper.HideNotificationIcon();
		}

		/// <summary>
		/// Returns early when the process main window is already in the foreground. Otherwise it
		/// sends a left-Alt press and release before SetForegroundWindow, and any exception is
		/// swallowed.
		/// </summary>
		public static void ActivateWindow()
		{
			try
			{
				// Uses the process main window handle, not this instance, which is why the method
				// can be static.
				var activeWindow = Process.GetCurrentProcess().MainWindowHandle;
				if (activeWindow == GetForegroundWindow())
				{
					//this window is active
					return;
				}
				keybd_event(ALT, 0x45, EXTENDEDKEY, 0);
				keybd_event(ALT, 0x45, EXTENDEDKEY | KEYUP, 0);
				SetForegroundWindow(activeWindow);
			}
			catch
			{
			}
		}

		public void RestoreLayout()
		{
		}

		/// <summary>
		/// These two values are read back by LoadQuickAccessToolBar on its first run. Any failure
		/// while saving is swallowed.
		/// </summary>
		public void SaveLayout()
		{
			try
			{
				var bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;
				bridgeSettings.User.IsRibbonMinimized = ribbonControl.IsMinimized;
				bridgeSettings.User.QuickAccessToolBarShowBelow = ribbonControl.ToolbarShowMode ==
																  RibbonQuickAccessToolbarShowMode.BelowRibbon;
				bridgeSettings.Save();
			}
			catch
			{
			}
		}

		public void SetBusyState(bool isBusy)
		{
		}

		/// <summary>
		/// Sets a keyword only for the matched cases. For example, a review handler view with root
		/// mode Audit leaves the previous keyword in place.
		/// </summary>
		public void SetHelpKeyWord()
		{
			var viewModel = DataContext as ShellViewModel;
			if (viewModel != null)
			{
				if (viewModel.ContentView != null)
				{
					if (viewModel.ContentView is AssignmentDetailView)
						BridgeHelpProvider.SetKeyword(this, "ManualAssignment.html");
					else if (viewModel.ContentView is ReviewItemRequestHandlerView)
					{
						if (viewModel.RootAssignmentViewOperationMode == RootAssignmentViewOperationMode.Automatic)
							BridgeHelpProvider.SetKeyword(this, "AutomaticAssignment.html");
						else if (viewModel.RootAssignmentViewOperationMode == RootAssignmentViewOperationMode.Review)
						{
							BridgeHelpProvider.SetKeyword(this, "AssignmentReview.html");
						}
					}
				}
			}
		}
		#region event handlers

		/// <summary>
		/// Every panel gets a 1000 ms initial delay and a bottom placement 21 units down. Only the
		/// item whose content matches the help label, compared culture-invariantly and ignoring
		/// case, gets the templated tooltip.
		/// </summary>
		private static void OnLayoutPanelLoaded(object sender, RoutedEventArgs e)
		{
			var panel = sender as BarItemLayoutPanel;
			ToolTipService.SetInitialShowDelay(panel, 1000);
			ToolTipService.SetPlacement(panel, PlacementMode.Bottom);
			ToolTipService.SetVerticalOffset(panel, 21);
			// The With chain yields null when the templated parent is not a BarItemLinkControl or
			// any link is missing, and the check below returns on that null.
			var baritem = (panel.TemplatedParent as BarItemLinkControl).With(x => x.LinkInfo).With(x => x.Item);
			if (baritem == null || baritem.Content == null)
				return;
			if (!string.Equals((baritem.Content).ToString(), renlaVio.Bridge.Common.Properties.Resources.HelpLabel, StringComparison.InvariantCultureIgnoreCase))
				return;
			var template = (DataTemplate)baritem.TryFindResource("HelpToolTipTemplate");
			panel.ToolTip = new ToolTip
			{
				Content = new { baritem.Content, baritem.ToolTip },
				ContentTemplate = template
			};
		}

		/// <summary>
		/// The listing is hidden first. Loading is queued at Input priority, and the listing is
		/// shown and its grid refreshed only if the load produced data.
		/// </summary>
		private void PopupControlContainer_Opening(object sender, CancelEventArgs e)
		{
			tkoObjectDrillDownListing.Visibility = Visibility.Collapsed;
			var view = tkoObjectDrillDownListing.Content as ITkoObjectListing;
			Dispatcher.BeginInvoke(new Action(() =>
			{
				view.Load();
				if (!view.HasData)
				{
					e.Cancel = true;
					return;
				}
				tkoObjectDrillDownListing.Visibility = Visibility.Visible;
				view.RefreshTkoGrid();
			}), DispatcherPriority.Input);
		}

		private void RibbonTabsCustomizationControl_Loaded(object sender, RoutedEventArgs e)
		{
			var control = sender as TabsCustomizationControl;
			// Hides the named part of the tabs customization control when it can be found in the
			// control's visual tree.
			var panel = DevExpress.Xpf.Core.Native.LayoutHelper.FindElementByName(control, "PART_New_Rename_Import_Export") as StackPanel;
			if (panel != null)
				panel.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Each time the main window is activated, open NotifyMessageView windows are closed and
		/// the listed dialogs are brought to the front. Matching is on the exact type, so
		/// subclasses are ignored.
		/// </summary>
		private void ShellView_Activated(object sender, EventArgs e)
		{
			var windows = System.Windows.Application.Current.Windows.GetEnumerator();
			while (windows.MoveNext())
			{
				var window = windows.Current as Window;
				if (window != null)
				{
					if (window.GetType() == typeof(TkoProjectSelectionView) ||
						window.GetType() == typeof(ImportAssignmentHistoryView) ||
						window.GetType() == typeof(UserIdView) ||
						window.GetType() == typeof(NotifyMessageView))
					{
						if (window.GetType() == typeof(NotifyMessageView))
						{
							window.Close();
							continue;
						}
						window.Activate();
					}
				}
			}
		}

		private void ShellView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Any other DataContext value leaves the ribbon and window state alone.
			if (DataContext is ShellViewModel)
			{
				RestoreLayout();
				ribbonControl.Visibility = Visibility.Visible;
				System.Windows.Application.Current.MainWindow.Show();
			}
		}

		private void ShellView_KeyDown(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// Order: close the splash screen, activate, call the view model's OnLoaded, load the
		/// toolbar, then apply the placement recorded by MaximizeOnSecondaryScreen.
		/// </summary>
		private void ShellView_OnLoaded(object sender, RoutedEventArgs e)
		{
			// close the splash window
			if (DXSplashScreen.IsActive)
				DXSplashScreen.Close();
			Activate();
			var viewModel = DataContext as ShellViewModel;
			if (viewModel != null)

			{
				viewModel.OnLoaded();
			}
			LoadQuickAccessToolBar();
			if (!_maximizeOnLoad)
				return;

			var primaryDisplay = System.Windows.Forms.Screen.AllScreens.ElementAtOrDefault(0);
			// Picks the named screen only if it is not the primary one. An unknown name or the
			// primary's own name falls back to the primary.
			var screen = System.Windows.Forms.Screen.AllScreens.FirstOrDefault(s => s.DeviceName == _maximizeOnScreenDeviceName && !s.Equals(primaryDisplay)) ?? primaryDisplay;
			// For a secondary screen, the window is first restored and moved 10 units inside that
			// screen's working area, so the maximize below happens on that monitor.
			if (screen != null && !screen.Equals(primaryDisplay))
			{
				WindowState = WindowState.Normal;
				Left = screen.WorkingArea.Left + 10;
				Top = screen.WorkingArea.Top + 10;
			}
			WindowState = WindowState.Maximized;
		}

		private void ShellView_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			// Clicks are also blocked while the wait cursor override is active.
			if (_isHelpMode || Mouse.OverrideCursor == Cursors.Wait)
			{
				e.Handled = true;
			}
		}

		private void ShellView_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (_isHelpMode)
			{
				e.Handled = true;
				// Help mode is left before the help command runs, so the cursor is already reset
				// when help opens.
				HandleCursorChange();
				if (BridgeHelpProvider.BridgeHelpCommand.CanExecute(null, this))
				{
					BridgeHelpProvider.BridgeHelpCommand.Execute(null, this);
				}
			}
		}

		/// <summary>
		/// The threshold is 30. Collapsed at ActualWidth 20 and dragged +15 gives 35, which expands
		/// the bar and sets its width to 35. Expanded at 40 and dragged -15 gives 25, which
		/// collapses the bar and keeps the old width.
		/// </summary>
		private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
		{
			var newWidth = navBar.ActualWidth + e.HorizontalChange;
			if (!view.IsExpanded)
			{
				if (newWidth >= 30)
				{
					view.IsExpanded = true;
				}
				else return;
			}

			if (newWidth > 30)
			{
				navBar.Width = newWidth;
			}
			else
			{
				view.IsExpanded = false;
			}
		}

		private void assignmentHistoryLayout_Expanded(object sender, EventArgs e)
		{
			// A layout expanded at 80 or less is given a height of 250.
			if (assignmentHistoryLayout.Height <= 80)
			{
				assignmentHistoryLayout.Height = 250;
			}
		}

		//isExpanded event didn't work as expected

		private void assignmentHistoryLayout_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			if (assignmentHistoryLayout.IsCollapsed && _isExpanded)
			{
				assignmentHistoryLayout.IsCollapsed = false;
			}
			else if (assignmentHistoryLayout.IsCollapsed)
			{
				_isExpanded = true;
			}
			else
			{
				_isExpanded = false;
			}
			// Only the first call applies the stored height, and that call does not record its own
			// height.
			if (_isInitialLoad)
			{
				_isInitialLoad = false;
				if (AssignmentHistoryLayoutHeight > 0)
					assignmentHistoryLayout.Height = AssignmentHistoryLayoutHeight;
				return;

			}
			AssignmentHistoryLayoutHeight = assignmentHistoryLayout.ActualHeight;
		}

		private void btnOneTimeItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			var viewModel = DataContext as ShellViewModel;
			if (viewModel != null)
			{
				// Sends a new, empty request on the message bus; nothing is sent without a view
				// model.
				viewModel.MessageBusService.SendMessage("NewOneTimeItemRequested", new NotificationEventArgs<OneTimeItemRequest>(new OneTimeItemRequest()));
			}
		}

		private void btnRemoveRecentItem_Click(object sender, RoutedEventArgs e)
		{
			if (sender is HeaderedItemsControl)
			{
				// The Tag is expected to hold the RecentBridge. The event is marked handled so it
				// goes no further up the tree.
				var recent = ((HeaderedItemsControl)sender).Tag as RecentBridge;
				var viewModel = DataContext as ShellViewModel;

				if (viewModel != null)
					viewModel.RemoveRecentBridgeCommand.Execute(recent);

				e.Handled = true;
			}
		}

		private void chkHelp_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (BridgeHelpProvider.BridgeHelpCommand.CanExecute(null, this))
			{
				BridgeHelpProvider.BridgeHelpCommand.Execute(null, this);
			}
		}

		private void customViewSelectionMenuPopup_Opening(object sender, CancelEventArgs e)
		{
			(sender as PopupMenu).ItemLinksSource =
				(DataContext as ShellViewModel).AssignmentViewCustomConfigurationMenuItems;
		}

		private void recentbtn_Click(object sender, MouseButtonEventArgs e)
		{
			// The clicked button's content is passed as the RecentBridge to open.
			var recent = ((BackstageButtonItem)sender).Content as RecentBridge;
			var viewModel = DataContext as ShellViewModel;

			if (viewModel != null)
				viewModel.OpenRecentBridgeCommand.Execute(recent);

			e.Handled = true;
		}

		private void ribbonControl_OnRibbonPopupMenuShowing(object sender, RibbonPopupMenuShowingEventArgs e)
		{
			// Removes whatever sits at index 1 up to twice, keeping the first link. Example: links
			// A, B, C, D become A, D, and the three custom items below are then appended.
			if (e.Menu.ItemLinks.Count > 1)
			{
				e.Menu.ItemLinks.RemoveAt(1);
			}
			if (e.Menu.ItemLinks.Count > 1)
			{
				e.Menu.ItemLinks.RemoveAt(1);
			}

			// New item instances are created each time the menu shows.
			var CustomizeQuickAccessToolBarMenuItem = new BarButtonItem { Name = "btnCustomizeQuickAccessToolBar", Content = "Customize Quick Access Toolbar" };
			CustomizeQuickAccessToolBarMenuItem.ItemClick += btnCustomizeQuickAccessToolBar_Click;

			e.Menu.ItemLinks.Add(CustomizeQuickAccessToolBarMenuItem);

			var ResetQuickAccessToolBarMenuItem = new BarButtonItem { Name = "btnResetQuickAccessToolBar", Content = "Reset Quick Access Toolbar" };
			ResetQuickAccessToolBarMenuItem.ItemClick += btnResetQuickAccessToolBar_Click;

			e.Menu.ItemLinks.Add(ResetQuickAccessToolBarMenuItem);

			var MinimizeRibbon = new BarCheckItem { Name = "ckMinimizeRibbon", Content = "Minimize Ribbon", IsChecked = ribbonControl.IsMinimized };
			MinimizeRibbon.CheckedChanged += CkMinimizeRibbon_CheckedChanged;

			e.Menu.ItemLinks.Add(MinimizeRibbon);
		}

		private void btnCustomizeQuickAccessToolBar_Click(object sender, ItemClickEventArgs e)
		{
			var manageQuickAccessToolBar = new ManageQuickAccessToolBar();
			manageQuickAccessToolBar.Closed += (s, args) =>
			{
				// The toolbar is rebuilt only when the dialog closes with a true result.
				if (manageQuickAccessToolBar.DialogResult.HasValue && manageQuickAccessToolBar.DialogResult.Value)
					LoadQuickAccessToolBar();
			};
			manageQuickAccessToolBar.ShowDialogEx();
		}

		private void btnResetQuickAccessToolBar_Click(object sender, ItemClickEventArgs e)
		{
			SaveAndLoadDefaultQuickAccessToolbarItems();
		}

		public void ShowRecentBridges()
		{
			backstageViewControl.IsOpen = true;
			backstageViewControl.SelectedTab = recentBridgeTabItem;
		}

		private void SaveAndLoadDefaultQuickAccessToolbarItems()
		{
			// Order is set from 0 upward in the order of DefaultItems, and the saved collection is
			// then replaced by these items.
			var defaultItems = new List<BarItemInfo>(QuickAccessToolbarItemCollection.DefaultItems);
			var order = 0;
			foreach (var item in defaultItems)
			{
				item.Order = order;
				order++;
			}
			if (_bridgeSettings.User.QuickAccessToolBarItemCollection != null) _bridgeSettings.User.QuickAccessToolBarItemCollection.Clear();
			_bridgeSettings.User.QuickAccessToolBarItemCollection = defaultItems.ToList();
			_bridgeSettings.Save();

			// Rebuilds the toolbar, which this time finds the saved items.
			LoadQuickAccessToolBar();
		}

		private void LoadQuickAccessToolBar()
		{
			try
			{
				// Settings are fetched again here, so a changed settings instance is picked up.
				_bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;

				var quickAccessToolbarCollection = new List<BarItemInfo>();
				// With no stored items, defaults are saved and the nested call to this method
				// builds the toolbar, so this call returns.
				if (_bridgeSettings.User.QuickAccessToolBarItemCollection == null || !_bridgeSettings.User.QuickAccessToolBarItemCollection.Any())
				{
					//need to set the default quick access toolbar items
					//set this way otherwise item is being disposed
					SaveAndLoadDefaultQuickAccessToolbarItems();
					return;
				}
				// Items are ordered by Order, and each link refers to its bar item by Id, which
				// must match a bar item name.
				quickAccessToolbarCollection = _bridgeSettings.User.QuickAccessToolBarItemCollection.OrderBy(a => a.Order).ToList();
				ribbonControl.ToolbarItemLinks.Clear();
				if (!_ribbonInitialized)
				{
					ribbonControl.IsMinimized = _bridgeSettings.User.IsRibbonMinimized;
					ribbonControl.ToolbarShowMode = _bridgeSettings.User.QuickAccessToolBarShowBelow ? RibbonQuickAccessToolbarShowMode.BelowRibbon : RibbonQuickAccessToolbarShowMode.AboveRibbon;
					_ribbonInitialized = true;
				}
				if (quickAccessToolbarCollection != null && quickAccessToolbarCollection.Any())
				{
					foreach (var item in quickAccessToolbarCollection)
					{
						ribbonControl.ToolbarItemLinks.Add(new BarButtonItemLink { BarItemName = item.Id });
					}
				}
			}
			catch
			{
				//ignore exception                    
			}
		}

		/// <summary>
		/// Loading is queued at Input priority. An existing selection is submitted directly;
		/// otherwise, if there is data, the listing opens at the mouse position; with neither,
		/// nothing happens.
		/// </summary>
		private void subItemDrillDown_ItemClick(object sender, ItemClickEventArgs e)
		{
			var view = tkoObjectDrillDownListing.Content as ITkoObjectListing;
			Dispatcher.BeginInvoke(new Action(() =>
			{
				view.Load();
				if (view.HasSelection)
					view.SubmitDrillDownRequest();
				else if (view.HasData)
				{
					tkoObjectDrillDownListing.Placement = PlacementMode.Mouse;
					tkoObjectDrillDownListing.IsOpen = true;
				}
			}), DispatcherPriority.Input);
		}

		/// <summary>
		/// Enables/disables the checkbox option for "Assemblies" in the main Resource Type nav bar.
		/// When this option is not available ,the "Items" check box will act as a radio check box.
		/// </summary>
		/// <param name="value"></param>
		public void SetAssemblyOptionVisibilityState(bool value)
		{
			checkEditAssemblies.IsEnabled = value;
		}

		/// <summary>
		/// Both boxes are cleared, then set by flag. Item | Assembly checks both, and None checks
		/// neither.
		/// </summary>
		public void SetResourceTypeInCustomMode(ResourceType value)
		{
			_suppresResourceTypeInCustomModeCheckEvent = true;
			checkEditItems.EditValue = false;
			checkEditAssemblies.EditValue = false;

			if (value.HasFlag(ResourceType.Item))
			{
				checkEditItems.EditValue = true;
			}

			if (value.HasFlag(ResourceType.Assembly))
			{
				checkEditAssemblies.EditValue = true;
			}
			_suppresResourceTypeInCustomModeCheckEvent = false;
		}

		/// <summary>
		/// Builds a flag combination from both check boxes, for example Item | Assembly when both
		/// are checked. None is sent when neither is checked.
		/// </summary>
		private void checkEditResource_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
		{
			if (_suppresResourceTypeInCustomModeCheckEvent)
				return;

			var value = ResourceType.None;
			// EditValue must hold a bool, because the cast fails on null.
			if ((bool)(checkEditItems.EditValue))
			{
				value = value | ResourceType.Item;
			}
			if ((bool)(checkEditAssemblies.EditValue))
			{
				value = value | ResourceType.Assembly;
			}
			(DataContext as ShellViewModel).SetResourceTypeInCustomMode(value, false, false);
		}

		public void UpdateProcessStatus(string message)
		{
			// Queued at Background priority through the dispatcher, so a worker thread can call
			// it. The message shows in statusInfo, and both progress items are hidden.
			bProgressBar.Dispatcher.BeginInvoke(new Action(() =>
			{
				statusInfo.Content = message;
				statusInfo.IsVisible = true;
				bProgressBar.IsVisible = false;
				bLeftStatusText.IsVisible = false;
			}), DispatcherPriority.Background);
		}

		public void UpdateProcessStatus(bool isBusy, string message, decimal value)
		{
			// The value is applied first. When isBusy is false, the bar and text are hidden and
			// the bar is reset to 0.
			bProgressBar.Dispatcher.BeginInvoke(() =>
			{
				bProgressBar.EditValue = value;
				bLeftStatusText.IsVisible = isBusy;
				bProgressBar.IsVisible = isBusy;
				bLeftStatusText.Content = message;
				if (!isBusy)
				{
					//Reset the progress value after closing                    
					bProgressBar.EditValue = 0;
				}
			}, DispatcherPriority.Background);
		}

		#endregion event handlers

		private void navPaneExpandButton_Click(object sender, RoutedEventArgs e)
		{
			var viewModel = DataContext as ShellViewModel;
			if (viewModel != null)
			{
				// Toggles the view model's flag, and the pane responds to that flag rather than
				// being changed here.
				viewModel.ResourcePaneCollapsed = !viewModel.ResourcePaneCollapsed;
			}
		}

		private void ribbonControl_ToolbarCustomizationMenuShowing(object sender, ToolbarCustomizationMenuShowingEventArgs e)
		{
			// Unlike the ribbon popup menu, nothing is removed here; the same three items are
			// appended.
			var CustomizeQuickAccessToolBarMenuItem = new BarButtonItem { Name = "btnCustomizeQuickAccessToolBar", Content = "Customize Quick Access Toolbar" };
			CustomizeQuickAccessToolBarMenuItem.ItemClick += btnCustomizeQuickAccessToolBar_Click;

			e.Menu.ItemLinks.Add(CustomizeQuickAccessToolBarMenuItem);

			var ResetQuickAccessToolBarMenuItem = new BarButtonItem { Name = "btnResetQuickAccessToolBar", Content = "Reset Quick Access Toolbar" };
			ResetQuickAccessToolBarMenuItem.ItemClick += btnResetQuickAccessToolBar_Click;

			e.Menu.ItemLinks.Add(ResetQuickAccessToolBarMenuItem);

			var MinimizeRibbon = new BarCheckItem { Name = "ckMinimizeRibbon", Content = "Minimize Ribbon", IsChecked = ribbonControl.IsMinimized };
			MinimizeRibbon.CheckedChanged += CkMinimizeRibbon_CheckedChanged;

			e.Menu.ItemLinks.Add(MinimizeRibbon);
		}

		private void CkMinimizeRibbon_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			// A null or unchecked state leaves the ribbon expanded.
			ribbonControl.IsMinimized = ((BarCheckItem)e.Item).IsChecked.HasValue && ((BarCheckItem)e.Item).IsChecked.Value;
		}

		private void txtAssemblyCheckItemTooltip_Loaded(object sender, RoutedEventArgs e)
		{
			var viewModel = DataContext as ShellViewModel;
			(sender as TextBlock).Text = viewModel.GetAssemblyCheckItemTooltip();
		}

		public void HideNavigationPane()
		{
			navBar.Visibility = Visibility.Collapsed;
		}

		public void ShowNavigationPane()
		{
			navBar.Visibility = Visibility.Visible;
		}

		private void btnStart_Click(object sender, RoutedEventArgs e)
		{
			// The backstage view is closed before the merge starts.
			CloseBackStageView();
			(DataContext as ShellViewModel).MergeBridge();
		}

		private void txtRefreshAssignmentCountTooltip_Loaded(object sender, RoutedEventArgs e)
		{
			var viewModel = DataContext as ShellViewModel;
			(sender as TextBlock).Text = viewModel.GetRefreshAssignmentCountTooltip();
		}
	}
}
