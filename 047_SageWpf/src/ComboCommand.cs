namespace Sage.Wpf
{
    /// <summary>
    /// This is a custom object used to specify a special command in the combobox
    /// See <see cref="CommandCombo"/>
    /// </summary>
    public class ComboCommand
    {
        /// <summary>
        /// Receives the item's Key. Returning false stops CommandCombo from raising
        /// SelectionChanged for this item; true lets normal selection handling go on.
        /// </summary>
        public delegate bool CommandCallback(string key);

        /// <summary>
        /// Text shown on the combobox
        /// </summary>
        public string DisplayText { get; set; }

        /// <summary>
        /// How the item is identified within the combobox
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Callback that specifies the behavior for the command
        /// </summary>
        public CommandCallback Callback { get; set; }
    }
}
