/*
 * Declares the contracts controls rely on: hosting children, producing several render batches,
 * reading touches, binding data, reading keyboard, axis and mouse input, and observing a value
 * that reports whether it changed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IDFControlHost
{
    T AddControl<T>() where T : dfControl;
    dfControl AddControl(Type ControlType);
    void AddControl(dfControl child);
    dfControl AddPrefab(GameObject prefab);
}

public interface IDFMultiRender
{
    dfList<dfRenderData> RenderMultiple();
}

public interface IDFTouchInputSource
{
    int TouchCount { get; }
    IList<dfTouchInfo> Touches { get; }
    void Update();
    dfTouchInfo GetTouch(int index);
}

public interface IDataBindingComponent
{
    void Bind();
    void Unbind();
}

public interface IInputAdapter
{
    bool GetKeyDown(KeyCode key);
    bool GetKeyUp(KeyCode key);
    float GetAxis(string axisName);
    Vector2 GetMousePosition();
    /// <summary>
    /// Mouse buttons are passed as integer indices, not dfMouseButtons flags.
    /// </summary>
    bool GetMouseButton(int button);
    bool GetMouseButtonDown(int button);
    bool GetMouseButtonUp(int button);
}

public interface IObservableValue
{
    object Value { get; }
    bool HasChanged { get; }
}
