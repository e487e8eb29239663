namespace 퍁;

public class 페
{
    public string 쮒걉 { get; set; }
    public string 쮒걊 { get; set; }
    public string 쮒걋 { get; set; }
    public int 쮒걌 { get; set; }
    public int 쮒걍 { get; set; }
    public int 쮒걎 { get; set; }
    public int 쮒걏 { get; set; }
    public int 쮒걐 { get; set; }
}
