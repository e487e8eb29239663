namespace 퍁;

using System;

public class 팳
{
    public void 퍁(string message, int percent)
    {
        Console.WriteLine(percent + "% " + message);
    }
}
