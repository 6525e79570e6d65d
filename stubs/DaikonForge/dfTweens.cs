// Replaces the dfGUI library: tweens; Play() sets the end value at once (no animation).
using System.Reflection;
using UnityEngine;

public abstract class dfTweenPlayableBase : MonoBehaviour
{
    public abstract void Play();
}

public abstract class dfTweenComponent<T> : dfTweenPlayableBase
{
    /// <summary>Component whose property or field named MemberName is tweened; null tweens only Value.</summary>
    public Component Target;
    public string MemberName;
    public T StartValue;
    public T EndValue;
    public T Value;

    public override void Play()
    {
        Value = EndValue;
        if (Target == null) return;
        PropertyInfo p = Target.GetType().GetProperty(MemberName);
        if (p != null) p.SetValue(Target, EndValue, null);
        else Target.GetType().GetField(MemberName).SetValue(Target, EndValue);
    }
}

public class dfTweenColor32 : dfTweenComponent<Color32>
{
}

public class dfTweenFloat : dfTweenComponent<float>
{
}

public class dfTweenVector3 : dfTweenComponent<Vector3>
{
}
