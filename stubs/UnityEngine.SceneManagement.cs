// Stand-in for the engine's UnityEngine.SceneManagement: no scene files; the host registers a
// builder for each scene name, and loading a scene clears the loaded one and runs its builder.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        /// <summary>Host: the name of the loaded scene.</summary>
        public static string loaded { get; private set; }

        /// <summary>Host: the code that builds the scene of that name.</summary>
        public static void Register(string name, Action build)
        {
            builders[name] = build;
        }

        public static void LoadScene(string name)
        {
            Engine.Clear();
            loaded = name;
            builders[name]();
        }
    }
}
