// Stand-in for the Unity engine: Handheld, device features; a movie is only logged.
namespace UnityEngine
{
    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Debug.Log("PlayFullScreenMovie(" + path + ", " + controlMode + ")");
            return true;
        }
    }
}
