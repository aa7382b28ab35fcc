/*
 * A ScriptableObject asset holding three editor-set color arrays, for archive, effect and UI use.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    [System.Serializable]
    public class CustomColorConfig : ScriptableObject
    {
        [SerializeField] public Color[] ArchiveColor;
        [SerializeField] public Color[] EffectColor;
        [SerializeField] public Color[] UIColor;
    }
}
