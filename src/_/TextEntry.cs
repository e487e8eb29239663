namespace 퍁;

public class TextEntry
{
    public string Text { get; set; }
}
