// Stand-in for the Unity engine's scene loading (namespace UnityEngine.SceneManagement), not Unity's
// code: the host registers one builder per build index; a load happens at the end of the frame, when
// every object not kept across loads is destroyed and that index's builder runs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static int active;
        static int? pending;

        public static void RegisterBuilder(int buildIndex, Action build) => builders[buildIndex] = build;
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        internal static void LoadPending()
        {
            if (pending == null) return;
            active = pending.Value;
            pending = null;
            foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null && !g.keep).ToList()) g.Destroy();
            if (builders.TryGetValue(active, out Action build)) build();
        }

        internal static void Reset()
        {
            builders.Clear();
            active = 0;
            pending = null;
        }
    }
}
