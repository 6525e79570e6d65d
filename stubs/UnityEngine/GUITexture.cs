// Stand-in for the Unity engine: GUITexture, a screen-space image (values kept, drawn nowhere).
namespace UnityEngine
{
    public class GUITexture : GUIElement
    {
        public Color color = Color.gray;
        public Rect pixelInset;
        public Texture texture;
    }
}
