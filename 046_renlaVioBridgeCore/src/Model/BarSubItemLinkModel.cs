using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace renlaVio.Bridge.Core.Model
{
    /// <summary>
    /// One entry of a ribbon drop-down menu: caption, glyphs, tooltip and check state. It is the
    /// command the menu entry runs (subclasses override Execute) and a DependencyObject, so that
    /// group entries can hold their child links in a dependency property.
    /// </summary>
    public class BarSubItemLinkModel : DependencyObject, INotifyPropertyChanged, ICommand
    {
        private bool _isChecked;
        private bool _isEnabled = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler CanExecuteChanged;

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
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>A disabled entry cannot run.</summary>
        public virtual bool CanExecute(object parameter) => IsEnabled;

        /// <summary>A plain entry does nothing; its owner reacts to the selection instead.</summary>
        public virtual void Execute(object parameter)
        {
        }

        protected void OnPropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
