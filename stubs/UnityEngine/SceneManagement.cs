// Stands in for the game engine's scene loading (UnityEngine.SceneManagement): a scene is built by
// the builder that the host registered for its name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string pending;

        /// <summary>
        /// Host-side: the name of the scene last loaded.
        /// </summary>
        public static string activeScene { get; private set; }

        /// <summary>
        /// Host-side: build makes the scene's objects and sets their fields, as the scene file would.
        /// </summary>
        public static void Register(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        /// <summary>
        /// At the end of the frame every object of the scene goes and the named scene is built.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (!builders.ContainsKey(sceneName))
            {
                throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded: it has no builder.");
            }
            pending = sceneName;
        }

        internal static bool LoadPending()
        {
            string sceneName = pending;
            pending = null;
            if (sceneName == null)
            {
                return false;
            }
            Host.Clear();
            activeScene = sceneName;
            builders[sceneName]();
            return true;
        }
    }
}
