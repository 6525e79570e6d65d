/*
 * Exposes the three star sprites that xmLevelSelectPanel.CreatStars copies into each level item.
 */
using UnityEngine;

public class xmStarsItem : MonoBehaviour {

	public dfSprite star1;
	public dfSprite star2;
	public dfSprite star3;
}
