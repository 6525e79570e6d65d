// Stand-in for the Unity engine: AndroidJavaObject, the Android activity; calls are logged and never answered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // One "method(arg1, arg2)" entry per Call, in order.
        public static List<string> CallLog = new List<string>();

        public string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            string entry = methodName + "(" + string.Join(", ", args) + ")";
            CallLog.Add(entry);
            Debug.Log("AndroidJavaObject " + className + "." + entry);
        }

        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(className + "." + fieldName);
            return default(T);
        }

        public void Dispose()
        {
        }
    }
}
