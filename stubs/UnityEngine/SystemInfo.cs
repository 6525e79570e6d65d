// Stand-in for the Unity engine: SystemInfo (a fixed device identifier).
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "0000000000000000host-device-0001"; } }
    }
}
