using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Sage.UserInteraction.TaskDialog.Internal;
using Sage.UserInteraction.TaskDialog.Resources;

namespace Sage.UserInteraction.TaskDialog
{
	/// <summary>
	/// Everything one task dialog shows, whether the system dialog or the emulated form shows it,
	/// and what the user did with it: the clicked button and the verification box.
	/// </summary>
	public class TaskDialogSetup
	{
		private Image customMainIcon;
		private Image customFooterIcon;
		private int? clickedButtonId;

		public TaskDialogSetup()
		{
		}

		public TaskDialogSetup(IWin32Window owner)
		{
			this.ParentWindow = owner;
		}

		/// <summary>
		/// Raised for each notification; the sender is this setup.
		/// </summary>
		public event TaskDialogCallback CallbackEvent;

		public static string ShowDetailsText => Strings.ShowDetails;

		public static string HideDetailsText => Strings.HideDetails;

		public static string DoNotAskMeAgainText => Strings.DoNotAskMeAgain;

		public static string DoNotShowMeAgainText => Strings.DoNotShowMeAgain;

		/// <summary>
		/// Shared by the parts of the emulated dialog, which is shown modally, one at a time.
		/// </summary>
		internal static DetailsFormHandler DetailsHandler { get; } = new DetailsFormHandler();

		public IWin32Window ParentWindow { get; set; }

		public IntPtr Owner => this.ParentWindow?.Handle ?? IntPtr.Zero;

		public string WindowTitleText { get; set; }

		public string MainInstructionText { get; set; }

		public string ContentText { get; set; }

		public string ExpandedInformationText { get; set; }

		public string ExpandedControlText { get; set; }

		public string CollapsedControlText { get; set; }

		public string VerificationText { get; set; }

		public string FooterText { get; set; }

		public TaskDialogIcon MainIcon { get; set; }

		public TaskDialogIcon FooterIcon { get; set; }

		public TaskDialogCommonButtons CommonButtons { get; set; }

		public TaskDialogFlags Flags { get; set; }

		/// <summary>
		/// Extra width; 0 lets the dialog choose.
		/// </summary>
		public int Width { get; set; }

		public List<TaskDialogButton> Buttons { get; } = new List<TaskDialogButton>();

		public List<TaskDialogButton> RadioButtons { get; } = new List<TaskDialogButton>();

		public int DefaultButton { get; set; }

		public int DefaultRadioButton { get; set; }

		public bool IsVerificationChecked { get; set; }

		public bool GetFlagValue(TaskDialogFlags flag)
		{
			return (this.Flags & flag) == flag;
		}

		public void SetFlagValue(TaskDialogFlags flag, bool value)
		{
			this.Flags = value ? this.Flags | flag : this.Flags & ~flag;
		}

		public Image GetCustomMainIcon() => this.customMainIcon;

		public void SetCustomMainIcon(Image icon) => this.customMainIcon = icon;

		public Image GetCustomFooterIcon() => this.customFooterIcon;

		public void SetCustomFooterIcon(Image icon) => this.customFooterIcon = icon;

		public bool ShouldShowContent() => !string.IsNullOrEmpty(this.ContentText);

		public bool ShouldShowDetails() => !string.IsNullOrEmpty(this.ExpandedInformationText);

		public bool ShouldShowFooter() => !string.IsNullOrEmpty(this.FooterText);

		public bool ShouldShowVerification() => !string.IsNullOrEmpty(this.VerificationText);

		public bool ShouldShowRadioButtons() => this.RadioButtons.Count > 0;

		public bool ShouldShowCommandLinks() => this.GetFlagValue(TaskDialogFlags.UseCommandLinks) && this.Buttons.Count > 0;

		public bool ShouldShowProgressbar() =>
			this.GetFlagValue(TaskDialogFlags.ShowProgressBar) || this.GetFlagValue(TaskDialogFlags.ShowMarqueeProgressBar);

		/// <summary>
		/// The button strip is left out only when command links are the sole way to answer.
		/// </summary>
		public bool ShouldShowButtonsCtrl() =>
			!this.ShouldShowCommandLinks() || this.CommonButtons != TaskDialogCommonButtons.None
			|| this.ShouldShowDetails() || this.ShouldShowVerification();

		/// <summary>
		/// The width goes to the system dialog as an unsigned number, so it must not be negative.
		/// </summary>
		internal void CheckSetup()
		{
			if (this.Width < 0)
			{
				throw new ArgumentOutOfRangeException(nameof(this.Width), this.Width, null);
			}
		}

		/// <summary>
		/// Records the clicked button, then raises CallbackEvent.
		/// </summary>
		internal void FireCallback(CallbackAction action, object data)
		{
			if (action == CallbackAction.CommonButtonClicked && data != null)
			{
				this.clickedButtonId = Convert.ToInt32(data);
			}

			this.CallbackEvent?.Invoke(this, new TaskDialogEventArgs(action, data));
		}

		/// <summary>
		/// The result of the emulated dialog: a custom button returns its own id, a common button
		/// the matching IDxxx value, and closing the window without a button IDCANCEL, as the
		/// system dialog does.
		/// </summary>
		internal TaskDialogResult GetTaskDialogResult()
		{
			if (this.clickedButtonId == null)
			{
				return TaskDialogResult.IDCANCEL;
			}

			int id = this.clickedButtonId.Value;
			if (this.Buttons.Exists(b => b.ButtonId == id))
			{
				return (TaskDialogResult)id;
			}

			switch ((TaskDialogCommonButtons)id)
			{
				case TaskDialogCommonButtons.OK:
					return TaskDialogResult.IDOK;
				case TaskDialogCommonButtons.Yes:
					return TaskDialogResult.IDYES;
				case TaskDialogCommonButtons.No:
					return TaskDialogResult.IDNO;
				case TaskDialogCommonButtons.Cancel:
					return TaskDialogResult.IDCANCEL;
				case TaskDialogCommonButtons.Retry:
					return TaskDialogResult.IDRETRY;
				case TaskDialogCommonButtons.Close:
					return TaskDialogResult.IDCLOSE;
				default:
					return (TaskDialogResult)id;
			}
		}

		/// <summary>
		/// A sound is played for the icons that have a Windows system sound.
		/// </summary>
		internal bool ShouldPlaySound() => GetSoundEvent(this.MainIcon) != null;

		/// <summary>
		/// The wave file the user's sound scheme assigns to the main icon's system sound, or null.
		/// </summary>
		internal string GetSoundFilename()
		{
			string soundEvent = GetSoundEvent(this.MainIcon);
			if (soundEvent == null)
			{
				return null;
			}

			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"AppEvents\Schemes\Apps\.Default\" + soundEvent + @"\.Current"))
			{
				string file = key?.GetValue(string.Empty) as string;
				return string.IsNullOrEmpty(file) ? null : Environment.ExpandEnvironmentVariables(file);
			}
		}

		/// <summary>
		/// Copies the dialog as text, the way a message box does on Ctrl+C.
		/// </summary>
		internal void CopyToClipboard()
		{
			const string Separator = "---------------------------";
			StringBuilder text = new StringBuilder();
			text.AppendLine(Separator).AppendLine(this.WindowTitleText).AppendLine(Separator);
			foreach (string part in new[] { this.MainInstructionText, this.ContentText, this.ExpandedInformationText, this.FooterText })
			{
				if (!string.IsNullOrEmpty(part))
				{
					text.AppendLine(part);
				}
			}

			text.AppendLine(Separator);
			foreach (TaskDialogButton button in this.Buttons)
			{
				text.Append(button.ButtonText).Append("   ");
			}

			foreach (TaskDialogCommonButtons button in Enum.GetValues(typeof(TaskDialogCommonButtons)))
			{
				if (button != TaskDialogCommonButtons.None && (this.CommonButtons & button) == button)
				{
					text.Append(button).Append("   ");
				}
			}

			text.AppendLine().AppendLine(Separator);
			Clipboard.SetText(text.ToString());
		}

		private static string GetSoundEvent(TaskDialogIcon icon)
		{
			switch (icon)
			{
				case TaskDialogIcon.Warning:
					return "SystemExclamation";
				case TaskDialogIcon.Stop:
					return "SystemHand";
				case TaskDialogIcon.Information:
					return "SystemAsterisk";
				case TaskDialogIcon.Question:
					return "SystemQuestion";
				default:
					return null;
			}
		}
	}
}
