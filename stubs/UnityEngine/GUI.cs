// Stand-in for the Unity engine: GUI (IMGUI), drawn nowhere; the host says which button was clicked.
namespace UnityEngine
{
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static GUISkin skin = new GUISkin();

        // Text of the button the host clicked this frame; GUI.Button with that text returns true once.
        public static string Clicked;

        public static void Box(Rect position, string text)
        {
        }

        public static void Label(Rect position, string text)
        {
        }

        public static bool Button(Rect position, string text)
        {
            if (Clicked == null || Clicked != text)
                return false;
            Clicked = null;
            return true;
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            func(id);
            return clientRect;
        }
    }
}
