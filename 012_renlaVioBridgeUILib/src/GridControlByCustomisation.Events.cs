/*
 * Event data that carries a list of LayoutChangedType values for a grid layout change.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpf.Grid;

namespace renlaVio.Bridge.UILib
{
    public class GridLayoutChangedEventArgs : EventArgs
    {
        public List<LayoutChangedType> LayoutChangedTypes { get; set; }
    }
}
