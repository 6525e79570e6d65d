using UnityEngine;

/// <summary>
/// Exit pad: the first time the living player steps on it, gameplay ends and xmGameUI shows the
/// level end.
/// </summary>
public class FinishPadTrigger : MonoBehaviour
{
    public static bool HasEnteredTrigger;

    void OnTriggerEnter(Collider other)
    {
        CEPlayer player = other.GetComponent<CEPlayer>();
        if (HasEnteredTrigger || player == null || player.HasDied || xmGameUI.instance == null)
            return;
        HasEnteredTrigger = true;
        CritterEscape.GameplayActive = false;
        CritterEscape.GameplayEnded = true;
        player.AtDestination = true; // the AI tick no longer runs, so the last walk must end here
        xmGameUI.instance.StartCoroutine(xmGameUI.instance.ShowEnd());
    }
}
