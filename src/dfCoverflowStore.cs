using UnityEngine;

/// <summary>
/// The store's character scroller; selectedIndex is the card in front.
/// </summary>
public class dfCoverflowStore : MonoBehaviour
{
	public int selectedIndex;
}
