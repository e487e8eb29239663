/*
 * Builds a list of connected displays from Windows Forms Screen.AllScreens, copying bounds and
 * color depth into ScreenPPC objects. It also keeps shortcuts to the primary display and to the
 * first non-primary one.
 */
namespace DisplayWordAndSongs;

using a;
using System.Collections.Generic;

public class ScreenManager
{
    public static IList<ScreenPPC> Screens = new List<ScreenPPC>();

    public static ScreenPPC PrimaryScreen = null;
    public static ScreenPPC SecondaryScreen = null;

    public static void LoadScreens()
    {
        Screens = new List<ScreenPPC>();

        PrimaryScreen = null;
        SecondaryScreen = null;

        // Each call rebuilds all three fields, so lists taken earlier are not updated. Resolution
        // is width + m.펄퍇() + height + m.펄펑(), for example 1920 and 1080. With a single monitor,
        // SecondaryScreen stays null.
        foreach (System.Windows.Forms.Screen objScreen in System.Windows.Forms.Screen.AllScreens)
        {
            ScreenPPC objScreenPPC = new ScreenPPC();

            objScreenPPC.DeviceName = objScreen.DeviceName;
            objScreenPPC.Resolution = objScreen.Bounds.Width.ToString() + m.펄퍇() + objScreen.Bounds.Height.ToString() + m.펄펑();
            objScreenPPC.Role = objScreen.Primary ? m.펄퍉() : m.펄퍡();
            objScreenPPC.Left = objScreen.Bounds.Left;
            objScreenPPC.Top = objScreen.Bounds.Top;
            objScreenPPC.Width = objScreen.Bounds.Width;
            objScreenPPC.Height = objScreen.Bounds.Height;
            objScreenPPC.BitsPerPixel = objScreen.BitsPerPixel;

            if (objScreenPPC.Role == m.펄퍉()) { PrimaryScreen = objScreenPPC; }
            if (objScreenPPC.Role == m.펄퍡() && SecondaryScreen == null) { SecondaryScreen = objScreenPPC; }

            Screens.Add(objScreenPPC);
        }
    }
}
