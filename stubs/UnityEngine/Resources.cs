// Stand-in for the Unity engine (Resources): a plain stand-in that lets the project's code run; no rendering, physics
// or sound. Nothing is on disk: each name gives a blank placeholder (see Placeholders.CreateAsset), made once per name.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load<Object>(path);
        }

        /// <summary>
        /// T = GameObject or Object: the template of that name (Object: a blank Sprite when no template fits);
        /// any other asset type: a blank asset of that type named so.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string key = (typeof(T) == typeof(Object) || typeof(T) == typeof(GameObject) ? "" : typeof(T).FullName + ":") + path;
            Object asset;
            if (!s_Loaded.TryGetValue(key, out asset) || (asset is GameObject && asset == null))
            {
                asset = Placeholders.CreateAsset(path, typeof(T));
                s_Loaded[key] = asset;
            }
            return asset as T;
        }

        internal static void Clear()
        {
            s_Loaded.Clear();
        }
    }
}
