/*
 * List item that only sets its banner sprite from the row and leaves end-of-event handling empty.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Spine.Unity;

namespace SydaTia.Game
{
    public class ItemFlopCard : ListItemBase
    {
        [SerializeField] Text m_TxtWinToken;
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
            m_ImgItemIcon.sprite = GameplayMgr.S.ResLoader.FindSprite("BannerSpritesData",tDItemScratch.img_Banner);
            m_ImgItemIcon.SetNativeSize();
        }

        /// <summary>
        /// Empty override, so the base end-of-event step does not run for this item.
        /// </summary>
        public override void HandleEventEnd()
        {
            
        }
        
    }
}
