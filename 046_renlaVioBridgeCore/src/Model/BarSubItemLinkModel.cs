using System.Windows.Media;

namespace renlaVio.Bridge.Core.Model
{
    /// <summary>
    /// One entry of a ribbon drop-down menu: caption, glyphs, tooltip and check state.
    /// </summary>
    public class BarSubItemLinkModel : ModelBase
    {
        private bool _isChecked;
        private bool _isEnabled = true;

        public string Id { get; set; }
        public int SequenceId { get; set; }
        public string Caption { get; set; }
        public string Tooltip { get; set; }
        public string TooltipHeader { get; set; }
        public ImageSource SmallGlyph { get; set; }
        public ImageSource LargeGlyph { get; set; }
        public bool DisplayUserData { get; set; }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }
    }
}
