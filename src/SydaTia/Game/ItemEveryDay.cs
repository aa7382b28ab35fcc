/*
 * Daily list item that shows its banner at native size along with the reward text for its row.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Spine.Unity;

namespace SydaTia.Game
{
    public class ItemEveryDay : ListItemBase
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

            // An earn_Type of 0 uses "^ " with the currency symbol, and other values use "^ * ".
            // The earn follows, formatted by Convert2CurrencyFormat.
            string _StrWinSymbol = tDItemScratch.earn_Type == 0 ? string.Format("^ {0}", GameplayMgr.S.m_StrDollerSymbol) : "^ * ";
            m_TxtWinToken.text = string.Format("{0}{1}", _StrWinSymbol, BigIntHelper.Convert2CurrencyFormat(tDItemScratch.earn.ToString(), 3));
        }
    }
}
