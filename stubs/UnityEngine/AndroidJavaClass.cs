// Stand-in for the Unity engine: AndroidJavaClass, a Java class seen from the game (static side).
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
