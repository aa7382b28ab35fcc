/*
 * Runs a countdown through TimeCreater whose Create step is empty, so each elapsed interval has no
 * effect.
 */
using UnityEngine;


namespace SydaTia.Game
{
    public class AutoFishCreater:TimeCreater
    {
        public AutoFishCreater(float time) : base(time)
        {
            // The base constructor has already run Init, so this second call only rolls a fresh
            // randomized countdown.
            Init(time);
        }
        

        public override void Create()
        {
        }
    }
}
