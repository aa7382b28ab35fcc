/*
 * Shows the no-win result of a raffle for the list item passed as the first open argument, with a
 * reward of 50 for the ticket-one style and 100 for any other style. Continue hides this panel and
 * opens GetTicketPanel with the same item. Close resets that item's 50 or 100 ticket state to
 * Normal, ends its event and hides. Either way the panel closes itself only once the hide
 * animation finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;
using UnityEngine.Events;

namespace SydaTia.Game
{
    public class BetterLuckNextTimesPanel : AbstractAnimPanel
    {
        #region UI

        [SerializeField]
        private Button m_BtnContinue;

        [SerializeField]
        private Button m_BtnClose;

        [SerializeField]
        private Text m_TxtDesc;

        [SerializeField]
        private Text m_TxtCongraDesc;

        private ItemShowStyle m_ItemShowStyle;
        private ListItemBase   listItemBase;
        #endregion

        private int m_TicketNum;

        protected override void OnUIInit()
        {
            base.OnUIInit();

            m_BtnContinue.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
                // Continue leaves the item's ticket state as it is; GetTicketPanel changes it
                // later, when its entered state is continued.
                HideSelfWithAnim();
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.GetTicketPanel, listItemBase);
            });

            m_BtnClose.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
                HandleCloseSelfPanel();
            });
        }


        protected override void OnOpen()
        {
            base.OnOpen();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // args[0] must be a ListItemBase, and it is kept because both button handlers use it
            // after opening.
            listItemBase = (ListItemBase) args[0];
            HandlePanelShow(listItemBase.ItemShowStyle);

            // 打点
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("Num_Raf_Free_End");
        }

        private void HandlePanelShow(ItemShowStyle itemShowStyle)
        {
            m_ItemShowStyle = itemShowStyle;
            // Ticket-one items show 50 and every other style shows 100, and the same number
            // appears in both texts.
            int rewardAmount = m_ItemShowStyle == ItemShowStyle.ItemTicketOne ? 50 : 100;
            
            string targetStr = string.Format("{0}{1}",  TMonoSingleton<GameplayMgr>.S.m_StrDollerSymbol,BigIntHelper.Convert2CurrencyFormat(rewardAmount.ToString(), 3));

            m_TxtDesc.text = string.Format(TDLanguageTable.Get("Raffle_Result_Des_1"), targetStr);

            //假数据展示显示一个昨天时间和一个随机用户(从现有混淆人物表中随机抽取 展示)
            TDName tdName = TDNameTable.dataList[Random.Range(0, TDNameTable.count)];
            string userName = TDNameTable.GetRandomName(tdName);
            m_TxtCongraDesc.text = string.Format(TDLanguageTable.Get("Raffle_Result_Des_2"), userName,
                rewardAmount,  UtilTools.GetYesterdayMonthStrDay());
        }

        private void HandleCloseSelfPanel()
        {
            // The state that is reset depends on the style stored by HandlePanelShow, so Close
            // only behaves as intended after the panel has been opened with an item.
            if (m_ItemShowStyle == ItemShowStyle.ItemTicketOne)
            {
                // 将此数据置空
                DataClassHandler<GameData>.data.m_ItemContentDate.Change50TicketState(ItemTicketState.Normal);
            }
            else
            {
                // 将此数据置空
                DataClassHandler<GameData>.data.m_ItemContentDate.Change100TicketState(ItemTicketState.Normal);
            }

            listItemBase.HandleEventEnd();
            HideSelfWithAnim();
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            // Closing waits for the end of the hide animation that either button starts.
            CloseSelfPanel();
        }

        protected override void BeforDestroy()
        {
            m_BtnContinue.onClick.RemoveAllListeners();
            m_BtnClose.onClick.RemoveAllListeners();
        }
    }
}
