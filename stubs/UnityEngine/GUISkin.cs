// Stand-in for the Unity engine: GUISkin, the IMGUI look (font only).
namespace UnityEngine
{
    public class GUISkin : Object
    {
        public Font font;
    }
}
