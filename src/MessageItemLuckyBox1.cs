using UnityEngine;

/// <summary>
/// Lucky-box prompt; only its click delegate is used, by xmMessageBoxClick.
/// </summary>
public class MessageItemLuckyBox1 : MonoBehaviour {

	public delegate void ClickFunction();
}
