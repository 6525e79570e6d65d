using UnityEngine;

/// <summary>
/// The interface atlas, loaded once at start-up by xmCECtrl.
/// </summary>
public static class GUIAtlas
{
    public static Object Atlas;

    public static void Init()
    {
        if (Atlas == null)
            Atlas = Resources.Load("GUI/GUIAtlas");
    }
}
