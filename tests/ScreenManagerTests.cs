namespace 퍁;

using Xunit;

public class ScreenManagerTests
{
    [Fact]
    public void LoadScreensFindsPrimaryAndSecondaryWithTheirBounds()
    {
        ScreenManager.LoadScreens();

        Assert.Equal(2, ScreenManager.Screens.Count);
        Assert.Equal(new[] { 0, 0, 1280, 1024 }, new[] { ScreenManager.PrimaryScreen.쮒걌, ScreenManager.PrimaryScreen.쮒걍, ScreenManager.PrimaryScreen.쮒걎, ScreenManager.PrimaryScreen.쮒걏 });
        Assert.Equal(new[] { 800, 600 }, new[] { ScreenManager.SecondaryScreen.쮒걎, ScreenManager.SecondaryScreen.쮒걏 });
        Assert.NotSame(ScreenManager.PrimaryScreen, ScreenManager.SecondaryScreen);
    }
}
