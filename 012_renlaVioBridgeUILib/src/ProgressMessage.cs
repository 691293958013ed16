/*
 * One step in BusyIndicatorEx's checklist: its text plus three state flags. Each setter stores the
 * value and calls OnPropertyChanged with its own name, with no equality check, so every assignment
 * notifies.
 */
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.UILib
{
    public class ProgressMessage : ModelBase
    {
        private string _message;
        private bool _isCompleted;
        private bool _isCurrent;
        /// <summary>
        /// The three flags are independent fields, and nothing here keeps them mutually exclusive.
        /// BusyIndicatorEx sets them together as needed.
        /// </summary>
        private bool _notStarted;

        public string Message
        {
            get => _message;
            set
            {
                _message = value;
                OnPropertyChanged("Message");
            }
        }

        public bool IsCompleted
        {
            get => _isCompleted;
            set
            {
                _isCompleted = value;
                OnPropertyChanged("IsCompleted");
            }
        }

        public bool NotStarted
        {
            get => _notStarted;
            set
            {
                _notStarted = value;
                OnPropertyChanged("NotStarted");
            }
        }

        public bool IsCurrent
        {
            get => _isCurrent;
            set
            {
                _isCurrent = value;
                OnPropertyChanged("IsCurrent");
            }
        }
    }
}
