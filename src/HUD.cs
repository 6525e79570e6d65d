/// <summary>
/// In-level HUD hooks: a found crystal counts toward the crystal challenge, and the crystal
/// goggles show or hide the hidden crystals.
/// </summary>
public static class HUD
{
    static bool crystalGogglesActive;

    public static bool CrystalGogglesActive
    {
        get { return crystalGogglesActive; }
        set
        {
            crystalGogglesActive = value;
            if (value)
                Pickup_TacoG.CrystalGogglesActivated();
            else
                Pickup_TacoG.CrystalGogglesDeactivated();
        }
    }

    public static void FoundCrystal()
    {
        // The level's gem is the second goal of xmGameEnd (cleared when its screen wakes).
        xmGameData.getCrystal = true;
        CritterEscape.BonusTacosCollected++;
    }
}
