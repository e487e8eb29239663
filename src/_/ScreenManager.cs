namespace 퍁;

using a;
using System.Collections.Generic;

public class ScreenManager
{
    public static IList<페> Screens = new List<페>();

    public static 페 PrimaryScreen = null;
    public static 페 SecondaryScreen = null;

    public static void LoadScreens()
    {
        Screens = new List<페>();

        PrimaryScreen = null;
        SecondaryScreen = null;

        foreach (System.Windows.Forms.Screen objScreen in System.Windows.Forms.Screen.AllScreens)
        {
            페 objScreenPPC = new 페();

            objScreenPPC.쮒걉 = objScreen.DeviceName;
            objScreenPPC.쮒걊 = objScreen.Bounds.Width.ToString() + m.펄퍇() + objScreen.Bounds.Height.ToString() + m.펄펑();
            objScreenPPC.쮒걋 = objScreen.Primary ? m.펄퍉() : m.펄퍡();
            objScreenPPC.쮒걌 = objScreen.Bounds.Left;
            objScreenPPC.쮒걍 = objScreen.Bounds.Top;
            objScreenPPC.쮒걎 = objScreen.Bounds.Width;
            objScreenPPC.쮒걏 = objScreen.Bounds.Height;
            objScreenPPC.쮒걐 = objScreen.BitsPerPixel;

            if (objScreenPPC.쮒걋 == m.펄퍉()) { PrimaryScreen = objScreenPPC; }
            if (objScreenPPC.쮒걋 == m.펄퍡() && SecondaryScreen == null) { SecondaryScreen = objScreenPPC; }

            Screens.Add(objScreenPPC);
        }
    }
}
