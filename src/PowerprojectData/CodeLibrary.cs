/*
 * Plain data classes for code libraries and their entries, each entry carrying a name plus colour
 * and pattern integers.
 */
namespace PowerprojectData;

public class CodeLibrary : BusinessObject
{
    public string Name { get; set; } = null!;
}

public class CodeLibraryEntry : BusinessObject
{
    public string Name { get; set; } = null!;

    public int ForegroundColour { get; set; }

    public int BackgroundColour { get; set; }

    public int Pattern { get; set; }

    /// <summary>
    /// Holds a plain int, not a CodeLibrary reference.
    /// </summary>
    public int CodeLibrary { get; set; }
}
