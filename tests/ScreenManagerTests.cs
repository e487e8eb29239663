/*
 * Checks that ScreenManager.LoadScreens fills its static list with exactly two screens: a primary
 * at 0,0 sized 1280 by 1024 and a separate secondary sized 800 by 600.
 */
namespace DisplayWordAndSongs;

using Xunit;

public class ScreenManagerTests
{
    [Fact]
    public void LoadScreensFindsPrimaryAndSecondaryWithTheirBounds()
    {
        ScreenManager.LoadScreens();

        Assert.Equal(2, ScreenManager.Screens.Count);
        // Packing the bounds into arrays lets one assertion compare all four values.
        Assert.Equal(new[] { 0, 0, 1280, 1024 }, new[] { ScreenManager.PrimaryScreen.Left, ScreenManager.PrimaryScreen.Top, ScreenManager.PrimaryScreen.Width, ScreenManager.PrimaryScreen.Height });
        Assert.Equal(new[] { 800, 600 }, new[] { ScreenManager.SecondaryScreen.Width, ScreenManager.SecondaryScreen.Height });
        Assert.NotSame(ScreenManager.PrimaryScreen, ScreenManager.SecondaryScreen);
    }
}
