/*
 * On start, spawns the xmGameUI prefab from Resources into the scene.
 */
using UnityEngine;

public class TestGameUI : MonoBehaviour 
{
	void Start() 
	{
		Instantiate(Resources.Load("xmGameUI"));
	}
}
