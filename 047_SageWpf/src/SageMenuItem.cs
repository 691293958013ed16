using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;

namespace Sage.Wpf
	{
    /// <summary>
    /// Provides a data model for customizing the context menu control template.
    /// </summary>
    public class SageMenuItem
        {
        /// <summary>
        /// Creates an instance of the <see cref="SageMenuItem"/> class.
        /// </summary>
        public SageMenuItem()
            {
            }

        /// <summary>
        /// Creates an instance of the <see cref="SageMenuItem"/> class.
        /// </summary>
        /// <param name="menuText">The text to display in the context menu.</param>
        public SageMenuItem(string menuText)
            : this(menuText, null)
            {
            }

        /// <summary>
        /// Creates an instance of the <see cref="SageMenuItem"/> class.
        /// </summary>
        /// <param name="menuText">The text to display in the context menu.</param>
        /// <param name="tooltip">The tooltip to display for the context menu item.</param>
        public SageMenuItem(string menuText, string tooltip)
            : this(menuText, tooltip, null)
            {
            }

        /// <summary>
        /// Creates an instance of the <see cref="SageMenuItem"/> class.
        /// </summary>
        /// <param name="menuText">The text to display in the context menu.</param>
        /// <param name="tooltip">The tooltip to display for the context menu item.</param>
        /// <param name="menuCommand">The command to execute when the context menu item is clicked.</param>
        public SageMenuItem(string menuText, string tooltip, ICommand menuCommand) :
            this(menuText, tooltip, false, menuCommand)
            {
            }

        /// <summary>
        /// Creates an instance of the <see cref="SageMenuItem"/> class.
        /// </summary>
        /// <param name="menuText">The text to display in the context menu.</param>
        /// <param name="tooltip">The tooltip to display for the context menu item.</param>
        /// <param name="menuCommand">The command to execute when the context menu item is clicked.</param>
        /// <param name="boldText">Whether the menu item text should be bolded (<c>true</c> if yes, otherwise <c>false</c>).</param>
        public SageMenuItem(string menuText, string tooltip, bool boldText, ICommand menuCommand) :
            this(menuText, tooltip, boldText, null, menuCommand)
            {
            }

        /// <summary>
        /// Creates an instance of the <see cref="SageMenuItem"/> class.
        /// </summary>
        /// <param name="menuText">The text to display in the context menu.</param>
        /// <param name="tooltip">The tooltip to display for the context menu item.</param>
        /// <param name="menuCommand">The command to execute when the context menu item is clicked.</param>
        /// <param name="boldText">Whether the menu item text should be bolded (<c>true</c> if yes, otherwise <c>false</c>).</param>
        /// <param name="icon">An icon to display for the context menu item.</param>
        public SageMenuItem(string menuText, string tooltip, bool boldText, ImageSource icon, ICommand menuCommand)
            {
            // Property initializers run before this body. Passing a null command therefore
            // replaces the default no-op RelayCommand, and only the parameterless constructor
            // keeps that default. The chained constructors pass null for every argument they omit.
            BoldText = boldText;
            Icon = icon;
            MenuCommand = menuCommand;
            // Assigned through the setters, so a null menu text becomes empty and an empty tooltip
            // becomes null.
            MenuText = menuText;
            ToolTip = tooltip;
            }

        /// <summary>
        /// Gets or sets the text to display in the context menu.
        /// </summary>
        /// <value>
        /// <c>String</c> value representing the display text of the context menu item.
        /// </value>
        public string MenuText
            {
            get => menuText;
            // MenuText is never null: null is stored as an empty string.
            set => menuText = value ?? string.Empty;
            }

        /// <summary>
        /// Gets or sets whether the menu item text should be bolded (<c>true</c> if yes, otherwise <c>false</c>).
        /// </summary>
        /// <value>
        /// <c>True</c> if the context menu text is in a bold font; otherwise, <c>false</c>.
        /// </value>
        public bool BoldText { get; set; }

        /// <summary>
        /// Gets or sets the icon for the context menu item.
        /// </summary>
        /// <value>
        /// <see cref="ImageSource"/> representing the icon for the context menu item.
        /// </value>
        public ImageSource Icon { get; set; }

        /// <summary>
        /// Gets or sets the tooltip for the context menu.
        /// </summary>
        /// <value>
        /// <c>String</c> value representing the context menu tooltip.
        /// </value>
        public string ToolTip
            {
            get => toolTip;
            set
                {
                // The reverse of MenuText. Empty and null are both stored as null, so an empty
                // tooltip is the same as having none.
                if (string.IsNullOrEmpty(value))
                    {
                    value = null;
                    }
                toolTip = value;
                }
            }

        /// <summary>
        /// Gets or sets whether the context menu item is a separator.
        /// </summary>
        /// <value>
        /// <c>True</c> if the context menu item is visually separated (via a thin line separating two areas in the menu);
        /// otherwise, <c>false</c>.
        /// </value>
        public bool IsSeparator { get; set; }

        /// <summary>
        /// Gets or sets the submenu for this menu item.
        /// </summary>
        /// <value>
        /// <see cref="SageMenuItem"/> collection containing the submenu for this menu item.
        /// </value>
        public IList<SageMenuItem> Submenu
            {
            get => subMenu;
            // Submenu is never null. Assigning null installs a new empty list, and the previous
            // list is dropped, not cleared.
            set => subMenu = value ?? new List<SageMenuItem>();
            }

        /// <summary>
        /// Gets or sets the command to execute when the context menu item is clicked.
        /// </summary>
        /// <value>
        /// <see cref="ICommand"/> representing the command executed when the menu item is clicked.
        /// </value>
        public ICommand MenuCommand { get; set; } = new RelayCommand(obj => { }, obj => true);

        /// <summary>
        /// Gets or sets the routing criteria to determine whether to show or hide a context menu item during runtime.
        /// </summary>
        /// <value>
        /// <see cref="System.Predicate{T}"/> collection containing a custom resolution to indicate when the menu item is visible or hidden.
        /// </value>
        public System.Predicate<object> VisibilityOverride { get; set; }

        /// <summary>
        /// Gets or sets the routing criteria to determine whether to check or uncheck a menu item during runtime.
        /// </summary>
        /// <value>
        /// <see cref="System.Predicate{T}"/> collection containing the custom resolution that indicates when the menu item is checked or unchecked.
        /// </value>
        public System.Predicate<object> IsChecked { get; set; }

        /// <summary>
        /// Gets or sets the routing criteria to determine whether to disable or enable a menu item during runtime.
        /// </summary>
        /// <value>
        /// <see cref="System.Predicate{T}"/> collection containing the custom resolution that indicates when the menu item is enabled or disabled.
        /// </value>
        public System.Predicate<object> IsDisabledOverride { get; set; }

        /// <summary>
        /// Gets or sets whether a context menu item is always disabled.
        /// </summary>
        /// <value>
        /// <c>True</c> if the menu item is always disabled; otherwise, <c>false</c>.
        /// </value>
        public bool AlwaysDisabled { get; set; }

        /// <summary>
        /// Starts empty and the submenu starts as an empty list, so neither needs a null check even
        /// on the parameterless path.
        /// </summary>
        private string menuText = string.Empty;
        private string toolTip;
        private IList<SageMenuItem> subMenu = new List<SageMenuItem>();
        }
	}
