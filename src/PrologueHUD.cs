/// <summary>
/// Training HUD: the tooltip shown at the moment, hidden when the training ends.
/// </summary>
public static class PrologueHUD
{
    public static dfControl ActiveTooltip;

    public static void DisableActiveTooltip()
    {
        if (ActiveTooltip != null)
            ActiveTooltip.IsVisible = false;
        ActiveTooltip = null;
    }
}
