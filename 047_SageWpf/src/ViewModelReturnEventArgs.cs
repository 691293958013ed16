/*
 * Event data with a read-only input Value of type T1, a settable Parent control and a settable
 * ReturnValue of type T2 that handlers can fill in.
 */
using System;
using System.Windows.Controls;

namespace Sage.Wpf
{
    public class ViewModelReturnEventArgs<T1, T2> : EventArgs
    {
        #region Constructor

        public ViewModelReturnEventArgs(T1 value, Control parent)
            : base()
        {
            Value = value;
            Parent = parent;
        }
        #endregion

        #region Properties
        public Control Parent { get; set; }
        public T1 Value { get; }
        public T2 ReturnValue { get; set; } 
        #endregion
    }
}
