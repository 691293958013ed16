using System.Windows.Forms;
using renlaVio.Bridge.UILib;
using Xunit;

namespace renlaVio.Bridge.UILib.Tests
{
    public class UtilityTests
    {
        // The saved window position is used only if the whole window fits one screen's working area.
        [Theory]
        [InlineData(10, 10, 100, 80, true)]
        [InlineData(-50, 10, 100, 80, false)]   // partly left of the screen
        [InlineData(10, 10, 100000, 80, false)] // wider than any screen
        public void IsOnScreen_needs_the_whole_rectangle_on_one_screen(double left, double top, double width, double height, bool expected)
        {
            var area = Screen.PrimaryScreen.WorkingArea;
            Assert.Equal(expected, Utility.IsOnScreen(area.Left + left, area.Top + top, width, height));
        }
    }
}
