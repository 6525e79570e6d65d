using System.Collections.Generic;

/// <summary>
/// One chapter of a zone; Levels holds the chapter's level ids (scene "Level" + id) in play order.
/// </summary>
public class ChapterData
{
    public List<object> Levels = new List<object>();
}
