using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Shared popup. args[0] is the panel that opened it, args[1] the PopType: Reward shows the
    /// tokens and cash and closes both panels; PlayTips unlocks scratching; CommonTip shows a title
    /// and text and runs the callback.
    /// </summary>
    public class CommonPopPanel : AbstractPanel
    {
        [SerializeField]
        private Button m_BtnOk;

        [SerializeField]
        private Text m_TxtTitle;

        [SerializeField]
        private Text m_TxtDesc;

        private AbstractPanel m_OwnerPanel;
        private PopType m_PopType;
        private CommonTipPop.CallBack m_CallBack;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnOk.onClick.AddListener(OnClickOk);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            m_OwnerPanel = args[0] as AbstractPanel;
            m_PopType = (PopType)args[1];
            m_CallBack = null;

            switch (m_PopType)
            {
                case PopType.Reward:
                    // args[2] tokens, args[3] cash; the owners have paid them already.
                    m_TxtTitle.text = string.Format("* {0}", (int)args[2]);
                    m_TxtDesc.text = string.Format("{0} {1}", GameplayMgr.S.m_StrDollerSymbol, (float)args[3]);
                    break;
                case PopType.CommonTip:
                    m_TxtTitle.text = (string)args[2];
                    m_TxtDesc.text = (string)args[3];
                    m_CallBack = (CommonTipPop.CallBack)args[4];
                    break;
                default:
                    break;
            }
        }

        private void OnClickOk()
        {
            switch (m_PopType)
            {
                case PopType.Reward:
                    // The owners have no other way out once the reward is shown.
                    CloseSelfPanel();
                    m_OwnerPanel.CloseSelfPanel();
                    break;
                case PopType.PlayTips:
                    // Seen once: ScratchPanel no longer locks the cards on later opens.
                    PlayerPrefs.SetInt("atstip", 1);
                    EventSystem.S.Send(EventID.OnCanScratch);
                    CloseSelfPanel();
                    break;
                case PopType.CommonTip:
                    // Closed first: the callback may open a panel that opens this popup again
                    // (ScratchPanel's first-play tips).
                    CommonTipPop.CallBack callBack = m_CallBack;
                    CloseSelfPanel();
                    callBack();
                    break;
                default:
                    CloseSelfPanel();
                    break;
            }
        }
    }
}
