/*
 * A click on this object's collider, unless the pointer is over UI, asks the game data to change
 * the current skin index.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class ThemeSwitch : MonoBehaviour
    {
        protected void OnMouseUp()
        {
            if (!UIHelper.IsPointOverGameObject())
            {
                DataClassHandler<GameInfo>.data.SetCurrentSkinIndex();
            }
        }
    }
}
