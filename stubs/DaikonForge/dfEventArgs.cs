// Replaces the dfGUI library: event arguments, gesture base, render/touch data and the event-category attribute.
using System;
using System.Collections.Generic;
using UnityEngine;

public class dfControlEventArgs
{
    public dfControl Source;

    public dfControlEventArgs(dfControl source) { Source = source; }
}

public class dfMouseEventArgs : dfControlEventArgs
{
    public dfMouseEventArgs(dfControl source) : base(source) { }
}

public class dfTouchEventArgs : dfMouseEventArgs
{
    public dfTouchEventArgs(dfControl source) : base(source) { }
}

public class dfDragEventArgs : dfControlEventArgs
{
    public dfDragEventArgs(dfControl source) : base(source) { }
}

public class dfFocusEventArgs : dfControlEventArgs
{
    public dfFocusEventArgs(dfControl source) : base(source) { }
}

public class dfKeyEventArgs : dfControlEventArgs
{
    public dfKeyEventArgs(dfControl source) : base(source) { }
}

public class dfGestureBase : MonoBehaviour
{
}

/// <summary>
/// This is a plain List here, with no pooling, while dfGUI's dfList is its own pooled list type
/// that is obtained and released through static methods.
/// </summary>
public class dfList<T> : List<T>
{
}

public class dfRenderData
{
}

public class dfTouchInfo
{
}

[AttributeUsage(AttributeTargets.Delegate)]
public class dfEventCategoryAttribute : Attribute
{
    public string Category;

    public dfEventCategoryAttribute(string category) { Category = category; }
}
