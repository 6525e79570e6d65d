using System.Collections.Generic;

/// <summary>
/// One zone of the level library built by CritterEscape.BuildZoneLibrary.
/// </summary>
public class ZoneData
{
    public List<ChapterData> Chapters = new List<ChapterData>();
}
