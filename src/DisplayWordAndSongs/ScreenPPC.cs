/*
 * Mutable data holder for one display's name, role, on-screen position and pixel size, and color
 * depth.
 */
namespace DisplayWordAndSongs;

public class ScreenPPC
{
    public string DeviceName { get; set; }
    public string Resolution { get; set; }
    public string Role { get; set; }
    public int Left { get; set; }
    public int Top { get; set; }
    public int Width { get; set; }
    public int Height { get; set; }
    public int BitsPerPixel { get; set; }
}
