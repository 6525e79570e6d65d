// Stand-in for the Unity engine: Application; scenes are built by the host's registered build actions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        static readonly List<string> sceneNames = new List<string>();
        static readonly List<Action> sceneBuilds = new List<Action>();
        static int pendingLevel = -1;
        static AsyncOperation pendingOperation;

        // A setting of the host.
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// This is always true here, while Unity returns false when the code runs in the editor
        /// outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }

        public static int loadedLevel { get; private set; } = -1;
        public static string loadedLevelName { get; private set; } = "";

        // Build index = registration order from 0; registering a name again replaces its build.
        public static void RegisterScene(string name, Action build)
        {
            int index = sceneNames.IndexOf(name);
            if (index >= 0) sceneBuilds[index] = build;
            else
            {
                sceneNames.Add(name);
                sceneBuilds.Add(build);
            }
        }

        // The load happens at the end of the frame.
        public static void LoadLevel(string name) { LoadLevel(sceneNames.IndexOf(name)); }

        public static void LoadLevel(int index)
        {
            if (!Known(index)) return;
            pendingLevel = index;
            pendingOperation = null;
        }

        public static AsyncOperation LoadLevelAsync(string name) { return LoadLevelAsync(sceneNames.IndexOf(name)); }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            if (!Known(index)) return null;
            pendingLevel = index;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        public static void Quit()
        {
            Host.QuitRequested = true;
        }

        static bool Known(int index)
        {
            if (index >= 0 && index < sceneNames.Count) return true;
            Debug.LogError("Level couldn't be loaded because it has not been added to the build settings.");
            return false;
        }

        // Called by Host.Step: an async load first spends two frames in progress.
        internal static void EndOfFrame()
        {
            if (pendingLevel < 0) return;
            AsyncOperation operation = pendingOperation;
            if (operation != null && operation.progress < 0.6f)
            {
                operation.progress += 1f / 3f;
                return;
            }
            int index = pendingLevel;
            pendingLevel = -1;
            pendingOperation = null;
            foreach (GameObject go in Host.objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.asset && !go.kept) go.DestroyTree();
            loadedLevel = index;
            loadedLevelName = sceneNames[index];
            try { sceneBuilds[index](); }
            catch (Exception e) { Host.Report(e); }
            if (operation != null)
            {
                operation.progress = 1f;
                operation.isDone = true;
            }
        }

        internal static void Clear()
        {
            pendingLevel = -1;
            pendingOperation = null;
            loadedLevel = -1;
            loadedLevelName = "";
        }
    }
}
