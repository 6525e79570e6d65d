// Replaces the dfGUI library: the concrete controls, holding their state only (no drawing).
using UnityEngine;

public class dfInteractiveBase : dfControl
{
    [field: SerializeField] public string BackgroundSprite { get; set; }
}

public class dfButton : dfInteractiveBase
{
    [field: SerializeField] public string Text { get; set; }
    [field: SerializeField] public Color32 NormalBackgroundColor { get; set; }
}

public class dfLabel : dfControl
{
    [field: SerializeField] public string Text { get; set; }
}

public class dfSprite : dfControl
{
    [field: SerializeField] public string SpriteName { get; set; }
    [field: SerializeField] public float FillAmount { get; set; } = 1f;
}

public class dfSlicedSprite : dfSprite
{
}

public class dfPanel : dfControl
{
}

public class dfProgressBar : dfControl
{
    [field: SerializeField] public float Value { get; set; }
}

public class dfTabstrip : dfControl
{
    [field: SerializeField] public int SelectedIndex { get; set; }
}

public class dfCoverflow : MonoBehaviour
{
    public int selectedIndex;
}
