using System.Globalization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace renlaVio.Bridge.Presentation.Controls
{
    /// <summary>
    /// A class that creates a simple string Adorner that can be used in a drag-drop
    /// operation.  Once created, this preview string will follow the mouse during
    /// the drag.  The text is drawn on the adorned element,
    /// similar to a Tool tip.
    /// </summary>
    public class PreviewDragAdorner : Adorner
    {
        private readonly string _text;
        private Point _position;
        
        public PreviewDragAdorner(UIElement adornedElement, string displayText)
            : base(adornedElement)
        {
            _text = displayText;
            // The position changes only through DragOver on the adorned element.
            adornedElement.DragOver += new DragEventHandler(adornedElement_DragOver);
        }

        private void adornedElement_DragOver(object sender, DragEventArgs e)
        {
            
			_position = e.GetPosition(AdornedElement);
            // For example, a cursor at (100,50) puts the label corner at (110,60).
            _position += new Vector(10, 10);    //position the string away from the cursor
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Before the first DragOver the position is (0,0), so nothing is drawn until a real
            // position arrives.
            if (_position.X == 0 || _position.Y == 0)
            {
                //prevents ghosting from showing in the wrong position at start of drag
                return;
            }
            if (AdornedElement != null)
            {
                // The box width is estimated at 6.7 px per character, and its height is 35 px. For
                // example, 20 characters give a 134 px wide box.
                Point textPos = new Point(_position.X + _text.Length * 6.7, _position.Y + 35);
                Rect rect = new Rect(_position, textPos);

                Point mousePt = AdornedElement.PointToScreen(_position);
                // When the box fits between its screen X and the main window's width, it is drawn
                // to the right of the cursor. Otherwise it is mirrored to the left.
                if (System.Windows.Application.Current.MainWindow.ActualWidth - mousePt.X >= rect.Width)
                {
                     drawingContext.DrawRectangle(new SolidColorBrush(Colors.White), new Pen(Brushes.Black, 0.09), rect);
                   
                     drawingContext.DrawText(new FormattedText(_text,
                         CultureInfo.InvariantCulture,
                         FlowDirection.LeftToRight,
                         new Typeface("Arial"),
                         12,
                         Brushes.Black),
                         _position + new Vector(6, 12));

                     base.OnRender(drawingContext);
                }
                else
                {
                     // The mirrored box runs from 10 px left of the position, back by 6.8 px per
                     // character. The text is drawn right to left, so it is anchored at its right
                     // end.
                     textPos = new Point(_position.X - _text.Length * 6.8, _position.Y + 35);
                    var textCursor = new Point(_position.X - 10, _position.Y);
                     rect = new Rect(textCursor, textPos);

                      drawingContext.DrawRectangle(new SolidColorBrush(Colors.White), new Pen(Brushes.Black, 0.09), rect);

                     drawingContext.DrawText(new FormattedText(_text,
                        CultureInfo.InvariantCulture,
                        FlowDirection.RightToLeft,
                         new Typeface("Arial"),
                        12,
                         Brushes.Black),
                    textCursor - new Vector(12, -12));

                     base.OnRender(drawingContext);
                }
               
            }
        }
    }
}
