// Replaces the dfGUI library: the control base (visibility through parents, enabled, opacity, colour, size, position, clicks).
using System;
using System.Reflection;
using UnityEngine;

public abstract class dfControl : MonoBehaviour
{
    [SerializeField] protected bool isVisible = true;

    public event MouseEventHandler Click;

    /// <summary>
    /// False when this control or the nearest parent control up the transform chain is hidden.
    /// </summary>
    public bool IsVisible
    {
        get
        {
            if (!isVisible) return false;
            for (Transform p = transform.parent; p != null; p = p.parent)
            {
                dfControl parent = p.GetComponent<dfControl>();
                if (parent != null) return parent.IsVisible;
            }
            return true;
        }
        set { isVisible = value; }
    }

    [field: SerializeField] public bool IsEnabled { get; set; } = true;
    [field: SerializeField] public float Opacity { get; set; } = 1f;
    [field: SerializeField] public Color32 Color { get; set; } = new Color32(255, 255, 255, 255);
    [field: SerializeField] public Vector2 Size { get; set; }
    [field: SerializeField] public Vector3 Position { get; set; }

    /// <summary>
    /// Raises Click, then calls OnClick(dfControl, dfMouseEventArgs) or OnClick() on every
    /// component of this GameObject, as dfGUI signals by name. Disabled or hidden controls ignore it.
    /// </summary>
    public void DoClick()
    {
        if (!IsEnabled || !IsVisible) return;
        dfMouseEventArgs args = new dfMouseEventArgs(this);
        if (Click != null) Click(this, args);
        const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        foreach (MonoBehaviour c in gameObject.GetComponentsInChildren<MonoBehaviour>(true))
        {
            if (c.gameObject != gameObject) continue;
            MethodInfo m = c.GetType().GetMethod("OnClick", any, null, new Type[] { typeof(dfControl), typeof(dfMouseEventArgs) }, null);
            if (m != null) m.Invoke(c, new object[] { this, args });
            else if ((m = c.GetType().GetMethod("OnClick", any, null, Type.EmptyTypes, null)) != null) m.Invoke(c, null);
        }
    }
}
