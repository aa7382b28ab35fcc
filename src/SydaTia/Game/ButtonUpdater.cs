/*
 * Base class for button drawers, with a static cache that creates one instance per class name by
 * reflection and hands the same instance to every later caller. Subclasses override UpdateButtonUI
 * or UpdateShopButtonUI; the base versions do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Ixberex;

namespace SydaTia.Game
{
    public class ButtonUpdater
    {
        protected static Dictionary<string, ButtonUpdater> m_UpdaterMap = new Dictionary<string, ButtonUpdater>();

        public static ButtonUpdater GetUpdater(string name)
        {
            ButtonUpdater updater = null;

            // A null name throws here, because Dictionary rejects null keys.
            if (!m_UpdaterMap.TryGetValue(name, out updater))
            {
                updater = CreateButtonUpdater(name);
                // A failed creation is cached as null too, so a bad name is logged once and later
                // lookups return null without retrying.
                m_UpdaterMap.Add(name, updater);
            }
            return updater;
        }

        protected static ButtonUpdater CreateButtonUpdater(string className)
        {
            if (string.IsNullOrEmpty(className))
            {
                return null;
            }
            // Needs the namespace-qualified name, e.g. "SydaTia.Game.ButtonUpdate_Normal".
            // Without an assembly name only the calling assembly and mscorlib are searched.
            Type type = Type.GetType(className);
            if (type == null)
            {
                Log.e("Not Find ButtonUpdater Class:" + className);
                return null;
            }
            try
            {
                // Passing true lets a non-public parameterless constructor be used.
                object obj = Activator.CreateInstance(type, true);

                // Gives null if the named type is not a ButtonUpdater.
                return obj as ButtonUpdater;
            }
            catch (Exception ex)
            {
                Log.e(ex);
            }
            return null;
        }

        public virtual void UpdateButtonUI(UpgradeButton button, UpgradeHandler handler)
        {

        }

        public virtual void UpdateShopButtonUI(ShopButton button, UpgradeHandler handler)
        {

        }

    }
}
