/*
 * Holder for one settable string, exposed as Text.
 */
namespace DisplayWordAndSongs;

public class TextEntry
{
    public string Text { get; set; }
}
