using System;
using System.Windows.Forms;

namespace TestSupport
{
    /// <summary>
    /// Answers the emulated dialogs shown under Xvfb: linked into each test project that shows one.
    /// </summary>
    internal static class Dialogs
    {
        /// <summary>
        /// Clicks the visible button with this text once the dialog shown next is up.
        /// </summary>
        public static void AnswerWith(string buttonText)
        {
            WhileShown(form => FindButton(form, buttonText).PerformClick());
        }

        /// <summary>
        /// Runs the steps, half a second apart, on the dialog shown next.
        /// </summary>
        public static void WhileShown(params Action<Form>[] steps)
        {
            int step = 0;
            var timer = new Timer { Interval = 500 };
            timer.Tick += (sender, e) =>
            {
                if (Application.OpenForms.Count > 0)
                {
                    if (step == steps.Length - 1)
                    {
                        timer.Dispose();
                    }

                    steps[step++](Application.OpenForms[Application.OpenForms.Count - 1]);
                }
            };
            timer.Start();
        }

        public static Button FindButton(Control parent, string text)
        {
            return FindControl(parent, text) as Button;
        }

        public static Control FindControl(Control parent, string text)
        {
            foreach (Control control in parent.Controls)
            {
                Control found = control.Visible && control.Text == text ? control : FindControl(control, text);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
    }
}
