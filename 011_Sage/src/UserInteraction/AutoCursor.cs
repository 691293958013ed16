/*
 * Swaps the WinForms cursor for the lifetime of a using block: the constructor records
 * Cursor.Current and applies a new cursor, and Dispose puts the recorded one back. Restore and
 * Default each mark the instance restored, so after either one, Dispose leaves the cursor as it
 * is.
 */
using System;
using System.Windows.Forms;

namespace Sage.UserInteraction
{
    public sealed class AutoCursor : IDisposable
    {
        private bool disposed;
        private bool hasRestored;

        public AutoCursor() : this(Cursors.WaitCursor)
        {
        }

        public AutoCursor(Cursor cursor)
        {
            OriginalCursor = Cursor.Current;
            SetCursor(cursor);
        }

        public Cursor OriginalCursor { get; }

        public static AutoCursor ShowCursor(Cursor newCursor)
        {
            return new AutoCursor(newCursor);
        }

        public static AutoCursor ShowWaitCursor()
        {
            return new AutoCursor(Cursors.WaitCursor);
        }

        public static AutoCursor ShowDefaultCursor()
        {
            return new AutoCursor(Cursors.Default);
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }

            Restore();
            disposed = true;
        }

        public void Default()
        {
            SetCursor(Cursors.Default);
            // Marking restored here means a later Restore or Dispose will not bring back
            // OriginalCursor.
            this.hasRestored = true;
        }

        public void Restore()
        {
            if (hasRestored)
            {
                return;
            }

            SetCursor(OriginalCursor);
            this.hasRestored = true;
        }

        private static void SetCursor(Cursor cursor)
        {
            Cursor.Current = cursor;
            // Pumps pending window messages so the new cursor is displayed right away.
            Application.DoEvents();
        }
    }
}
