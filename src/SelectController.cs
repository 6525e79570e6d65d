/// <summary>
/// Control-scheme chooser; while it is open, a drawn path does not move the player.
/// </summary>
public static class SelectController
{
    public static bool ControlSelectionActive;
}
