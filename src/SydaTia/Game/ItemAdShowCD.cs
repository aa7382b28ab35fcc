/*
 * List item that counts down to the next item refresh and then shows a prompt text. SetPro reads
 * the remaining seconds, starts a one-second Timer post and keeps its id, and CallBackTime redraws
 * the time on each tick until it reaches zero. ClearTimer cancels that post when the item is set
 * up again, when the count reaches zero, and in OnDestroy.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ItemAdShowCD : ListItemBase
    {
        [SerializeField] private Text m_TxtCountDown;
        [SerializeField] private Image m_ImgCountBg;

        /// <summary>
        /// Seconds left when SetPro ran; each tick's value is subtracted from this.
        /// </summary>
        private int m_CountDownSum;
        /// <summary>
        /// Id of the running Timer post, or -1 once it has been cancelled.
        /// </summary>
        private int m_TimerCountDown;

        protected override void Awake()
        {
            base.Awake();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            ClearTimer();
        }


        protected override void Start()
        {
        }

        /// <summary>
        /// Empty override, so this item installs no click handler.
        /// </summary>
        protected override void HandleBtnEvent()
        {

        }

        public override void SetPro(TDItemScratch tDItemScratch)
        {
            base.SetPro(tDItemScratch);
            m_ImgItemIcon.sprite = GameplayMgr.S.ResLoader.FindSprite("BannerSpritesData", tDItemScratch.img_Banner);
            m_ImgItemIcon.SetNativeSize();

            m_ImgCountBg.sprite = GameplayMgr.S.ResLoader.FindSprite("BannerSpritesData", tDItemScratch.img_Banner);

            m_CountDownSum = (int) UtilTools.GetItemRefreshSurplusSecond();
            SetLottoCountDown(m_CountDownSum.ToString());
            // Large font for the time. CallBackTime drops it to 36 for the end text.
            m_TxtCountDown.fontSize = 80;

            // A pooled item may still run the countdown of its last use.
            ClearTimer();
            m_TimerCountDown = TMonoSingleton<Timer>.S.Post2Scale(CallBackTime, 1, m_CountDownSum);
        }

        private void CallBackTime(int value)
        {
            // Example: with 120 seconds remaining and a tick value of 30, the display shows 90
            // seconds.
            int _CurValue = m_CountDownSum - value;
            SetLottoCountDown(_CurValue);
            // At zero or below, the timer stops and the language text replaces the time.
            if (_CurValue <= 0)
            {
                ClearTimer();
                m_TxtCountDown.fontSize = 36;
                SetLottoCountDown(TDLanguageTable.Get("Main_Item_NeedReGame"));
            }
        }

        private void SetLottoCountDown(int Sum)
        {
            SetLottoCountDown(DateFormatHelper.FormatMaxUnitDayOutTwo(Sum));
        }

        private void SetLottoCountDown(string str)
        {
            m_TxtCountDown.text = str;
        }

        private void ClearTimer()
        {
            // Skips cancelling when no id is stored or when no Timer singleton exists, such as
            // during teardown.
            if (m_TimerCountDown != -1 && TMonoSingleton<Timer>.S != null)
            {
                TMonoSingleton<Timer>.S.Cancel(m_TimerCountDown);
                m_TimerCountDown = -1;
            }
        }
    }
}
