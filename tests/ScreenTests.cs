/*
 * Reads the screen list from General.Instance and requires one display of 1280 by 1024. Two reads
 * must be equal, and a ScreenInfo with the same name but other bounds must differ.
 */
using System.Drawing;
using Lorvalor.Client.Common.Shared.SystemInfo;
using Xunit;

namespace Lorvalor.Client.Common.Shared.Tests
{
    public class ScreenTests
    {
        [Fact]
        public void ScreensListTheDisplayAndTwoReadsAreEqual()
        {
            var screens = General.Instance.Screens;

            var screen = Assert.Single(screens);
            Assert.Equal(new Size(1280, 1024), screen.Bounds.Size);
            Assert.Equal(screens, General.Instance.Screens);
            Assert.NotEqual(new ScreenInfo(screen.Name, new Rectangle(0, 0, 1024, 768)), screen);
        }
    }
}
