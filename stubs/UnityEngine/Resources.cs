// Stand-in for the Unity engine: Resources, assets registered by the host or text files under RootPath.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // Folder holding the data files: <RootPath>/<path>.txt is a TextAsset.
        public static string RootPath = "Resources";

        // A GameObject registered here (with its children) becomes a prefab asset: out of the scene.
        public static void Register(string path, Object asset)
        {
            GameObject go = asset as GameObject;
            if (go != null)
            {
                go.asset = true;
                if (go.transform.parent != null) go.transform.parent = null;
                Host.StopInactiveCoroutines();
            }
            assets[path] = asset;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        // Missing art gives a blank inactive placeholder prefab; a missing text file gives null.
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object found;
            if (assets.TryGetValue(path, out found)) return systemTypeInstance.IsInstanceOfType(found) ? found : null;
            string file = Path.Combine(RootPath, path + ".txt");
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file))
            {
                TextAsset text = new TextAsset(File.ReadAllText(file));
                text.name = Path.GetFileName(path);
                return text;
            }
            if (!systemTypeInstance.IsAssignableFrom(typeof(GameObject))) return null;
            GameObject blank = new GameObject(Path.GetFileName(path));
            blank.activeSelfValue = false;
            Register(path, blank);
            return blank;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }
}
