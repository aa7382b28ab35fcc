using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    public static class GameExtensions
    {
        /// <summary>
        /// Runs the action after delay scaled seconds, in a coroutine on mb; stopping that
        /// coroutine cancels the call.
        /// </summary>
        public static Coroutine CallWithDelay(this MonoBehaviour mb, Action action, float delay)
        {
            return mb.StartCoroutine(DelayCall(action, delay));
        }

        private static IEnumerator DelayCall(Action action, float delay)
        {
            yield return new WaitForSeconds(delay);
            action();
        }

        /// <summary>
        /// Null when the atlas has no sprite of that name.
        /// </summary>
        public static Sprite FindSprite(this ResLoader loader, string atlasName, string spriteName)
        {
            return loader.FindSprite(atlasName, spriteName);
        }

        public static void SetLocalX(this Transform transform, float x)
        {
            Vector3 position = transform.localPosition;
            position.x = x;
            transform.localPosition = position;
        }

        public static RectTransform rectTransform(this Component component)
        {
            return component.GetComponent<RectTransform>();
        }

        /// <summary>
        /// The direct children, in hierarchy order.
        /// </summary>
        public static List<Transform> GetChildTrsList(this Transform transform)
        {
            List<Transform> children = new List<Transform>();
            for (int i = 0; i < transform.childCount; ++i)
            {
                children.Add(transform.GetChild(i));
            }
            return children;
        }

        /// <summary>
        /// Seconds left until the Unix-seconds timestamp; 0 for "0", an empty string or a time
        /// already past.
        /// </summary>
        public static long GetLeftFromTimestamp(this string timestamp)
        {
            if (string.IsNullOrEmpty(timestamp))
            {
                return 0;
            }
            long left = long.Parse(timestamp) - Helper.GetCurrentTimeSecond();
            return left > 0 ? left : 0;
        }
    }
}
