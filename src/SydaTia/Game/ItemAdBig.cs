/*
 * List item that offers an extra scratch in exchange for watching a rewarded ad. A click or
 * TriggerCurItemBtnEvent calls PlayAd, which shows the ad when the Reward0 interface is ready and
 * a no-ad message otherwise. When the ad is both shown and rewarded, a tip popup opens, and its
 * callback sends OnHandleItemAdBigEvent with this item's id. Every registered ItemAdBig receives
 * that event, but only the one whose id matches runs HandleItemEvent, and HandleEventEnd then also
 * starts the ad item cooldown in GameData.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

namespace SydaTia.Game
{
    public class ItemAdBig : ListItemBase
    {
        [SerializeField] Text m_TxtWinToken;
        [SerializeField] Image m_ImgBG;
        [SerializeField] private SkeletonGraphic m_Anim;

        protected override void Awake()
        {
            base.Awake();
            // Registered in Awake and removed in OnDestroy, so a destroyed item no longer receives
            // the event.
            EventSystem.S.Register(EventID.OnHandleItemAdBigEvent, HandelEvent);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            EventSystem.S.UnRegister(EventID.OnHandleItemAdBigEvent, HandelEvent);
        }

        protected override void Start()
        {
            // Loops the idle animation on track 0.
            m_Anim.AnimationState.SetAnimation(0, "idle", true);
        }

        private void HandelEvent(int enentid, object[] parm)
        {
            switch ((EventID)enentid)
            {
                case EventID.OnHandleItemAdBigEvent:
                    // The id arrives boxed in the event arguments and is read back through its
                    // string form.
                    int _id = int.Parse(parm[0].ToString());
                    if (m_TDItemScratch.id == _id)
                    {
                        HandleItemEvent();
                    }
                    break;
            }
        }

        protected override void HandleBtnEvent()
        {
            BtnNormal = RectTrsSelf.GetComponent<Button>();
            if (BtnNormal != null)
            {
                // Clears earlier listeners so that repeated calls leave a single click handler.
                BtnNormal.onClick.RemoveAllListeners();
                BtnNormal.onClick.AddListener(() =>
                {
                    AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
                    PlayAd();
                });
            }
        }

        public override void HandleEventEnd()
        {
            base.HandleEventEnd();
            
            Ixberex.DataClassHandler<GameData>.data.m_ItemContentDate.HandleCreatAdCd();
        }

        public override void TriggerCurItemBtnEvent()
        {
            PlayAd();
        }

        public override void SetPro(TDItemScratch tDItemScratch)
        {
            base.SetPro(tDItemScratch);
            m_ImgItemIcon.sprite = GameplayMgr.S.ResLoader.FindSprite("BannerSpritesData", tDItemScratch.img_Banner);
            m_ImgItemIcon.SetNativeSize();

            m_ImgBG.sprite = GameplayMgr.S.ResLoader.FindSprite("BannerSpritesData", tDItemScratch.img_Banner);

            // An earn_Type of 0 shows "^ " followed by the currency symbol; any other value shows
            // "^ * ". The amount follows, formatted by Convert2CurrencyFormat with 3.
            string _StrWinSymbol = tDItemScratch.earn_Type == 0 ? string.Format("^ {0}",GameplayMgr.S.m_StrDollerSymbol) : "^ * ";
            m_TxtWinToken.text = string.Format("{0}{1}", _StrWinSymbol, BigIntHelper.Convert2CurrencyFormat(tDItemScratch.earn.ToString(), 3));
        }

        private void PlayAd()
        {
            // Shows the ad only when the Reward0 interface reports that it is ready.
            if (AdsMgr.S.GetAdInterface("Reward0").isAdReady)
            {
                AdDisplayer.Builder().SetOnAdShowResultCallback(OnAdFinishedEvent).SetForceShow(true).
                SetPlacementID("ShopReward").Show("ItemADBIg");
            }
            else
            {
                FloatMessage.S.ShowMsg(TDLanguageTable.Get("Common_No_Ad"));
            }
        }

        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, bool isClickAd, string rewardID)
        {
            // Both the display and the reward must succeed; otherwise nothing happens.
            if (isShowSuccess && isRewardSuccess)
            {
                CommonTipPop.CallBack grantExtraScratch = new CommonTipPop.CallBack(() =>
                {
                    // Goes back through the event system instead of calling HandleItemEvent
                    // directly, so the item registered with this id handles it.
                    EventSystem.S.Send(EventID.OnHandleItemAdBigEvent, m_TDItemScratch.id);
                });
                string _StrTitle = "Congratulation!";
                string _StrDes = "You've got one more chance to scratch!";
                // The popup opens against the GamingPanel and receives the title, text and
                // callback as arguments.
                UIMgr.S.OpenPanel(UIID.CommonPopPanel, UIMgr.S.FindPanel(UIID.GamingPanel), PopType.CommonTip, _StrTitle, _StrDes, grantExtraScratch);
            }
        }
    }
}
