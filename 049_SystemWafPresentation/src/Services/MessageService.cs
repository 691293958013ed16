/*
 * Shows error, information, question and warning dialogs through CustomMessageBoxWindow and
 * reports which button was pressed and the state of the box's single option checkbox. Each Show
 * method follows the same path: store the per-call option flag, build the window, copy in the
 * option settings and caption, attach a visible Window owner and show the box modally. Afterwards
 * it resets the one-shot apply-to-all flag and copies the checkbox state into both selection
 * properties. ShowApplyToAllItemsButton arms the apply-to-all checkbox for the next call only, and
 * callers read the selection properties right after that call returns.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications.Services;
using System.Windows;
using System.Windows.Media;

namespace System.Waf.Presentation.Services
{
    /// <summary>
    /// Service to handle Error, Warning, Information and Question Messages.
    /// It provides the option to show these messages only once.
    /// </summary>
    [Export(typeof(IMessageService))]
    public class MessageService : IMessageService
    {
        #region Fields

        /// <summary>
        /// Caption for the apply-to-all checkbox. It keeps the last value given to
        /// ShowApplyToAllItemsButton across calls and is applied only while
        /// DisplayApplyToAllMessageOption is on.
        /// </summary>
        private string _description = "Apply to all items";
        #endregion

        #region Constructors

        public MessageService()
        {
            // These are starting values only. Each Show method overwrites
            // DisplayDoNotShowMessageOption with its own parameter and both selection flags with
            // the dialog's outcome.
            DisplayDoNotShowMessageOption = true; //default
            DisplayApplyToAllMessageOption = false;
            IsDoNotShowMessageOptionSelected = false;
            IsApplyToAllSelected = false;
        }
        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether to display "Do not show this message again".
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [display do not show message option]; otherwise, <c>false</c>.
        /// </value>
        public bool DisplayDoNotShowMessageOption
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is do not show message option selected.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is do not show message option selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsDoNotShowMessageOptionSelected
        {
            get;
            set;
        }

        /// <summary>
        /// Gets if the "Apply to all items" checkbox was checked.
        /// </summary>
        public bool IsApplyToAllSelected
        {
            // After any Show method returns, this holds the same value as
            // IsDoNotShowMessageOptionSelected, since both take the one checkbox's state.
            get;
            set;
        }

        public bool DisplayApplyToAllMessageOption
        {
            get;
            set;
        }

        public void ShowApplyToAllItemsButton(string description = "Apply to all items")
        {
            // Arms the checkbox for the next Show call only, because every Show method turns this
            // flag off again once its dialog closes.
            DisplayApplyToAllMessageOption = true;
            _description = description;
        }

        public bool ShowError(object owner, string message, string caption = "Error", bool displayDoNotShowMessageOption = false, MessageBoxImage messageBoxImage = MessageBoxImage.Error, MessageBoxButton messageBoxButton = MessageBoxButton.OK)
        {
            DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;
                
            // An owner that is not a Window becomes null and is ignored. The box then keeps the
            // main window as owner if the constructor assigned one.
            Window parent = owner as Window;

            // This constructor's setDefaultButton defaults to true, so a YesNo error box focuses
            // No. The default image, Error, has the same value as Hand and shows the Hand system
            // icon.
            var window = new CustomMessageBoxWindow(message, caption, messageBoxButton, messageBoxImage);
            window.DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;
            window.DisplayApplyToAllMessageOption = DisplayApplyToAllMessageOption;
            if (window.DisplayApplyToAllMessageOption) window.ApplyToAllMessageOptionContent = _description;

            if (parent != null && parent.IsVisible)
            {
                window.Owner = parent;
            }

            // Unlike the information and question methods, this makes the box topmost even when it
            // has a visible owner.
            window.Topmost = true;
            window.ShowDialog();

            // Resetting after ShowDialog makes the apply-to-all option one-shot. Both selection
            // flags take the checkbox state recorded by OK, Yes or No; after Cancel the new
            // window's IsOptionSelected is still false.
            this.DisplayApplyToAllMessageOption = false;
            IsApplyToAllSelected = IsDoNotShowMessageOptionSelected = window.IsOptionSelected;
            // Returns true for OK or Yes. No, Cancel and closing without a button (Result None)
            // give false.
            return (window.Result == MessageBoxResult.OK) || (window.Result == MessageBoxResult.Yes);
        }

        public bool ShowInformation(object owner, string message, string caption = "Info", bool displayDoNotShowMessageOption = false, MessageBoxButton messageBoxButton = MessageBoxButton.OK)
        {
            DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;
                
            Window parent = owner as Window;

            var window = new CustomMessageBoxWindow(message, caption, messageBoxButton, MessageBoxImage.Asterisk);
            window.DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;
            window.DisplayApplyToAllMessageOption = DisplayApplyToAllMessageOption;
            if (window.DisplayApplyToAllMessageOption) window.ApplyToAllMessageOptionContent = _description;

            if (parent != null && parent.IsVisible)
            {
                window.Owner = parent;
            }

            else
            {
                // Topmost is set only when the caller supplied no visible Window owner.
                window.Topmost = true;
            }

            window.ShowDialog();

            this.DisplayApplyToAllMessageOption = false;
            IsApplyToAllSelected = IsDoNotShowMessageOptionSelected = window.IsOptionSelected;
            return (window.Result == MessageBoxResult.OK) || (window.Result == MessageBoxResult.Yes);
        }

        public bool? ShowQuestion(object owner, string message, string caption, MessageBoxImage messageBoxImage = MessageBoxImage.Question, bool displayDoNotShowMessageOption = false, MessageBoxButton messageBoxButton = MessageBoxButton.YesNoCancel)
        {
            DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;
            Window parent = owner as Window;
            var window = new CustomMessageBoxWindow(message, caption, messageBoxButton, messageBoxImage);
            window.DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;
            window.DisplayApplyToAllMessageOption = DisplayApplyToAllMessageOption;
            if (window.DisplayApplyToAllMessageOption) window.ApplyToAllMessageOptionContent = _description;

            if (parent != null && parent.IsVisible)
            {
                window.Owner = parent;
            }
            
            else
            {
                window.Topmost = true;
            }

            window.ShowDialog();

            this.DisplayApplyToAllMessageOption = false;
            IsApplyToAllSelected = IsDoNotShowMessageOptionSelected = window.IsOptionSelected;

            // Yes maps to true and No to false. Cancel or closing the box gives null, so callers
            // must treat null as a third answer.
            if (window.Result == MessageBoxResult.Yes) return true;
            else if (window.Result == MessageBoxResult.No) return false;
            else return null;
        }

        public bool ShowWarning(object owner, string message, string caption = "Warning", bool displayDoNotShowMessageOption = false, string hint = "", MessageBoxButton messageBoxButton = MessageBoxButton.OK, bool setDefaultButton = false, bool topMost = true)
        {
            return ShowWarningBox(owner, message, caption, displayDoNotShowMessageOption, hint, messageBoxButton, setDefaultButton, topMost, null);
        }

        /// <summary>
        /// ShowWarning with the message drawn in red (RGB 192, 0, 0).
        /// </summary>
        public bool ShowCriticalWarning(object owner, string message, string caption = "Warning", bool displayDoNotShowMessageOption = false, string hint = "", MessageBoxButton messageBoxButton = MessageBoxButton.OK, bool setDefaultButton = false, bool topMost = true)
        {
            return ShowWarningBox(owner, message, caption, displayDoNotShowMessageOption, hint, messageBoxButton, setDefaultButton, topMost, new SolidColorBrush(Color.FromRgb(192, 0, 0)));
        }

        /// <summary>
        /// A null messageForeground keeps the colour the hint gives the main message.
        /// </summary>
        private bool ShowWarningBox(object owner, string message, string caption, bool displayDoNotShowMessageOption, string hint, MessageBoxButton messageBoxButton, bool setDefaultButton, bool topMost, Brush messageForeground)
        {
            DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;

            Window parent = owner as Window;

            // Here setDefaultButton is passed through, and the public warning methods default it
            // to false, so a YesNo warning focuses Yes unless the caller asks for No.
            var window = new CustomMessageBoxWindow(message, caption, messageBoxButton, MessageBoxImage.Exclamation, setDefaultButton);
            window.DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;
            window.DisplayApplyToAllMessageOption = DisplayApplyToAllMessageOption;
            if (window.DisplayApplyToAllMessageOption) window.ApplyToAllMessageOptionContent =  _description;

            // The hint is set before the foreground. A non-blank hint restyles the message blue,
            // and a non-null messageForeground then overrides that colour as a local value.
            // Example: ShowCriticalWarning passes RGB 192, 0, 0, so its message is red with or
            // without a hint.
            window.Hint = hint;
            if (messageForeground != null) window.HeaderTitleForeground = messageForeground;
            if (parent != null && parent.IsVisible)
            {
                window.Owner = parent;
            }

            // The topMost argument applies whether or not an owner was set.
            window.Topmost = topMost;
            window.ShowDialog();

            this.DisplayApplyToAllMessageOption = false;
            IsApplyToAllSelected = IsDoNotShowMessageOptionSelected = window.IsOptionSelected;

            return (window.Result == MessageBoxResult.OK) || (window.Result == MessageBoxResult.Yes);
        }

        public MessageBoxResult ShowYesNoQuestion(object owner, string message, string caption, bool displayDoNotShowMessageOption = false, MessageBoxButton messageBoxButton = MessageBoxButton.YesNoCancel, MessageBoxImage messageBoxImage = MessageBoxImage.Question)
        {
            DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;

            Window parent = owner as Window;

            var window = new CustomMessageBoxWindow(message, caption, messageBoxButton, messageBoxImage);
            window.DisplayDoNotShowMessageOption = displayDoNotShowMessageOption;
            window.DisplayApplyToAllMessageOption = DisplayApplyToAllMessageOption;
            if (window.DisplayApplyToAllMessageOption) window.ApplyToAllMessageOptionContent = _description;

            if (parent != null && parent.IsVisible)
            {
                window.Owner = parent;
            }
            else
            {
                window.Topmost = true;
            }

            window.ShowDialog();

            this.DisplayApplyToAllMessageOption = false;
            IsApplyToAllSelected = IsDoNotShowMessageOptionSelected = window.IsOptionSelected;

            // Returns the raw result, so callers can tell Cancel apart from a window closed
            // without a button (None).
            return window.Result;
        }
    }
}
