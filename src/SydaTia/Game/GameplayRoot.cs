/*
 * Unity component whose only member is the private flag m_IsGame.
 */
using GlobalGame;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class GameplayRoot : MonoBehaviour
    {
        private bool m_IsGame;
    }
}
