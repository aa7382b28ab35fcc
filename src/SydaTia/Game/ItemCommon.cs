/*
 * Thin item on top of ItemCommonBase that keeps the base setup and turns the end-of-event step
 * into a no-op.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

namespace SydaTia.Game
{
    public class ItemCommon : ItemCommonBase
    {
        protected override void Awake()
        {
            base.Awake();
            
        }

        protected override void Start()
        {
           
        }

        public override void SetPro(TDItemScratch tDItemScratch)
        {
            base.SetPro(tDItemScratch);
        }

        /// <summary>
        /// Left empty, so nothing runs when this item's event ends.
        /// </summary>
        public override void HandleEventEnd()
        {
         
        }
    }
}
