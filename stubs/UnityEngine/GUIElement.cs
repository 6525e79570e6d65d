// Stand-in for the Unity engine: GUIElement, base of the legacy screen-space GUI components.
namespace UnityEngine
{
    public class GUIElement : Behaviour
    {
    }
}
