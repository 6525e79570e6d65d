using System.Collections;
using UnityEngine;

/// <summary>
/// In-level toast: OutMessage shows its text on the label for a few seconds.
/// </summary>
public class xmGameMessage : MonoBehaviour
{
    public static xmGameMessage instance;
    public dfLabel label;
    public float showTime = 3f;

    void Awake()
    {
        if (instance == null)
            instance = this;
        if (label == null)
            label = GetComponent<dfLabel>();
        if (label != null)
            label.IsVisible = false;
    }

    IEnumerator OutMessage(string message)
    {
        label.Text = message;
        label.IsVisible = true;
        yield return new WaitForSeconds(showTime);
        label.IsVisible = false;
    }
}
