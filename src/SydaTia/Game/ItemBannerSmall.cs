/*
 * Small banner list item that fills two images with the same banner sprite and writes the reward
 * text.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

namespace SydaTia.Game
{
    public class ItemBannerSmall : ListItemBase
    {
        [SerializeField] private Image m_ImgIcon;
        [SerializeField] Text m_TxtWinToken;

        protected override void Awake()
        {
            base.Awake();
        }

        protected override void Start()
        {

        }

        protected override void Init()
        {
            base.Init();
        }

        public override void SetPro(TDItemScratch tDItemScratch)
        {
            base.SetPro(tDItemScratch);

            m_ImgItemIcon.sprite = GameplayMgr.S.ResLoader.FindSprite("BannerSpritesData", tDItemScratch.img_Banner);
            m_ImgItemIcon.SetNativeSize();

            // m_ImgIcon gets the same banner sprite as m_ImgItemIcon, and both are set to native
            // size.
            m_ImgIcon.sprite = GameplayMgr.S.ResLoader.FindSprite("BannerSpritesData", tDItemScratch.img_Banner);
            m_ImgIcon.SetNativeSize();

            // An earn_Type of 0 prefixes "^ " and the currency symbol; other types prefix "^ * ".
            string _StrWinSymbol = tDItemScratch.earn_Type == 0 ? string.Format("^ {0}", GameplayMgr.S.m_StrDollerSymbol) : "^ * ";
            m_TxtWinToken.text = string.Format("{0}{1}", _StrWinSymbol, BigIntHelper.Convert2CurrencyFormat(tDItemScratch.earn.ToString(), 3));
        }
    }
}
