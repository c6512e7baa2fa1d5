// Stand-in for Unity's SceneManager (UnityEngine.SceneManagement): a scene is loaded by its index
// in the build list, at the start of the next frame (Engine.Frame).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // The build settings' scene list: the host adds a builder for each scene
        public static readonly List<Action> buildList = new List<Action>();
        internal static int pending = -1;
        internal static int active = -1;

        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = active };
        }
    }
}
