#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

#endregion

namespace Sage.UserInteraction.TaskDialog.Internal
{
    /// <summary>
    /// Splits the owner's text into plain and hyperlink fragments, each with its own rectangle.
    /// Drawing and mouse hit-testing both read that one layout.
    /// </summary>
    internal class HTMLLabelProvider : BaseLabelProvider
    {
        //	+++++++++++++++++++++ PUBLIC SECTION +++++++++++++++++++++

        /// <summary>
        /// Initializes a new instance of the <see cref="HTMLLabelProvider"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public HTMLLabelProvider(TaskDialogLabel owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Calculates the height that the label requires to fit all text content.
        /// </summary>
        /// <param name="g">The graphic object of the TaskDialogLabel for which to calculate text height</param>
        /// <param name="maxWidth">The max width available for the calculation</param>
        /// <returns>
        /// Minimum label height required to fit all text content.
        /// </returns>
        public override int DoCalculateRequiredHeight(Graphics g, int maxWidth)
        {
            // Fragments are rebuilt on every measure, and DoDraw and the mouse handlers use the
            // layout from the last call. Empty text leaves no fragments, so nothing is drawn or
            // hit.
            fragments.Clear();
            if (string.IsNullOrEmpty(Owner.Text))
            {
                return 0;
            }

            g.TextRenderingHint = TaskDialogDefaults.DefaultMeasureStringRenderingHint;
            // Splitting on both CR and LF with empty entries removed drops blank lines, so
            // "a\r\n\r\nb" gives just two rows.
            string[] pieces = Owner.Text.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            PointF pLoc = PointF.Empty;
            float width = maxWidth;
            float height = 0;
            foreach (string piece in pieces)
            {
                // Matching is case-insensitive. Each match of HrefPattern carries three groups:
                // the whole match, Url and Text.
                MatchCollection matches = Regex.Matches(piece, HrefPattern, RegexOptions.IgnoreCase);
                // Every piece starts at X = 0 below the rows already laid out.
                pLoc = new PointF(0, pLoc.Y);
                if (matches.Count > 0)
                {
                    int index = -1;
                    string text;
                    foreach (Match m in matches)
                    {
                        if (m.Groups.Count == 3)
                        {
                            // Text before the first link, and text between two links, goes on the
                            // same row as a plain fragment.
                            if (index == -1 && m.Index > 0)
                            {
                                text = piece.Substring(0, m.Index);
                                CreateFragments(g, text, null, ref pLoc, ref width, ref height, false);
                            }
                            else if (index != -1 && m.Index > index)
                            {
                                text = piece.Substring(index, m.Index - index);
                                CreateFragments(g, text, null, ref pLoc, ref width, ref height, false);
                            }

                            // The tag markup itself is never drawn; only the Text group becomes
                            // the link fragment.
                            string url = m.Groups["Url"].Value;
                            text = m.Groups["Text"].Value;
                            CreateFragments(g, text, url, ref pLoc, ref width, ref height, false);

                            // index marks the end of the last tag consumed; text after it is the
                            // tail.
                            index = m.Index + m.Length;
                        }
                        else
                        {
                            CreateFragments(g, piece, null, ref pLoc, ref width, ref height, true);
                            break;
                        }
                    }

                    // The tail ends the row, so the next piece starts a new line. A piece that
                    // ends with a link breaks the row by the height of that link fragment.
                    if (index != -1 && index < piece.Length)
                    {
                        text = piece.Substring(index);
                        CreateFragments(g, text, null, ref pLoc, ref width, ref height, true);
                    }
                    else if (index != -1)
                    {
                        pLoc = new PointF(0, pLoc.Y + fragments[fragments.Count - 1].Rect.Height);
                        if (pLoc.Y > height)
                        {
                            height = pLoc.Y + 1.2f;
                        }
                    }
                }
                else
                {
                    CreateFragments(g, piece, null, ref pLoc, ref width, ref height, true);
                }
            }

            // Even a single short line reports at least MinHeight (16).
            if (height < MinHeight)
            {
                height = MinHeight;
            }

            return (int)Math.Ceiling(height);
        }

        /// <summary>
        /// Does the draw.
        /// </summary>
        /// <param name="g">The g.</param>
        public override void DoDraw(Graphics g)
        {
            g.TextRenderingHint = TaskDialogDefaults.DefaultDrawingRenderingHint;
            foreach (HTMLFragment f in fragments)
            {
                if (!f.IsHyperLink)
                {
                    Brush textBrush = new SolidBrush(Owner.ForeColor);
                    g.DrawString(f.Text, Owner.Font, textBrush, f.Rect, StringFormat.GenericTypographic);
                    textBrush.Dispose();
                }
                else
                {
                    // Only the clicked link gets a dotted frame; it stays until a mouse up over
                    // that fragment clears it.
                    if (f.IsClicked)
                    {
                        Pen p = new Pen(Brushes.Black);
                        p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        g.DrawRectangle(p, f.Rect.X, f.Rect.Y, f.Rect.Width, f.Rect.Height);
                        p.Dispose();
                        g.DrawString(f.Text, HyperLinkFont, HyperLinkBrush, f.Rect, StringFormat.GenericTypographic);
                    }
                    else
                    {
                        g.DrawString(f.Text, HyperLinkFont, HyperLinkBrush, f.Rect, StringFormat.GenericTypographic);
                    }
                }
            }
        }

        /// <summary>
        /// Does the mouse move.
        /// </summary>
        /// <param name="p">The p.</param>
        public override void DoMouseMove(Point p)
        {
            if (fragments.Count == 0)
            {
                return;
            }

            foreach (HTMLFragment f in fragments)
            {
                // The hand cursor shows only over link fragments; plain text and empty space
                // restore the default cursor.
                if (f.Rect.Contains(p.X, p.Y) && f.IsHyperLink)
                {
                    Owner.Cursor = Cursors.Hand;
                    return;
                }
            }

            Owner.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Does the mouse down.
        /// </summary>
        /// <param name="p">The p.</param>
        public override void DoMouseDown(Point p)
        {
            foreach (HTMLFragment f in fragments)
            {
                if (f.Rect.Contains(p.X, p.Y) && f.IsHyperLink)
                {
                    // Clearing first means at most one link shows the frame. Invalidate followed
                    // by Update repaints at once, so the frame is visible before the callback
                    // runs.
                    ClearAllFragmentIsClicked();
                    f.IsClicked = true;
                    Owner.Invalidate();
                    Owner.Update();
                    // Setup must be assigned before a link can be clicked, since it receives the
                    // URL here.
                    Setup.FireCallback(CallbackAction.HyperLinkClicked, f.Url);
                    return;
                }
            }
        }

        /// <summary>
        /// Does the mouse up.
        /// </summary>
        /// <param name="p">The p.</param>
        public override void DoMouseUp(Point p)
        {
            foreach (HTMLFragment f in fragments)
            {
                // Mouse up over any fragment, link or plain, clears only that fragment's flag.
                // Releasing outside every fragment leaves the frame drawn.
                if (f.Rect.Contains(p.X, p.Y))
                {
                    f.IsClicked = false;
                    Owner.Invalidate();
                    Owner.Update();
                    return;
                }
            }
        }

        //  ----- Private Methods -----
        /// <summary>
        /// Determines whether [is text all spaces] [the specified text].
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>
        ///   <c>true</c> if [is text all spaces] [the specified text]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsTextAllSpaces(string text)
        {
            // Null or empty text is not treated as all spaces, so it keeps its measured width.
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            // Only the space character counts; a tab or other whitespace makes this return false.
            foreach (char c in text)
            {
                if (c != ' ')
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Clears all fragment is clicked.
        /// </summary>
        private void ClearAllFragmentIsClicked()
        {
            foreach (HTMLFragment f in fragments)
            {
                f.IsClicked = false;
            }
        }

        /// <summary>
        /// Creates the fragments.
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="text">The text.</param>
        /// <param name="url">The URL.</param>
        /// <param name="pLoc">The p location.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="addNewline">if set to <c>true</c> [add newline].</param>
        private void CreateFragments(Graphics g, string text, string url, ref PointF pLoc, ref float width, ref float height, bool addNewline)
        {
            Font f = Owner.Font;
            if (!string.IsNullOrEmpty(url))
            {
                f = HyperLinkFont;
            }

            // The wrap width is the running width, truncated to an int, which the code below may
            // widen.
            SizeF fontSize = g.MeasureString(text, f, (int)width, StringFormat.GenericTypographic);

            // Weird thing is, if text is all spaces, then it will return 0 for fontSize.Width
            // and return non-zero for other types of string with same number of characters,
            // even with empty string "".  So, we do this little extra for all spaces case.
            if (IsTextAllSpaces(text))
            {
                // For example, four spaces are given a width of 12.
                fontSize.Width = text.Length * 3;  // we estimate the width of a sapce to be 3.0 pixel long
            }

            float fragmentHeight = fontSize.Height + 1;       // adding one pixel for the bottom
            float fragmentWidth = fontSize.Width;
            // The next fragment starts SpaceWidth (2) pixels before this one's right edge. A 50
            // wide fragment at X = 10 moves pLoc to X = 58.
            float fragmentLeftForNextX = fontSize.Width - SpaceWidth; // For whatever reason, the left part of each font have a little space of two pixels

            HTMLFragment f2 = new HTMLFragment()
            {
                IsClicked = false,
                Rect = new RectangleF(pLoc.X, pLoc.Y, fragmentWidth, fragmentHeight),
                Text = text,
                Url = url,
                IsHyperLink = !string.IsNullOrEmpty(url)
            };

            fragments.Add(f2);

            if (addNewline)
            {
                // A row break moves down by the fragment height but keeps the advanced X; the
                // caller resets X to 0 for the next piece.
                pLoc = new PointF(pLoc.X + fragmentLeftForNextX, pLoc.Y + fragmentHeight);
            }
            else
            {
                pLoc = new PointF(pLoc.X + fragmentLeftForNextX, pLoc.Y);
            }

            // The running width grows to the furthest X reached, and a width of 0 is replaced by
            // the first X. Later fragments then wrap against that width.
            if (pLoc.X > width || width == 0)
            {
                width = pLoc.X;
            }

            // Height follows the lowest row plus 1.2. With two rows of 14 high text each fragment
            // is 15, Y reaches 30, height is 31.2, and the caller returns 32. With no row break so
            // far, height is just the font height.
            if (pLoc.Y > height)
            {
                height = pLoc.Y + 1.2f;
            }
            else
            {
                if (height == 0)
                {
                    height = fontSize.Height;
                }
            }
        }

        //	+++++++++++++++++++++ Data Members +++++++++++++++++++++

        /// <summary>
        /// Private class to help with rendering of HTML tags.
        /// </summary>
        private sealed class HTMLFragment
        {
            public string Text;
            public string Url;
            public RectangleF Rect;
            public bool IsClicked;
            public bool IsHyperLink;
        }

        // Keep this class stateless as much as possible
        private static readonly Font HyperLinkFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Underline, GraphicsUnit.Point, 0);
        /// <summary>
        /// The font and brush are static and shared by every instance, so no instance may dispose
        /// them.
        /// </summary>
        private static readonly Brush HyperLinkBrush = new SolidBrush(Color.FromArgb(58, 129, 230));
        private const int MinHeight = 16;
        private const float SpaceWidth = 2;
        /// <summary>
        /// Quotes around the URL are optional. Link text may not contain '&lt;', so a tag holding
        /// nested markup does not match and stays plain text.
        /// </summary>
        private const string HrefPattern = @"<\s*a\s*href\s*=\s*['""]?(?<Url>[^'""]*)['""]?\s*>(?<Text>[^<]*)<\s*/a>";
        private readonly List<HTMLFragment> fragments = new List<HTMLFragment>();
    }
}
