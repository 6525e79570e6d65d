// Stand-in for the Unity engine: Font, a font asset (no glyphs).
namespace UnityEngine
{
    public class Font : Object
    {
    }
}
