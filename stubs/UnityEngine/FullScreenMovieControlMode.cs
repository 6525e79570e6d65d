// Stand-in for the Unity engine: FullScreenMovieControlMode, how a full-screen movie may be controlled.
namespace UnityEngine
{
    public enum FullScreenMovieControlMode
    {
        Full = 0,
        Minimal = 1,
        CancelOnInput = 2,
        Hidden = 3
    }
}
