// Stand-in for the Unity engine: MonoBehaviour, a game script (coroutines and Invoke).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        // Finds the iterator method by name at any access level; StopCoroutine(methodName) can stop it.
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Host.FindMethod(GetType(), methodName, -1);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = new object[0];
            if (m.GetParameters().Length == 1)
            {
                Type type = m.GetParameters()[0].ParameterType;
                args = new object[] { value == null && type.IsValueType ? Activator.CreateInstance(type) : value };
            }
            IEnumerator routine = Host.Call(this, m, args) as IEnumerator;
            return routine == null ? null : Host.StartCoroutine(this, routine, methodName);
        }

        // Stops only the coroutines this behaviour started by that name.
        public void StopCoroutine(string methodName)
        {
            Host.StopCoroutines(this, methodName);
        }

        // Calls the method after time seconds of scaled time.
        public void Invoke(string methodName, float time)
        {
            Host.AddInvoke(this, methodName, time);
        }
    }
}
