/*
 * Holds a singleton reference and one end-screen title label.
 */
using UnityEngine;

public class xmGameEnd_DRAMERIO : MonoBehaviour
{
	public static xmGameEnd_DRAMERIO instance;

	public dfLabel endTitleName;
}
