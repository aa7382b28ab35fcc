/*
 * Stone subclass whose Init and UpdateSprite overrides only pass straight through to Stone.
 */
using SydaTia.Game;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class StoneInstance : Stone
	{
		public override void Init(int id)
        {
            base.Init(id);
        }

        public override void UpdateSprite()
        {
            base.UpdateSprite();
        }
	}
}
