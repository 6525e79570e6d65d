// Replaces the dfGUI library: the concrete controls, holding their state only (no drawing).
using UnityEngine;

public class dfInteractiveBase : dfControl
{
    public string BackgroundSprite { get; set; }
}

public class dfButton : dfInteractiveBase
{
    public string Text { get; set; }
    public Color32 NormalBackgroundColor { get; set; }
}

public class dfLabel : dfControl
{
    public string Text { get; set; }
}

public class dfSprite : dfControl
{
    public string SpriteName { get; set; }
    public float FillAmount { get; set; } = 1f;
}

public class dfSlicedSprite : dfSprite
{
}

public class dfPanel : dfControl
{
}

public class dfProgressBar : dfControl
{
    public float Value { get; set; }
}

public class dfTabstrip : dfControl
{
    public int SelectedIndex { get; set; }
}

public class dfCoverflow : MonoBehaviour
{
    public int selectedIndex;
}
