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

public class dfTextbox : dfInteractiveBase
{
    [field: SerializeField] public string Text { get; set; } = "";
}

// The tabs are its child controls; TabPages holds one child page per tab.
public class dfTabstrip : dfControl
{
    [SerializeField] int selectedIndex;
    [field: SerializeField] public dfControl TabPages { get; set; }

    void Start()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            int index = i;
            dfControl tab = transform.GetChild(i).GetComponent<dfControl>();
            if (tab != null) tab.Click += (control, args) => SelectedIndex = index;
        }
        SelectedIndex = selectedIndex;
    }

    /// <summary>Shows the selected page of TabPages and hides the others.</summary>
    public int SelectedIndex
    {
        get { return selectedIndex; }
        set
        {
            selectedIndex = value;
            if (TabPages == null) return;
            for (int i = 0; i < TabPages.transform.childCount; i++)
            {
                dfControl page = TabPages.transform.GetChild(i).GetComponent<dfControl>();
                if (page != null) page.IsVisible = i == value;
            }
        }
    }
}

public class dfCoverflow : MonoBehaviour
{
    public int selectedIndex;
}
