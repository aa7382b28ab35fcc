/*
 * Declares an animated panel that adds only a public constructor to AbstractAnimPanel.
 */
using Ixberex;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class SignPanel : AbstractAnimPanel
    {
        public SignPanel() { }
    }
}
