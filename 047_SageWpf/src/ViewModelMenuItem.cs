/*
 * Simple menu node holding display text, an optional command and a list of child nodes that starts
 * empty and cannot be replaced.
 */
using System.Collections.Generic;
using System.Windows.Input;

namespace Sage.Wpf
{
    public class ViewModelMenuItem
    {
        public ViewModelMenuItem(string item)
        {
            this.Text = item;
            this.Children = new List<ViewModelMenuItem>();
        }

        #region Properties

        public string Text { get; set; }

        public IList<ViewModelMenuItem> Children { get; }

        public ICommand Command { get; set; }

        #endregion
    }
}
