/// <summary>
/// Challenge (third idol) of one level: gameType picks the rule that xmCurrentChallange and
/// xmGameEnd apply, number is its target (seconds for type 2), ca the pause-page text and
/// showMissionName the in-level label.
/// </summary>
public class ChallangeData
{
    public int gameType;
    public int number;
    public string ca = string.Empty;
    public string showMissionName = string.Empty;

    public ChallangeData()
    {
    }

    public ChallangeData(int gameType, int number, string ca, string showMissionName)
    {
        this.gameType = gameType;
        this.number = number;
        this.ca = ca;
        this.showMissionName = showMissionName;
    }
}
