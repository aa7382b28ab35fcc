/*
 * List item showing a large banner with its reward text. When the item links to a scratch card
 * row, it also shows that card's large target image.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Spine.Unity;

namespace SydaTia.Game
{
    public class ItemBannerBig : ListItemBase
    {
        [SerializeField] Text m_TxtWinToken;
        [SerializeField] Image m_ImgItem;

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

            // An earn_Type of 0 gives "^ " plus the currency symbol, and any other value gives "^
            // * ", followed by the formatted earn.
            string _StrWinSymbol = tDItemScratch.earn_Type == 0 ? string.Format("^ {0}", GameplayMgr.S.m_StrDollerSymbol) : "^ * ";
            m_TxtWinToken.text = string.Format("{0}{1}", _StrWinSymbol, BigIntHelper.Convert2CurrencyFormat(tDItemScratch.earn.ToString(), 3));

            // id_Scratch selects the scratch table row; if there is no row, there is no target
            // image.
            TDScratch _TdScratch = TDScratchTable.GetData(tDItemScratch.id_Scratch);
            if (_TdScratch != null)
            {
                m_ImgItem.gameObject.SetActive(true);
                // The sprite name is built from the row, e.g. an img_Taget of 5 gives
                // scratch_item_5_L.
                m_ImgItem.sprite = GameplayMgr.S.ResLoader.FindSprite("ScratchItemSpritesData", string.Format("scratch_item_{0}_L", _TdScratch.img_Taget));
                m_ImgItem.SetNativeSize();
                    
            }
            else
            {
                // Hidden explicitly so that a sprite from an earlier SetPro on this object does
                // not stay visible.
                m_ImgItem.gameObject.SetActive(false);
            }
            
        }
    }
}
