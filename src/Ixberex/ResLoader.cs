using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Loads assets by bare name through Resources and keeps what it loaded, so a name is loaded
    /// once per loader.
    /// </summary>
    public class ResLoader
    {
        private Dictionary<string, Object> m_LoadedAssets = new Dictionary<string, Object>();

        public static ResLoader Allocate()
        {
            return new ResLoader();
        }

        /// <summary>
        /// The name only labels the loader (e.g. "Stone"); assets are found by their own names.
        /// </summary>
        public static ResLoader Allocate(string name)
        {
            return new ResLoader();
        }

        public Object LoadSync(string assetName)
        {
            Object asset;
            if (!m_LoadedAssets.TryGetValue(assetName, out asset))
            {
                asset = Resources.Load(assetName);
                m_LoadedAssets.Add(assetName, asset);
            }
            return asset;
        }

        /// <summary>
        /// Loads what is queued on this loader. Nothing queues assets, so there is nothing to do.
        /// </summary>
        public void LoadSync()
        {

        }

        /// <summary>
        /// An atlas is a collection of sprites; the sprite is found by its own name.
        /// </summary>
        public Sprite FindSprite(string atlasName, string spriteName)
        {
            return Resources.Load<Sprite>(spriteName);
        }
    }
}
